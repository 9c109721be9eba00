/*
 * A plain record of one static-case result: model and case numbers, an integer analysis type, a
 * node and a roller identifier, and three force or moment values. Each property reads and writes
 * its backing field with no checks.
 */
using System.Windows.Media.Media3D;

namespace GARSALOR.GridSupport
{ 
    /// <summary>
    /// Shares ModelNumber, CaseNumber, MomentNode, RollerNumber, MaximumMoment and
    /// MaximumRollerLoad with DynamicOverviewRecord, but adds AnalysisType and has no time fields.
    /// </summary>
    public class StaticOverviewRecord
    {
        private int _modelnumber;
        private int _casenumber;
        private int _analysistype;
        private int _momentnode;
        private int _rollernumber;
        private double _toptension;
        private double _maximummoment;
        private double _maximumrollerload;

        // static overview record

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

        public double TopTension
        {
            get { return _toptension; }
            set { _toptension = value; }
        }

        public double MaximumMoment
        {
            get { return _maximummoment; }
            set { _maximummoment = value; }
        }

        public double MaximumRollerLoad
        {
            get { return _maximumrollerload; }
            set { _maximumrollerload = value; }
        }
        }
    }
