using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Media3D;

namespace GARSALOR.Pipelay
{
    /// <summary>
    /// Barge class containing 3D transforms and geometric measurements
    /// </summary>
    public partial class BargeModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Height, Width and Length have no range checks, so zero or negative values are stored as
        /// given.
        /// </summary>
        private double _height;

        private double _width;

        private double _length;

        // Local reference measurements
        // --------
        public double tensionerelevation { get; set; } // Distance from barge.localcg to blochain tension sheave
        /// <summary>
        /// These auto-properties, like thetadiv, bargenumber, rollerset and localcg, raise no
        /// PropertyChanged, so a bound view will not see later changes to them.
        /// </summary>
        public double rollerdiameterscale { get; set; } // Multiplier applied to hingeradius to get rollerradius
        /// <summary>
        /// With the defaults, a hinge radius of 2 gives a roller radius of 2 × 1.5 = 3 and a roller
        /// length of 3 × 3 = 9.
        /// </summary>
        public double rollerlengthfactor { get; set; } // Multiplier applied to rollerradius to get rollerlength
        // --------

        // Graphics
        public int thetadiv { get; set; }

        // Barge geometry to use in braceForce calculations
        Point3D _tensionerlocation;

        /// <summary>
        /// This count is stored apart from RollerCoordinates and RollerAxisVectors. Setting it does
        /// not resize either collection, and nothing here keeps them equal.
        /// </summary>
        int _rollercount;

        Point3DCollection _rollercoordinates;

        Vector3DCollection _rolleraxisvectors;

        /// <summary>
        /// Point3D is a value type, so reading GlobalCG returns a copy. The whole point must be
        /// reassigned for the notification to fire.
        /// </summary>
        Point3D _globalcg;

        Vector3D _localhingelocation;
        
        // Used in rotate and translate. Init values =0
        ObservableCollection<AxisAngleRotation3D> _bargerotation;

        ObservableCollection<TranslateTransform3D> _bargetranslation;

        AxisAngleRotation3D _initbargerotation;

        TranslateTransform3D _initbargetranslation;

        double _bargeslope;

        double _bargepitch;

        /// <summary>
        /// Current barge number in tower
        /// </summary>
        /// <value>
        /// The bargenumber.
        /// </value>
        public int bargenumber { get; set; }

        /// <summary>
        /// Roller set# for tensioner chain and towerstruct brace calculation references
        /// </summary>
        /// <value>
        /// The rollerset.
        /// </value>
        public int rollerset { get; set; }

        #region Local Measurements
        /// <summary>
        /// Where is the center of gravity at time of reading
        /// </summary>
        public Point3D localcg { get; set; }
        #endregion

        #region Local Geometric Transforms to World Coordinates
        /// <summary>
        /// Barge height
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public double Height
        {
            get { return _height; }
            set { _height = value; OnPropertyChanged("Height"); }
        }

        /// <summary>
        /// Barge width
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public double Width
        {
            get => _width;
            set { _width = value; OnPropertyChanged("Width"); }
        }

        /// <summary>
        /// Barge vertex to vertex.  Min length for pipe restraint.
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public double Length
        {
            get => _length;
            set { _length = value; OnPropertyChanged("Length"); }
        }

        /// <summary>
        /// Gets or sets the world coordinates location of the tensioner sheave.
        /// </summary>
        /// <value>
        /// The tensioner locations in world coordinates.
        /// </value>
        public Point3D TensionerLocation
        {
            get { return _tensionerlocation; }
            set { _tensionerlocation = value; OnPropertyChanged("TensionerLocation"); }
        }

        /// <summary>
        /// Gets or sets the number of rollers on this barge.
        /// 3 or 4 on barge tensioner side 0 on brace jack side barges.
        /// </summary>
        /// <value>
        /// The roller count.
        /// </value>
        public int RollerCount
        {
            get => _rollercount;
            set { _rollercount = value; OnPropertyChanged("RollerCount"); }
        }

        /// <summary>
        /// Gets or sets the roller coordinates in global space.
        /// </summary>
        /// <value>
        /// The roller coordinates.
        /// </value>
        public Point3DCollection RollerCoordinates
        {
            get { return _rollercoordinates; }
            // Only replacing the whole collection raises PropertyChanged here. Adding or editing
            // points in place does not go through this setter.
            set { _rollercoordinates = value; OnPropertyChanged("RollerCoordinates"); }
        }

        /// <summary>
        /// Gets or sets the roller axis vectors.
        /// </summary>
        /// <value>
        /// The roller axis vectors.
        /// </value>
        public Vector3DCollection RollerAxisVectors
        {
            get { return _rolleraxisvectors; }
            set { _rolleraxisvectors = value; OnPropertyChanged("RollerAxisVectors"); }
        }

        /// <summary>
        /// Gets or sets the barges slope from horizontal.  Positive is uphill towards bow.
        /// </summary>
        /// <value>
        /// The slope.
        /// </value>
        public double BargeSlope
        {
            get { return _bargeslope; }
            set { _bargeslope = value; OnPropertyChanged("BargeSlope"); }
        }

        /// <summary>
        /// Gets or sets the barges pitch from symetric horizontal.  Frequently at or near 0.
        /// </summary>
        /// <value>
        /// The pitch.
        /// </value>
        public double BargePitch
        {
            get { return _bargepitch; }
            set { _bargepitch = value; OnPropertyChanged("BargePitch"); }
        }

        /// <summary>
        /// Gets or sets the global cg.
        /// </summary>
        /// <value>
        /// The global cg.
        /// </value>
        public Point3D GlobalCG
        {
            get { return _globalcg; }
            set { _globalcg = value; OnPropertyChanged("GlobalCG"); }
        }

        /// <summary>
        /// Gets or sets the barge rotation list
        /// </summary>
        /// <value>
        /// The barge rotation.
        /// </value>
        public ObservableCollection<AxisAngleRotation3D> BargeRotation
        {
            // The ObservableCollection raises its own CollectionChanged for adds and removes. This
            // PropertyChanged fires only when the whole list is replaced.
            get => _bargerotation;
            set { _bargerotation = value; OnPropertyChanged("BargeRotation"); }
        }

        /// <summary>
        /// Gets or sets the barge translation list
        /// </summary>
        /// <value>
        /// The barge translation.
        /// </value>
        public ObservableCollection<TranslateTransform3D> BargeTranslation
        {
            get => _bargetranslation;
            set { _bargetranslation = value; OnPropertyChanged("BargeTranslation"); }
        }

        /// <summary>
        /// A Rotation3D to register the initial rotation in case a meshgroup rotation occured before the barge itself rotated.
        /// </summary>
        /// <value>
        /// Barge Initial Rotation.
        /// </value>
        public AxisAngleRotation3D InitialBargeRotation
        {
            get { return _initbargerotation; }
            set { _initbargerotation = value; OnPropertyChanged("InitialBargeRotation"); }
        }

        /// <summary>
        /// Gets or sets the initialbargetranslation.
        /// </summary>
        /// <value>
        /// The initial barge translation.
        /// </value>
        public TranslateTransform3D InitialBargeTranslation
        {
            get { return _initbargetranslation; }
            set { _initbargetranslation = value; OnPropertyChanged("InitialBargeTranslation"); }
        }

        /// <summary>
        /// Local vector to hinge location.  Along the center of the rollers.  Used to determine water line immersion of hinge  with radius calculation.
        /// </summary>
        /// <value>
        /// The local hinge location.
        /// </value>
        public Vector3D LocalHingeLocation
        {
            get => _localhingelocation;
            set { _localhingelocation = value; OnPropertyChanged("LocalHingeLocation"); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BargeModel"/> class.
        /// </summary>
        public BargeModel()
        {
            // The collections start empty rather than null, so callers can add to them directly.
            RollerCoordinates = new Point3DCollection();
            RollerAxisVectors = new Vector3DCollection();

            BargeTranslation = new ObservableCollection<TranslateTransform3D>();
            BargeRotation = new ObservableCollection<AxisAngleRotation3D>();
            InitialBargeTranslation = new TranslateTransform3D();
            // A default TranslateTransform3D has zero offsets, and a default AxisAngleRotation3D
            // has angle 0 about (0,1,0). Both initial transforms are therefore the identity until
            // set.
            InitialBargeRotation = new AxisAngleRotation3D();

            // new Point3D() and new Vector3D() are all zeros, the same as the field defaults.
            // Assigning them through the setters only raises notifications that no one can receive
            // yet.
            localcg = new Point3D();
            TensionerLocation = new Point3D();
            GlobalCG = new Point3D();
            LocalHingeLocation = new Vector3D();

            tensionerelevation = 4; // Fixed distance from barge cg to tensioner sheave center of rotation
            rollerdiameterscale = 1.5;
            rollerlengthfactor = 3;
            // Higher values give smoother circles at the cost of more triangles per mesh.
            thetadiv = 32; // affects model circle detail
        }
        #endregion // Constructor

        #region PropertyChanged Part

        /// <summary>
        /// INotifyPropertyChanged requirement.<br/>
        /// PropertyChanged allows observers by-reference insite into the source property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to set the property to be used in binding and observing changes
        /// </summary>
        /// <param name="property">The property name as string</param>
        private void OnPropertyChanged(string property)
        {
            // The event is null while nothing has subscribed, and invoking it then would throw a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion // PropertyChanged Part
    }
}
