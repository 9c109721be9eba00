/*
 * Holds the stinger configuration as bindable data: a StingerModel with a list of
 * StingerSectionModel sections, each carrying geometry, roller and cross-member positions, hinge
 * locations, transforms and force and moment values. Field-backed properties raise PropertyChanged
 * through a private OnPropertyChanged on every set, even when the value is unchanged, while the
 * plain auto-properties raise nothing. Counts are not kept in step with collections:
 * NumberOfSections, RollerCount and CrossMemberCount are stored apart from Sections,
 * RollerCoordinates and CrossMemberLocations.
 */
using HelixToolkit.Wpf;
using System.Collections.Generic;
using GARSALOR.GridSupport;
using System.ComponentModel;
using System.Windows.Media.Media3D;
using System.Windows;


namespace GARSALOR.Pipelay
{
    public class StingerModel : INotifyPropertyChanged
    {
        int _numberofsections;

        List<StingerSectionModel> _sections;
        int _stingersetnumber;
        /// <summary>
        /// Starts with an empty section list, so Sections is not null unless a caller assigns null.
        /// </summary>
        public StingerModel() { Sections = new List<StingerSectionModel>(); }
        /// <summary>
        /// Setting this does not add or remove sections; it only stores the number and notifies.
        /// </summary>
        public int NumberOfSections
        {
            get { return _numberofsections; }
            set
            {
                _numberofsections = value;
                OnPropertyChanged("NumberOfSections");
            }
        }
        /// <summary>
        /// Stored and notified as given, with no range check.
        /// </summary>
        public int StingerSetNumber
        {
            get { return _stingersetnumber; }
            set
            {
                _stingersetnumber = value;
                OnPropertyChanged("StingerSetNumber");
            }
        }
        /// <summary>
        /// Only replacing the whole list notifies; adding to or removing from the List raises no
        /// event, so bindings see such edits only after a new list is assigned.
        /// </summary>
        public List<StingerSectionModel> Sections
        {
            get { return _sections; }
            set
            {
                _sections = value;
                OnPropertyChanged("Sections");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached; the name passed must match the
        /// property exactly for WPF bindings to react.
        /// </summary>
        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
    public class StingerSectionModel : INotifyPropertyChanged
    {
        double _width;
        double _length;
        Vector3D _crossmembervector, _globalhingelocation, _localhingelocation, _stingersectionforce, _stingersectionmoment;
        Point3DCollection _crossmemberlocations, _rollercoordinates;
        Vector3DCollection _rolleraxisvectors;
        SmartCollection<AxisAngleRotation3D> _sectionrotation;
        SmartCollection<TranslateTransform3D> _sectiontranslation;
        /// <summary>
        /// Not set by the constructor, so both dynamic collections stay null until assigned.
        /// </summary>
        SmartCollection<Vector3D> _dynamicstingersectionforce, _dynamicstingersectionmoment;
        AxisAngleRotation3D _initsectionrotation;
        TranslateTransform3D _initsectiontranslation;
        int _rollercount, _crossmembercount;
        /// <summary>
        /// Plain auto-properties: changing these raises no PropertyChanged.
        /// </summary>
        public Vector3D forwardhingelocation { get; set; }
        public int rollerset { get; set; }
        public int stingernumber { get; set; }
        public Point3D towerorigin { get; set; }
        public double lastrollerx { get; set; }
        public double pierceptlx { get; set; }
        public double pierceptgx { get; set; }
        public double tensionerx { get; set; }

        /// <summary>
        /// Width and Length default to 4 and 30 in the constructor; this class fixes no units for
        /// them.
        /// </summary>
        public double Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged("Width");
            }
        }
        public double Length
        {
            get { return _length; }
            set
            {
                _length = value;
                OnPropertyChanged("Length");
            }
        }
        /// <summary>
        /// Any vector is accepted as given; the setter does not normalise it, so the (0, 0, 1)
        /// default has unit length only because it is written that way.
        /// </summary>
        public Vector3D CrossMemberVector
        {
            get { return _crossmembervector; }
            set
            {
                _crossmembervector = value;
                OnPropertyChanged("CrossMemberVector");
            }
        }
        public int RollerCount
        {
            get
            {
                return _rollercount;
            }
            set
            {
                _rollercount = value;
                OnPropertyChanged("RollerCount");
            }
        }
        public int CrossMemberCount
        {
            get
            {
                return _crossmembercount;
            }
            set
            {
                _crossmembercount = value;
                OnPropertyChanged("CrossMemberCount");
            }
        }
        public Point3DCollection CrossMemberLocations
        {
            get
            {
                return _crossmemberlocations;
            }
            set
            {
                _crossmemberlocations = value;
                OnPropertyChanged("CrossMemberLocations");
            }
        }
        /// <summary>
        /// Like RollerAxisVectors, this holds one entry per roller; nothing here checks that the
        /// two collections, or RollerCount, agree in size.
        /// </summary>
        public Point3DCollection RollerCoordinates
        {
            get
            {
                return _rollercoordinates;
            }
            set
            {
                _rollercoordinates = value;
                OnPropertyChanged("RollerCoordinates");
            }
        }
        public Vector3DCollection RollerAxisVectors
        {
            get
            {
                return _rolleraxisvectors;
            }
            set
            {
                _rolleraxisvectors = value;
                OnPropertyChanged("RollerAxisVectors");
            }
        }
        /// <summary>
        /// GlobalHingeLocation and LocalHingeLocation are stored independently; neither setter
        /// derives one from the other or from the section transforms.
        /// </summary>
        public Vector3D GlobalHingeLocation
        {
            get
            {
                return _globalhingelocation;
            }
            set
            {
                _globalhingelocation = value;
                OnPropertyChanged("GlobalHingeLocation");
            }
        }
        public Vector3D LocalHingeLocation
        {
            get
            {
                return _localhingelocation;
            }
            set
            {
                _localhingelocation = value;
                OnPropertyChanged("LocalHingeLocation");
            }
        }
        /// <summary>
        /// Kept apart from InitialSectionRotation, and starts empty.
        /// </summary>
        public SmartCollection<AxisAngleRotation3D> SectionRotation
        {
            get { return _sectionrotation; }
            set
            {
                _sectionrotation = value;
                OnPropertyChanged("SectionRotation");
            }
        }
        public SmartCollection<TranslateTransform3D> SectionTranslation
        {
            get { return _sectiontranslation; }
            set
            {
                _sectiontranslation = value;
                OnPropertyChanged("SectionTranslation");
            }
        }
        public AxisAngleRotation3D InitialSectionRotation
        {
            get { return _initsectionrotation; }
            set
            {
                _initsectionrotation = value;
                OnPropertyChanged("InitialSectionRotation");
            }
        }
        public TranslateTransform3D InitialSectionTranslation
        {
            get { return _initsectiontranslation; }
            set
            {
                _initsectiontranslation = value;
                OnPropertyChanged("InitialSectionTranslation");
            }
        }
        public Vector3D StingerSectionForce
        {
            get { return _stingersectionforce; }
            set
            {
                _stingersectionforce = value;
                OnPropertyChanged("StingerSectionForce");
            }
        }
        public Vector3D StingerSectionMoment
        {
            get { return _stingersectionmoment; }
            set
            {
                _stingersectionmoment = value;
                OnPropertyChanged("StingerSectionMoment");
            }
        }
        public SmartCollection<Vector3D>DynamicStingerSectionForce
        {
            get { return _dynamicstingersectionforce; }
            set
            {
                _dynamicstingersectionforce = value;
                OnPropertyChanged("DynamicStingerSectionForce");
            }
        }
        public SmartCollection<Vector3D> DynamicStingerSectionMoment
        {
            get { return _dynamicstingersectionmoment; }
            set
            {
                _dynamicstingersectionmoment = value;
                OnPropertyChanged("DynamicStingerSectionMoment");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gives every field-backed property except the two dynamic collections a starting value
        /// through its setter; PropertyChanged fires each time, but no handler can be attached yet.
        /// </summary>
        public StingerSectionModel()
        {
            SectionTranslation = new SmartCollection<TranslateTransform3D>();
            SectionRotation = new SmartCollection<AxisAngleRotation3D>();
            // Default-constructed transforms are identity: zero offsets and a zero rotation angle.
            InitialSectionTranslation = new TranslateTransform3D();
            InitialSectionRotation = new AxisAngleRotation3D();
            RollerCount = 0;
            // Two cross members are assumed by default, but CrossMemberLocations starts empty, so
            // code that reads locations by this count needs the collection filled first.
            CrossMemberCount = 2;
            Width = 4.0D;
            Length = 30.0D;
            CrossMemberVector = new Vector3D(0, 0, 1); //direction vector to the cross members, parallel to the cross member
            RollerCoordinates = new Point3DCollection(); //points on the member axis for each roller, corresponds to base of the roller
            RollerAxisVectors = new Vector3DCollection(); //roller axis for each roller, normalized direction
            CrossMemberLocations = new Point3DCollection(); //points on stinger axis for each cross member, corresponds to base of the cross member
            GlobalHingeLocation = new Vector3D(0, 0, 0);
            LocalHingeLocation = new Vector3D(0, 0, 0);
            StingerSectionForce = new Vector3D(0, 0, 0);
            StingerSectionMoment = new Vector3D(0, 0, 0);
            // These auto-properties are set to zero or the origin; forwardhingelocation, rollerset
            // and stingernumber are left at their type defaults.
            lastrollerx = 0.0D;
            pierceptlx = 0.0D;
            pierceptgx = 0.0D;
            tensionerx = 0.0D;
            towerorigin = new Point3D();
        }
        private void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
