/*
 * A plain record of one dynamic-case result: model and case numbers, node and roller identifiers,
 * three maxima with a time for each, the first output time and a step count. Every property reads
 * and writes its backing field directly. When a record is passed to PrintDataGrid or
 * VerticalRecord, each public property becomes a column or a row through reflection, so adding a
 * property adds one there.
 */
using System.Windows.Media.Media3D;

namespace GARSALOR.GridSupport
{ 
    /// <summary>
    /// There is no validation, so negative counts or times are stored as given, and a new instance
    /// starts with every value at zero.
    /// </summary>
    public class DynamicOverviewRecord
    {
        private int _modelnumber;
        private int _casenumber;
        private int _momentnode;
        private int _rollernumber;
        private double _maximumtoptension;
        private double _tensiontime;
        private double _maximummoment;
        private double _momenttime;
        private double _maximumrollerload;
        private double _loadtime;
        private double _firstoutputtime;
        private int _totaltimesteps;

        // dynamic overview record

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

        public int MomentNode
        {
            get { return _momentnode; }
            set { _momentnode = value; }
        }

        public int RollerNumber
        {
            get { return _rollernumber; }
            set { _rollernumber = value; }
        }

        public double MaximumTopTension
        {
            get { return _maximumtoptension; }
            set { _maximumtoptension = value; }
        }

        public double TensionTime
        {
            get { return _tensiontime; }
            set { _tensiontime = value; }
        }

        public double MaximumMoment
        {
            get { return _maximummoment; }
            set { _maximummoment = value; }
        }

        public double MomentTime
        {
            get { return _momenttime; }
            set { _momenttime = value; }
        }

        public double MaximumRollerLoad
        {
            get { return _maximumrollerload; }
            set { _maximumrollerload = value; }
        }

        public double LoadTime
        {
            get { return _loadtime; }
            set { _loadtime = value; }
        }

        public double FirstOutPutTime
        {
            get { return _firstoutputtime; }
            set { _firstoutputtime = value; }
        }

        /// <summary>
        /// When shown through VerticalRecord, int properties such as this one keep their exact
        /// value, while the double properties are cut to two decimals (for example, 12.3456 shows
        /// as 12.34).
        /// </summary>
        public int TotalTimeSteps
        {
            get { return _totaltimesteps; }
            set { _totaltimesteps = value; }
        }
    }
}
