using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Media.Media3D;


namespace GARSALOR.Pipelay
{
  /// <summary>
  /// Barge geometry and placement for binding. Capitalised properties raise PropertyChanged on
  /// every set, even when the value is unchanged. The lower-case ones raise nothing, so bound views
  /// miss their changes.
  /// </summary>
  public class BargeModel : INotifyPropertyChanged
  {
    #region Class Variables

    private double _height; private double _width; private double _length;
    private double _towerangle;
    private Point3D _tensionerlocation;
    private int _rollercount;
    private Point3DCollection _rollercoordinates;
    private Vector3DCollection _rolleraxisvectors;
    private Point3D _globalcg;
    private Vector3D _localhingelocation; private Vector3D _towerhingelocation;
    private ObservableCollection<AxisAngleRotation3D> _bargerotation;
    private ObservableCollection<TranslateTransform3D> _bargetranslation;
    private AxisAngleRotation3D _initbargerotation;
    private TranslateTransform3D _initbargetranslation;
    private double _bargeslope; private double _bargepitch;
    #endregion

    #region Properties
    public double tensionerelevation { get; set; }
    public double rollerdiameterscale { get; set; }
    public double rollerlengthfactor { get; set; }
    public int thetadiv { get; set; }
    public int bargenumber { get; set; }
    public int rollerset { get; set; }
    public Point3D localcg { get; set; }
    public Point3D pierceptb { get; set; }
    
    public double Height
    {
      get { return _height; }
      set { _height = value; OnPropertyChanged("Height"); }
    }

    public double Width
    {
      get { return _width; }
      set { _width = value; OnPropertyChanged("Width"); }
    }

    public double Length
    {
      get { return _length; }
      set { _length = value; OnPropertyChanged("Length"); }
    }

    public double TowerAngle
    {
      get { return _towerangle; }
      set { _towerangle = value; OnPropertyChanged("TowerAngle"); }
    }

    public Point3D TensionerLocation
    {
      get { return _tensionerlocation; }
      set { _tensionerlocation = value; OnPropertyChanged("TensionerLocation"); }
    }

    /// <summary>
    /// Stored separately; nothing here keeps it equal to RollerCoordinates.Count.
    /// </summary>
    public int RollerCount
    {
      get { return _rollercount; }
      set { _rollercount = value; OnPropertyChanged("RollerCount"); }
    }

    /// <summary>
    /// Replacing the collection raises PropertyChanged; adding or editing points inside it does
    /// not.
    /// </summary>
    public Point3DCollection RollerCoordinates
    {
      get { return _rollercoordinates; }
      set { _rollercoordinates = value; OnPropertyChanged("RollerCoordinates"); }
    }

    public Vector3DCollection RollerAxisVectors
    {
      get { return _rolleraxisvectors; }
      set { _rolleraxisvectors = value; OnPropertyChanged("RollerAxisVectors"); }
    }

    public double BargeSlope
    {
      get { return _bargeslope; }
      set { _bargeslope = value; OnPropertyChanged("BargeSlope"); }
    }

    public double BargePitch
    {
      get { return _bargepitch; }
      set { _bargepitch = value; OnPropertyChanged("BargePitch"); }
    }

    public Point3D GlobalCG
    {
      get { return _globalcg; }
      set { _globalcg = value; OnPropertyChanged("GlobalCG"); }
    }

    /// <summary>
    /// Adding and removing items raises CollectionChanged. Changing an item's axis or angle in
    /// place raises neither that nor PropertyChanged here.
    /// </summary>
    public ObservableCollection<AxisAngleRotation3D> BargeRotation
    {
      get { return _bargerotation; }
      set { _bargerotation = value; OnPropertyChanged("BargeRotation"); }
    }

    public ObservableCollection<TranslateTransform3D> BargeTranslation
    {
      get { return _bargetranslation; }
      set { _bargetranslation = value; OnPropertyChanged("BargeTranslation"); }
    }

    public AxisAngleRotation3D InitialBargeRotation
    {
      get { return _initbargerotation; }
      set { _initbargerotation = value; OnPropertyChanged("InitialBargeRotation"); }
    }

    public TranslateTransform3D InitialBargeTranslation
    {
      get { return _initbargetranslation; }
      set { _initbargetranslation = value; OnPropertyChanged("BargeTranslation"); }
    }

    public Vector3D LocalHingeLocation
    {
      get { return _localhingelocation; }
      set { _localhingelocation = value; OnPropertyChanged("LocalHingeLocation"); }
    }


    public Vector3D TowerHingeLocation
    {
      get { return _towerhingelocation; }
      set { _towerhingelocation = value; OnPropertyChanged("TowerHingeLocation"); }
    }

    #endregion

    #region constructor

    public BargeModel()
    {
      // Collections and transforms are created so a new instance never exposes them as null. The
      // Point3D and Vector3D assignments just give the origin, since these are structs.
      RollerCoordinates = new Point3DCollection();
      RollerAxisVectors = new Vector3DCollection();
      BargeTranslation = new ObservableCollection<TranslateTransform3D>();
      BargeRotation = new ObservableCollection<AxisAngleRotation3D>();
      InitialBargeTranslation = new TranslateTransform3D();
      InitialBargeRotation = new AxisAngleRotation3D();
      this.localcg = new Point3D();
      this.TensionerLocation = new Point3D();
      this.GlobalCG = new Point3D();
      this.LocalHingeLocation = new Vector3D();
      TowerHingeLocation = new Vector3D();
      this.TowerAngle = 0.0;

      // Starting values that callers may overwrite. Later changes raise no notification.
      this.tensionerelevation = 4.0;
      this.rollerdiameterscale = 1.5;
      this.rollerlengthfactor = 3.0;
      this.thetadiv = 32;
      this.pierceptb = new Point3D();
    }

    #endregion

    #region property change method

    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged(string property)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(property));
      }
    }
    #endregion
  }
}
