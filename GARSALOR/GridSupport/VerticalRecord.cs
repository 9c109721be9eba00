/*
 * Turns data into name and value rows for showing one record vertically. Rows come either from
 * parallel lists of names and values, where the extra last name becomes the title, or from
 * reflection over an object's public properties. Rows are collected in a SmartCollection. When
 * input is rejected, a message box is shown and Items is left empty.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Collections.Generic;

namespace GARSALOR.GridSupport
{
    public class VerticalRecordEntry
    {
        public String Parameter { get; set; }
        public double Value { get; set; }
        public VerticalRecordEntry()
        {

        }
        public VerticalRecordEntry(String parm, double val)
        {
            this.Parameter = parm;
            this.Value = val;
        }
    }
    public class VerticalRecord
    {
        public SmartCollection<VerticalRecordEntry> Items { get; set; }
        public String Title { get; set; }
        public int parametercount { get; set; }
 
        public VerticalRecord()
        {
            this.Items = new SmartCollection<VerticalRecordEntry>();
        }
        /// <summary>
        /// names must hold exactly one more entry than values. With 3 names and 2 values, 2 rows
        /// are made and Title is names[2]. Any other pair of lengths shows a message and leaves
        /// Items empty and Title null.
        /// </summary>
        public VerticalRecord( List<String> names, List<double> values)
        {
            this.Items = new SmartCollection<VerticalRecordEntry>();

            if ((names.Count - values.Count) != 1)
            {
                MessageBox.Show("VerticalRecord: mismatched lengths");
                return;
            }

            for (int i=0; i < values.Count; i++ )
            {
                VerticalRecordEntry ent = new VerticalRecordEntry(names[i], values[i]);
                this.Items.Add(ent);
            }
            this.Title = names[values.Count];
        }

        public VerticalRecord(Object vrecord)
        {
            this.Items = new SmartCollection<VerticalRecordEntry>();
            int intval = 0;
            String stringval;
            double dblval = 0.0;

            if (vrecord == null)
            {
                MessageBox.Show("VerticalRecord: data object null");
                return;
            }

            // One row is made per public property, whatever its type. Strings and any other
            // non-numeric types keep Value at 0 but still get a row named after the property.
            foreach (PropertyInfo info in vrecord.GetType().GetProperties())
            {
                VerticalRecordEntry ent = new VerticalRecordEntry();
                
                // if enumerated check if int
                if (info.PropertyType.IsEnum == true)
                {
                    // The (int) unbox works only for enums whose underlying type is int; any other
                    // underlying type throws InvalidCastException here.
                    intval = (int)info.GetValue(vrecord);
                    ent.Value = intval;
                }
                if (info.PropertyType == typeof(Int32))
                {
                    intval = (int)info.GetValue(vrecord);
                    ent.Value = intval;
                }
                // Truncation moves toward zero at two decimals: 3.14159 becomes 3.14, and -2.567
                // becomes -2.56.
                if (info.PropertyType == typeof(double))
                {
                    dblval = (double)info.GetValue(vrecord);
                       // truncate decimals
                    ent.Value = Math.Truncate(100 * dblval) / 100;
                }
                if (info.PropertyType == typeof(String))
                {
                    stringval = (String)info.GetValue(vrecord);
                }

                ent.Parameter = info.Name;
                this.Items.Add(ent);
            }
        }
        }
}
