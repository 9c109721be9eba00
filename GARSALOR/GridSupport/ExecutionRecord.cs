/*
 * A plain record describing one analysis run: a title, model and case numbers, an integer analysis
 * type, an AnalysisMethod value, a time-step count and an element count. It has no logic; each
 * property stores exactly what it is given.
 */
using System;

namespace GARSALOR.GridSupport
{ 
    public class ExecutionRecord
    {

        private String _title;
        private int _modelnumber;
        private int _casenumber;
        private int _analysistype;
        private AnalysisMethod _analysismethod;
        private int _timesteps;
        private int _elementcount;

        // execution data record

        public String Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public int ModelNumber
        {
            get { return _modelnumber; }
            set { _modelnumber = value; }
        }

        public int CaseNumber
        {
            get { return _casenumber; }
            set { _casenumber = value; }
        }

        public int AnalysisType
        {
            get { return _analysistype; }
            set { _analysistype = value; }
        }

        /// <summary>
        /// VerticalRecord(Object) reads enum-typed properties by unboxing them to int, so if this
        /// type is an enum, its underlying type must be int for that read to succeed.
        /// </summary>
        public AnalysisMethod AnalysisMethod
        {
            get { return _analysismethod; }
            set { _analysismethod = value; }
        }

        public int TimeSteps
        {
            get { return _timesteps; }
            set { _timesteps = value; }
        }

        public int ElementCount
        {
            get { return _elementcount; }
            set { _elementcount = value; }
        }
    }
}
