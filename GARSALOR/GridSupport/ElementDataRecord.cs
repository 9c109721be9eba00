/*
 * A plain record for one element of a model: its number, the two nodes it joins, integer class or
 * set numbers for pipe, uniform load, discrete force, buoy and seabed, two location values, a
 * length and a text label. Each property reads and writes its backing field with no checks.
 * Printing and vertical display read these properties through reflection, so each one surfaces
 * there as a column or a row.
 */
using System;

namespace GARSALOR.GridSupport
{ 
    public class ElementDataRecord
    {
        private int _modelnumber;
        private int _elementnumber;
        private int _firstnode;
        private int _secondnode;
        private int _pipeclass;
        private int _uniformloadclass;
        private int _discreteforceclass;
        private int _buoyclass;
        private int _seabedset;
        private double _forcelocation;
        private double _buoylocation;
        private double _elementlength;
        private String _label;

        // element data record

        public int ModelNumber
        {
            get { return _modelnumber; }
            set { _modelnumber = value; }
        }

        public int ElementNumber
        {
            get { return _elementnumber; }
            set { _elementnumber = value; }
        }

        public int FirstNode
        {
            get { return _firstnode; }
            set { _firstnode = value; }
        }

        public int SecondNode
        {
            get { return _secondnode; }
            set { _secondnode = value; }
        }

        public int PipeClass
        {
            get { return _pipeclass; }
            set { _pipeclass = value; }
        }

        public int UniformLoadClass
        {
            get { return _uniformloadclass; }
            set { _uniformloadclass = value; }
        }

        public int DiscreteForceClass
        {
            get { return _discreteforceclass; }
            set { _discreteforceclass = value; }
        }

        public int BuoyClass
        {
            get { return _buoyclass; }
            set { _buoyclass = value; }
        }

        public int SeabedSet
        {
            get { return _seabedset; }
            set { _seabedset = value; }
        }

        public double ForceLocation
        {
            get { return _forcelocation; }
            set { _forcelocation = value; }
        }

        public double BuoyLocation
        {
            get { return _buoylocation; }
            set { _buoylocation = value; }
        }

        public double ElementLength
        {
            get { return _elementlength; }
            set { _elementlength = value; }
        }

        /// <summary>
        /// In VerticalRecord(Object), this string becomes a row named Label whose Value stays 0,
        /// because only numeric and enum properties set Value. In PrintDataGrid a null label prints
        /// as an empty cell, since Convert.ToString returns an empty string for null.
        /// </summary>
        public String Label
        {
            get { return _label; }
            set { _label = value; }
        }
        }
    }
