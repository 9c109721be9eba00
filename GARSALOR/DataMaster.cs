/*
 * Acts as the view model behind the results screens: it pulls run summaries, route, pipe, roller,
 * barge and stinger records through the native wrapper object, copies them into PipelayMaster's
 * models and builds chart, bar-chart, surface and 3D combo views from them. CheckSummaryCommand
 * fills RunInventory and the route data, selecting a record sets the run type, and
 * GetResultsCommand loads static or dynamic results. A dynamic case is refused until a static case
 * is loaded. Counts such as numberofnodes and numberofrollers are written by earlier fetches and
 * checked by later ones, so the call order in getselectedresults matters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using GARSALOR.GridSupport;
using GARSALOR.RelayCommand;
using GARSALOR.Charts;
using GARSALOR.Torus;
using GARSALOR.Pipelay;
using GARSALOR.Surface;
using NativeModel;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GARSALOR
{
  /// <summary>
  /// Every settable view property raises PropertyChanged through OnPropertyChanged, which also
  /// rebuilds the node or roller time-series chart when the selected node or roller number changes.
  /// </summary>
  public class DataMaster: INotifyPropertyChanged
  {
    /// <summary>
    /// Static, so it is shared by all instances; the constructor increments it and nothing in this
    /// class decrements it.
    /// </summary>
    public static int objectcounter = 0;//can be used for diagnostics

    //ItemsLock is required for binding collections in a multi-threaded app
    private static readonly object ItemsLock = new object();
    private string _title; 
    private string _subtitle; 
    private int _modelnumber; 
    private int _casenumber; 
    /// <summary>
    /// Filled by getruninventory with one ExecutionRecord per run summary the wrapper reports; the
    /// constructor enables cross-thread synchronization on it.
    /// </summary>
    private SmartCollection<ExecutionRecord> _runinventory; 
    private SmartCollection<ElementDataRecord> _elementdata;
    private ExecutionRecord _selectedrecord; 
    private int _selectedrecordindex; 
    /// <summary>
    /// Replaced as a whole by the Items of a VerticalRecord built from the static or dynamic
    /// overview in getstaticsummary or getdynamicsummary.
    /// </summary>
    private SmartCollection<VerticalRecordEntry> _verticalrecord;
    //common charts
    private TorusMaster _torusmaster;
    private BargeComboView _combobargemaster; 
    private PipelayMaster _pipelaymaster; 
    private ChartView _staticxygeomchartmaster;
    private ChartView _staticxzgeomchartmaster;   
    private ChartView _staticaxialforcechartmaster;
    private ChartView _staticmomentchartmaster;
    private ChartView _staticoverbandmomentchartmaster;
    private BarChartView _staticrollerforcesbarmaster;
    private int _selectednodenumber;
    private int _selectedrollernumber;
    private ChartView _dynamicnodeseriesmaster;
    private ChartView _dynamicrollerseriesmaster;
    private SurfaceView _dynamicpipegeomsurfacemaster;
    private int _dynamicpipegeomtexture;

    /// <summary>
    /// Every fetch in this class goes through this object: counts come back through ref ints, and
    /// records are filled into the wrapper record objects passed in and then copied field by field.
    /// </summary>
    public pldynwrapclass mycppwrapobject { get; set; }
    /// <summary>
    /// Set only by the SelectedRunRecord setter; getselectedresults treats Dynamic as dynamic, and
    /// Static and Rerun both take the static branch.
    /// </summary>
    public AnalysisMethod currentruntype { get; set; }
    public bool   inventoryavailable { get; set; }
    /// <summary>
    /// Set true by checksummary only when every run summary has the J-Lay analysis type, and set
    /// false again if getstingerbargedata rejects the stinger count or the barge CG.
    /// </summary>
    public bool   inventoryloaded { get; set; }
    public bool   alldataloaded { get; set; }
    /// <summary>
    /// The SelectedRunRecord setter sets this to true on every assignment, including the one in the
    /// constructor, which is why the constructor resets it to false afterwards.
    /// </summary>
    public bool   resultslisted { get; set; }
    /// <summary>
    /// Once this is nonzero, checksummaryavailable stops querying the wrapper and returns the
    /// cached inventoryavailable flag.
    /// </summary>
    public int    inventoryrecords { get; set; } 
    /// <summary>
    /// Static results are the force records whose TIME_STEP exceeds twice this value; with the 0.01
    /// set in the constructor, records at time 0.02 or earlier are skipped.
    /// </summary>
    public double initialstatictimestep { get; set; }
    /// <summary>
    /// Written by getruninventory; the dynamic branch of getselectedresults reads barge, stinger
    /// and roller layouts from this base case rather than from the selected case.
    /// </summary>
    public int    basecasenumber { get; set; }
    /// <summary>
    /// Written twice: getruninventory sets it to the last record's ElementCount + 1, and
    /// getstaticpiperesults overwrites it with the geometry record count. getdynamicpiperesults
    /// uses it as the number of records per time step.
    /// </summary>
    public int    numberofnodes { get; set; }
    /// <summary>
    /// Written by getstingerbargedata and compared against the stinger section list in
    /// loadbargecombo and against record counts in the stinger force readers.
    /// </summary>
    public int    numberofstingersections { get; set; }
    /// <summary>
    /// Barge plus stinger rollers counted by getrollerdata; getstaticrollerforces and
    /// loadstaticrollerforce require the force list to match it.
    /// </summary>
    public int    numberofrollers { get; set; }
    public int    totaltimesteps { get; set; }
    public bool   staticrunloaded { get; set; }
    public bool   compatibleanalysistype { get; set; }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// node01, node02, slope01, slope02 and localss describe the pipe segment currently being
    /// resampled; generateuniformpipemodel sets them before calling findroot, and getpipecoordinate
    /// reads them, so these must be set before any coordinate lookup.
    /// </summary>
    private Point3D node01 { get; set; }
    private Point3D node02 { get; set; }
    private Point3D slope01 { get; set; }
    private Point3D slope02 { get; set; }
    private double localX { get; set; }
    private double localss { get; set; }
    /// <summary>
    /// These four running limits start at double.MaxValue and double.MinValue so the first series
    /// sets them; each chart rebuild only widens them and nothing in this class resets them between
    /// runs.
    /// </summary>
    public double rollertimeseriesMin { get; set; }
    public double rollertimeseriesMax { get; set; }
    public double nodetimeseriesMin { get; set; }
    public double nodetimeseriesMax { get; set; }

    /// <summary>
    /// Each command pairs an execute method with the can-execute method of the same family below.
    /// </summary>
    public RelayCommand.RelayCommand CheckSummaryCommand { get; private set; }
    public RelayCommand.RelayCommand GetResultsCommand { get; private set; }
    public RelayCommand.RelayCommand DisplayModelCommand { get; private set; }
    public RelayCommand.RelayCommand SelectTextureCommand { get; private set; }

    // Constructor
    public DataMaster()
    {
      objectcounter++;
      mycppwrapobject = new pldynwrapclass();
      RunInventory = new SmartCollection<ExecutionRecord>();
      // Both collections share ItemsLock, so WPF can take the same lock when a binding reads a
      // collection while another thread changes it.
      BindingOperations.EnableCollectionSynchronization(RunInventory, ItemsLock);
      ElementData = new SmartCollection<ElementDataRecord>();
      BindingOperations.EnableCollectionSynchronization(ElementData, ItemsLock);   
      // Going through the property runs its setter, which reads the new record's Title and
      // AnalysisMethod and sets resultslisted; the flags are put back further down.
      SelectedRunRecord = new ExecutionRecord();
      VerticalRecord = new SmartCollection<VerticalRecordEntry>();
      TorusMaster = new TorusMaster();
      ComboBargeMaster = new BargeComboView();
      PipelayMaster = new PipelayMaster();
      StaticXYGeomChartMaster = new ChartView();
      StaticXZGeomChartMaster = new ChartView();
      StaticAxialForceChartMaster = new ChartView();
      StaticMomentChartMaster = new ChartView();
      StaticOverbandMomentChartMaster = new ChartView();
      StaticRollerForcesBarMaster = new BarChartView();
      DynamicNodeSeriesMaster = new ChartView();
      DynamicRollerSeriesMaster = new ChartView();
      DynamicPipeGeomSurfaceMaster = new SurfaceView();
      // The texture choice must be set before loaddynamicpipegeometry calls loadnewtexture, since
      // loadnewtexture switches on it.
      DynamicPipeGeomTexture = 3;//1-axial,2-moment,3-displacement
      node01    = new Point3D();
      node02    = new Point3D();
      slope01   = new Point3D();
      slope02   = new Point3D();
      localss   = 0.0;
      localX    = 0.0;

      //initialize controls
      CheckSummaryCommand = new RelayCommand.RelayCommand(checksummary, checksummaryavailable);
      GetResultsCommand   = new RelayCommand.RelayCommand(getselectedresults, checkselectedavailable);
      DisplayModelCommand = new RelayCommand.RelayCommand(display3dmodel, display3dmodelavailable);
      SelectTextureCommand = new RelayCommand.RelayCommand(selectedynamicpipetexture, selectedynamicpipetextureavailable);

      //initialize variables
      inventoryavailable = false;
      inventoryloaded    = false;
      alldataloaded      = false;
      // Reset here because the SelectedRunRecord assignment above already set it to true.
      resultslisted      = false;
      inventoryrecords   = 0;
      // These write into the record object directly, so the setter does not run again and Title is
      // not updated from them.
      SelectedRunRecord.CaseNumber   = 0;
      SelectedRunRecord.Title        = "SelectedRun";
      // 10 to the power -2 is 0.01, so static force records must have TIME_STEP above 0.02.
      initialstatictimestep = Math.Pow(10.0, -2);
      basecasenumber     = 0;
      totaltimesteps     = 0;
      staticrunloaded    = false;
      compatibleanalysistype = true;
      rollertimeseriesMin = double.MaxValue;
      rollertimeseriesMax = double.MinValue;
      nodetimeseriesMin   = double.MaxValue;
      nodetimeseriesMax   = double.MinValue;
      Title              = "DataMaster Title";
      SubTitle           = "Model No: 100, Case Number: 101";
    }
 
    // Shared Properties......
    public TorusMaster      TorusMaster
    {
      get { return _torusmaster; }
      set { _torusmaster = value; OnPropertyChanged("TorusMaster"); }
    }
    public BargeComboView ComboBargeMaster
    {
      get { return _combobargemaster; }
      set { _combobargemaster = value; OnPropertyChanged("ComboBargeMaster"); }
    }
    public PipelayMaster    PipelayMaster
    {
      get { return _pipelaymaster; }
      set { _pipelaymaster = value; OnPropertyChanged("PipelayMaster"); }
    }
    public ChartView StaticXYGeomChartMaster
    {
      get { return _staticxygeomchartmaster; }
      set { _staticxygeomchartmaster = value; OnPropertyChanged("StaticXYGeomChartMaster"); }
    }
    public ChartView StaticXZGeomChartMaster
    {
      get { return _staticxzgeomchartmaster; }
      set { _staticxzgeomchartmaster = value; OnPropertyChanged("StaticXZGeomChartMaster"); }
    }
    public int  SelectedNodeNumber
    {
      get { return _selectednodenumber; }
      set { _selectednodenumber = value; OnPropertyChanged("SelectedNodeNumber"); }
    }
    public int  SelectedRollerNumber
    {
      get { return _selectedrollernumber; }
      set { _selectedrollernumber = value; OnPropertyChanged("SelectedRollerNumber"); }
    }
    public ChartView DynamicNodeSeriesMaster
    {
      get { return _dynamicnodeseriesmaster; }
      set { _dynamicnodeseriesmaster = value; OnPropertyChanged("DynamicNodeSeriesMaster"); }
    }
    public ChartView DynamicRollerSeriesMaster
    {
      get { return _dynamicrollerseriesmaster; }
      set { _dynamicrollerseriesmaster = value; OnPropertyChanged("DynamicRollerSeriesMaster"); }
    }

    // Static Properties ......
    public ChartView StaticAxialForceChartMaster
    {
      get { return _staticaxialforcechartmaster; }
      set { _staticaxialforcechartmaster = value; OnPropertyChanged("StaticAxialForceChartMaster"); }
    }
    public ChartView StaticMomentChartMaster
    {
      get { return _staticmomentchartmaster; }
      set { _staticmomentchartmaster = value; OnPropertyChanged("StaticMomentChartMaster"); }
    }
    public ChartView StaticOverbandMomentChartMaster
    {
      get { return _staticoverbandmomentchartmaster; }
      set { _staticoverbandmomentchartmaster = value; OnPropertyChanged("StaticOverbandMomentChartMaster"); }
    }
    public BarChartView StaticRollerForcesBarMaster
    {
      get { return _staticrollerforcesbarmaster; }
      set { _staticrollerforcesbarmaster = value; OnPropertyChanged("StaticRollerForcesBarMaster"); }
    }

    //Dynamic Properties......
    public SurfaceView DynamicPipeGeomSurfaceMaster
    {
      get { return _dynamicpipegeomsurfacemaster; }
      set { _dynamicpipegeomsurfacemaster = value; OnPropertyChanged("DynamicPipeGeomSurfaceMaster"); }
    }
    public int  DynamicPipeGeomTexture
    {
      get { return _dynamicpipegeomtexture; }
      set { _dynamicpipegeomtexture = value; OnPropertyChanged("DynamicPipeGeomTexture"); }
    }

    public String Title
    {
      get { return _title; }
      set { _title = value; OnPropertyChanged("Title"); }
    }
    public String SubTitle
    {
      get { return _subtitle; }
      set { _subtitle = value; OnPropertyChanged("SubTitle"); }
    }
    public int ModelNumber
    {
      get { return _modelnumber; }
      set { _modelnumber = value; OnPropertyChanged("ModelNumber"); }
    }
    public int CaseNumber
    {
      get { return _casenumber; }
      set { _casenumber = value; OnPropertyChanged("CaseNumber"); }
    }
    public SmartCollection<ExecutionRecord> RunInventory
    {
      get { return _runinventory; }
      set { _runinventory = value; OnPropertyChanged("RunInventory"); }
    }
    public SmartCollection<ElementDataRecord> ElementData
    {
      get { return _elementdata; }
      set { _elementdata = value; OnPropertyChanged("ElementData"); }
    }
    public ExecutionRecord SelectedRunRecord
    {
      get { return _selectedrecord; }
      set { _selectedrecord = value; resultslisted = true; Title = _selectedrecord.Title;
            currentruntype = _selectedrecord.AnalysisMethod; OnPropertyChanged("SelectedRunRecord"); }
    }
    public int SelectedRecordIndex
    {
      get { return _selectedrecordindex; }
      set { _selectedrecordindex = value; OnPropertyChanged("SelectedRecordIndex"); }
    }
    public SmartCollection<VerticalRecordEntry> VerticalRecord
    {
      get { return _verticalrecord; }
      set { _verticalrecord = value; OnPropertyChanged("VerticalRecord"); }
    }
    //Methods.....................................................................................
    public void checksummary(object records)
    {
      //call for count of record summaries
      int count = 0;
      getruninventory(ref count);
      getroutedata();
      if (compatibleanalysistype)
      {
        inventoryloaded = true;
        return;
      }
      else
      {
        inventoryloaded = false;
        String messageBoxText = "       INCOMPATIBLE ANALYSIS TYPE";
        MessageBoxImage icon = MessageBoxImage.Exclamation;
        MessageBoxButton button = MessageBoxButton.OK;
        MessageBox.Show("Analysis type must be J-Lay", messageBoxText, button, icon);
      }
    }

    /// <summary>
    /// Moves to the next multiple of n strictly above x: 23 with n = 10 gives 23 - 3 + 10 = 30, and
    /// 20 also gives 30, since an exact multiple still moves up a full step. For negatives C# keeps
    /// the sign of the remainder: -15 gives -15 + 5 + 10 = 0. The cast to int drops any fraction.
    /// </summary>
    public int ceilingmod(double x, int n)
    { //ceiling to next modulo-n
      return (int) (x - (x%n) + n);
    }

    /// <summary>
    /// Rounds down to a multiple of n: 23 with n = 10 gives 20, 20 stays 20, and -15 gives -20.
    /// n must not be zero.
    /// </summary>
    public int floormod(double x, int n)
    { //floor to previous modulo-n 
      return (int) (n*Math.Floor(x/n)); 
    }

    /// <summary>
    /// Used as the can-execute check of CheckSummaryCommand; it asks the wrapper for a count only
    /// until records are known, and any exception from the wrapper disables the command and shows
    /// the error text.
    /// </summary>
    public bool checksummaryavailable(object records)
    {
      //check first for valid recordcount or inventoryavailable = false...pldynw connection availability
      int count = 0;
      if (inventoryrecords == 0 && !inventoryavailable)
      {
        try
        {
          mycppwrapobject.getrunsummariescount(ref count);
        }
        catch (Exception ex)
        {
          MessageBox.Show("checksummaryavailable: connection to PLDYNA failed: " + ex.ToString());
          inventoryavailable = false;
          return inventoryavailable;
        }
        // A successful call that reports zero summaries also leaves the command disabled, and the
        // zero is stored so the next check queries again.
        if (count == 0)
          inventoryavailable = false;
        else
          inventoryavailable = true;
        inventoryrecords = count;
      }
      return inventoryavailable;
    }

    /// <summary>
    /// records must be the boxed int command parameter, since it is cast directly; the static
    /// branch ends by setting staticrunloaded, which the dynamic branch requires before it loads
    /// anything.
    /// </summary>
    public void getselectedresults(object records)
    {
      //get run summary record
      int elementcount = 0;
      int geometryrecordcount = 0;
      int bargemotionrecordcount = 0;
      int r_geomcount = 0;
      int modelno = 0;
      int selectedrunindex = (int)records;

      if (currentruntype == AnalysisMethod.Dynamic)
      {
        if (!staticrunloaded)
        {
          String messageBoxText = "            STATIC CASE NOT LOADED";
          MessageBoxImage icon = MessageBoxImage.Exclamation;
          MessageBoxButton button = MessageBoxButton.OK;
          MessageBox.Show("Please load a static case first", messageBoxText, button, icon);

          return;
        }
        // Sets ModelNumber, CaseNumber, FirstOutputTime and TotalTimeSteps from the returned
        // summary; the locals read just below depend on those values.
        getdynamicsummary();
        modelno = ModelNumber;
        int casenumber = CaseNumber;
        // Barge, stinger and roller layouts are read from the base case while the pipe results
        // come from the selected case.
        int r_basecaseno = basecasenumber;
        getelementdata(ref modelno, ref elementcount);
        getdynamicpiperesults(ref modelno, ref casenumber, ref geometryrecordcount);
        // getstingerbargedata replaces PipelayMaster.BargeModel and the stinger sections, so it
        // must come before getrollerdata, which checks roller sets against them, and before the
        // motion reader, which fills BargeModel.BargeRotation.
        getstingerbargedata(ref modelno, ref r_basecaseno, ref r_geomcount);

        // The ref counts act as scratch outputs: getrollerdata overwrites bargemotionrecordcount
        // and elementcount with the barge and stinger roller counts, and later calls overwrite
        // them again.
        getrollerdata(ref modelno, ref r_basecaseno, ref bargemotionrecordcount, ref elementcount);
        getdynamicstingerbargemotion(ref modelno, ref casenumber, ref bargemotionrecordcount);
        getdynamicrollerforces(ref modelno, ref casenumber, ref elementcount);
        getdynamicstingerforces(ref modelno, ref casenumber, ref elementcount);
        getstaticstingerrotdata(ref modelno, ref r_basecaseno, ref geometryrecordcount);
        loadbargecombo();

        // Needs UniformDynamicPipeModel and TimeSteps from getdynamicpiperesults; loadnodeinput
        // and loadrollerinput then set default selections, which rebuild the time-series charts
        // through OnPropertyChanged.
        loaddynamicpipegeometry();
        loadnodeinput();
        loadrollerinput();
      } //end of dynamic loading block
      else
      {
        // Sets ModelNumber and CaseNumber from the selected record's static summary; they are
        // copied into locals for the ref calls that follow.
        getstaticsummary();

        modelno = ModelNumber;
        int casenumber = CaseNumber;
        int r_basecaseno = basecasenumber;

 
        getelementdata(ref modelno, ref elementcount);
        // Sets numberofnodes, the pipe path and the seabed path, which the charts and getscenebox
        // read afterwards.
        getstaticpiperesults(ref modelno, ref casenumber, ref geometryrecordcount);
        // CloudPointCount was set by getroutedata during checksummary; only then are bathymetry
        // points and triangles fetched.
        if (PipelayMaster.PipeModel.RouteData.CloudPointCount > 0)
        {
          preparecloudpoints();
          preparetriangleindices();
        }
        getstingerbargedata(ref modelno, ref r_basecaseno, ref r_geomcount);
        // The static branch reads stinger rotations for the selected case, while the dynamic
        // branch reads them for the base case.
        getstaticstingerrotdata(ref modelno, ref casenumber, ref geometryrecordcount);
        getrollerdata(ref modelno, ref r_basecaseno, ref bargemotionrecordcount, ref elementcount);
        // getrollerdata has just set numberofrollers, which this force reader checks its record
        // count against.
        getstaticrollerforces(ref modelno, ref casenumber, ref elementcount);
        loadstaticrollerforce();

        loadstaticxygeometry();
        loadstaticxzgeometry();
        loadstaticaxialforce();
        loadstaticmoment();
        loadstaticrollerforce();
        loadstaticpipeoverbandmoment();
        // getscenebox needs the pipe path, seabed path, barge length and route data; prepareroute
        // then clips the route to the SceneBox bounds, so the box must exist first.
        getscenebox();
        prepareroute();
        // The combo hands the models to the 3D views, which draw the scene box and the route, so
        // it comes after them.
        loadbargecombo();
        staticrunloaded = true;
      }    //end of static loading block
    } // end of method

    /// <summary>
    /// All four conditions must hold; a negative SelectedRecordIndex, as a list reports when
    /// nothing is selected, disables result loading.
    /// </summary>
    public bool checkselectedavailable(object records)
    {
      if (!compatibleanalysistype || !inventoryavailable || !resultslisted || SelectedRecordIndex < 0)
        return false;
      else
        return true;
    }
    public void display3dmodel(object records)
    {
      //nothing to see here yet
    }
    /// <summary>
    /// The 3D model command is enabled only after a wrapper connection was seen and a static case
    /// was loaded.
    /// </summary>
    public bool display3dmodelavailable(object records)
    {
      if (!inventoryavailable)
        return false;
      else if (staticrunloaded)
        return true;
      else 
        return false;
    }
    /// <summary>
    /// records is the command parameter string; an unknown value returns before any change, so the
    /// legend and texture stay as they were. Rows and columns come from the values stored by
    /// loaddynamicpipegeometry.
    /// </summary>
    public void selectedynamicpipetexture(object records) //string s as parameter
    {
      string s = (string)records;
      switch (s)
      {
        case "Axial"        :
          DynamicPipeGeomTexture = 1;
          DynamicPipeGeomSurfaceMaster.MyStyle.LegendTitle = "Axial Force";
          DynamicPipeGeomSurfaceMaster.MyStyle.LegendType  = 1;
          break;
        case "Moment"       :
          DynamicPipeGeomTexture = 2;
          DynamicPipeGeomSurfaceMaster.MyStyle.LegendTitle = "Moment";
          DynamicPipeGeomSurfaceMaster.MyStyle.LegendType  = 2;
          break;
        case "Displacement" :
          DynamicPipeGeomTexture = 3;
          DynamicPipeGeomSurfaceMaster.MyStyle.LegendTitle = "Displacement";
          DynamicPipeGeomSurfaceMaster.MyStyle.LegendType  = 3;
          break;
        default             :
          return;
      }
      int rows = DynamicPipeGeomSurfaceMaster.MyRows;
      int columns = DynamicPipeGeomSurfaceMaster.MyColumns;
      DynamicPipeGeomSurfaceMaster.MyTexture = loadnewtexture(ref rows, ref columns);
    } //end of selectedynamicpipetexture
    /// <summary>
    /// Always true, so the texture buttons are never disabled by this check.
    /// </summary>
    public bool selectedynamicpipetextureavailable(object records)
    {
      return true;
    }

    /// <summary>
    /// Copies the wrapper's route record into RouteData and empties the lists that prepareroute,
    /// preparecloudpoints and preparetriangleindices fill later. With a bathymetry cloud, each
    /// vertex height is replaced by the depth the wrapper reports at its X and Z, but only when
    /// that depth is below zero.
    /// </summary>
    public void getroutedata()
    {
      //call for data to c++ code
      pldynwrapclass.wROUTE_DATA routerecord = new pldynwrapclass.wROUTE_DATA();
      mycppwrapobject.getroutedata(routerecord);

      float seabed_x = routerecord.SEABED_NORMALX;
      float seabed_y = routerecord.SEABED_NORMALY;
      float seabed_z = routerecord.SEABED_NORMALZ;

      PipelayMaster.PipeModel.RouteData.SeabedSlope = routerecord.SEABED_SLOPE;//not used
      PipelayMaster.PipeModel.RouteData.WaterDepth = routerecord.WATER_DEPTH;
      PipelayMaster.PipeModel.RouteData.RouteAngle = routerecord.ROUTE_ANGLE;
      PipelayMaster.PipeModel.RouteData.RouteRadius = routerecord.ROUTE_RADIUS;
      PipelayMaster.PipeModel.RouteData.Vertex1_x = routerecord.VERTEX1_X;
      PipelayMaster.PipeModel.RouteData.Vertex1_y = routerecord.VERTEX1_Y;
      PipelayMaster.PipeModel.RouteData.Vertex1_z = routerecord.VERTEX1_Z;
      PipelayMaster.PipeModel.RouteData.Vertex2_x = routerecord.VERTEX2_X;
      PipelayMaster.PipeModel.RouteData.Vertex2_y = routerecord.VERTEX2_Y;
      PipelayMaster.PipeModel.RouteData.Vertex2_z = routerecord.VERTEX2_Z;
      PipelayMaster.PipeModel.RouteData.ArcFromVertex = routerecord.ARC_FROM_VERTEX;
      // The seabed normal is built from the three float components read above.
      PipelayMaster.PipeModel.RouteData.SeabedNormal = new Vector3D(seabed_x, seabed_y, seabed_z);
      PipelayMaster.PipeModel.RouteData.RouteT1 = routerecord.RT1;
      PipelayMaster.PipeModel.RouteData.BargeHeading = routerecord.BARGE_HEADING;
      PipelayMaster.PipeModel.RouteData.BargeOffset = routerecord.BARGE_OFFSET;
      PipelayMaster.PipeModel.RouteData.RouteType = routerecord.ROUTE_TYPE;
      PipelayMaster.PipeModel.RouteData.CloudPointCount = routerecord.CLOUD_POINT_COUNT;
      PipelayMaster.PipeModel.RouteData.TriangleCount = routerecord.TRIANGLE_COUNT;
      //clear lists
      PipelayMaster.PipeModel.RouteData.RoutePath = new List<Point3D>();
      PipelayMaster.PipeModel.RouteData.RouteNormalPath = new List<Vector3D>();
      PipelayMaster.PipeModel.RouteData.CloudPoints = new List<Point3D>();
      PipelayMaster.PipeModel.RouteData.TriangleIndices = new List<int>();
      PipelayMaster.PipeModel.RouteData.Textures = new PointCollection();
      if (PipelayMaster.PipeModel.RouteData.CloudPointCount > 0)
      {
        // The same waterdepth local receives both lookups; a non-negative result leaves that
        // vertex's Y as the route record gave it.
        double waterdepth = 0;
        double local_x      = PipelayMaster.PipeModel.RouteData.Vertex1_x;
        double local_z      = PipelayMaster.PipeModel.RouteData.Vertex1_z;
        mycppwrapobject.getmywaterdepth(ref local_x, ref local_z, ref waterdepth);
        if (waterdepth < 0)
          PipelayMaster.PipeModel.RouteData.Vertex1_y = waterdepth;
        local_x = PipelayMaster.PipeModel.RouteData.Vertex2_x;
        local_z = PipelayMaster.PipeModel.RouteData.Vertex2_z;
        mycppwrapobject.getmywaterdepth(ref local_x, ref local_z, ref waterdepth);
        if (waterdepth < 0)
          PipelayMaster.PipeModel.RouteData.Vertex2_y = waterdepth;
      }
    }//end of getroutedata
    /// <summary>
    /// Route types up to 1 are drawn straight and all others go to preparecurvedroute, which only
    /// draws types 2 and 3. The path lists are recreated first so a repeated load does not append
    /// to an earlier route.
    /// </summary>
    public void prepareroute()
    {
      PipelayMaster.PipeModel.RouteData.RoutePath = new List<Point3D>();
      PipelayMaster.PipeModel.RouteData.RouteNormalPath = new List<Vector3D>();

      if (PipelayMaster.PipeModel.RouteData.RouteType <= 1)
        preparelinearroute();
      else
        preparecurvedroute();
    }
    /// <summary>
    /// Draws the route as a straight line at the barge heading across the SceneBox, clipping each
    /// end to the Z sides when it would leave the box, and sets each end's height from the
    /// wrapper's water depth there. Math.Tan takes radians, so BargeHeading is used as radians.
    /// </summary>
    public void preparelinearroute()
    {
      if (PipelayMaster.PipeModel.RouteData.RouteType > 1) return;
      double xminscene   = PipelayMaster.PipeModel.SceneBox.XMin;
      double xmaxscene   = PipelayMaster.PipeModel.SceneBox.XMax;
      double zminscene   = PipelayMaster.PipeModel.SceneBox.ZMin;
      double zmaxscene   = PipelayMaster.PipeModel.SceneBox.ZMax;
      double yzero       = -PipelayMaster.PipeModel.RouteData.WaterDepth;
      Point3D boxcorner  = new Point3D();
      double bargeheading  = PipelayMaster.PipeModel.RouteData.BargeHeading;
      double bargeoffset   = PipelayMaster.PipeModel.RouteData.BargeOffset;
      double bargeslope    = Math.Tan(bargeheading);
      List<Point3D> line = new List<Point3D>();
      double x  = PipelayMaster.PipeModel.RouteData.Vertex1_x;
      double dx = x - xminscene;
      double z  = bargeslope*dx;
      // The tangent is exactly zero only for headings such as 0, giving a line at Z = BargeOffset
      // from XMin to XMax.
      if (bargeslope == 0.0)
      {
        // yzero is passed by ref and read back as the corner's height, so each corner takes the
        // depth the wrapper reports at its X and Z.
        mycppwrapobject.getmywaterdepth(ref xminscene, ref bargeoffset, ref yzero);
        boxcorner   = new Point3D(xminscene, yzero, bargeoffset);
        line.Add(boxcorner);
        mycppwrapobject.getmywaterdepth(ref xmaxscene, ref bargeoffset, ref yzero);
        boxcorner   = new Point3D(xmaxscene, yzero, bargeoffset);
        line.Add(boxcorner);
      }
      else
      {
        // Worked example: slope 0.5, Vertex1_x 0, XMin -100 and ZMax 40 give dx 100 and z 50,
        // which is outside, so dx becomes -40/0.5 = -80 and the corner is (-80, depth, 40).
        if (z < zmaxscene && z > zminscene) //between short sides
        {
          mycppwrapobject.getmywaterdepth(ref xminscene, ref z, ref yzero);
          boxcorner   = new Point3D(xminscene, yzero, z);
        }
        else
        { 
          dx = -(z > 0.0 ? zmaxscene : zminscene)/bargeslope; //recalculate dx to boundary
          if (bargeslope > 0.0)
          {
            double xboundary = x + dx;
            mycppwrapobject.getmywaterdepth(ref xboundary, ref zmaxscene, ref yzero);
            boxcorner = new Point3D(xboundary, yzero, zmaxscene);
          }
          else
          {
            double xboundary = x + dx;
            mycppwrapobject.getmywaterdepth(ref xboundary, ref zminscene, ref yzero);
            boxcorner   = new Point3D(xboundary, yzero, zminscene);
          }
        }
        line.Add(boxcorner);
        // The line is z = slope*(x - X), so at the XMax end the sides swap: a positive slope
        // meets ZMin and a negative slope meets ZMax.
        dx = xmaxscene - x;
        z  = -bargeslope*dx;
        if (z < zmaxscene && z > zminscene) //between short sides
        {
          mycppwrapobject.getmywaterdepth(ref xmaxscene, ref z, ref yzero);
          boxcorner   = new Point3D(xmaxscene, yzero, z);
        }
        else
        {
          dx = -(z > 0.0 ? zmaxscene : zminscene)/bargeslope; //recalculate dx to boundary
          if (bargeslope > 0.0)
          {
            double xboundary = x + dx;
            mycppwrapobject.getmywaterdepth(ref xboundary, ref zminscene, ref yzero);
            boxcorner = new Point3D(xboundary, yzero, zminscene);
          }
          else
          {
            double xboundary = x + dx;
            mycppwrapobject.getmywaterdepth(ref xboundary, ref zmaxscene, ref yzero);
            boxcorner   = new Point3D(xboundary, yzero, zmaxscene);
          }
        }
        line.Add(boxcorner);
      }//end of bargeslope == 0
      // Without a bathymetry cloud only the two end corners are used, and a corner at or above Y =
      // 0 is dropped.
      if (PipelayMaster.PipeModel.RouteData.CloudPointCount <= 0)
      {
        foreach (Point3D node in line)
        {
          if (node.Y < 0)
            PipelayMaster.PipeModel.RouteData.RoutePath.Add(node);
        }
      }
      else
      {
        // Both branches above add two corners, so line[0] and line[1] are the two ends here.
        int count = line.Count();
        if (count == 0)
        {
          MessageBox.Show("report route points failure");
          return;
        }

        Point3D point1 = line[0];
        Point3D point2 = line[1];

        // Each 2D Point holds X and Z, so p1.Y and p2.Y are Z values in the loop below.
        Point p1 = new Point(point1.X, point1.Z);
        Point p2 = new Point(point2.X, point2.Z);
        // 31 points give a step of 1/30, so t runs 0, 1/30, ... 1 and both corners are included.
        int discretepoints = 31;
        double t      = 0.0;
        double tinc   = 1.0/(discretepoints-1);
        double edgex  = 0.0;
        double edgez  = 0.0;
        pldynwrapclass.w3Dcoordinate tbathymetryheight = new pldynwrapclass.w3Dcoordinate();
        for (int idiscrete = 1; idiscrete <= discretepoints; idiscrete++)
        {
          t           =  (idiscrete - 1) * tinc;
          edgex       = p1.X + t * (p2.X - p1.X);
          edgez       = p1.Y + t * (p2.Y - p1.Y);
          tbathymetryheight.x = edgex;
          tbathymetryheight.z = edgez;
          // The wrapper fills the Y of the coordinate object passed in; points at or above zero
          // are skipped, so the path can have fewer than 31 points.
          mycppwrapobject.getbathymetryheight(tbathymetryheight);
          if (tbathymetryheight.y < 0)
          {
            double edgepointx   = tbathymetryheight.x;
            double edgepointy   = tbathymetryheight.y;
            double edgepointz   = tbathymetryheight.z;
            Point3D edgepoint = new Point3D(edgepointx, edgepointy, edgepointz);
            PipelayMaster.PipeModel.RouteData.RoutePath.Add(edgepoint);
          }
        }
      }
    } //end of preparelinearroute
    /// <summary>
    /// Loads bathymetry points, with each texture coordinate set from depth. Both lists start
    /// anew, so a later static load does not add to them.
    /// </summary>
    public void preparecloudpoints()
    {
      int cloudpoints = PipelayMaster.PipeModel.RouteData.CloudPointCount;
      if (cloudpoints <= 0)
        return;
      PipelayMaster.PipeModel.RouteData.CloudPoints = new List<Point3D>();
      PipelayMaster.PipeModel.RouteData.Textures = new PointCollection();
      for (int ix = 0; ix < cloudpoints; ix++)
      {
        Point3D point = new Point3D();
        pldynwrapclass.w3Dcoordinate coordinate = new pldynwrapclass.w3Dcoordinate();
        mycppwrapobject.getbathymetrypoint(ref ix, coordinate);
        point.X = coordinate.x;
        point.Y = coordinate.y;
        point.Z = coordinate.z;
        PipelayMaster.PipeModel.RouteData.CloudPoints.Add(point);
        Point texture;
        // Both texture coordinates are the point's depth, so the bathymetry texture varies with
        // depth alone.
        texture = new Point(point.Y, point.Y);
        PipelayMaster.PipeModel.RouteData.Textures.Add(texture);
      }
      return;
    }
    /// <summary>
    /// Reads TriangleCount triangles from the wrapper and appends three indices for each, so the
    /// list ends with 3 * TriangleCount entries.
    /// </summary>
    public void preparetriangleindices()
    {
      int triangles = PipelayMaster.PipeModel.RouteData.TriangleCount;
      if (triangles <= 0)
        return;
      Console.WriteLine("preparetriangleindices: count = " + triangles.ToString());
      PipelayMaster.PipeModel.RouteData.TriangleIndices = new List<int>();
      for (int ix = 0; ix < triangles; ix++)
      {
        pldynwrapclass.w3Dindex indices = new pldynwrapclass.w3Dindex();
        mycppwrapobject.getbathymetryindices(ref ix, indices);
        //counterclockwise triangles
        PipelayMaster.PipeModel.RouteData.TriangleIndices.Add(indices.i1);
        PipelayMaster.PipeModel.RouteData.TriangleIndices.Add(indices.i3);
        PipelayMaster.PipeModel.RouteData.TriangleIndices.Add(indices.i2);
      }
      Console.WriteLine("preparetriangleindices: TriangleIndices.Count = " + PipelayMaster.PipeModel.RouteData.TriangleIndices.Count.ToString());
      return;
    }
    
    /// <summary>
    /// Samples the curved route at 31 X positions from XMin to XMax; for XMin -200 and XMax 400 the
    /// step is 20, giving -200, -180, ... 400. A sample is kept only when its Z lies inside the
    /// SceneBox and the raised height is below zero, so normals stay paired index for index with
    /// path points.
    /// </summary>
    public void preparecurvedroute()
    {
      if (PipelayMaster.PipeModel.RouteData.RouteType != 2 && PipelayMaster.PipeModel.RouteData.RouteType != 3) return;
      double xminscene  = PipelayMaster.PipeModel.SceneBox.XMin;
      double xmaxscene  = PipelayMaster.PipeModel.SceneBox.XMax;
      double deltax     = (xmaxscene - xminscene)/30.0;
      double xmargin    = xminscene;
      // Only the sign of the doubled RouteT1 is checked here; a zero or negative value stops the
      // route from being drawn.
      double pipe_pt_t1 = 2.0*PipelayMaster.PipeModel.RouteData.RouteT1;
      if (pipe_pt_t1 <= 0)
      {
        String messageBoxText = "  Invalid route geometry: PT1 is none positive";
        MessageBoxImage icon = MessageBoxImage.Exclamation;
        MessageBoxButton button = MessageBoxButton.OK;
        MessageBox.Show("Please report the bug",messageBoxText, button, icon);
        return;
      }
      pldynwrapclass.w3Dcoordinate route_pt    = new pldynwrapclass.w3Dcoordinate();
      pldynwrapclass.w3Dcoordinate route_pt_n  = new pldynwrapclass.w3Dcoordinate();
      pldynwrapclass.w3Dcoordinate watercoordinate = new pldynwrapclass.w3Dcoordinate();
      for (int ix = 0; ix <= 30; ix++)
      {
        Point3D boxcorner;
        boxcorner = new Point3D();
        Vector3D routenorm;
        routenorm = new Vector3D();
        // getroutepoint writes the route point for xmargin into route_pt; with a bathymetry cloud
        // its height is replaced by the bathymetry height at that X and Z.
        mycppwrapobject.getroutepoint(ref xmargin, route_pt);
        if (PipelayMaster.PipeModel.RouteData.CloudPointCount > 0)
        {
          watercoordinate.x = route_pt.x;
          watercoordinate.z = route_pt.z;
          mycppwrapobject.getbathymetryheight(watercoordinate);
          route_pt.y = watercoordinate.y;
        }
        // The normal is read right after the point query and stored with that point.
        mycppwrapobject.getroutenormal(route_pt_n);
        if (route_pt.z >= PipelayMaster.PipeModel.SceneBox.ZMin && route_pt.z <= PipelayMaster.PipeModel.SceneBox.ZMax)
        {
          boxcorner.X = route_pt.x;
          boxcorner.Y = route_pt.y + 1.0;//1 meter above seabed
          boxcorner.Z = route_pt.z;
          routenorm.X = route_pt_n.x;
          routenorm.Y = route_pt_n.y;
          routenorm.Z = route_pt_n.z;

          if (boxcorner.Y < 0)
          {
            PipelayMaster.PipeModel.RouteData.RoutePath.Add(boxcorner);
            PipelayMaster.PipeModel.RouteData.RouteNormalPath.Add(routenorm);
          }
        }
        xmargin = xmargin + deltax;
      }
    }//end of preparecurvedroute
    
    /// <summary>
    /// Reads the static summary for the selected record, publishes it as VerticalRecord and sets
    /// ModelNumber and CaseNumber from the returned record; getselectedresults passes those to
    /// every later fetch. The SubTitle uses the values left in modelno and caseno after the ref
    /// call.
    /// </summary>
    public void getstaticsummary()
    {
      //send command to c++ for data request of record
      pldynwrapclass.wSTATIC_RESULTS wstaticrecord = new pldynwrapclass.wSTATIC_RESULTS();
      StaticOverviewRecord overview = new StaticOverviewRecord();
      //call for data to c++ code
      int modelno = SelectedRunRecord.ModelNumber;
      int caseno = SelectedRunRecord.CaseNumber;
      mycppwrapobject.getstaticrunsummaryrecord(wstaticrecord, ref modelno, ref caseno);
      overview.ModelNumber     = wstaticrecord.MODEL_NUMBER;
      overview.CaseNumber      = wstaticrecord.CASE_NUMBER;
      overview.AnalysisType    = SelectedRunRecord.AnalysisType;
      overview.MomentNode      = wstaticrecord.MOMENT_NODE;
      overview.RollerNumber    = wstaticrecord.ROLLER_NUMBER;
      overview.TopTension      = wstaticrecord.TOP_TENSION;
      overview.MaximumMoment   = wstaticrecord.MAXIMUM_MOMENT;
      overview.MaximumRollerLoad = wstaticrecord.MAX_ROLLER_LOAD;
      ModelNumber              = overview.ModelNumber;
      CaseNumber               = overview.CaseNumber;
      PipelayMaster.TotalTimeSteps = 0;
      VerticalRecord temp = new VerticalRecord(overview);
      temp.Title = SelectedRunRecord.Title;
      VerticalRecord = temp.Items;
      //for titles
      if (SelectedRunRecord.Title == "")
        Title = "Results Overview";
      else
        Title = SelectedRunRecord.Title;
      SubTitle = "Model No: " + modelno.ToString() + ", Case No: " + caseno.ToString();
      ComboBargeMaster.MyTitle = Title;
      ComboBargeMaster.MySubTitle = SubTitle;
    }
    /// <summary>
    /// As getstaticsummary, and also sets FirstOutputTime and TotalTimeSteps on PipelayMaster; the
    /// dynamic readers skip every record with a time step before FirstOutputTime.
    /// </summary>
    public void getdynamicsummary()
    {
      //send command to c++ for data request of record
      pldynwrapclass.wDYNAMIC_RESULTS recordsummary = new pldynwrapclass.wDYNAMIC_RESULTS();
      DynamicOverviewRecord overview = new DynamicOverviewRecord();
      //call for data to c++ code
      int modelno = SelectedRunRecord.ModelNumber;
      int casenumber = SelectedRunRecord.CaseNumber;
      mycppwrapobject.getdynamicrunsummaryrecord(recordsummary, ref modelno, ref casenumber);
      overview.ModelNumber     = recordsummary.MODEL_NUMBER;
      overview.CaseNumber      = recordsummary.CASE_NUMBER;
      overview.MomentNode      = recordsummary.MOMENT_NODE;
      overview.RollerNumber    = recordsummary.ROLLER_NUMBER;
      overview.MaximumTopTension   = recordsummary.TOP_TENSION;
      overview.TensionTime     = recordsummary.TENSION_TIME_STEP;
      overview.MaximumMoment   = recordsummary.MAXIMUM_MOMENT;
      overview.MomentTime      = recordsummary.MOMENT_TIME_STEP;
      overview.MaximumRollerLoad = recordsummary.MAX_ROLLER_LOAD;
      overview.LoadTime        = recordsummary.LOAD_TIME_STEP;
      overview.FirstOutPutTime = recordsummary.FIRST_OUTPUT_TIME;
      overview.TotalTimeSteps  = recordsummary.TOTAL_TIME_STEPS;
      ModelNumber = overview.ModelNumber;
      CaseNumber  = overview.CaseNumber;
      PipelayMaster.FirstOutputTime = overview.FirstOutPutTime;
      PipelayMaster.TotalTimeSteps  = overview.TotalTimeSteps;
      totaltimesteps         = overview.TotalTimeSteps;
      VerticalRecord temp = new VerticalRecord(overview);
      temp.Title = SelectedRunRecord.Title;
      VerticalRecord = temp.Items;
      //for titles
      if (SelectedRunRecord.Title == "")
        Title = "Results Overview";
      else
        Title = SelectedRunRecord.Title;
      SubTitle = "Model No: " + overview.ModelNumber.ToString() + ", Case No: " + overview.CaseNumber.ToString();
      ComboBargeMaster.MyTitle = Title;
      ComboBargeMaster.MySubTitle = SubTitle;
    }

    /// <summary>
    /// Raises PropertyChanged first, then rebuilds a time-series chart for the two selection
    /// properties; setting either before dynamic results exist indexes DynamicPipeModel[0] and
    /// throws on an empty list.
    /// </summary>
    private void OnPropertyChanged(string property) 
    {
      if (PropertyChanged != null)
        PropertyChanged.Invoke(this, new PropertyChangedEventArgs(property));
      if (property == "SelectedNodeNumber")
        addnodetimeseries();
      if (property == "SelectedRollerNumber")
        addrollertimeseries();
    }

    /// <summary>
    /// Turns pitch, roll and yaw in degrees into an axis and an angle in degrees for
    /// AxisAngleRotation3D. With all angles zero qw2 is 1 - 0.25 * 2 squared = 0, so the fallback
    /// gives axis (0, 0, 1) and angle 0. With pitch 90 alone, qz = -2 and qw2 = 1, giving axis (0,
    /// 0, -1) and angle 180 * acos(0) / pi = 90.
    /// </summary>
    private void eulertorotation(ref Vector3D euler, ref Vector3D axis, ref double angle)
    {
      //The angles euler.X, euler.Y, and euler.z are pitch, roll, and yaw, respectively
      //Assumptions: anticlockwise rotations, degrees for input euler angles
 
      //Step 1: convert to radians
      double angles_x = (Math.PI/180.0)*euler.X;
      double angles_y = (Math.PI/180.0)*euler.Y;
      double angles_z = (Math.PI/180.0)*euler.Z;

      //Step 2: calculate quaternion elements
      double qx = Math.Sin(angles_y) + Math.Cos(angles_z)*Math.Cos(angles_x)*Math.Sin(angles_y) - Math.Sin(angles_z)*Math.Sin(angles_x);
      double qy = Math.Cos(angles_y)*Math.Sin(angles_z) + Math.Cos(angles_x)*Math.Sin(angles_z) + Math.Cos(angles_z)*Math.Sin(angles_y)*Math.Sin(angles_x);
      double qz = -Math.Cos(angles_x)*Math.Sin(angles_y)*Math.Sin(angles_z) - Math.Cos(angles_y)*Math.Sin(angles_x) - Math.Cos(angles_z)*Math.Sin(angles_x);
      double qw2 = 1.0 - 0.25*Math.Pow((-1.0 + Math.Cos(angles_z)*Math.Cos(angles_x) + Math.Cos(angles_y)*(Math.Cos(angles_z) + Math.Cos(angles_x)) - Math.Sin(angles_y)*Math.Sin(angles_z)*Math.Sin(angles_x)), 2.0);

      // When qw2 is zero or negative the square root cannot be used, so the axis falls back to Z
      // and the angle to the pitch alone.
      if (qw2 <= 0.0)
      { 
        axis  = new Vector3D(0.0, 0.0, 1.0);
        angle = angles_x*180.0/Math.PI;
      }
      else
      {
        axis = 0.5*new Vector3D(qx, qy, qz)/Math.Sqrt(qw2);
        angle = 180.0*Math.Acos(0.5*(-1.0 + Math.Cos(angles_y)*Math.Cos(angles_z) + Math.Cos(angles_y)*Math.Cos(angles_x) + Math.Cos(angles_z)*Math.Cos(angles_x) - Math.Sin(angles_y)*Math.Sin(angles_z)*Math.Sin(angles_x)))/Math.PI;
      }
    }

    /// <summary>
    /// Pads the value down by 5% of its magnitude and rounds down: -250 gives -262.5 and, since the
    /// exponent is 2, 10 * floor(-26.25) = -270. Below 100 it keeps one decimal place more than the
    /// leading digit: 3.7 gives floor(35.15) / 10 = 3.5. Zero returns 0.
    /// </summary>
    public double getminscale(ref double minv)
    {
      double scale = 0.0;
      double minvabs = Math.Abs(minv);
      int exponent = 0;
      if (minvabs > 0.0)
      {
        double temp = minv - 0.05*minvabs;
        exponent = (int)Math.Floor(Math.Log10(minvabs));
        if (exponent > 1)
          scale = 10.0*Math.Floor(temp/10.0);
        else
          scale = Math.Floor(temp*Math.Pow(10.0, 1-exponent))/Math.Pow(10.0, 1-exponent);
 
      }
      return scale;
    }
    /// <summary>
    /// Mirrors getminscale upward: 250 gives 262.5 and 10 * ceil(26.25) = 270; 3.7 gives
    /// ceil(38.85) / 10 = 3.9; 45 has exponent 1 and rounds to a whole number, 47.25 becoming 48.
    /// </summary>
    public double getmaxscale(ref double maxv)
    {
      double scale = 0.0;
      double maxvabs = Math.Abs(maxv);
      int exponent = 0;
      if (maxvabs > 0.0)
      {
        double temp = maxv + 0.05*maxvabs;
        exponent = (int)Math.Floor(Math.Log10(maxvabs));
        if (exponent > 1)
          scale = 10.0*Math.Ceiling(temp/10.0);
        else
          scale = Math.Ceiling(temp*Math.Pow(10.0, 1-exponent))/Math.Pow(10.0, 1-exponent);
      }
      return scale;
    }

    /// <summary>
    /// Hands the barge, stinger and pipe models and the titles to the 3D combo view, but only when
    /// the stinger section list matches numberofstingersections from getstingerbargedata.
    /// </summary>
    public void loadbargecombo()
    {
      if (PipelayMaster.StingerModel.Sections.Count != numberofstingersections)
      {
        MessageBox.Show("loadbargecombo: stinger section count mismatch");
        Console.WriteLine("loadbargecombo:    DataMaster = " + numberofstingersections.ToString());
        Console.WriteLine("loadbargecombo: PipelayMaster = " + PipelayMaster.StingerModel.Sections.Count.ToString());
        return;
      }
      //assign barge
      ComboBargeMaster.MyComboBargeModel   = PipelayMaster.BargeModel;
      ComboBargeMaster.MyComboStingerModel = PipelayMaster.StingerModel;
      ComboBargeMaster.MyComboPipeModel    = PipelayMaster.PipeModel;
      ComboBargeMaster.MyTitle = Title;
      ComboBargeMaster.MySubTitle = SubTitle;
    }//end of loadbargecombo
    /// <summary>
    /// Builds the pipe surface: rows are kept time steps, columns are resampled points of one step.
    /// The time axis spans TimeSteps, X spans the first step's path and the vertical range comes
    /// from its Y values, with 6, 10 and 8 intervals. Rows, columns and style are stored on the
    /// view before the point and texture arrays are built, and those arrays map indices through the
    /// same view's GetPointFromIndex.
    /// </summary>
    public void loaddynamicpipegeometry()
    {
      SurfaceStyle sstyle = new SurfaceStyle();
      if (PipelayMaster.UniformDynamicPipeModel == null)
      {
        MessageBox.Show("loaddynamicpipegeometry: UniformDynamicPipeModel null");
        return;
      }
      if (PipelayMaster.UniformDynamicPipeModel.Count <= 0)
      {
        MessageBox.Show("loaddynamicpipegeometry: UniformDynamicPipeModel empty");
        return;
      }
      if (PipelayMaster.UniformDynamicPipeModel[0].Path.Count <= 0)
      {
        MessageBox.Show("loaddynamicpipegeometry: Uniform Path count zero");
        return;
      }
      //first compute limits
      sstyle.MinY      = PipelayMaster.TimeSteps[0];
      sstyle.MaxY      = PipelayMaster.TimeSteps.Last();
      sstyle.MinX      = (PipelayMaster.UniformDynamicPipeModel[0].Path.Min(p => p.X));
      sstyle.MaxX      = (PipelayMaster.UniformDynamicPipeModel[0].Path.Max(p => p.X));
      double zmin = (PipelayMaster.UniformDynamicPipeModel[0].Path.Min(p => p.Y));
      double zmax = (PipelayMaster.UniformDynamicPipeModel[0].Path.Max(p => p.Y));
      sstyle.IntervalX = Math.Abs((sstyle.MaxX - sstyle.MinX)/6.0);
      sstyle.IntervalY = Math.Abs((sstyle.MaxY - sstyle.MinY)/10.0);
      sstyle.IntervalZ = Math.Abs((zmax-zmin)/8.0);
      sstyle.YXratio   = 0.75;
      sstyle.ZXratio   = 0.5;
      sstyle.Xlabel    = "X-Axis";
      sstyle.Ylabel    = "Time";
      sstyle.Zlabel    = "Y-Axis";
      sstyle.SurfaceTitle = "--- Pipe Dynamics ---";
      sstyle.LegendTitle  = "Displacement";
      sstyle.LegendType   = 3;

      int rows = PipelayMaster.UniformDynamicPipeModel.Count;
      int columns = PipelayMaster.UniformDynamicPipeModel[0].Path.Count;
      DynamicPipeGeomSurfaceMaster.MyRows    = rows;
      DynamicPipeGeomSurfaceMaster.MyColumns = columns;
      DynamicPipeGeomSurfaceMaster.MyStyle   = sstyle;
      DynamicPipeGeomSurfaceMaster.MyPoints  = CreateDataArray(ref rows, ref columns);
      DynamicPipeGeomSurfaceMaster.MyTexture = loadnewtexture(ref rows, ref columns);

      // GetUpperBound plus one gives each dimension's length, so this checks that the texture has
      // the same grid as the points.
      int texturerows = DynamicPipeGeomSurfaceMaster.MyTexture.GetUpperBound(0) + 1;
      int texturecols = DynamicPipeGeomSurfaceMaster.MyTexture.GetUpperBound(1) + 1;
      if (texturerows != DynamicPipeGeomSurfaceMaster.MyRows || texturecols != DynamicPipeGeomSurfaceMaster.MyColumns)
      {
        MessageBox.Show("loaddynamicpipegeometry: points and texture dimensions mismatch");
        return;
      }
    } //end of loaddynamicpipegeometry
    /// <summary>
    /// Each cell takes its plane position from GetPointFromIndex and its height from the pipe's Y
    /// at that time step and node. columns is checked against the first step's path only, and later
    /// rows are read with the same column range.
    /// </summary>
    public Point3D[ , ] CreateDataArray(ref int rows, ref int columns)
    {
      if (rows > PipelayMaster.UniformDynamicPipeModel.Count || columns > PipelayMaster.UniformDynamicPipeModel[0].Path.Count)
      {
        MessageBox.Show("DynamicGeomView: CreateDataArray: array limits exceeded");
        return null;
      }
      Point3D[ , ] points = new Point3D[rows, columns];
      for (int ix = 0; ix < rows; ix++)
      {
        for (int iy = 0; iy < columns; iy++)
        {
          double valy = PipelayMaster.UniformDynamicPipeModel[ix].Path[iy].Y;
          Point valx = DynamicPipeGeomSurfaceMaster.GetPointFromIndex(ix, iy);
          points[ix, iy] = new Point3D(valx.X, valx.Y, valy);
        }
      }
      return points;
    }//end of CreateDataArray
    /// <summary>
    /// Same grid as CreateDataArray, with the axial force of each resampled point as the height.
    /// </summary>
    public Point3D[ , ] CreateAxialTextureArray(ref int rows, ref int columns)
    {
      Point3D[ , ] points = new Point3D[rows, columns];
      for (int ix = 0; ix < rows; ix++)
      {
        for (int iy = 0; iy < columns; iy++)
        {
          double valy    = PipelayMaster.UniformDynamicPipeModel[ix].AxialTexture[iy];
          Point valx = DynamicPipeGeomSurfaceMaster.GetPointFromIndex(ix, iy);
          points[ix, iy] = new Point3D(valx.X, valx.Y, valy);
        }
      }
      return points;
    
    }//end of CreateAxialTextureArray
    /// <summary>
    /// Same grid, with the moment magnitude of each resampled point as the height.
    /// </summary>
    public Point3D[ , ] CreateMomentTextureArray(ref int rows, ref int columns)
    {
      Point3D[ , ] points = new Point3D[rows, columns];
      for (int ix = 0; ix < rows; ix++)
      {
        for (int iy = 0; iy < columns; iy++)
        {
          double valy    = PipelayMaster.UniformDynamicPipeModel[ix].MomentTexture[iy];
          Point valx = DynamicPipeGeomSurfaceMaster.GetPointFromIndex(ix, iy);
          points[ix, iy] = new Point3D(valx.X, valx.Y, valy);
        }
      }
      return points;
    }//end of CreateMomentTextureArray
    /// <summary>
    /// Height is each point's Y minus the first time step's Y at the same column, so row 0 is all
    /// zero; a point at -50.0 that was at -50.4 at the start gives 0.4.
    /// </summary>
    public Point3D[ , ] CreateDisplacementTextureArray(ref int rows, ref int columns)
    {
      Point3D[ , ] points = new Point3D[rows, columns];
      for (int ix = 0; ix < rows; ix++)
      {
        for (int iy = 0; iy < columns; iy++)
        {
          double valy = PipelayMaster.UniformDynamicPipeModel[ix].Path[iy].Y - PipelayMaster.UniformDynamicPipeModel[0].Path[iy].Y; 
          Point valx = DynamicPipeGeomSurfaceMaster.GetPointFromIndex(ix, iy);

          points[ix, iy] = new Point3D(valx.X, valx.Y, valy);
        }
      }
      return points;

    }//end of CreateDisplacementTextureArray
    /// <summary>
    /// Any choice other than 1, 2 or 3 returns the freshly allocated array, whose points are all at
    /// the origin.
    /// </summary>
    public Point3D[,] loadnewtexture(ref int rows, ref int columns)
    {
      // Create Points
      Point3D[ , ] textureArrayPoints = new Point3D[rows, columns];
      int choice = DynamicPipeGeomTexture;
      switch (choice)
      {
        case 1 :
          textureArrayPoints = CreateAxialTextureArray(ref rows, ref columns);
          break;
        case 2 : 
          textureArrayPoints = CreateMomentTextureArray(ref rows, ref columns);
          break;
        case 3 :
          textureArrayPoints = CreateDisplacementTextureArray(ref rows, ref columns);
          break;
        default:
          break;  
      }
      return textureArrayPoints;
    }

    /// <summary>
    /// Pairs geometry record ix with force record ix and groups records after FirstOutputTime into
    /// time steps of numberofnodes records. TimeSteps gets every step, while DynamicPipeModel keeps
    /// only steps where rrecords % OutputTimeStep is 0: with 3 nodes and OutputTimeStep 2, records
    /// 0-2 are kept, 3-5 skipped and 6-8 kept. recordcount receives the number of kept steps.
    /// </summary>
    public void getdynamicpiperesults(ref int modelno, ref int caseno, ref int recordcount)
    {
      //send command to c++ for data request of record
      int geometryrecordcount = 0;
      int forcerecordcount    = 0;
      int record              = 0;
      int rstepcount          = 0;
      int rrecords            = 0;
      int rstep               = 0;
      double timestep         = 0;
      pldynwrapclass.wPIPE_GEOMETRY geometryrec = new pldynwrapclass.wPIPE_GEOMETRY();
      pldynwrapclass.wPIPE_FORCE    forcerec    = new pldynwrapclass.wPIPE_FORCE();
      mycppwrapobject.getgeometrycount(ref modelno, ref caseno, ref geometryrecordcount);
      mycppwrapobject.getforcecount(ref modelno, ref caseno, ref forcerecordcount);
      if (geometryrecordcount == 0)
      {
        MessageBox.Show("getdynamicpiperesults: geometry counts = " + geometryrecordcount.ToString());
        return;
      }
      if (geometryrecordcount != forcerecordcount)
      {
        MessageBox.Show("getdynamicpiperesults: geometry and force counts = " + geometryrecordcount.ToString() + " , " + forcerecordcount.ToString());
        return;
      }
      // OutputTimeStep is the divisor of the modulo tests below, so a value below 1 stops the load
      // here.
      if (PipelayMaster.OutputTimeStep < 1)
      {
        MessageBox.Show("getdynamicpiperesults: OutputTimeStep = " + PipelayMaster.OutputTimeStep.ToString());
        return;
      }

      // The three lists are emptied before reading so a new selection replaces the earlier run
      // rather than appending to it.
      PipelayMaster.TimeSteps.Clear();
      PipelayMaster.DynamicPipeModel.Clear();
      PipelayMaster.UniformDynamicPipeModel.Clear();
      PipeModel pm = new PipeModel(); 
      Point3DCollection path   = new Point3DCollection();
      Point3DCollection slopes = new Point3DCollection();
      DoubleCollection elementlengths = new DoubleCollection();
      DoubleCollection AxialTexture  = new DoubleCollection();
      DoubleCollection MomentTexture = new DoubleCollection();
      //write result data for current selected run in c++ into c#
      for (int ix = 0; ix < geometryrecordcount; ix++)
      {
        mycppwrapobject.getgeometryrecord(geometryrec, ref ix);
        mycppwrapobject.getforcerecord(forcerec, ref ix);
        if (geometryrec.TIME_STEP >= PipelayMaster.FirstOutputTime)
        {
          if (rrecords%PipelayMaster.OutputTimeStep == 0)
          {
            Point3D pathpoint;
            pathpoint = new Point3D();
            Point3D slopepoint;
            slopepoint = new Point3D();
            pathpoint.X = geometryrec.X_COORDINATE;
            pathpoint.Y = geometryrec.Y_COORDINATE;
            pathpoint.Z = geometryrec.Z_COORDINATE;
            slopepoint.X = geometryrec.DX_COORDINATE;
            slopepoint.Y = geometryrec.DY_COORDINATE;
            slopepoint.Z = geometryrec.DZ_COORDINATE;
            Vector3D pathmoment;
            pathmoment = new Vector3D();
            pathmoment.X = forcerec.X_MOMENT;
            pathmoment.Y = forcerec.Y_MOMENT;
            pathmoment.Z = forcerec.Z_MOMENT;
            float pathtension = forcerec.AXIAL_FORCE;
            path.Add(pathpoint);
            slopes.Add(slopepoint);
            elementlengths.Add(geometryrec.ELEMENT_LENGTH);
            // SpanLength ends up holding the element length of the last kept record of the step.
            pm.SpanLength = geometryrec.ELEMENT_LENGTH;
            AxialTexture.Add(pathtension);
            MomentTexture.Add(pathmoment.Length);
            timestep = geometryrec.TIME_STEP;
            record++;
            // A full step of numberofnodes records becomes one PipeModel, and its resampled copy
            // is added at the same index of UniformDynamicPipeModel.
            if (record == numberofnodes) // = EndIndex-StartIndex + 1
            {
              PipelayMaster.CurrentTimeStep = timestep;
              pm.Path = path;
              pm.SlopePath = slopes;
              pm.ElementLengths = elementlengths;
              pm.AxialTexture = AxialTexture;
              pm.MomentTexture = MomentTexture;
              PipelayMaster.DynamicPipeModel.Add(pm);
              PipelayMaster.UniformDynamicPipeModel.Add(generateuniformpipemodel(pm));
              pm = new PipeModel();
              path = new Point3DCollection();
              slopes = new Point3DCollection();;
              elementlengths = new DoubleCollection();
              AxialTexture = new DoubleCollection();
              MomentTexture = new DoubleCollection();
              record = 0;
              rstepcount++;
            }
          }
          rstep++; //results step total counter
          // Every numberofnodes processed records close a time step; a kept step must have
          // completed its model by then, otherwise the record stream is out of step and loading
          // stops.
          if (rstep%numberofnodes == 0)
          {
            if (record != 0)
            {
              MessageBox.Show("getdynamicpiperesults: invalid tcount, rcount = " + rstep.ToString() + " , "  + record.ToString());
              return;
            }
            PipelayMaster.TimeSteps.Add(timestep);
            rrecords++;
          }
        }
      }
      // Expected kept steps are TimeSteps.Count divided by OutputTimeStep, rounded up: 5 steps
      // with OutputTimeStep 2 give 2 + 1 = 3, steps 0, 2 and 4. A mismatch is only reported;
      // recordcount is still set.
      int uniformloadcount = PipelayMaster.TimeSteps.Count/PipelayMaster.OutputTimeStep;
      if (PipelayMaster.TimeSteps.Count%PipelayMaster.OutputTimeStep != 0)
        uniformloadcount++;
      if (uniformloadcount != PipelayMaster.DynamicPipeModel.Count)
      {
        MessageBox.Show("getdynamicpiperesults: invalid time step count");
        Console.WriteLine("getdynamicpiperesults:        TimeSteps.Count = " + PipelayMaster.TimeSteps.Count.ToString());
        Console.WriteLine("getdynamicpiperesults:         OutputTimeStep = " + PipelayMaster.OutputTimeStep.ToString());
        Console.WriteLine("getdynamicpiperesults: DynamicPipeModel.Count = " + PipelayMaster.DynamicPipeModel.Count.ToString());
        Console.WriteLine("getdynamicpiperesults:            outputcount = " + uniformloadcount.ToString());
      }
      recordcount = rstepcount;
    }//end of getdynamicpiperesults
    /// <summary>
    /// Resamples one time step into points spaced evenly in X, at most 2 * pathcount in total. For
    /// each pair of nodes it steps localX downward from the first node's X, finds the local arc
    /// length whose cubic curve X equals localX by root search, and interpolates axial and moment
    /// values at that arc length. The first and last nodes are always kept.
    /// </summary>
    private PipeModel generateuniformpipemodel(PipeModel pm)
    {
      PipeModel upm = new PipeModel();
      //capture collections counts
      int pathcount  = pm.Path.Count;
      int slopecount = pm.SlopePath.Count;
      if (pathcount == 0 || slopecount == 0 || pathcount != slopecount)
      {
        MessageBox.Show("generateuniformpipemodel: path or slope invalid");
        return upm;
      }
      int interpol = 2; //use 2-pt collocation for now
      double length = pm.Path.Min(p => p.X);
      // Step size is the X span over twice the node count: X from 0 to 100 with 50 nodes gives 100
      // / 100 = 1.0.
      double unfminln = (pm.Path.Max(p => p.X) - length)/(interpol*pathcount);
      if (unfminln <= 0.0)
      {
        MessageBox.Show("generateuniformpipemodel: deltaX = " + unfminln.ToString());
        return upm;
      }
      upm.Path.Add(pm.Path[0]);
      upm.AxialTexture.Add(pm.AxialTexture[0]);
      upm.MomentTexture.Add(pm.MomentTexture[0]);

      double unextr = 0.0;
      int nuni = 1;
      for (int ix = 0; ix < pathcount-1; ix++)
      {
        double localsl = pm.ElementLengths[ix];    //current element length
        double locals2 = pm.ElementLengths[ix+1];      //next element length
        double localxs = pm.Path[ix].X;           //current x-coordinate
        double localxe = pm.Path[ix+1].X;         //next x-coordinate
        double localss    = locals2 - localsl;               //delta ss
        double localdx    = localxs - localxe;               //local delta x-span
        this.localss  = localss;
        node01    = pm.Path[ix];
        slope01   = pm.SlopePath[ix];
        node02    = pm.Path[ix+1];
        slope02   = pm.SlopePath[ix+1];
        // unextr carries the gap left after the last sample of the previous segment, so the next
        // sample is always one step below the previous one even across a node.
        localX    = localxs - unfminln + unextr;          //first uniform x-coordinate
        // When the carried gap reaches past this whole segment no sample falls in it, and the
        // segment's X length is added to the gap.
        if (localX < localxe)
          unextr = unextr + localdx;
        // nuni counts points already stored, so interior samples stop at 2 * pathcount - 1 points,
        // leaving room for the final node.
        for (;(localX >= localxe && nuni < (interpol*pathcount)-1); localX = localX - unfminln)
        {
          unextr = localX - localxe; 
          double rootL0  = 0.0;//bracket
          double rootL1  = localss;
          double xlowpos = localX;
          // The bracket is 0 to localss, the difference between the two nodes' element lengths;
          // findroot needs the curve's X minus localX to change sign across it.
          double rootl   = findroot(this.searcharclength, rootL0, rootL1, 0.0000001, xlowpos);
          Point3D upmp   = getpipecoordinate(rootl);
          upm.Path.Add(upmp);
          upm.AxialTexture.Add(interpolate(rootl, localss, pm.AxialTexture[ix], pm.AxialTexture[ix+1]));
          upm.MomentTexture.Add(interpolate(rootl, localss, pm.MomentTexture[ix], pm.MomentTexture[ix+1]));
          nuni++;
        }
        if (interpol*pathcount == upm.Path.Count)
          return upm;
      }//end of ix= pathcount
      upm.Path.Add(pm.Path[pathcount-1]);
      upm.AxialTexture.Add(pm.AxialTexture[pathcount-1]);
      upm.MomentTexture.Add(pm.MomentTexture[pathcount-1]);
      return upm;
    }//end of generateuniformpipemodel
    /// <summary>
    /// Cubic Hermite basis: at s = 0 the weights are 1, 0, 0, 0 and at s = 1 they are 0, 0, 1, 0,
    /// so the curve passes through both nodes; the second and fourth weights scale the end
    /// tangents.
    /// </summary>
    private void interpolatingfunctions(double s, double[] poly)
    {
      poly[0] = 1.0-3.0*Math.Pow(s, 2.0)+2*Math.Pow(s, 3);
      poly[1] = s-2.0*Math.Pow(s, 2.0)+Math.Pow(s, 3);
      poly[2] = 3.0*Math.Pow(s, 2.0)-2.0*Math.Pow(s, 3);
      poly[3] = Math.Pow(s, 3)-Math.Pow(s, 2);
    }
    /// <summary>
    /// Evaluates the Hermite curve of the current segment at arc length s, scaled to 0..1 by
    /// localss, with each slope multiplied by localss as its tangent; s = 0 returns node01 and s =
    /// localss returns node02. A negative s or a non-positive localss returns the origin after a
    /// message.
    /// </summary>
    public Point3D getpipecoordinate (double s)
    {
      double ss = localss;  // 2 - 1 of discrete piece
      if (s < 0 || ss <= 0)
      {
        MessageBox.Show("getcoordinate: s,ss = " + s.ToString() + " , " + ss.ToString());
        return new Point3D();
      }
      Point3D n1 = node01;
      Point3D f1 = slope01;  //magnitudes usually exceed ss
      Point3D n2 = node02;
      Point3D f2 = slope02;
      double scaleds = s/ss;
      Point3D LimitPoint;
      LimitPoint = new Point3D();
      //compute interpolation polynomial coefficients
      double[] poly = new double[4];
      double xn1 = n1.X;
      double xf1 = ss*f1.X;
      double xn2 = n2.X;
      double xf2 = ss*f2.X;

      double yn1 = n1.Y;
      double yf1 = ss*f1.Y;
      double yn2 = n2.Y;
      double yf2 = ss*f2.Y;

      double zn1 = n1.Z;
      double zf1 = ss*f1.Z;
      double zn2 = n2.Z;
      double zf2 = ss*f2.Z;

      
      interpolatingfunctions(scaleds, poly);
      LimitPoint.X = poly[0]*xn1+poly[1]*xf1+poly[2]*xn2+poly[3]*xf2;
      LimitPoint.Y = poly[0]*yn1+poly[1]*yf1+poly[2]*yn2+poly[3]*yf2;
      LimitPoint.Z = poly[0]*zn1+poly[1]*zf1+poly[2]*zn2+poly[3]*zf2;
      
      return LimitPoint;
    }//end of getpipecoordinate
    /// <summary>
    /// Gives the root search the X of the curve point at arc length es.
    /// </summary>
    private double searcharclength(double es)
    {
      //gets the x-coordinate only
      Point3D xg = getpipecoordinate(es);
      return xg.X;
    }

    /// <summary>
    /// Linear interpolation: s 2 with ss 4 between 10 and 20 gives 15; a zero ss returns 0, not
    /// value1.
    /// </summary>
    private double interpolate(double s, double ss, double value1, double value2)
    {
      if (ss == 0)
        return 0.0;
      else
        return value1+(s/ss)*(value2-value1);
    }
    /// <summary>
    /// Finds x in [left, right] where f(x) equals target, discarding the iteration count and error
    /// estimate from Brent.
    /// </summary>
    public double findroot(FunctionOfOne f, double left = 0.0, double right = 1.0,
                           double tolerance = 0.000001, double target = .5)
    {
      int iterationsUsed;
      double errorEstimate;  
      return Brent(f, left, right, tolerance, target, out iterationsUsed, out errorEstimate);
    }
    /// <summary>
    /// Brent's root search on g(x) - target: it keeps b as the best estimate, a as the previous one
    /// and c on the other side of the root, and tries inverse quadratic or secant steps, falling
    /// back to bisection. A bad tolerance or a bracket without a sign change returns 0.0, which
    /// cannot be told apart from a root at 0.
    /// </summary>
    public double Brent(FunctionOfOne g, double left, double right, double tolerance,
                        double target, out int iterationsUsed, out double errorEstimate)
    {
      double a = left;       // (a,b) always brackets target
      double b = right;
      double tol = tolerance;

      if (tol <= 0.0)
      {
        MessageBox.Show(String.Format("Tolerance = {0}", tol.ToString()));
        iterationsUsed = 0;
        errorEstimate = 0.0;
        return 0.0;
      }
      errorEstimate = Double.MaxValue;
      //transform function into root-seeking function
      FunctionOfOne f = (double x) => g(x) - target;


      double c;
      double d;
      double e;
      double fa;
      double fb;
      double fc;
      double p;
      double q;
      double r;
      double s;
      double tol1;

      // Initial evaluations

      iterationsUsed = 0;
      fa = f(a);
      fb = f(b);
      if (fa*fb > 0)
      {
        MessageBox.Show("Invalid starting bracket. a, b = " + a.ToString() + " , " + b.ToString());
        MessageBox.Show("Invalid starting bracket. fa, fb = " + fa.ToString() + " , " + fb.ToString());
        iterationsUsed = 0;
        errorEstimate = 0.0;
        return 0.0; // Function(a), Function(b) don't bracket the root
      }
      while (true)
      {
        c  = a;
        fc = fa;
        d  = b - a;
        e  = d;

        do // Loop for inverse quadratic interpolation
        {
          // Swaps so that b always holds the point with the smaller function value.
          if (Math.Abs(fc) < Math.Abs(fb))
          {
            a  = b;
            b  = c;
            c  = a;
            fa = fb;
            fb = fc;
            fc = fa;
          }

          // convergence test
          iterationsUsed++;
          // Mixes relative and absolute tolerance: tolerance 1e-7 at b = 10 gives 2e-6 + 1e-7 =
          // 2.1e-6.
          tol1 = 2*tol*Math.Abs(b) + tol;
          errorEstimate  = 0.5*(c - b);
          // Written with a negation so that a NaN half-interval also counts as converged.
          if (!(Math.Abs(errorEstimate) > tol1) || fb == 0)
          {
            // Convergence has been achieved: the last function value has acceptably small magnitude
            return b;
          }
          // Falls back to bisection when the step before was already within tolerance or the
          // function value did not shrink.
          if (Math.Abs(e) < tol1 || Math.Abs(fa) <= Math.Abs(fb))
          {
            d = e = errorEstimate;   // Bisection method for slow convergence
          }
          else
          {
            s = fb/fa;   // Attempt inverse quadratic interpolation
            // With only two distinct points the step is a secant step; with three it is inverse
            // quadratic interpolation.
            if (a == c)
            {
              p = 2*errorEstimate*s;
              q = 1 - s;
            }
            else
            {
              q = fa/fc;
              r = fb/fc;
              p = s*(2*errorEstimate*q*(q - r) - (b - a)*(r - 1));
              q = (q - 1)*(r - 1)*(s - 1);
            }

            // p is made positive and the sign moved to q, so the acceptance test below compares
            // magnitudes.
            if (p > 0)
              q = -q;
            else
              p = -p;

            s = e;
            e = d;

            // Accept interpolation if in bounds, otherwise bisect
            if (2*p < 3*errorEstimate*q - Math.Abs(tol1*q) && p < Math.Abs(.5*s*q))
              d = p/q;
            else
              d = e = errorEstimate;
          }
          //Backup old values
          a = b;
          fa = fb;

          // Evaluate next function point
          if (Math.Abs(d) > tol1)
            b += d;
          else if (errorEstimate > 0)
            b += tol1;
          else
            b -= tol1;

          // After 50 iterations the current b is returned without a further evaluation.
          if (iterationsUsed == 50)
          {
            return b;
          }
          fb = f(b);//subtract target

          // Exit loop if fb, fc, are same sign
          if (fb > 0)
          {
            if (fc > 0)
              break;
          }
          else if (fb <= 0 && fc <= 0)
            break;
        }
        while (true);
      }
    }//end of brent method
    /// <summary>
    /// Rebuilds the barge motion lists: after FirstOutputTime every OutputTimeStep-th record
    /// becomes one rotation and translation. Each record is converted from Euler angles to
    /// axis-angle. Only section 0 is accepted, and any other section in a kept record stops the
    /// load with the lists partly filled.
    /// </summary>
    public void getdynamicstingerbargemotion(ref int modelno, ref int caseno, ref int recordcount)
    {
      //send command to c++ for data request of record
      int count = 0;
      int forcerecordcount = 0;
      int record = 0;
      int totalrecords = 0;
      pldynwrapclass.wSTINGER_BARGE_MOTION tstingerbargerecord = new pldynwrapclass.wSTINGER_BARGE_MOTION();

      PipelayMaster.BargeModel.BargeRotation.Clear();
      PipelayMaster.BargeModel.BargeTranslation.Clear();
      foreach (StingerSectionModel section in PipelayMaster.StingerModel.Sections)
      {
        section.SectionRotation.Clear();
        section.SectionTranslation.Clear();
      }
      mycppwrapobject.getstingerbargemotioncount(ref modelno, ref caseno, ref count);
      if (count == 0)
      {
        MessageBox.Show("getdynamicstingerbargemotion: stinger motion count = " + count.ToString());
        return;
      }
      if (PipelayMaster.OutputTimeStep <= 0)
      {
        MessageBox.Show("getdynamicstingerbargemotion: OutputTimeStep = " + PipelayMaster.OutputTimeStep.ToString());
        return;
      }

      for (int ix = 0; ix < count; ix++)
      {
        mycppwrapobject.getstingerbargemotionrecord(tstingerbargerecord, ref ix);
        totalrecords++;
        if (tstingerbargerecord.TIME_STEP >= PipelayMaster.FirstOutputTime)
        {
          // The modulo counts records after FirstOutputTime: with OutputTimeStep 2, records 0, 2
          // and 4 are kept.
          if (forcerecordcount%PipelayMaster.OutputTimeStep == 0)
          {
            int sectionnumber = tstingerbargerecord.SECTION_NUMBER;
            double angle = 0.0;
            Vector3D axis;
            axis = new Vector3D();
            Vector3D euler = new Vector3D(tstingerbargerecord.PITCH,
                                          tstingerbargerecord.ROLL,
                                          tstingerbargerecord.YAW);
            Vector3D translation = new Vector3D(tstingerbargerecord.CC_X,
                                                tstingerbargerecord.CC_Y,
                                                tstingerbargerecord.CC_Z);

            eulertorotation(ref euler, ref axis, ref angle);
            // AxisAngleRotation3D takes its angle in degrees, which eulertorotation returns.
            AxisAngleRotation3D barge_axis_rotation = new AxisAngleRotation3D(axis, angle);
            TranslateTransform3D barge_translation = new TranslateTransform3D(translation);

            if (sectionnumber == 0) //BargeRotation
            {
              PipelayMaster.BargeModel.BargeRotation.Add(barge_axis_rotation);
              PipelayMaster.BargeModel.BargeTranslation.Add(barge_translation);
              record++;
            }
            else
            {
              MessageBox.Show("getdynamicstingerbargemotion: stinger seq = " + sectionnumber.ToString());
              return;
            }//end of sectionnumber
          }
          forcerecordcount++;
        }
      }
      recordcount = PipelayMaster.BargeModel.BargeRotation.Count;
    }//end of getdynamicstingerbargemotion

    /// <summary>
    /// Replaces ElementData with one entry per element and NodeNumbers with each element's first
    /// node plus the last element's second node, so n elements give n + 1 node numbers.
    /// </summary>
    public void getelementdata(ref int modelno, ref int count)
    {
      int elementcount = 0;
      mycppwrapobject.getelementdatacount(ref modelno, ref elementcount);
      if (elementcount == 0)
      {
        MessageBox.Show("getelementdata: element count = " + elementcount.ToString());
        return;
      }
      pldynwrapclass.wELEMENT_DATA elementrec = new pldynwrapclass.wELEMENT_DATA();
      ElementData.Clear();
      PipelayMaster.NodeNumbers.Clear();
      for (int ix = 0; ix < elementcount; ix++)
      {
        mycppwrapobject.getelementdatarecord(elementrec, ref ix);
        ElementDataRecord element = new ElementDataRecord();
        element.ModelNumber       = elementrec.MODEL_NUMBER;
        element.ElementNumber     = elementrec.ELEMENT_NUMBER;
        element.FirstNode         = elementrec.FIRST_NODE;
        element.SecondNode        = elementrec.SECOND_NODE;
        element.PipeClass         = elementrec.PIPE_CLASS;
        element.UniformLoadClass  = elementrec.UNIFORM_LOAD_CLASS;
        element.DiscreteForceClass= elementrec.DISCRETE_FORCE_CLASS;
        element.BuoyClass         = elementrec.BUOY_CLASS;
        element.SeabedSet         = elementrec.SEABED_SET;  
        element.ForceLocation     = elementrec.FORCE_LOCATION;
        element.BuoyLocation      = elementrec.BUOY_LOCATION;
        // Truncates to two decimals: 12.3456 becomes 1234 / 100 = 12.34, and the cast cuts
        // negative values toward zero.
        element.ElementLength     = ((int)(100.0 * elementrec.ELEMENT_LENGTH))/100.0;
        element.Label             = elementrec.LABEL;
        ElementData.Add(element);
        PipelayMaster.NodeNumbers.Add(elementrec.FIRST_NODE);
      }
      PipelayMaster.NodeNumbers.Add(elementrec.SECOND_NODE);
    }

    /// <summary>
    /// Clears the node chart, lists every node as selectable and selects the node at the last path
    /// index; that setter adds it to the plotted nodes through addnodetimeseries, and the chart is
    /// rebuilt once more here.
    /// </summary>
    public void loadnodeinput()
    {
      //clear out old input on new run
      DynamicNodeSeriesMaster.MyChartStyle  = new ChartStyleGridlines();
      DynamicNodeSeriesMaster.MyChartLegend = new Legend();
      DynamicNodeSeriesMaster.MyChartSeries = new List<DataSeries>();
      DynamicNodeSeriesMaster.TimeSeriesNodeArray.Clear();
      DynamicNodeSeriesMaster.TimeSeriesInputArray.Clear();
      foreach (int noderecord in PipelayMaster.NodeNumbers)
      {
        DynamicNodeSeriesMaster.TimeSeriesInputArray.Add(noderecord);
      }
      int lengthindex = PipelayMaster.DynamicPipeModel[0].Path.Count-1;
      //select last record by default
      SelectedNodeNumber = PipelayMaster.NodeNumbers[lengthindex];
      loadnodetimeseries();
    }//end of loadnodeinput
    /// <summary>
    /// A node already plotted is not added twice; the chart is rebuilt either way.
    /// </summary>
    public void addnodetimeseries()
    {
      int seriesarraycount = PipelayMaster.DynamicPipeModel[0].Path.Count;
      foreach (int series in DynamicNodeSeriesMaster.TimeSeriesNodeArray)
      {
        if (SelectedNodeNumber == series)
        {
          loadnodetimeseries();
          return;
        }
      }
      DynamicNodeSeriesMaster.TimeSeriesNodeArray.Add(SelectedNodeNumber);
      loadnodetimeseries();
    }//end of addnodetimeseries
    /// <summary>
    /// Builds one series per plotted node, cycling markers through all symbol types and line
    /// patterns through all but the first. timecount is the kept-step count minus one, so the
    /// series hold that many points. The Y range buffers by 10% of the spread and rounds outward.
    /// </summary>
    public void loadnodetimeseries()
    {
      //each time series input array item is a time step in selecteddynamicrun from zero-start
      Legend nodechartlegend    = new Legend();
      ChartStyleGridlines nodechartstyle = new ChartStyleGridlines();
      List<DataSeries> nodeseries     = new List<DataSeries>();
      int markercount                 = Enum.GetNames(typeof(Symbols.SymbolTypeEnum)).Length;
      int patterncount                = Enum.GetNames(typeof(DataSeries.LinePatternEnum)).Length-1;

      //PipeDynamics is the time series run from time zero to max step by output frequency
      int timecount    = PipelayMaster.DynamicPipeModel.Count-1;
      int snodecount   = PipelayMaster.DynamicPipeModel[0].Path.Count;
      int counter      = 0;
      foreach (int noderecord in DynamicNodeSeriesMaster.TimeSeriesNodeArray)
      {
        DataSeries nodepoints = new DataSeries();
        // The node number's position in the input list is its index in each path; IndexOf gives -1
        // for a missing node.
        int indexpath = DynamicNodeSeriesMaster.TimeSeriesInputArray.IndexOf(noderecord);

        nodepoints.Symbols.BorderColor = Brushes.Blue;
        nodepoints.Symbols.SymbolType  = (Symbols.SymbolTypeEnum)(counter % markercount);
        nodepoints.Symbols.FillColor   = Brushes.Yellow;
        nodepoints.LineColor           = Brushes.Blue;
        nodepoints.LinePattern         = (DataSeries.LinePatternEnum)(counter % patterncount + 1);
        nodepoints.LineThickness       = 2.0;
        nodepoints.SeriesName          = "Node = " + noderecord.ToString("D");
        //detemine time series array and array of selected record
        Polyline nodedatapoints = CreateNodeTimeSeriesData(ref timecount, ref indexpath);
        if (nodedatapoints == null) return;
        nodepoints.LineSeries  = nodedatapoints;
        nodepoints.LineSymbolSeries = nodedatapoints;
        double testmin = nodedatapoints.Points.Min(p => p.Y);
        double testmax = nodedatapoints.Points.Max(p => p.Y);
        // The limits only widen across rebuilds, so a removed or replaced series can leave the Y
        // range wider than the current data.
        nodetimeseriesMin = Math.Min(nodetimeseriesMin, testmin);
        nodetimeseriesMax = Math.Max(nodetimeseriesMax, testmax);
        nodeseries.Add(nodepoints);
        counter++;
      }//end of foreach
      DynamicNodeSeriesMaster.MyChartSeries = nodeseries;
      nodechartlegend.IsLegend           = true;
      nodechartlegend.IsBorder           = true;
      nodechartlegend.LegendPosition     = Legend.LegendPositionEnum.NorthEast;
      DynamicNodeSeriesMaster.MyChartLegend = nodechartlegend;
      nodechartstyle.Title               = "--- Node Y Displacement Time Series ---";
      nodechartstyle.XLabel              = "Time";
      nodechartstyle.Xmin                = PipelayMaster.TimeSteps[0];
      // The time of the last plotted step: 3 kept steps and OutputTimeStep 2 give timecount 2 and
      // index 3.
      nodechartstyle.Xmax                = PipelayMaster.TimeSteps[timecount*PipelayMaster.OutputTimeStep-1];
      if (nodetimeseriesMin == 0.0 && nodetimeseriesMax == 0.0 || nodetimeseriesMax < nodetimeseriesMin)
      {
        nodechartstyle.Ymin              = 0.0;
        nodechartstyle.Ymax              = 10.0;
      }
      else
      { 
        //establish easy scale values
        double scalebuffer = 0.1*(nodetimeseriesMax - nodetimeseriesMin);
        double ystart      = Math.Floor(nodetimeseriesMin - scalebuffer);
        double yend        = Math.Ceiling(nodetimeseriesMax + scalebuffer);
        if (scalebuffer > 0.025 * (ystart + yend))
        {
          nodechartstyle.Ymin = ystart;
          nodechartstyle.Ymax = yend;
        }
        else
        {
          nodechartstyle.Ymin = 0.95 * ystart;
          nodechartstyle.Ymax = 1.05 * yend;
        }
      }
      nodechartstyle.XTick               = 2.0;
      nodechartstyle.YTick               = (nodechartstyle.Ymax - nodechartstyle.Ymin)/5.0;
      nodechartstyle.GridlinePattern     = ChartStyleGridlines.GridlinePatternEnum.Dot;
      nodechartstyle.GridlineColor       = Brushes.Black;
      DynamicNodeSeriesMaster.MyChartStyle  = nodechartstyle;
    } //end of loadnodetimeseries
    /// <summary>
    /// Each point is the time of kept step ix, found at TimeSteps[ix * OutputTimeStep], against the
    /// node's Y change from the static pipe path, or from the first dynamic step when no static
    /// case is loaded.
    /// </summary>
    public Polyline CreateNodeTimeSeriesData(ref int timeindex, ref int nodeindex)
    {
      if (timeindex > PipelayMaster.DynamicPipeModel.Count || nodeindex > PipelayMaster.DynamicPipeModel[0].Path.Count)
      {
        MessageBox.Show("CreateNodeTimeSeriesData: array limits exceeded");
        Console.WriteLine("CreateNodeTimeSeriesData: timeindex = " + timeindex.ToString() + " DynamicPipeModel.Count =" + PipelayMaster.DynamicPipeModel.Count.ToString());
        Console.WriteLine("CreateNodeTimeSeriesData: nodeindex = " + nodeindex.ToString() + "             Path.Count =" + PipelayMaster.DynamicPipeModel[0].Path.Count.ToString());
        return null;
      }
      Polyline nodepoints = new Polyline();
      for (int ix = 0; ix < timeindex; ix++)
      {
        double localx = PipelayMaster.TimeSteps[ix*PipelayMaster.OutputTimeStep];
        double localy = 0.0;
        if (staticrunloaded) 
        {
          localy = PipelayMaster.DynamicPipeModel[ix].Path[nodeindex].Y - PipelayMaster.PipeModel.Path[nodeindex].Y;
        }
        else
        { 
          localy = PipelayMaster.DynamicPipeModel[ix].Path[nodeindex].Y - PipelayMaster.DynamicPipeModel[0].Path[nodeindex].Y;
        }
        nodepoints.Points.Add(new Point(localx, localy) );
      }
      return nodepoints;
    }
    /// <summary>
    /// Reads the roller set: a sequence of 0 or less means a barge roller, anything else a stinger
    /// roller, which must belong to section 1. Roller sets must match the barge or section set from
    /// getstingerbargedata; a mismatch stops the load with lists partly filled. Axis vectors with a
    /// negative Y are reversed, so Y is never negative.
    /// </summary>
    public void getrollerdata(ref int rmodelno, ref int rcaseno, ref int brcount, ref int srcount)
    {
      //Roller inputs
      int elementcount = 0;
      int rollermodelno = rmodelno;
      int rollercaseno = rcaseno;
      double xnoderight = 0.0;
      mycppwrapobject.getrollersetcount(ref rollermodelno, ref rollercaseno, ref elementcount);
      if (elementcount == 0)
      {
        MessageBox.Show("getrollerdata: roller count = " + elementcount.ToString());
        return;
      }
      pldynwrapclass.wROLLER_DATA rollerrec = new pldynwrapclass.wROLLER_DATA();
      int bargerollercount = 0;
      int stingerrollercount = 0;
      PipelayMaster.BargeModel.RollerCoordinates.Clear();
      PipelayMaster.BargeModel.RollerAxisVectors.Clear();
      PipelayMaster.RollerNumbers.Clear();
      for (int ix = 0; ix < elementcount; ix++)
      {
        mycppwrapobject.getrollerdatarecord(rollerrec, ref ix);
        int stingerseq         = rollerrec.STINGER_SEQUENCE;
        Point3D localcoord     = new Point3D(rollerrec.X_LOCAL, 
                                             rollerrec.Y_LOCAL, 0.0);
        Vector3D localaxis     = new Vector3D(rollerrec.AXIS_X_VECTOR, 
                                              rollerrec.AXIS_Y_VECTOR, 
                                              rollerrec.AXIS_Z_VECTOR);
        if (rollerrec.AXIS_Y_VECTOR < 0.0)
        {
          localaxis = - localaxis;
        }
        if (stingerseq <= 0)
        {
          if (rollerrec.ROLLER_SET != PipelayMaster.BargeModel.rollerset)
          { 
            MessageBox.Show("getrollerdata: roller sets mismatch = " + rollerrec.ROLLER_SET.ToString() + " , " + PipelayMaster.BargeModel.rollerset.ToString());
            return;
          }
          PipelayMaster.BargeModel.RollerCoordinates.Add(localcoord);
          PipelayMaster.BargeModel.RollerAxisVectors.Add(localaxis);
          bargerollercount++;
        }
        else
        {
          if (stingerseq > PipelayMaster.StingerModel.NumberOfSections)
          {
            MessageBox.Show("getrollerdata: NumberOfSections exceeded = " + stingerseq.ToString());
            return;
          }
          if (rollerrec.ROLLER_SET != PipelayMaster.StingerModel.Sections[stingerseq-1].rollerset)
          { 
            MessageBox.Show("getrollerdata: roller sets mismatch = " + rollerrec.ROLLER_SET.ToString() + " , " + PipelayMaster.StingerModel.Sections[stingerseq-1].rollerset.ToString());
            return;
          }
          if (stingerseq != 1)
          {
            MessageBox.Show("getrollerdata: invalid stingerseq = " + stingerseq.ToString());
            return;
          }
          PipelayMaster.StingerModel.Sections[stingerseq-1].RollerCoordinates.Add(localcoord);
          PipelayMaster.StingerModel.Sections[stingerseq-1].RollerAxisVectors.Add(localaxis);
          PipelayMaster.StingerModel.Sections[stingerseq-1].RollerCount = PipelayMaster.StingerModel.Sections[stingerseq-1].RollerCoordinates.Count;
          // lastrollerx becomes the largest stinger roller X, starting from 0 so negative X values
          // never replace it; loadstaticpipeoverbandmoment scales its cutoff from it.
          if (xnoderight < localcoord.X)
            xnoderight = localcoord.X;
          stingerrollercount++;
        }
        PipelayMaster.RollerNumbers.Add(ix+1);
      }
      // Sections[0] exists only after getstingerbargedata has added its section.
      PipelayMaster.StingerModel.Sections[0].lastrollerx = xnoderight;
      //Roller totalled inventory
      PipelayMaster.BargeModel.RollerCount = bargerollercount;
      numberofrollers = bargerollercount + stingerrollercount;
      brcount         = bargerollercount;
      srcount         = stingerrollercount;
      
    }
    /// <summary>
    /// Keeps force records after twice the initial static time step; any record skipped leaves
    /// RollerForces shorter than numberofrollers, which loadstaticrollerforce then reports.
    /// </summary>
    public void getstaticrollerforces(ref int rmodelno, ref int rcaseno, ref int rcount)
    {
      int elementcount = 0;
      pldynwrapclass.wROLLER_FORCES rollerrec = new pldynwrapclass.wROLLER_FORCES();
      PipelayMaster.RollerForces.Clear();
      mycppwrapobject.getrollerforcecount(ref rmodelno, ref rcaseno, ref elementcount);
      if (elementcount != numberofrollers)
      {
        MessageBox.Show("getstaticrollerforces: rollercount mismatch = " + elementcount.ToString());
        return;
      }
      for (int ix = 0; ix < elementcount; ix++)
      {
        mycppwrapobject.getrollerforcerecord(rollerrec, ref ix);
        if (rollerrec.TIME_STEP > 2.0*initialstatictimestep)
        {
          Vector3D localforce = new Vector3D(rollerrec.X_FORCE,
                                             rollerrec.Y_FORCE,
                                             rollerrec.Z_FORCE);
          PipelayMaster.RollerForces.Add(localforce);
        }
      }
    }
    /// <summary>
    /// Groups records after FirstOutputTime into blocks of numberofrollers, one block per time
    /// step, and keeps every OutputTimeStep-th block: with 4 rollers and OutputTimeStep 3, blocks
    /// 0, 3 and 6 are kept. A partial block left at the end is reported after rcount is set.
    /// </summary>
    public void getdynamicrollerforces(ref int rmodelno, ref int rcaseno, ref int rcount)
    {
      int elementcount = 0;
      int record = 0;
      int rstepcount = 0;
      int rrecords = 0;
      pldynwrapclass.wROLLER_FORCES rollerrec = new pldynwrapclass.wROLLER_FORCES();
      mycppwrapobject.getrollerforcecount(ref rmodelno, ref rcaseno, ref elementcount);
      PipelayMaster.DynamicRollerForces.Clear();
      List<Vector3D> dynamicforces = new List<Vector3D>();
      for (int ix = 0; ix < elementcount; ix++)
      {
        mycppwrapobject.getrollerforcerecord(rollerrec, ref ix);
        if (rollerrec.TIME_STEP >= PipelayMaster.FirstOutputTime)
        {
          Vector3D localforce = new Vector3D(rollerrec.X_FORCE,
                                             rollerrec.Y_FORCE,
                                             rollerrec.Z_FORCE);
          dynamicforces.Add(localforce);
          record++;
          if (record == numberofrollers)
          {
            if (rstepcount % PipelayMaster.OutputTimeStep == 0)
            {
              PipelayMaster.DynamicRollerForces.Add(dynamicforces);
              rrecords++;
            }
            dynamicforces = new List<Vector3D>();
            record = 0;
            rstepcount++;
          }
        }
      }
      rcount = rrecords;
      if (record != 0)
      {
        MessageBox.Show("getdynamicrollerforces: TimeSteps mismatch = " + rrecords.ToString());
        return;
      }
    }//end of getdynamicrollerforces
    /// <summary>
    /// Draws one bar per roller force magnitude at X 1 to n; a zero is added at each end so the
    /// bars sit inside X 0 to n + 1 and the Y range always includes zero. Only indices 0 to n are
    /// plotted, so the trailing zero only affects the range.
    /// </summary>
    public void loadstaticrollerforce()
    {
      if (PipelayMaster.RollerForces.Count != numberofrollers)
      {
        MessageBox.Show("loadstaticrollerforce: roller number mismatch");
        Console.WriteLine("loadstaticrollerforce:    DataMaster = " + numberofrollers.ToString());
        Console.WriteLine("loadstaticrollerforce: PipelayMaster = " + PipelayMaster.RollerForces.Count.ToString());
        return;
      }
      List<double> forcearray = new List<double>();
      forcearray.Add(0.0);
      for (int ix = 0; ix < numberofrollers; ix++)
      {
        double force = PipelayMaster.RollerForces[ix].Length;
        forcearray.Add(force);
      }
      forcearray.Add(0.0);
      double minv = forcearray.Min();
      double maxv = forcearray.Max();
      if (minv == 0.0 && maxv == 0.0 || maxv <= minv)
      {
        minv = 0.0;
        maxv = 10.0;
      }
      else
      { 
        minv    = getminscale(ref minv);
        maxv    = getmaxscale(ref maxv);
      }

      ChartStyleGridlines barchartstyle = new ChartStyleGridlines();
      barchartstyle.Title                = "   --- Roller Loads ---";
      barchartstyle.XLabel               = "Roller Number";
      barchartstyle.Xmin                 = 0.0;
      barchartstyle.Xmax                 = numberofrollers+1;
      barchartstyle.Ymin                 = minv;
      barchartstyle.Ymax                 = maxv;
      barchartstyle.XTick                = 1.0;
      barchartstyle.YTick                = Math.Abs((barchartstyle.Ymax - barchartstyle.Ymin)/10.0);
      barchartstyle.GridlinePattern      = ChartStyleGridlines.GridlinePatternEnum.Dot;
      barchartstyle.GridlineColor        = Brushes.Black;
      barchartstyle.BarWidth             = 0.5;
      barchartstyle.BarBrush             = Brushes.LightGreen;
      StaticRollerForcesBarMaster.MyBarChartStyle     = barchartstyle;
      StaticRollerForcesBarMaster.MyBarChartSeries.Clear();
      StaticRollerForcesBarMaster.MyBarChartStyle.BackupDataList.Clear();
      DataSeries rollerseries = new DataSeries();
      rollerseries.Symbols.BorderColor = Brushes.DarkGreen;
      rollerseries.Symbols.SymbolType  = Symbols.SymbolTypeEnum.Diamond;
      rollerseries.Symbols.FillColor   = Brushes.Yellow;
      rollerseries.LineColor           = Brushes.Blue;
      rollerseries.LineThickness       = 2.0;
      rollerseries.SeriesName          = "Roller Loads";
      for (int ix = 0; ix < numberofrollers+1; ix++)
      {
        double x = ix;
        double y = forcearray[ix];
        rollerseries.LineSeries.Points.Add(new Point(x, y));
      }
      // The chart redraws as the series arrive, and draws the style's series: those go first.
      StaticRollerForcesBarMaster.MyBarChartStyle.BackupDataList.Add(rollerseries);
      StaticRollerForcesBarMaster.MyBarChartSeries = new List<DataSeries> { rollerseries };
    }//end of loadstaticrollerforce
    /// <summary>
    /// Resets the roller chart, lists the roller numbers and sets a default selection, which adds
    /// that roller through addrollertimeseries before the chart is rebuilt. The default is index
    /// Count - 2: with rollers 1 to 6 it is roller 5.
    /// </summary>
    public void loadrollerinput()
    {
      //clear out old input on new run
      DynamicRollerSeriesMaster.MyChartStyle  = new ChartStyleGridlines();
      DynamicRollerSeriesMaster.MyChartLegend = new Legend();
      DynamicRollerSeriesMaster.MyChartSeries = new List<DataSeries>();
      DynamicRollerSeriesMaster.TimeSeriesNodeArray.Clear();
      DynamicRollerSeriesMaster.TimeSeriesInputArray.Clear();
      foreach (int rollerrecord in PipelayMaster.RollerNumbers)
      {
        DynamicRollerSeriesMaster.TimeSeriesInputArray.Add(rollerrecord);
      }
      int forceindex = PipelayMaster.RollerNumbers.Count-1;
      //select last record by default
      SelectedRollerNumber = PipelayMaster.RollerNumbers[forceindex-1];
      loadrollertimeseries();
    }//end of loadrollerinput
    /// <summary>
    /// A roller already plotted is not added twice; the chart is rebuilt either way.
    /// </summary>
    public void addrollertimeseries()
    {
      foreach (int series in DynamicRollerSeriesMaster.TimeSeriesNodeArray)
      {
        if (SelectedRollerNumber == series)
        {
          loadrollertimeseries();
          return;
        }
      }
      DynamicRollerSeriesMaster.TimeSeriesNodeArray.Add(SelectedRollerNumber);
      loadrollertimeseries();
    }//end of addrollertimeseries
    /// <summary>
    /// Like loadnodetimeseries but plots the X force of each chosen roller, with a 5% buffer. The
    /// per-series limits are cast to int before merging, so -3.7 becomes -3 and 8.9 becomes 8.
    /// </summary>
    public void loadrollertimeseries()
    {
      //each time series input array item is a time step in selecteddynamicrun from zero-start
      Legend rollerchartlegend    = new Legend();
      ChartStyleGridlines rollerchartstyle = new ChartStyleGridlines();
      List<DataSeries> rollerseries     = new List<DataSeries>();
      int markercount                 = Enum.GetNames(typeof(Symbols.SymbolTypeEnum)).Length;
      int patterncount                = Enum.GetNames(typeof(DataSeries.LinePatternEnum)).Length-1;

      //PipeDynamics is the time series run from time zero to max step by output frequency
      int timecount      = PipelayMaster.DynamicPipeModel.Count-1;
      int rollercount    = PipelayMaster.RollerNumbers.Count;
      int counter        = 0;
      foreach (int rollerrecord in DynamicRollerSeriesMaster.TimeSeriesNodeArray)
      {
        DataSeries rollerpoints = new DataSeries();
        int indexrollerforces           = DynamicRollerSeriesMaster.TimeSeriesInputArray.IndexOf(rollerrecord);
        rollerpoints.Symbols.BorderColor = Brushes.Blue;
        rollerpoints.Symbols.SymbolType  = (Symbols.SymbolTypeEnum)(counter % markercount);
        rollerpoints.Symbols.FillColor   = Brushes.Yellow;
        rollerpoints.LineColor          = Brushes.Blue;
        rollerpoints.LinePattern        = (DataSeries.LinePatternEnum)(counter % patterncount + 1);
        rollerpoints.LineThickness      = 2.0;
        rollerpoints.SeriesName         = "Roller = " + rollerrecord.ToString("D");
        //detemine time series array and array of selected record
        Polyline rollerdatapoints = CreateRollerTimeSeriesData(ref timecount, ref indexrollerforces);
        if (rollerdatapoints == null) return;
        rollerpoints.LineSeries  = rollerdatapoints;
        rollerpoints.LineSymbolSeries = rollerdatapoints;
        double testmin    = (int)rollerdatapoints.Points.Min(p => p.Y);
        double testmax    = (int)rollerdatapoints.Points.Max(p => p.Y);
        rollertimeseriesMin = Math.Min(rollertimeseriesMin, testmin);
        rollertimeseriesMax = Math.Max(rollertimeseriesMax, testmax);
        rollerseries.Add(rollerpoints);
        counter++;
      }//end of foreach
      DynamicRollerSeriesMaster.MyChartSeries = rollerseries;
      rollerchartlegend.IsLegend         = true;
      rollerchartlegend.IsBorder         = true;
      rollerchartlegend.LegendPosition   = Legend.LegendPositionEnum.NorthEast;
      DynamicRollerSeriesMaster.MyChartLegend = rollerchartlegend;
      rollerchartstyle.Title              = "--- Roller X Load Time Series ---";
      rollerchartstyle.XLabel             = "Time";
      rollerchartstyle.Xmin               = PipelayMaster.TimeSteps[0];
      rollerchartstyle.Xmax               = PipelayMaster.TimeSteps[timecount*PipelayMaster.OutputTimeStep-1];
      if (rollertimeseriesMin == 0.0 && rollertimeseriesMax == 0.0 || rollertimeseriesMax < rollertimeseriesMin)
      {
        rollerchartstyle.Ymin    = 0.0;
        rollerchartstyle.Ymax    = 10.0;
      }
      else
      { 
        //establish easy scale values
        double scalebuffer = 0.05*(rollertimeseriesMax - rollertimeseriesMin);
        rollerchartstyle.Ymin  = Math.Floor(rollertimeseriesMin - scalebuffer);
        rollerchartstyle.Ymax  = Math.Ceiling (rollertimeseriesMax + scalebuffer );
      }
      rollerchartstyle.XTick        = 2.0;
      rollerchartstyle.YTick        = (rollerchartstyle.Ymax - rollerchartstyle.Ymin)/5.0;
      rollerchartstyle.GridlinePattern  = ChartStyleGridlines.GridlinePatternEnum.Dot;
      rollerchartstyle.GridlineColor    = Brushes.Black;
      DynamicRollerSeriesMaster.MyChartStyle = rollerchartstyle;
    } //end of loadrollertimeseries
    /// <summary>
    /// Reads the X component of the roller's force at each kept step; DynamicRollerForces must hold
    /// at least timeindex blocks, each of which is checked against rollerindex.
    /// </summary>
    public Polyline CreateRollerTimeSeriesData(ref int timeindex, ref int rollerindex)
    {
      if (timeindex > PipelayMaster.DynamicPipeModel.Count || rollerindex > PipelayMaster.RollerNumbers.Count)
      {
        Console.WriteLine("CreateRollerTimeSeriesData: timeindex = " + timeindex.ToString() + " DynamicPipeModel.Count =" + PipelayMaster.DynamicPipeModel.Count.ToString());
        Console.WriteLine("CreateRollerTimeSeriesData: rollerindex = " + rollerindex.ToString() + "             RollerNumbers.Count =" + PipelayMaster.RollerNumbers.Count.ToString());
        MessageBox.Show("CreateRolerTimeSeriesData: array limits exceeded");
        return null;
      }
      Polyline rolleraxialpoints = new Polyline();
      List<Vector3D> selectedrollerforces = PipelayMaster.DynamicRollerForces[0];
      if (rollerindex > selectedrollerforces.Count)
      {
        Console.WriteLine("CreateRollerTimeSeriesData: rollerindex = " + rollerindex.ToString() + " DynamicRollerForces.Count =" + selectedrollerforces.Count.ToString());
        MessageBox.Show("CreateRolerTimeSeriesData: roller array mismatch");
        return null;
      }
      Vector3D testroller = selectedrollerforces[rollerindex];
      for (int ix = 0; ix < timeindex; ix++)
      {
        if (ix*PipelayMaster.OutputTimeStep > PipelayMaster.TimeSteps.Count)
        {
          Console.WriteLine("CreateRollerTimeSeriesData: i*PipelayMaster.OutputTimeStep = " + (ix*PipelayMaster.OutputTimeStep).ToString() + " PipelayMaster.TimeSteps.Count =" + PipelayMaster.TimeSteps.Count.ToString());
          MessageBox.Show("CreateRolerTimeSeriesData: timeindex mismatch");
          return null;
        }
        double localx = PipelayMaster.TimeSteps[ix*PipelayMaster.OutputTimeStep];
        List<Vector3D> localrollerforces = PipelayMaster.DynamicRollerForces[ix];
        if (rollerindex > localrollerforces.Count)
        {
          Console.WriteLine("CreateRollerTimeSeriesData: rollerindex = " + rollerindex.ToString() + " PipelayMaster.DynamicRollerForces.Count = " + localrollerforces.Count.ToString());
          MessageBox.Show("CreateRolerTimeSeriesData: rollerindex mismatch");
          return null;
        }
        Vector3D localroller = localrollerforces[rollerindex];
        double localy = localroller.X;
        rolleraxialpoints.Points.Add(new Point(localx, localy) );
      }
      return rolleraxialpoints;
    }//end of CreateRollerTimeSeriesData
    /// <summary>
    /// Replaces RunInventory with one record per run summary and stores the base case number; any
    /// run whose analysis type is not JAY_TYPE clears compatibleanalysistype. numberofnodes is
    /// overwritten on every record, so the last one wins. Unknown analysis methods are treated as
    /// static, and only dynamic runs keep TIME_STEPS.
    /// </summary>
    public void getruninventory(ref int recordcount)
    {
      //send command to c++ for data request of record
      int count = 0;
      int basecase = 0;
      pldynwrapclass.wRUN_SUMMARIES runsummaryrecord = new pldynwrapclass.wRUN_SUMMARIES();
      mycppwrapobject.getruncountbasecase(ref count, ref basecase);
      basecasenumber = basecase;
      RunInventory.Clear();
      for (int ix = 0; ix < count; ix++)
      {
        mycppwrapobject.getrunsummaryrecord(runsummaryrecord, ref ix);
        ExecutionRecord record = new ExecutionRecord();
        if (runsummaryrecord.ANALYSIS_TYPE != (int)pldynwrapclass.ANALYSIS_TYPE.JAY_TYPE)
          compatibleanalysistype = false;
        record.Title                   = runsummaryrecord.TITLE;
        record.ModelNumber             = runsummaryrecord.MODEL_NUMBER;
        record.CaseNumber              = runsummaryrecord.CASE_NUMBER;
        record.AnalysisType            = runsummaryrecord.ANALYSIS_TYPE;
        record.ElementCount            = runsummaryrecord.ELEMENT_COUNT;
        PipelayMaster.TotalTimeSteps = 0;

        numberofnodes                  = record.ElementCount + 1;
        switch (runsummaryrecord.ANALYSIS_METHOD)
        {
          case (int)pldynwrapclass.ANALYSIS_METHOD.STATICS:
            record.AnalysisMethod          = AnalysisMethod.Static;
            break;
          case (int)pldynwrapclass.ANALYSIS_METHOD.RERUN:
            record.AnalysisMethod          = AnalysisMethod.Rerun;
            break;
          case (int)pldynwrapclass.ANALYSIS_METHOD.DYNAMICS:
            record.AnalysisMethod          = AnalysisMethod.Dynamic;
            record.TimeSteps               = runsummaryrecord.TIME_STEPS;
            break;
          default:
            record.AnalysisMethod           = AnalysisMethod.Static;
            break;
        }
        if (record != null && RunInventory != null)
        {
          try
          {
            RunInventory.Add(record);
          }
          catch (Exception ex)
          {
            MessageBox.Show("record addition failed: " + ex.ToString());
            return;
          }
        }
        else 
        {
          MessageBox.Show("getruninventory: record null at " + ix.ToString());
          return;
        }
      }
      // Skipped when an addition fails, so inventoryrecords then keeps its earlier value.
      recordcount = RunInventory.Count;
      inventoryrecords = recordcount;
    }//end of getruninventory
    /// <summary>
    /// Plots axial force against X. Example: forces from 100 to 500 give a padded max of 540, then
    /// 90 and 570 after scaling, and a Y tick of ceil(480 / 5) = 96.
    /// </summary>
    public void loadstaticaxialforce()
    {
      ChartStyleGridlines axialchartstyle = new ChartStyleGridlines();
      double minx = PipelayMaster.PipeModel.Path.Min(p => p.X);
      double maxx = PipelayMaster.PipeModel.Path.Max(p => p.X);
      double minv = PipelayMaster.PipeModel.AxialTexture.Min();
      double maxv = PipelayMaster.PipeModel.AxialTexture.Max();
      if (minx == 0.0 && maxx == 0.0 || maxx <= minx)
      {
        minx = 0.0;
        maxx = 10.0;
      }
      else
      { 
        minx    = getminscale(ref minx);
        maxx    = getmaxscale(ref maxx);
      }
      if (minv == 0.0 && maxv == 0.0 || maxv <= minv)
      {
        minv = 0.0;
        maxv = 10.0;
      }
      else
      { 
        maxv += 0.1*Math.Abs(maxv - minv);
        minv    = getminscale(ref minv);
        maxv    = getmaxscale(ref maxv);
      }
      axialchartstyle.Title             = "--- Pipe Axial Force ---";
      axialchartstyle.XLabel            = "X-Axis";
      axialchartstyle.Xmin              = minx;
      axialchartstyle.Xmax              = maxx;
      axialchartstyle.Ymin              = minv;
      axialchartstyle.Ymax              = maxv;
      axialchartstyle.XTick             = Math.Ceiling((axialchartstyle.Xmax - axialchartstyle.Xmin)/10.0);
      axialchartstyle.YTick             = Math.Ceiling((axialchartstyle.Ymax - axialchartstyle.Ymin)/5.0);
      axialchartstyle.GridlinePattern   = ChartStyleGridlines.GridlinePatternEnum.Dot;
      axialchartstyle.GridlineColor     = Brushes.Black;
      StaticAxialForceChartMaster.MyChartStyle   = axialchartstyle;
      //Plot area zero will show many grid lines
      DataSeries axialpoints = new DataSeries();
      List<DataSeries> axialseries = new List<DataSeries>();
      axialpoints.Symbols.BorderColor = Brushes.Blue;
      axialpoints.Symbols.SymbolType  = Symbols.SymbolTypeEnum.Diamond;
      axialpoints.Symbols.FillColor   = Brushes.Yellow;
      axialpoints.LineColor           = Brushes.Blue;
      axialpoints.LineThickness       = 2.0;
      axialpoints.SeriesName          = "Axial Force";
      if (PipelayMaster.PipeModel.Path.Count != PipelayMaster.PipeModel.AxialTexture.Count)
      {
        MessageBox.Show("loadstaticaxialforce: Path, axialtexture mismatch = " + PipelayMaster.PipeModel.Path.Count.ToString() + 
                        " , "  + PipelayMaster.PipeModel.AxialTexture.Count.ToString());
        return;
      }
      for (int ix = 0; ix < PipelayMaster.PipeModel.Path.Count; ix++)
      {
        Point3D pathpoint       = PipelayMaster.PipeModel.Path[ix];
        double axialpoint         = PipelayMaster.PipeModel.AxialTexture[ix];
        Point graphpoint          = new Point(pathpoint.X, axialpoint);
        axialpoints.LineSeries.Points.Add(graphpoint);
        axialpoints.LineSymbolSeries.Points.Add(graphpoint);
      }
      axialseries.Add(axialpoints);
      // The old series list is emptied before being replaced.
      StaticAxialForceChartMaster.MyChartSeries.Clear();
      StaticAxialForceChartMaster.MyChartSeries  = axialseries;
      Legend axiallegend               = new Legend();
      axiallegend.IsLegend                            = true;
      axiallegend.IsBorder            = true;
      axiallegend.LegendPosition      = Legend.LegendPositionEnum.NorthEast;
      StaticAxialForceChartMaster.MyChartLegend  = axiallegend;
    }//end of loadstaticaxialforce

    /// <summary>
    /// Same scaling as loadstaticaxialforce, applied to moment magnitudes.
    /// </summary>
    public void loadstaticmoment()
    {
      ChartStyleGridlines chartstyle = new ChartStyleGridlines();
      double minx = PipelayMaster.PipeModel.Path.Min(p => p.X);
      double maxx = PipelayMaster.PipeModel.Path.Max(p => p.X);
      double minv = PipelayMaster.PipeModel.MomentTexture.Min();
      double maxv = PipelayMaster.PipeModel.MomentTexture.Max();
      if (minx == 0.0 && maxx == 0.0 || maxx <= minx)
      {
        minx = 0.0;
        maxx = 10.0;
      }
      else
      { 
        minx                  = getminscale(ref minx);
        maxx                  = getmaxscale(ref maxx);
      }
      if (minv == 0.0 && maxv == 0.0 || maxv <= minv)
      {
        minv = 0.0;
        maxv = 10.0;
      }
      else
      { 
        //establish easy scale values
        maxv               += 0.1*Math.Abs(maxv - minv);
        minv                  = getminscale(ref minv);
        maxv                  = getmaxscale(ref maxv);
      }
      chartstyle.Title             = "--- Combined Pipe Moments ---";
      chartstyle.XLabel            = "X-Axis";
      chartstyle.Xmin              = minx;
      chartstyle.Xmax              = maxx;
      chartstyle.Ymin              = minv;
      chartstyle.Ymax              = maxv;
      chartstyle.XTick             = Math.Ceiling((chartstyle.Xmax - chartstyle.Xmin)/10.0);
      chartstyle.YTick             = Math.Ceiling((chartstyle.Ymax - chartstyle.Ymin)/5.0);
      chartstyle.GridlinePattern   = ChartStyleGridlines.GridlinePatternEnum.Dot;
      chartstyle.GridlineColor     = Brushes.Black;
      StaticMomentChartMaster.MyChartStyle   = chartstyle;
      //Plot area zero will show many grid lines
      DataSeries samplepoints = new DataSeries();
      List<DataSeries> seriesseries = new List<DataSeries>();
      samplepoints.Symbols.BorderColor = Brushes.Blue;
      samplepoints.Symbols.SymbolType  = Symbols.SymbolTypeEnum.Diamond;
      samplepoints.Symbols.FillColor   = Brushes.Yellow;
      samplepoints.LineColor           = Brushes.Blue;
      samplepoints.LineThickness       = 2.0;
      samplepoints.SeriesName          = "Moment";
      if (PipelayMaster.PipeModel.Path.Count != PipelayMaster.PipeModel.MomentTexture.Count)
      {
        MessageBox.Show("loadstaticaxialforce: Path, axialtexture mismatch = " + PipelayMaster.PipeModel.Path.Count.ToString() + 
                        " , "  + PipelayMaster.PipeModel.AxialTexture.Count.ToString());
        return;
      }
      for (int ix = 0; ix < PipelayMaster.PipeModel.Path.Count; ix++)
      {
        Point3D path       = PipelayMaster.PipeModel.Path[ix];
        double mspointy      = PipelayMaster.PipeModel.MomentTexture[ix];
        Point graphpoint     = new Point(path.X, mspointy);
        samplepoints.LineSeries.Points.Add(graphpoint);
        samplepoints.LineSymbolSeries.Points.Add(graphpoint);
      }
      seriesseries.Add(samplepoints);
      StaticMomentChartMaster.MyChartSeries.Clear();
      StaticMomentChartMaster.MyChartSeries  = seriesseries;
      Legend chartlegend               = new Legend();
      chartlegend.IsLegend                            = true;
      chartlegend.IsBorder            = true;
      chartlegend.LegendPosition      = Legend.LegendPositionEnum.NorthEast;
      StaticMomentChartMaster.MyChartLegend  = chartlegend;
    }//end of loadstaticmoment
    /// <summary>
    /// Reads geometry into a new path, slope list and element lengths, and builds the seabed
    /// profile by asking the wrapper for the depth at 19 evenly spaced positions between each node
    /// and the one before; the first node is sampled at its own position only. Forces after twice
    /// the initial static time step become the axial and moment textures, whose count must equal
    /// the geometry count.
    /// </summary>
    public void getstaticpiperesults(ref int modelno, ref int caseno, ref int recordcount)
    {
      //send command to c++ for data request of record
      int record   = 0;
      int geomcount = 0;
      int forcecount = 0;
      pldynwrapclass.wPIPE_FORCE    forcerec    = new pldynwrapclass.wPIPE_FORCE();
      pldynwrapclass.wPIPE_GEOMETRY geometryrec = new pldynwrapclass.wPIPE_GEOMETRY();

      PipelayMaster.PipeModel.Path.Clear();
      PipelayMaster.PipeModel.AxialTexture.Clear();
      PipelayMaster.PipeModel.MomentTexture.Clear();
      mycppwrapobject.getforcecount(ref modelno, ref caseno, ref forcecount);
      mycppwrapobject.getgeometrycount(ref modelno, ref caseno, ref geomcount);
      if (geomcount == 0)
      {
        MessageBox.Show("getstaticpiperesults: geometry count = " + geomcount.ToString());
        return;
      }
      // Replaces the node count from the inventory with the number of geometry records.
      numberofnodes = geomcount;
      PipelayMaster.PipeModel.NumberOfNodes = geomcount;
      PipelayMaster.TotalTimeSteps      = 0;
      //write result data for current selected run in c++ into c#

      Point3DCollection path   = new Point3DCollection();
      Point3DCollection slopes = new Point3DCollection();
      DoubleCollection elementlengths = new DoubleCollection();
      Point3DCollection seabedpoints = new Point3DCollection();
      PipelayMaster.PipeModel.SpanLength = 0.0;
      int npts = 20;
      double xprev = 0.0, zprev = 0.0;
      for (int ix = 0; ix < geomcount; ix++)
      {
        mycppwrapobject.getgeometryrecord(geometryrec, ref ix);
        Point3D pathpoint;
        pathpoint = new Point3D();
        Point3D slopepoint;
        slopepoint = new Point3D();
        pathpoint.X = geometryrec.X_COORDINATE;
        pathpoint.Y = geometryrec.Y_COORDINATE;
        pathpoint.Z = geometryrec.Z_COORDINATE;
        slopepoint.X = geometryrec.DX_COORDINATE;
        slopepoint.Y = geometryrec.DY_COORDINATE;
        slopepoint.Z = geometryrec.DZ_COORDINATE;
        path.Add(pathpoint);
        slopes.Add(slopepoint);
        elementlengths.Add(geometryrec.ELEMENT_LENGTH);
        PipelayMaster.PipeModel.SpanLength = geometryrec.ELEMENT_LENGTH;
        double currentxpipe = pathpoint.X;
        double currentzpipe = pathpoint.Z;
        double localWaterdepth = 0.0;
        int iq = 2;
        if (ix == 0)
          iq = npts;
        for (; iq <= npts; iq++)
        {
          // With 20 points the factors are 1/19 to 19/19, so the last sample lies on the current
          // node.
          double localfactor = (double)(iq - 1)/(npts-1);
          double currentx = xprev + localfactor*(currentxpipe - xprev);
          double currentz = zprev + localfactor*(currentzpipe - zprev);
          mycppwrapobject.getmywaterdepth(ref currentx, ref currentz, ref localWaterdepth);
          if (localWaterdepth < 0.0)
          {
            // Point3D is a struct, so changing pathpoint.Y here does not alter the copy already
            // stored in the path.
            pathpoint.Y = localWaterdepth;
            seabedpoints.Add(pathpoint); 
          }
        }
        xprev = pathpoint.X;
        zprev = pathpoint.Z;        
      }
      PipelayMaster.PipeModel.Path = path;
      PipelayMaster.PipeModel.SlopePath = slopes;
      PipelayMaster.PipeModel.ElementLengths = elementlengths;
      PipelayMaster.PipeModel.SeabedPath = seabedpoints;

      DoubleCollection axialtexture = new DoubleCollection();
      DoubleCollection momenttexture = new DoubleCollection();
      for (int ix = 0; ix < forcecount; ix++)
      {
        mycppwrapobject.getforcerecord(forcerec, ref ix);
        Vector3D momentvector;
        momentvector = new Vector3D();
        momentvector.X = forcerec.X_MOMENT;
        momentvector.Y = forcerec.Y_MOMENT;
        momentvector.Z = forcerec.Z_MOMENT;
        float tension = forcerec.AXIAL_FORCE;
        // With initialstatictimestep 0.01 only records after 0.02 count, so earlier force records
        // drop out and can make the count differ from geomcount.
        if (forcerec.TIME_STEP > 2.0*initialstatictimestep)
        { 
          axialtexture.Add(tension);
          momenttexture.Add(momentvector.Length);
          record++;
        }
      }
      PipelayMaster.PipeModel.AxialTexture = axialtexture;
      PipelayMaster.PipeModel.MomentTexture = momenttexture;
      if (geomcount != record)
      {
        MessageBox.Show("getstaticpiperesults: geometry and force count mismatch = " + geomcount.ToString() + " , " + forcecount.ToString());
        return;
      }
      // Set only when every node has a force record.
      recordcount = record;
    }//end of getstaticpiperesults

    /// <summary>
    /// Applies the static rotations: record 0 becomes the barge's initial rotation and every later
    /// one the initial rotation of the section its one-based sequence names. Sections must already
    /// hold that section, so getstingerbargedata runs first.
    /// </summary>
    public void getstaticstingerrotdata(ref int smodelno, ref int scaseno, ref int srcount)
    {
      //Stinger and Barge Inputs
      int elementcount = 0;
      int stingdatamodelno = smodelno;
      int stingdatacaseno = scaseno;
      mycppwrapobject.getstaticstingerrotcount(ref stingdatamodelno, ref stingdatacaseno, ref elementcount);
      pldynwrapclass.wSTINGER_DATA stingrec = new pldynwrapclass.wSTINGER_DATA();

      for (int ix = 0; ix < elementcount; ix++)
      {
        mycppwrapobject.getstaticstingerrotrecord(stingrec, ref ix);
        Vector3D euler = new Vector3D(stingrec.PITCH, 
                                      stingrec.ROLL, 
                                      stingrec.YAW);
        double angle = 0.0;
        Vector3D finalaxis;
        finalaxis = new Vector3D();
        eulertorotation(ref euler, ref finalaxis, ref angle);
        if (ix == 0)
        {
          PipelayMaster.BargeModel.InitialBargeRotation.Angle = angle;
          PipelayMaster.BargeModel.InitialBargeRotation.Axis  = finalaxis;
        }
        else
        {
          int sectionsequence = stingrec.SECTION_SEQUENCE;
          if (sectionsequence < 1)
          {
            MessageBox.Show("getstaticstingerrotdata: invalid stingerseq = " + sectionsequence.ToString());
            return;
          }
          PipelayMaster.StingerModel.Sections[sectionsequence-1].InitialSectionRotation.Angle = angle;
          PipelayMaster.StingerModel.Sections[sectionsequence-1].InitialSectionRotation.Axis  = finalaxis;
        }
      }
    }//end of getstaticstingerrotdata
    /// <summary>
    /// Builds a new BargeModel and the single stinger section from the J-Lay barge and stinger
    /// records, estimating missing dimensions. A stinger count other than one, or a negative gauge,
    /// clears inventoryloaded and stops before the old models are replaced.
    /// </summary>
    public void getstingerbargedata(ref int smodelno, ref int scaseno, ref int srcount)
    {
      //Stinger and Barge Inputs
      int elementcount = 0;
      int stingerset = 0;
      int yesno = 0;
      int stingdatamodelno = smodelno;
      int stingdatacaseno = scaseno;
      mycppwrapobject.getstingersetcount(ref stingdatamodelno, ref stingdatacaseno, ref elementcount, ref stingerset, ref yesno);
      numberofstingersections = elementcount;
      PipelayMaster.StingerModel.NumberOfSections = elementcount;
      PipelayMaster.StingerModel.StingerSetNumber = stingerset;

      if (elementcount != 1)
      {
        inventoryloaded = false;
        String messageBoxText = "      INVALID STINGER SECTION COUNT";
        MessageBoxImage icon = MessageBoxImage.Exclamation;
        MessageBoxButton button = MessageBoxButton.OK;
        MessageBox.Show("J-Lay model has one stinger section \n Stinger section count = " + elementcount.ToString(),
                         messageBoxText, button, icon);
        return;
      }
      pldynwrapclass.wJLAYBARGE_DATA bargerec = new pldynwrapclass.wJLAYBARGE_DATA();
      mycppwrapobject.getjlaybargedata(bargerec, ref yesno);
      BargeModel bargemodel = new BargeModel();
      bargemodel.bargenumber  = bargerec.BARGE_NUMBER;
      bargemodel.rollerset    = bargerec.ROLLER_SET;
      bargemodel.RollerCount  = 0;//because only section 0 has rollers in J-Lay
      bargemodel.GlobalCG     = new Point3D(bargerec.CENTER__LX,
                                            bargerec.CENTER__LY, 0.0);
      bargemodel.Length       = bargerec.LENGTH;
      bargemodel.BargePitch   =  bargerec.PITCH;//angle of barge with respect to horizon
      bargemodel.TensionerLocation =  new Point3D(bargerec.TENSIONER_LOCATION, 
                                                  0.0, 0.0);
      bargemodel.BargeSlope= 0.0;//never loaded yet
      bargemodel.TowerAngle=  bargerec.TOWER_ANGLE;
      bargemodel.LocalHingeLocation = new Vector3D(bargerec.LOCALHINGE__LX, 
                                                   bargerec.LOCALHINGE__LY, 
                                                   0.0);
      bargemodel.TowerHingeLocation = new Vector3D(bargerec.TOWERHINGE__LX, 
                                                   bargerec.TOWERHINGE__LY, 
                                                   0.0);
      double xb = 0.0;
      double yb = 0.0;
      mycppwrapobject.getpiercepointbargecoordinates(ref xb, ref yb);
      if (xb == 0.0 && yb == 0)
      {
        MessageBox.Show("getstingerbargedata: pierce pt xB = " + xb.ToString() + " pierce pt yB = " + yb.ToString());
      }
      bargemodel.pierceptb = new Point3D(xb, yb, 0.0);
      // Height is five times the CG height: CG Y of 2 gives 10, and gauge 10/4 - 2 = 0.5.
      bargemodel.Height       = 5.0*Math.Abs(bargemodel.GlobalCG.Y);                          
      double gage           = 0.25*bargemodel.Height - bargemodel.GlobalCG.Y;                          
      if (gage < 0.0)
      {
        inventoryloaded = false;
        String messageBoxText = "      INVALID BARGE CG";
        MessageBoxImage icon = MessageBoxImage.Exclamation;
        MessageBoxButton button = MessageBoxButton.OK;
        MessageBox.Show(" Barge CG Y = " + bargemodel.GlobalCG.Y.ToString(),
                           messageBoxText, button, icon);
        return;
      }
      double goldenratio      = 1.618;
      // A missing or short length becomes 1.618 times the minimum: pierce X 20 and Height 10 give
      // 37.5 and 60.675.
      double minimumlength    = bargemodel.pierceptb.X + 1.75*bargemodel.Height;
      if (bargemodel.Length <= 0.0 || bargemodel.Length < minimumlength)
        bargemodel.Length = goldenratio*minimumlength;
      // A missing beam, or one under a quarter of the length, is replaced by length / 1.618.
      if (bargerec.BEAM <= 0 || bargemodel.Length/bargerec.BEAM > 4.0)
        bargemodel.Width = bargemodel.Length/goldenratio;
      else
        bargemodel.Width = bargerec.BEAM;
        
      bargemodel.localcg = new Point3D(0.5*bargemodel.Length - minimumlength,
                                       0.5*bargemodel.Height - gage, 
                                       0.0);
      //Local CG is y=0 centric, not bottom centric which effects size
      
      double angle = (bargemodel.BargePitch/180.0)*Math.PI;//convert to radians
      
      // Rotates the tower hinge offset by the barge pitch and adds the CG, giving the hinge in
      // global X and Y.
      double x = bargemodel.TowerHingeLocation.X*Math.Cos(angle) - bargemodel.TowerHingeLocation.Y*Math.Sin(angle);
      double y = bargemodel.TowerHingeLocation.X*Math.Sin(angle) + bargemodel.TowerHingeLocation.Y*Math.Cos(angle);
      x = x + bargemodel.GlobalCG.X;
      y = y + bargemodel.GlobalCG.Y;
      if (x == 0.0 && y == 0)
      {
        MessageBox.Show("getstingerbargedata: tower hinge: global X = " + x.ToString() + " global Y = " + y.ToString());
      }
      pldynwrapclass.wSTINGER_DATA stingergeomrecord = new pldynwrapclass.wSTINGER_DATA();
      // Sections is emptied and gets exactly one section, so NumberOfSections and
      // numberofstingersections end at 1.
      PipelayMaster.StingerModel.Sections.Clear();
      int isection = 0; //presently one section for J-Lay
      mycppwrapobject.getstingerdatarecord(stingergeomrecord, ref isection);
      StingerSectionModel sectionmodel = new StingerSectionModel();
      sectionmodel.stingernumber  = stingergeomrecord.STINGER_NUMBER;
      sectionmodel.rollerset      = stingergeomrecord.ROLLER_SET;
      sectionmodel.LocalHingeLocation        = bargemodel.LocalHingeLocation;
      sectionmodel.GlobalHingeLocation       = new Vector3D(x, y, 0.0); //global location at hinge
      // A starting rotation about Z; getstaticstingerrotdata later overwrites it with the recorded
      // rotation when a record exists.
      sectionmodel.InitialSectionRotation.Angle  = bargemodel.TowerAngle + bargemodel.BargePitch;
      sectionmodel.InitialSectionRotation.Axis   = new Vector3D(0.0, 0.0, 1.0);
      pldynwrapclass.w3Dcoordinate towerlocal  = new pldynwrapclass.w3Dcoordinate();
      pldynwrapclass.w3Dcoordinate towerglobal = new pldynwrapclass.w3Dcoordinate();
      towerlocal.x  = 0;
      towerlocal.y  = 0;
      towerlocal.z  = 0;
      mycppwrapobject.getglobalcoordinate(towerlocal, towerglobal);
      sectionmodel.towerorigin  = new Point3D(towerglobal.x, towerglobal.y, towerglobal.z);
      double xpierce   = 0.0;
      double ypierce   = 0.0;
      mycppwrapobject.getpiercepointcoordinates(ref xpierce, ref ypierce);
      sectionmodel.pierceptlx = xpierce;
      sectionmodel.pierceptgx = ypierce;
      sectionmodel.tensionerx    = bargemodel.TensionerLocation.X;
      sectionmodel.Width         = 0.6*bargemodel.Height;
      PipelayMaster.StingerModel.Sections.Add(sectionmodel);
      PipelayMaster.StingerModel.NumberOfSections = PipelayMaster.StingerModel.Sections.Count;
      numberofstingersections = PipelayMaster.StingerModel.NumberOfSections;
      // The barge model is replaced last, so every earlier return keeps the previous barge.
      PipelayMaster.BargeModel = bargemodel;
    }//end of getstingerbargedata
    /// <summary>
    /// Stores the force and moment of each stinger section from records after twice the initial
    /// static time step; the record count must equal numberofstingersections and each sequence must
    /// be 1 to that count.
    /// </summary>
    public void getstaticstingerforces(ref int rmodelno, ref int rcaseno, ref int rcount)
    {
      int elementcount = 0;
      pldynwrapclass.wSTINGER_FORCES stingrec = new pldynwrapclass.wSTINGER_FORCES();
      mycppwrapobject.getstingerforcecount(ref rmodelno, ref rcaseno, ref elementcount);
      if (elementcount != numberofstingersections)
      {
        MessageBox.Show("getstaticstingerforces: stinger count mismatch");
        Console.WriteLine("getstaticstingerforces: from PLDYNA = " + elementcount.ToString());
        Console.WriteLine("getstaticstingerforces:  DataMaster = " + numberofstingersections.ToString());
        return;
      }
      for (int ix = 0; ix < elementcount; ix++)
      {
        mycppwrapobject.getstingerforcerecord(stingrec, ref ix);
        if (stingrec.TIME_STEP > 2.0*initialstatictimestep)
        {
          Vector3D force = new Vector3D(stingrec.X_FORCE,
                                        stingrec.Y_FORCE,
                                        stingrec.Z_FORCE);
          Vector3D moment = new Vector3D(stingrec.MX_MOMENT,
                                         stingrec.MY_MOMENT,
                                         stingrec.MZ_MOMENT);
          int sequenceno = stingrec.STINGER_SEQUENCE;
          if (sequenceno < 1 || sequenceno > elementcount)
          {
            MessageBox.Show("getstaticstingerforces: stingseq invalid = " + sequenceno.ToString());
            return;
          }
          PipelayMaster.StingerModel.Sections[sequenceno-1].StingerSectionForce  = force;
          PipelayMaster.StingerModel.Sections[sequenceno-1].StingerSectionMoment = moment;
        }
      }
    }
    /// <summary>
    /// Only validates the stinger sequences and counts full blocks of numberofstingersections
    /// records; rcount receives the block count and no forces are stored.
    /// </summary>
    public void getdynamicstingerforces(ref int rmodelno, ref int rcaseno, ref int rcount)
    {
      int elementcount = 0;
      int record = 0;
      int rstepcount = 0;
      pldynwrapclass.wSTINGER_FORCES stingrec = new pldynwrapclass.wSTINGER_FORCES();
      mycppwrapobject.getstingerforcecount(ref rmodelno, ref rcaseno, ref elementcount);
      for (int ix = 0; ix < elementcount; ix++)
      {
        mycppwrapobject.getstingerforcerecord(stingrec, ref ix);
        int sequenceno = stingrec.STINGER_SEQUENCE;
        if (sequenceno < 1 || sequenceno > numberofstingersections)
        {
          MessageBox.Show("getdynamicstingerforces: stingseq invalid = " + sequenceno.ToString());
          return;
        }
        record++;
        if (record == numberofstingersections)
        {
          rstepcount++;
          record = 0;
        }
      }
      rcount = rstepcount;
      if (record != 0)
      {
        MessageBox.Show("getdynamicrollerforces: TimeSteps mismatch = " + rstepcount.ToString());
        return;
      }
    }
    /// <summary>
    /// Plots moments against a distance computed by walking the nodes from last to first, each X
    /// being SpanLength minus that node's element length. With SpanLength 500 and lengths 500, 490,
    /// 480 the X values are 0, 10, 20. The X axis ends at the last computed distance whose node
    /// lies above -1.2 times |lastrollerx|.
    /// </summary>
    public void loadstaticpipeoverbandmoment()
    {
      double deckpoint   = Math.Abs(1.2*PipelayMaster.StingerModel.Sections[0].lastrollerx);
      int nodecount    = PipelayMaster.PipeModel.Path.Count;
      DoubleCollection temppath = new DoubleCollection();
      double record1txpath = PipelayMaster.PipeModel.SpanLength;
      double record1xpath  = 0.0;
      double record2xpath  = 0.0;
      for (int ix = 0; ix < nodecount; ix++)
      {
        record2xpath     = record1txpath - PipelayMaster.PipeModel.ElementLengths[nodecount-1-ix];
        temppath.Add(record2xpath);
        if (PipelayMaster.PipeModel.Path[nodecount-1-ix].Y > -deckpoint)
          record1xpath  = record2xpath;
      }
      ChartStyleGridlines overbandchartstyle = new ChartStyleGridlines();
      double minx = 0.0;
      double maxx = Math.Ceiling(record1xpath);
      double minv = PipelayMaster.PipeModel.MomentTexture.Min();
      double maxv = PipelayMaster.PipeModel.MomentTexture.Max();
      if (minx == 0.0 && maxx == 0.0 || maxx <= minx)
      {
        minx = 0.0;
        maxx = 10.0;
      }
      else
      { 
        // minx is 0 here and getminscale returns 0 for zero, so the axis starts at 0.
        minx                  = getminscale(ref minx);
        maxx                  = getmaxscale(ref maxx);
      }
      if (minv == 0.0 && maxv == 0.0 || maxv <= minv)
      {
        minv = 0.0;
        maxv = 10.0;
      }
      else
      { 
        //establish easy scale values
        maxv               += 0.1*Math.Abs(maxv - minv);
        minv                  = getminscale(ref minv);
        maxv                  = getmaxscale(ref maxv);
      }
      overbandchartstyle.Title             = "--- Overband Combined Pipe Moments ---";
      overbandchartstyle.XLabel            = "Arc-length from Tensioner";
      overbandchartstyle.Xmin              = minx;
      overbandchartstyle.Xmax              = maxx;
      overbandchartstyle.Ymin              = minv;
      overbandchartstyle.Ymax              = maxv;
      overbandchartstyle.XTick             = Math.Ceiling((overbandchartstyle.Xmax - overbandchartstyle.Xmin)/10.0);
      overbandchartstyle.YTick             = Math.Ceiling((overbandchartstyle.Ymax - overbandchartstyle.Ymin)/5.0);
      overbandchartstyle.GridlinePattern   = ChartStyleGridlines.GridlinePatternEnum.Dot;
      overbandchartstyle.GridlineColor     = Brushes.Black;
      StaticOverbandMomentChartMaster.MyChartStyle   = overbandchartstyle;
      //Plot area zero will show many grid lines
      DataSeries samplepoints = new DataSeries();
      List<DataSeries> seriesseries = new List<DataSeries>();
      samplepoints.Symbols.BorderColor = Brushes.Blue;
      samplepoints.Symbols.SymbolType  = Symbols.SymbolTypeEnum.Diamond;
      samplepoints.Symbols.FillColor   = Brushes.Yellow;
      samplepoints.LineColor           = Brushes.Blue;
      samplepoints.LineThickness       = 2.0;
      samplepoints.SeriesName          = "Moment";
      if (PipelayMaster.PipeModel.Path.Count != PipelayMaster.PipeModel.MomentTexture.Count)
      {
        MessageBox.Show("loadstaticaxialforce: Path, axialtexture mismatch = " + PipelayMaster.PipeModel.Path.Count.ToString() + 
                        " , "  + PipelayMaster.PipeModel.AxialTexture.Count.ToString());
        return;
      }
      for (int ix = 0; ix < PipelayMaster.PipeModel.Path.Count; ix++)
      {
        double pathpoint       = temppath[ix];
        double mspointy      = PipelayMaster.PipeModel.MomentTexture[nodecount-1-ix];
        Point graphpoint     = new Point(pathpoint, mspointy);
        samplepoints.LineSeries.Points.Add(graphpoint);
        samplepoints.LineSymbolSeries.Points.Add(graphpoint);
      }
      seriesseries.Add(samplepoints);
      StaticOverbandMomentChartMaster.MyChartSeries.Clear();
      StaticOverbandMomentChartMaster.MyChartSeries  = seriesseries;
      Legend overbandchartlegend               = new Legend();
      overbandchartlegend.IsLegend                            = true;
      overbandchartlegend.IsBorder            = true;
      overbandchartlegend.LegendPosition      = Legend.LegendPositionEnum.NorthEast;
      StaticOverbandMomentChartMaster.MyChartLegend  = overbandchartlegend;
    } //end of loadstaticpipeoverbandmoment
    /// <summary>
    /// Builds the 3D scene box around the pipe, seabed, barge, route vertex and any bathymetry
    /// cloud, on a grid of twice the water depth in tens: depth 100 gives scale 20 and interval 4.
    /// |WaterDepth| must be at least 10, since the scale is a divisor in floormod and ceilingmod.
    /// Spans are padded to an even number of grid units.
    /// </summary>
    public void getscenebox()
    {
      SceneBox localscene = new SceneBox();
      double waterdepth      = PipelayMaster.PipeModel.RouteData.WaterDepth;
      int xygridscale      = 2*(int)(Math.Floor(Math.Abs(waterdepth)/10));
      int xygridinterval   = xygridscale/5;
      localscene.MajorDiv = xygridscale;
      localscene.MinorDiv = xygridinterval;
      double minZ     = PipelayMaster.PipeModel.Path.Min(p => p.Z);
      double maxZ     = PipelayMaster.PipeModel.Path.Max(p => p.Z);
      double minY     = PipelayMaster.PipeModel.Path.Min(p => p.Y);
      double minX          = PipelayMaster.PipeModel.Path.Min(p => p.X);
      double maxX          = PipelayMaster.PipeModel.Path.Max(p => p.X);
      double bargelength      = PipelayMaster.BargeModel.Length;
      // XMin reaches back at least one barge length behind the origin and at least one grid unit
      // below zero.
      int scenexmin        = floormod( Math.Min(minX, -bargelength), xygridscale );
      int scenexmax        = ceilingmod(maxX, xygridscale);
      scenexmin            = Math.Min(scenexmin, -xygridscale);
      // Z is kept symmetric about zero, at least 40% of the water depth wide on each side.
      double scenezmax   = Math.Max(Math.Abs(maxZ), Math.Abs(minZ));
      scenezmax          = Math.Max(scenezmax, 0.4*Math.Abs(waterdepth));
      double scenezmin     =  -scenezmax;

      //bathymetry limits
      int scenetop       = xygridscale;
      int scenebottom    = (int)Math.Min(minY, -waterdepth); 
      int seabedbottom   = (int)PipelayMaster.PipeModel.SeabedPath.Min(p => p.Y);
      scenebottom        = Math.Min(scenebottom, seabedbottom);
      if (PipelayMaster.PipeModel.RouteData.CloudPointCount > 0)
      {
        double cloudbottom = PipelayMaster.PipeModel.RouteData.CloudPoints.Min(p => p.Y);
        double cloudxmin   = PipelayMaster.PipeModel.RouteData.CloudPoints.Min(p => p.X);
        double cloudxmax   = PipelayMaster.PipeModel.RouteData.CloudPoints.Max(p => p.X);
        double cloudzmin    = PipelayMaster.PipeModel.RouteData.CloudPoints.Min(p => p.Z);
        double cloudzmax    = PipelayMaster.PipeModel.RouteData.CloudPoints.Max(p => p.Z);
        scenexmin           = (int)Math.Min(scenexmin, cloudxmin);
        scenexmax           = (int)Math.Max(scenexmax, cloudxmax);
        scenezmax         = (int)Math.Max(scenezmax, Math.Max(cloudzmax, Math.Abs(cloudzmin)));
        scenezmin           = -scenezmax;
        scenebottom       = (int)Math.Min(scenebottom, cloudbottom);
      }
      double startx    = PipelayMaster.PipeModel.RouteData.Vertex2_x;
      double startz    = PipelayMaster.PipeModel.RouteData.Vertex2_z;
      scenexmin        = (int)Math.Min(scenexmin, startx);
      scenezmax      = (int)Math.Max(scenezmax, Math.Abs(startz));
      scenezmin        = -scenezmax;
      // Z half-width becomes at least 20% of the X span, plus one grid interval.
      scenezmin        = Math.Min(scenezmin - xygridinterval, -0.2*(scenexmax - scenexmin));
      scenezmax      = Math.Max(scenezmax + xygridinterval, 0.2*(scenexmax - scenexmin));
      scenezmax      = Math.Max(scenezmax, Math.Abs(scenezmin));
      scenezmin        = -scenezmax;
      // Integer division makes these counts whole: XMin -120 and XMax 140 with scale 20 give 13,
      // which is odd, so XMax grows to 160.
      if (((scenexmax - scenexmin)/xygridscale)%2.0 != 0.0)
        scenexmax  = scenexmax + xygridscale;
      if (((scenetop - scenebottom)/xygridscale)%2.0 != 0.0)
        scenetop  = scenetop + xygridscale;
      // The Z span is 2*scenezmax. Example: scenezmax 50 with scale 20 gives 100/20 = 5, which is
      // odd, so each side grows by 10, to 60, giving 6 units.
      if (((scenezmax - scenezmin)/xygridscale)%2.0 != 0.0)
      {
        scenezmax  = scenezmax + 0.5*xygridscale;
        scenezmin    = scenezmin - 0.5*xygridscale;
      }
      // ceilingmod moves even an exact multiple up a full step, so an XMax of 160 with scale 20
      // becomes 180.
      scenebottom      = floormod(scenebottom, xygridscale);//need floor numbers at second-level mod
      scenexmin     = floormod(scenexmin, xygridscale);
      scenexmax     = ceilingmod(scenexmax, xygridscale);
      scenezmax   = ceilingmod(scenezmax, xygridscale);
      scenezmin     = - scenezmax;
      localscene.XMin  = scenexmin;
      localscene.XMax  = scenexmax;
      localscene.YMin  = scenebottom;
      localscene.YMax  = scenetop;
      localscene.ZMin  = scenezmin;
      localscene.ZMax  = scenezmax;
      // The scene origin is the box centre in X and Z at the water depth the wrapper reports
      // there.
      double xmid         = 0.5*(scenexmin + scenexmax);
      double zmid         = 0.5*(scenezmin + scenezmax);
      double ymid         = 0.0;
      mycppwrapobject.getmywaterdepth(ref xmid, ref zmid, ref ymid);
      localscene.SceneOrigin = new Vector3D(xmid, ymid, zmid);
      PipelayMaster.PipeModel.SceneBox    = localscene;
      //globals
      pldynwrapclass.w3Dcoordinate globx = new pldynwrapclass.w3Dcoordinate();
      pldynwrapclass.w3Dcoordinate globy = new pldynwrapclass.w3Dcoordinate();
      pldynwrapclass.w3Dcoordinate globz = new pldynwrapclass.w3Dcoordinate();
      // The wrapper fills the three axis objects passed in, which are copied to the pipe model.
      mycppwrapobject.getlocalaxes(globx, globy, globz);
      PipelayMaster.PipeModel.GlobxV = new Point3D(globx.x, globx.y, globx.z);
      PipelayMaster.PipeModel.GlobyV = new Point3D(globy.x, globy.y, globy.z);
      PipelayMaster.PipeModel.GlobzV = new Point3D(globz.x, globz.y, globz.z);
    }//end of getscenebox
    /// <summary>
    /// Plots the pipe's XY profile with the seabed as a second series; the Y range includes the
    /// lowest seabed point, and a range within 0.01 of zero falls back to 0 to 10.
    /// </summary>
    public void loadstaticxygeometry()
    {
      ChartStyleGridlines xychartstyle = new ChartStyleGridlines();
      xychartstyle.Title             = "--- Pipe Geometry on XY Plane ---";
      xychartstyle.XLabel            = "X-Axis";
      double minx = PipelayMaster.PipeModel.Path.Min(p => p.X);
      double maxx = PipelayMaster.PipeModel.Path.Max(p => p.X);
      double minv = PipelayMaster.PipeModel.Path.Min(p => p.Y);
      double maxv = PipelayMaster.PipeModel.Path.Max(p => p.Y);
      double minb = PipelayMaster.PipeModel.SeabedPath.Min(p => p.Y);
      minv = Math.Min(minv, minb);
      if (minx == 0.0 && maxx == 0.0 || maxx <= minx)
      {
        minx = 0.0;
        maxx = 10.0;
      }
      else
      { 
        minx                  = getminscale(ref minx);
        maxx                  = getmaxscale(ref maxx);
      }
      if ((Math.Abs(minv) < 0.01 && Math.Abs(maxv) < 0.01) || maxv <= minv)
      {
        minv = 0.0;
        maxv = 10.0;
      }
      else
      { 
        //establish easy scale values
        maxv               += 0.1*Math.Abs(maxv - minv);
        minv                  = getminscale(ref minv);
        maxv                  = getmaxscale(ref maxv);
      }
      xychartstyle.Xmin              = minx;
      xychartstyle.Xmax              = maxx;
      xychartstyle.Ymin              = minv;
      xychartstyle.Ymax              = maxv;
      xychartstyle.XTick             = Math.Ceiling((xychartstyle.Xmax - xychartstyle.Xmin)/10.0);
      xychartstyle.YTick             = Math.Ceiling((xychartstyle.Ymax - xychartstyle.Ymin)/5.0);
      xychartstyle.GridlinePattern   = ChartStyleGridlines.GridlinePatternEnum.Dot;
      xychartstyle.GridlineColor     = Brushes.Black;
      StaticXYGeomChartMaster.MyChartStyle    = xychartstyle;
      //Plot area zero will show many grid lines
      DataSeries xypoints = new DataSeries();
      List<DataSeries> xyseries = new List<DataSeries>();
      xypoints.Symbols.BorderColor = Brushes.Blue;
      xypoints.Symbols.SymbolType  = Symbols.SymbolTypeEnum.Diamond;
      xypoints.Symbols.FillColor   = Brushes.Yellow;
      xypoints.LineColor           = Brushes.Blue;
      xypoints.LineThickness       = 2.0;
      xypoints.SeriesName          = "XY Profile";
      foreach (Point3D point in PipelayMaster.PipeModel.Path)
      { 
        xypoints.LineSeries.Points.Add(new Point(point.X, point.Y));
        xypoints.LineSymbolSeries.Points.Add(new Point(point.X, point.Y));
      }
      xyseries.Add(xypoints);
      DataSeries seabeddata = new DataSeries();
      seabeddata.Symbols.BorderColor = Brushes.Red;
      seabeddata.Symbols.SymbolType  = Symbols.SymbolTypeEnum.None;
      seabeddata.Symbols.FillColor   = Brushes.Gray;
      seabeddata.LineColor           = Brushes.Gray;
      seabeddata.LineThickness       = 3.0;
      seabeddata.SeriesName          = "Seabed";
      foreach (Point3D point in PipelayMaster.PipeModel.SeabedPath)
      { 
        seabeddata.LineSeries.Points.Add(new Point(point.X, point.Y));
        seabeddata.LineSymbolSeries.Points.Add(new Point(point.X, point.Y));
      }
      xyseries.Add(seabeddata);
      StaticXYGeomChartMaster.MyChartSeries.Clear();
      StaticXYGeomChartMaster.MyChartSeries  = xyseries;
      Legend xychartlegend               = new Legend();
      xychartlegend.IsLegend                           = true;
      xychartlegend.IsBorder           = true;
      xychartlegend.LegendPosition     = Legend.LegendPositionEnum.NorthEast;
      StaticXYGeomChartMaster.MyChartLegend  = xychartlegend;
    }//end of loadstaticxygeometry
    /// <summary>
    /// Plots the pipe's XZ profile; the maximum Z is scaled by 1.05 before padding, and a range
    /// within 1 of zero falls back to -5 to 5.
    /// </summary>
    public void loadstaticxzgeometry()
    {
      ChartStyleGridlines xzchartstyle = new ChartStyleGridlines();
      xzchartstyle.Title             = "--- Pipe Geometry on XZ Plane ---";
      xzchartstyle.XLabel            = "X-Axis";
      double minx = PipelayMaster.PipeModel.Path.Min(p => p.X);
      double maxx = PipelayMaster.PipeModel.Path.Max(p => p.X);
      double minv =  PipelayMaster.PipeModel.Path.Min(p => p.Z);
      double maxv = (PipelayMaster.PipeModel.Path.Max(p => p.Z)) * 1.05;
      if (minx == 0.0 && maxx == 0.0 || maxx <= minx)
      {
        minx = 0.0;
        maxx = 10.0;
      }
      else
      { 
        minx                  = getminscale(ref minx);
        maxx                  = getmaxscale(ref maxx);
      }
      if ((Math.Abs(minv) < 1.0 && Math.Abs(maxv) < 1.0) || maxv <= minv)
      {
        minv = -5.0;
        maxv = 5.0;
      }
      else
      { 
        //establish easy scale values
        maxv               += 0.1*Math.Abs(maxv - minv);
        minv                  = getminscale(ref minv);
        maxv                  = getmaxscale(ref maxv);
      }
      xzchartstyle.Xmin              = minx;
      xzchartstyle.Xmax              = maxx;
      xzchartstyle.Ymin              = minv;
      xzchartstyle.Ymax              = maxv;
      xzchartstyle.XTick             = Math.Ceiling((xzchartstyle.Xmax - xzchartstyle.Xmin)/10.0);
      xzchartstyle.YTick             = Math.Ceiling((xzchartstyle.Ymax - xzchartstyle.Ymin)/5.0);
      xzchartstyle.GridlinePattern   = ChartStyleGridlines.GridlinePatternEnum.Dot;
      xzchartstyle.GridlineColor     = Brushes.Black;
      StaticXZGeomChartMaster.MyChartStyle    = xzchartstyle;
      //Plot area zero will show many grid lines
      DataSeries xzpoints = new DataSeries();
      List<DataSeries> xzseries = new List<DataSeries>();
      xzpoints.Symbols.BorderColor = Brushes.Blue;
      xzpoints.Symbols.SymbolType  = Symbols.SymbolTypeEnum.Diamond;
      xzpoints.Symbols.FillColor   = Brushes.Yellow;
      xzpoints.LineColor           = Brushes.Blue;
      xzpoints.LineThickness       = 2.0;
      xzpoints.SeriesName          = "XZ Profile";
      foreach (Point3D point in PipelayMaster.PipeModel.Path)
      { 
        xzpoints.LineSeries.Points.Add(new Point(point.X, point.Z));
        xzpoints.LineSymbolSeries.Points.Add(new Point(point.X, point.Z));
      }
      xzseries.Add(xzpoints);
      StaticXZGeomChartMaster.MyChartSeries.Clear();
      StaticXZGeomChartMaster.MyChartSeries  = xzseries;
      Legend xzchartlegend               = new Legend();
      xzchartlegend.IsLegend                           = true;
      xzchartlegend.IsBorder           = true;
      xzchartlegend.LegendPosition     = Legend.LegendPositionEnum.NorthEast;
      StaticXZGeomChartMaster.MyChartLegend  = xzchartlegend;
    }//end of loadstaticxzgeometry
 
  }//end of class
}//end of namespace
