/*
 * A WPF user control that draws a pipelay scene in a HelixToolkit viewport: barge, stinger, pipe,
 * grid walls, sea surface, seabed or bathymetry, axis labels, route path and axis arrows, beside a
 * colour legend for the pipe. The barge, stinger and pipe models arrive through dependency
 * properties, and OnPropertyChanged copies each into a field and raises a flag. Once all three
 * flags are set, definescenebox copies the scene bounds and updatevisuals rebuilds every visual.
 * The visibility properties flip bool fields, and setcheckedvisibility then re-adds the cached
 * visuals without rebuilding them. The radio buttons switch the pipe colouring and refresh the
 * legend and the pipe, and both the viewport and the legend can be saved as PNG files.
 */
using HelixToolkit.Wpf;
using Microsoft.Win32;
using GARSALOR.Pipelay;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;


namespace GARSALOR.Pipelay
{
    /// <summary>
    /// Interaction logic for UCPipelayControl.xaml
    /// </summary>
    public partial class UCPipelayControl : UserControl
    {
        public static int objectcount;
        /// <summary>
        /// The models the drawing code reads. They start as fresh instances in the constructor and
        /// are replaced by OnPropertyChanged whenever the matching dependency property is set to a
        /// non-null value.
        /// </summary>
        public BargeModel ucbm { get; set; }
        public StingerModel ucsm { get; set; }
        public PipeModel ucpm { get; set; }
        /// <summary>
        /// Visuals from the last build. The pipe visual is also rebuilt by OnPipeDiaScaleChanged.
        /// setcheckedvisibility adds these cached objects back to the scene as they are.
        /// </summary>
        public ModelVisual3D BargeVisual { get; set; }
        public ModelVisual3D StingerVisual { get; set; }
        public PipeView PipeView { get; set; }
        public SeabedBathymetryView SeabedBathymetryView { get; set; }
        public ModelVisual3D PipeVisual { get; set; }
        public PipeLegend PipeLegend { get; set; }
        public ModelVisual3D SceneFrameVisual { get; set; }
        public ModelVisual3D SeabedBathymetryVisual { get; set; }

        public int parmcount
        { get; set; }

        /// <summary>
        /// Mirrors UCBargeChecked. Both start true, and the callback inverts the field on each
        /// change. WPF fires the callback only when the value really changes, so the two stay equal
        /// as long as nothing else writes the field. The flag hides the stinger as well as the
        /// barge.
        /// </summary>
        public bool bargechecked
        { get; set; }

        public bool pipechecked
        { get; set; }

        /// <summary>
        /// True when the pipe is coloured by moment (TextureType 1) and false for axial force. It
        /// is set from the model in OnPropertyChanged and by the radio handlers, and updatevisuals
        /// reads it to check the matching button.
        /// </summary>
        public bool momentlegendchecked
        { get; set; }

        public bool seasurfacechecked
        { get; set; }

        /// <summary>
        /// Starts false and turns true after the first build, so ZoomExtents runs only once.
        /// </summary>
        public bool visualbuilt
        { get; set; }

        /// <summary>
        /// Each flag is 0 until its model has been accepted, then 1. OnPropertyChanged adds the
        /// three together, and only a sum of 3, meaning all models are supplied, starts a build.
        /// </summary>
        public short ucpipemodelon
        { get; set; }
        public short ucstingermodel
        { get; set; }
        public short ucbargemodel
        { get; set; }
        /// <summary>
        /// Scene bounds copied from the pipe model's scene box by definescenebox. They stay 0 until
        /// then, and updateframeplanes sizes the grid, labels and planes from them.
        /// </summary>
        public double minX
        { get; set; }
        public double maxX
        { get; set; }
        public double minZ
        { get; set; }
        public double maxZ
        { get; set; }
        public double minY
        { get; set; }
        public double maxY
        { get; set; }
        /// <summary>
        /// Grid spacing for the frame planes. It also sets the step between axis labels, the label
        /// offsets and the arrow length. The constructor values are overwritten from the scene box
        /// at the start of each updatevisuals.
        /// </summary>
        public int majordiv
        { get; set; }
        public int minordiv
        { get; set; }
        public Vector3D seabednormal
        { get; set; }

        public static readonly DependencyProperty UCTitleProperty =
            DependencyProperty.Register("UCTitle", typeof(string),
                                        typeof(UCPipelayControl),
                                        new PropertyMetadata("My Title"));


        public string UCTitle
        {
            get { return (string)GetValue(UCTitleProperty); }
            set { SetValue(UCTitleProperty, value); }
        }


        public static readonly DependencyProperty UCSubTitleProperty =
            DependencyProperty.Register("UCSubTitle", typeof(string),
                                        typeof(UCPipelayControl),
                                        new PropertyMetadata("My SubTitle"));
        public string UCSubTitle
        {
            get { return (string)GetValue(UCSubTitleProperty); }
            set { SetValue(UCSubTitleProperty, value); }
        }

        /// <summary>
        /// All three model properties share OnPropertyChanged, which tells them apart by the
        /// property name. AffectsRender makes WPF re-render the control when the value changes.
        /// </summary>
        public static DependencyProperty UCBargeModelProperty =
            DependencyProperty.Register("UCBargeModel", typeof(BargeModel),
                typeof(UCPipelayControl),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnPropertyChanged)));

        public BargeModel UCBargeModel
        {
            get { return (BargeModel)GetValue(UCBargeModelProperty); }
            set { SetValue(UCBargeModelProperty, value); }
        }


        public static DependencyProperty UCStingerModelProperty =
            DependencyProperty.Register("UCStingerModel", typeof(StingerModel),
                typeof(UCPipelayControl),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnPropertyChanged)));

        public StingerModel UCStingerModel
        {
            get { return (StingerModel)GetValue(UCStingerModelProperty); }
            set { SetValue(UCStingerModelProperty, value); }
        }

        public static DependencyProperty UCPipeModelProperty =
            DependencyProperty.Register("UCPipeModel", typeof(PipeModel),
                typeof(UCPipelayControl),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnPropertyChanged)));

        public PipeModel UCPipeModel
        {
            get { return (PipeModel)GetValue(UCPipeModelProperty); }
            set { SetValue(UCPipeModelProperty, value); }
        }


        /// <summary>
        /// The default true matches the start value of bargechecked, which the toggling callback
        /// depends on.
        /// </summary>
        public static DependencyProperty UCBargeCheckedProperty =
            DependencyProperty.Register("UCBargeChecked", typeof(bool),
                typeof(UCPipelayControl),
                new FrameworkPropertyMetadata(true,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnBargeCheckedChanged)));

        public bool UCBargeChecked
        {
            get { return (bool)GetValue(UCBargeCheckedProperty); }
            set { SetValue(UCBargeCheckedProperty, value); }
        }

        public static DependencyProperty UCSeaSurfaceCheckedProperty =
            DependencyProperty.Register("UCSeaSurfaceChecked", typeof(bool),
                typeof(UCPipelayControl),
                new FrameworkPropertyMetadata(true,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnSeaSurfaceCheckedChanged)));

        public bool UCSeaSurfaceChecked
        {
            get { return (bool)GetValue(UCSeaSurfaceCheckedProperty); }
            set { SetValue(UCSeaSurfaceCheckedProperty, value); }
        }

        public static DependencyProperty UCPipeCheckedProperty =
            DependencyProperty.Register("UCPipeChecked", typeof(bool),
                typeof(UCPipelayControl),
                new FrameworkPropertyMetadata(true,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnPipeCheckedChanged)));

        public bool UCPipeChecked
        {
            get { return (bool)GetValue(UCPipeCheckedProperty); }
            set { SetValue(UCPipeCheckedProperty, value); }
        }

        /// <summary>
        /// The default of 7 is not passed on by the shown code. A scale reaches PipeView only when
        /// OnPipeDiaScaleChanged runs while the pipe is shown.
        /// </summary>
        public static DependencyProperty UCPipeDiaScaleProperty =
            DependencyProperty.Register("UCPipeDiaScale", typeof(double),
                typeof(UCPipelayControl),
                new FrameworkPropertyMetadata(7D,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    new PropertyChangedCallback(OnPipeDiaScaleChanged)));

        public double UCPipeDiaScale
        {
            get { return (double)GetValue(UCPipeDiaScaleProperty); }
            set { SetValue(UCPipeDiaScaleProperty, value); }
        }
        public UCPipelayControl()
        {
            InitializeComponent();
            ucbm = new BargeModel();
            ucsm = new StingerModel();
            ucpm = new PipeModel();
            PipeView = new PipeView();
            SeabedBathymetryView = new SeabedBathymetryView();
            PipeLegend = new PipeLegend();

            bargechecked = true;
            pipechecked = true;
            seasurfacechecked = true;
            momentlegendchecked = true;
            visualbuilt = false;
            ucpipemodelon = 0;
            ucstingermodel = 0;
            ucbargemodel = 0;
            majordiv = 200;
            minordiv = 50;
            // Taken from the default pipe model's route data. updateframeplanes refreshes it from
            // the current model on each build.
            seabednormal = ucpm.RouteData.SeabedNormal;
        }

        /// <summary>
        /// Rebuilds the whole scene from ucbm, ucsm and ucpm. definescenebox must run first,
        /// because updateframeplanes reads the bounds it sets.
        /// </summary>
        public void updatevisuals()
        {
            // The spacing is read here, before updateframeplanes uses it for the grids, labels and
            // arrows.
            majordiv = ucpm.SceneBox.MajorDiv;
            minordiv = ucpm.SceneBox.MinorDiv;
            // Setting IsChecked can run Moment_Checked or Axial_Checked, which rebuild the pipe
            // and the viewport children. The clear that follows drops whatever they added.
            axialradiobutton.IsChecked = !momentlegendchecked;
            momentradiobutton.IsChecked = momentlegendchecked;
            // A button that is already checked fires nothing, so the legend takes the new model's
            // range here as well.
            updatelegend();
            // The lights are added again after each clear, because Clear removes them with
            // everything else.
            helixviewport.Children.Clear();
            helixviewport.Children.Add(new DefaultLights());
            helixviewport.CameraRotationMode = CameraRotationMode.Trackball;
            // The sorter re-sorts its children by depth five times a second, so the transparent
            // parts of the barge, stinger and pipe draw in order.
            helixsorter.SortingFrequency = 5;
            // The sorter keeps its children, so the visuals of an earlier build go first.
            helixsorter.Children.Clear();

            BargeView bargeview = new BargeView();
            BargeVisual = bargeview.updatebargevisual(ucbm);
            if (BargeVisual != null)
            {
                helixsorter.Children.Add(BargeVisual);
            }

            StingerView stingerview = new StingerView();
            StingerVisual = stingerview.updatestingervisual(ucsm);
            if (StingerVisual != null)
            {
                helixsorter.Children.Add(StingerVisual);
            }

            // PipeView is the control's single instance, so a diameter scale set earlier still
            // applies. The barge and stinger views are created new on each build.
            PipeVisual = PipeView.updatepipevisual(ucpm);
            if (PipeVisual != null)
            {
                helixsorter.Children.Add(PipeVisual);
            }

            // The sorter goes in after it is filled. The frame and bathymetry below are added to
            // the viewport directly, outside the sorter.
            helixviewport.Children.Add(helixsorter);

            SceneFrameVisual = updateframeplanes();
            helixviewport.Children.Add(SceneFrameVisual);
            // Bathymetry is built only when cloud points exist. Otherwise updateframeplanes draws
            // a flat seabed rectangle in its place, and no earlier bathymetry is kept.
            SeabedBathymetryVisual = null;
            if (ucpm.RouteData.CloudPointCount > 0)
            {
                SeabedBathymetryView.generatebatheymetry(ucpm);
                SeabedBathymetryVisual = SeabedBathymetryView.updatebathemetryvisual(ucpm);
                helixviewport.Children.Add(SeabedBathymetryVisual);
            }
            // The direction is reset on every build. The look vector (-4, -3, -6) points down and
            // toward -x and -z, so the camera sits above the scene on its +x, +z side.
            helixviewport.Camera.UpDirection = new Vector3D(0.0, 1.0, 0.0);
            helixviewport.Camera.LookDirection = new Vector3D(-4.0, -3.0, -6.0);
            helixviewport.Title = UCTitle;
            helixviewport.SubTitle = UCSubTitle;

            // Only the first build zooms to fit. Later builds keep the zoom distance, though the
            // camera direction above is still reset.
            if (!visualbuilt)
            {
                helixviewport.ZoomExtents(0);
                visualbuilt = true;
            }
        }

        /// <summary>
        /// Gives the legend the pipe model's texture range and ten colour steps, then swaps the new
        /// legend element into the panel.
        /// </summary>
        public void updatelegend()
        {
            PipeLegend.TrueMinTexture = ucpm.TrueMinTexture;
            PipeLegend.TrueMaxTexture = ucpm.TrueMaxTexture;
            PipeLegend.Steps = 10;
            legendpanel.Children.Clear();
            legendpanel.Children.Add(PipeLegend.updatelegend());
        }

        /// <summary>
        /// Builds the static scene frame: grid walls, seabed and sea surface planes, axis labels,
        /// an origin marker, the route tube with its end markers, and axis arrows. It reads the
        /// bounds set by definescenebox and the spacing set by updatevisuals.
        /// </summary>
        public ModelVisual3D updateframeplanes()
        {
            ModelVisual3D visual = new ModelVisual3D();
            double xmin = minX;            
            double xmax = maxX;          
            double zmin = minZ;          
            double zmax = maxZ;
            // Midpoints of each range. For example, minX -500 and maxX 1500 give xmid 500.
            double xmid = minX + 0.5 * (maxX - minX);
            double zmid = minZ + 0.5 * (maxZ - minZ);
            double ymin = minY;           
            double ymax = maxY; 
            double ymid = minY + 0.5 * (maxY - minY);
            seabednormal = ucpm.RouteData.SeabedNormal;


            // Each grid lies on the low side of its axis. This one stands at x = minX and spans
            // the y and z ranges. The next two lie on the floor at y = minY and on the back wall
            // at z = minZ.
            GridLinesVisual3D xframeplane = new GridLinesVisual3D             
            {
                Center = new Point3D(xmin, ymid, zmid),
                Normal = new Vector3D(1.0, 0.0, 0.0),
                Length = ymax - ymin,
                Width = zmax - zmin,
                LengthDirection = new Vector3D(0.0, 1.0, 0.0),
                MinorDistance = minordiv,
                MajorDistance = majordiv,
                Thickness = 3,
                Fill = Brushes.Blue,
             };
            visual.Children.Add(xframeplane);

            GridLinesVisual3D yframeplane = new GridLinesVisual3D
            {
                Center = new Point3D(xmid, ymin, zmid),
                Normal = new Vector3D(0.0, 1.0, 0.0),
                Length = xmax - xmin,
                Width = zmax - zmin,
                LengthDirection = new Vector3D(1.0, 0.0, 0.0),
                MinorDistance = minordiv,
                MajorDistance = majordiv,
                Thickness = 3,
                Fill = Brushes.Blue,
            };
            visual.Children.Add(yframeplane);

            GridLinesVisual3D zframeplane = new GridLinesVisual3D
            {
                Center = new Point3D(xmid, ymid, zmin),
                Normal = new Vector3D(0.0, 0.0, 1.0),
                Length = xmax - xmin,
                Width = ymax - ymin,
                LengthDirection = new Vector3D(1.0, 0.0, 0.0),
                MinorDistance = minordiv,
                MajorDistance = majordiv,
                Thickness = 3,
                Fill = Brushes.Blue,
            };
            visual.Children.Add(zframeplane);


            // The flat seabed is centred on the scene origin and tilted to the seabed normal. It
            // is drawn only when there are no cloud points, because updatevisuals adds the
            // bathymetry surface in that case instead.
            RectangleVisual3D bottomframerectangle = new RectangleVisual3D
            {
                Width = zmax - zmin,
                Length = xmax - xmin,
                Origin = (Point3D)ucpm.SceneBox.SceneOrigin,
                Normal = seabednormal,
                Material = MaterialHelper.CreateMaterial(Colors.DarkSlateGray, 0.5)
            };
            if (ucpm.RouteData.CloudPointCount <= 0)
            {
                visual.Children.Add(bottomframerectangle);
            }

            // The sea surface lies at y = 0, centred over the x–z extent of the box, at 0.3
            // opacity.
            RectangleVisual3D waterframerectangle = new RectangleVisual3D
            {
                Width = zmax - zmin,
                Length = xmax - xmin,
                Origin = new Point3D(xmid, 0, zmid),
                Normal = new Vector3D(0, 1, 0),
                Material = MaterialHelper.CreateMaterial(Colors.SeaGreen, 0.3)
            };
            visual.Children.Add(waterframerectangle);

            // add 3d xyz text
            BillboardTextGroupVisual3D billboards = new BillboardTextGroupVisual3D();
            List<BillboardTextItem> items = new List<BillboardTextItem>();

            // Labels are shifted by a quarter of the major spacing. With majordiv 200 that is 50
            // units.
            double txoff = 0.25 * majordiv;
            double tyoff = 0.25 * majordiv;

            // One label per major step from minX up to maxX inclusive. With minX -500, maxX 500
            // and majordiv 200, i takes the values 0 to 1000, giving six labels from -500 to 500.
            // majordiv must be positive for the loop to advance, and a box with maxX below minX
            // gets no labels.
            for (int i = 0; i <= maxX - minX; i += majordiv)
            {
                // The cast truncates toward zero, so minX -512.7 prints as -512, while the label
                // position still uses -512.7.
                int xx = (int)minX + i;
                BillboardTextItem itema = new BillboardTextItem
                {
                    Text = string.Format($"{xx.ToString("G")}"),                    
                    Position = new Point3D(minX + i - txoff, minY, maxZ + tyoff),
                    WorldDepthOffset = 100
                };
                items.Add(itema);
            }
            double toff = 0.25 * majordiv;
            // The y labels run up the vertical edge at x = maxX, z = minZ, each raised a quarter
            // step.
            for (int i = 0; i <= maxY - minY; i += majordiv)
            {
                int yy = (int)minY + i;
                BillboardTextItem itemb = new BillboardTextItem
                {
                    Text = string.Format($"{yy.ToString("G")}"),
                    Position = new Point3D(maxX, minY + i + toff, minZ),
                    WorldDepthOffset = 100
                };
                items.Add(itemb);
            }

            // The z labels run along the floor edge at x = maxX, y = minY, with no offset.
            for (int i = 0; i <= maxZ - minZ; i += majordiv)
            {
                int zz = (int)minZ + i;
                BillboardTextItem itemc = new BillboardTextItem
                {
                    Text = string.Format($"{zz.ToString("G")}"),
                    Position = new Point3D(maxX, minY, minZ + i),
                    WorldDepthOffset = 100
                };
                items.Add(itemc);
            }

            billboards.Items = items;
            billboards.Background = Brushes.Khaki;
            billboards.IsEnabled = true;
            billboards.FontWeight = FontWeights.Bold;
            billboards.BorderBrush = Brushes.Black;
            billboards.Padding = new Thickness(2, 2, 2, 2);
            visual.Children.Add(billboards);

            // The origin marker sits at x = 0, z = 0, at the water depth below the surface.
            double waterdep = -ucpm.RouteData.WaterDepth;
            Point3D staro = new Point3D(ucpm.RouteData.Vertex1_x, ucpm.RouteData.Vertex1_y, ucpm.RouteData.Vertex1_z);
            Point3D endo = new Point3D(ucpm.RouteData.Vertex2_x, ucpm.RouteData.Vertex2_y, ucpm.RouteData.Vertex2_z);
            Point3DCollection controls = new Point3DCollection();

            Point3D p000 = new Point3D(0.0, waterdep, 0.0);

            SphereVisual3D originsphere = new SphereVisual3D
            {
                Fill = Brushes.DarkSalmon,
                Center = p000,
                Radius = 30,
                PhiDiv = 32,
            };
            visual.Children.Add(originsphere);

            // The tube follows a copy of the route path points, as an open path.
            controls = generateroutepath(ucpm);

            TubeVisual3D tubefwd = new TubeVisual3D
            {
                Fill = Brushes.DarkBlue,
                Path = controls,
                Diameter = 15,
                ThetaDiv = 32,
                IsPathClosed = false
            };

            SphereVisual3D startsphere = new SphereVisual3D
            {
                Fill = Brushes.YellowGreen,
                Center = staro,
                Radius = 20,
                PhiDiv = 32,
            };            
            visual.Children.Add(tubefwd);
            // RouteType 1 marks only the route start. Types 2 and 3 mark the start and the end.
            // Type 0 and any other value add no markers.
            switch (ucpm.RouteData.RouteType)
            {
                case 1:
                    // The product is positive only when the point lies strictly between the
                    // bounds. With minX 0 and maxX 100, X = 30 gives 30 × 70 > 0 and the marker is
                    // shown. X = 120 gives 120 × (-20) < 0, and X = 0 gives 0, so both are hidden.
                    // The z test works the same way, and a marker needs both tests to pass.
                    double evaluatebothsidesx = (staro.X - minX) * (maxX - staro.X);
                    double evaluatebothsidesz = (staro.Z - minZ) * (maxZ - staro.Z);
                    if (evaluatebothsidesx > 0.0 && evaluatebothsidesz > 0.0)
                    {
                        visual.Children.Add(startsphere);
                    }
                    break;
                case 2:
                case 3:
                    evaluatebothsidesx = (staro.X - minX) * (maxX - staro.X);
                    evaluatebothsidesz = (staro.Z - minZ) * (maxZ - staro.Z);
                    if (evaluatebothsidesx > 0.0 && evaluatebothsidesz > 0.0)
                    {
                        visual.Children.Add(startsphere);
                    }

                    evaluatebothsidesx = (endo.X - minX) * (maxX - endo.X);
                    evaluatebothsidesz = (endo.Z - minZ) * (maxZ - endo.Z);
                    if (evaluatebothsidesx > 0.0 && evaluatebothsidesz > 0.0)
                    {
                        SphereVisual3D endsphere = new SphereVisual3D
                        {
                            Fill = Brushes.YellowGreen,
                            Center = endo,
                            Radius = 20,
                            PhiDiv = 32,
                        };
                        visual.Children.Add(endsphere);
                    }
                    break;
                case 0: // (R0)manual route - nothing to do
                default:
                    break;
            }

            // add xyz arrows
            waterdep = 1.0 - ucpm.RouteData.WaterDepth;
            Point3D p000xyz = new Point3D(0.0,waterdep + 50.0, 0.0);
            // Each arrow runs 1.5 × majordiv times the model's global axis vector. With majordiv
            // 200 that is 300 times the vector. The arrows are blue for x, red for y and green for
            // z.
            Point3D p1x = p000xyz + (1.5 * majordiv) * (Vector3D)ucpm.GlobxV;
            Point3D p1y = p000xyz + (1.5 * majordiv) * (Vector3D)ucpm.GlobyV;
            Point3D p1z = p000xyz + (1.5 * majordiv) * (Vector3D)ucpm.GlobzV;
            

            ArrowVisual3D arrowx = new ArrowVisual3D
            {
                Fill = Brushes.Blue,
                Point1 = p000xyz,
                Point2 = p1x,
                Diameter = 35,
            };           

            ArrowVisual3D arrowy = new ArrowVisual3D
            {
                Fill = Brushes.Red,
                Point1 = p000xyz,
                Point2 = p1y,
                Diameter = 35,
            };


            ArrowVisual3D arrowz = new ArrowVisual3D
            {
                Fill = Brushes.Green,
                Point1 = p000xyz,
                Point2 = p1z,
                Diameter = 35,
            };

            visual.Children.Add(arrowx);
            visual.Children.Add(arrowy); 
            visual.Children.Add(arrowz);

            return visual;
        }

        /// <summary>
        /// Reads the dependency property rather than ucpm. By the time OnPropertyChanged calls it,
        /// both refer to the same model, and UCPipeModel must be non-null.
        /// </summary>
        public void definescenebox()
        {
             minX = UCPipeModel.SceneBox.XMin;
             maxX = UCPipeModel.SceneBox.XMax;
             minY = UCPipeModel.SceneBox.YMin;
             maxY = UCPipeModel.SceneBox.YMax;
             minZ = UCPipeModel.SceneBox.ZMin;
             maxZ = UCPipeModel.SceneBox.ZMax;
        }

        /// <summary>
        /// Copies the route points into a new collection for the tube, leaving the model's own path
        /// untouched.
        /// </summary>
        private Point3DCollection generateroutepath(PipeModel pm)
        {
            Point3DCollection controls = new Point3DCollection();

            foreach (Point3D points in pm.RouteData.RoutePath)
            {
                controls.Add(points);
            }

            return controls;
        }        
        /// <summary>
        /// Zooms to fit again whenever the grid hosting the chart changes size.
        /// </summary>
        private void chartGridChanged(object sender, SizeChangedEventArgs e)
        {
            helixviewport.ZoomExtents(0);
        }

        /// <summary>
        /// Handles all three model properties. A non-null value replaces the working model and sets
        /// its flag. A null value only shows a message, leaving the earlier model and flag in
        /// place. After each accepted change, a rebuild follows once all three models have been
        /// accepted.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject sender,
                                              DependencyPropertyChangedEventArgs e)
        {
            UCPipelayControl pc = sender as UCPipelayControl;
            // DependencyProperty.ToString returns the registered name, which is how the three
            // properties are told apart here.
            if (e.Property.ToString() == "UCBargeModel")
            {
                if (pc.UCBargeModel != null)
                {
                    pc.ucbm = pc.UCBargeModel;
                    pc.ucbargemodel = 1;
                    pc.parmcount++;
                }
                else
                {
                    MessageBox.Show($" OnPropertyChanged: UCBargeModel null");
                }
            }

            if (e.Property.ToString() == "UCStingerModel")
            {
                if (pc.UCStingerModel != null)
                {
                    pc.ucsm = pc.UCStingerModel;
                    pc.ucstingermodel = 1;
                    pc.parmcount++;
                }
                else
                {
                    MessageBox.Show($" OnPropertyChanged: UCStingerModel null");
                }
            }
            if (e.Property.ToString() == "UCPipeModel")
            {
                if (pc.UCPipeModel != null)
                {
                    pc.ucpm = pc.UCPipeModel;
                    // TextureType 1 selects moment colouring. Any other value is treated as axial
                    // force for the legend buttons.
                    if (pc.ucpm.TextureType == 1)
                    {
                        pc.momentlegendchecked = true;
                    }
                    else
                    {
                        pc.momentlegendchecked = false;
                    }

                    // ucpm already refers to the new model at this point. A failed check returns
                    // before the flag, the count and the rebuild, so the scene keeps its old
                    // visuals.
                    if (!pc.ucpm.checkpipeproperties())
                    {
                        MessageBox.Show($" OnPropertyChanged: PipeModel properties invalid");
                        return;
                    }
                    pc.parmcount++;
                    pc.ucpipemodelon = 1;
                }
                else
                {
                    MessageBox.Show($" OnPropertyChanged: UCPipeModel null");
                }
            }

            // After all three models have been set once, any later accepted model change rebuilds
            // the scene.
            if ((pc.ucpipemodelon + pc.ucstingermodel + pc.ucbargemodel) >= 3)
            {
                pc.definescenebox();
                pc.updatevisuals();
            }
        }

        /// <summary>
        /// The callback inverts the field instead of reading e.NewValue. This keeps the field in
        /// step because WPF raises the callback only on a real change.
        /// </summary>
        private static void OnBargeCheckedChanged(DependencyObject sender,
                                                   DependencyPropertyChangedEventArgs e)
        {
            ((UCPipelayControl)sender).bargechecked = !((UCPipelayControl)sender).bargechecked;
            setcheckedvisibility((UCPipelayControl)sender);
        }

        private static void OnSeaSurfaceCheckedChanged(DependencyObject sender,
                                                   DependencyPropertyChangedEventArgs e)
        {
            ((UCPipelayControl)sender).seasurfacechecked = !((UCPipelayControl)sender).seasurfacechecked;
            setcheckedvisibility((UCPipelayControl)sender);
        }

        private static void OnPipeCheckedChanged(DependencyObject sender,
                                                   DependencyPropertyChangedEventArgs e)
        {
            ((UCPipelayControl)sender).pipechecked = !((UCPipelayControl)sender).pipechecked;
            setcheckedvisibility((UCPipelayControl)sender);
        }

        /// <summary>
        /// Ignores its arguments, which is why the radio handlers can pass an empty instance. While
        /// the pipe is hidden, nothing happens, and the new scale is not given to PipeView.
        /// </summary>
        private static void OnPipeDiaScaleChanged(DependencyObject sender,
                                             DependencyPropertyChangedEventArgs e)
        {
            UCPipelayControl pc = (UCPipelayControl)sender;

            if (pc.pipechecked)
            {
                pc.PipeView.PipeDiameterScale = pc.UCPipeDiaScale;
                pc.PipeVisual = pc.PipeView.updatepipevisual(pc.ucpm);
                setcheckedvisibility(pc);
            }

        }

        /// <summary>
        /// Rebuilds the viewport children from the cached visuals and the visibility fields. Unlike
        /// updatevisuals, it places the frame and the bathymetry inside the sorter. The bathymetry
        /// is shown only together with the sea surface frame.
        /// </summary>
        private static void setcheckedvisibility(DependencyObject sender)
        {
            UCPipelayControl pc = (UCPipelayControl)sender;
            pc.helixviewport.Children.Clear();
            pc.helixviewport.Children.Add(new DefaultLights());
            pc.helixviewport.CameraRotationMode = CameraRotationMode.Trackball;

            pc.helixsorter.Children.Clear();

            if (pc.bargechecked)
            {
                if (pc.BargeVisual != null)
                {
                    pc.helixsorter.Children.Add(pc.BargeVisual);
                }
                if (pc.StingerVisual != null)
                {
                    pc.helixsorter.Children.Add(pc.StingerVisual);
                }
            }

            if (pc.pipechecked)
            {
                if (pc.PipeVisual != null)
                {
                    pc.helixsorter.Children.Add(pc.PipeVisual);
                }
            }

            if (pc.seasurfacechecked && pc.SceneFrameVisual != null)
            {
                pc.helixsorter.Children.Add(pc.SceneFrameVisual);
                if (pc.SeabedBathymetryVisual != null)
                {
                    pc.helixsorter.Children.Add(pc.SeabedBathymetryVisual);
                }
            }

            pc.helixviewport.Children.Add(pc.helixsorter);

        }

        /// <summary>
        /// Switches the pipe colouring to moment (TextureType 1), then refreshes the legend and
        /// rebuilds the pipe in that order.
        /// </summary>
        private void Moment_Checked(object sender, RoutedEventArgs e)
        {
            legendtitle.Text = " Moment";
            ucpm.TextureType = 1;
            momentlegendchecked = true;
            // On a failed check, the title and TextureType have already changed, but the legend
            // and the pipe keep their earlier colours.
            if (!ucpm.checkpipeproperties())
            {
                MessageBox.Show($" Moment_Checked: PipeModel properties invalid");
                return;
            }
            updatelegend();
            // The pipe is rebuilt so that its colours follow the legend.
            OnPipeDiaScaleChanged(this, new DependencyPropertyChangedEventArgs());
        }
        /// <summary>
        /// Same sequence as Moment_Checked, but with TextureType 2 for axial force.
        /// </summary>
        private void Axial_Checked(object sender, RoutedEventArgs e)
        {
            legendtitle.Text = " Axial Force";
            ucpm.TextureType = 2;
            momentlegendchecked = false;
            if (!ucpm.checkpipeproperties())
            {
                MessageBox.Show($" Axial_Checked: PipeModel properties invalid");
                return;
            }
            updatelegend();
            OnPipeDiaScaleChanged(this, new DependencyPropertyChangedEventArgs());
        }
        private void Zoom_Button_Click(object sender, RoutedEventArgs e)
        {
            helixviewport.ZoomExtents(0);
            
        }

        /// <summary>
        /// Writes the 3D viewport to a PNG, but only if the dialog returns OK. Cancel or closing
        /// the dialog gives false.
        /// </summary>
        private void Save_Pipelay_Button_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new SaveFileDialog();
            dlg.FileName = "Pipelay";
            dlg.DefaultExt = ".png";
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            dlg.Filter = " (.png)|*.png";

            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // draw 3d visual to png file
                ExportToPNG(dlg.FileName, helixviewport);
            }
        }

        /// <summary>
        /// Same as the viewport export, but renders the legend panel.
        /// </summary>
        private void Save_Legend_Button_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new SaveFileDialog();
            dlg.FileName = "PipeLegend";
            dlg.DefaultExt = ".png";
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            dlg.Filter = " (.png)|*.png";

            // Show save file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // draw legend to png file
                ExportToPNG(dlg.FileName, legendpanel);
            }
            
        }

        /// <summary>
        /// Renders the element at its current size into a 96 dpi bitmap and writes it as a PNG.
        /// </summary>
        public void ExportToPNG(string imgpath, FrameworkElement surface)
        {
            Uri fname = new Uri(imgpath);
            if (fname == null)
            {
                return;
            }

            // The layout transform is removed so that the bitmap holds the untransformed element.
            // The finally block puts it back, even after a failure.
            var oldTransform = surface.LayoutTransform;
            surface.LayoutTransform = null;
            try
            {
                // Measuring with unlimited space and then arranging at the actual size refreshes
                // the layout before rendering.
                var size = new Size(double.PositiveInfinity, double.PositiveInfinity);
                surface.Measure(size);
                var size2 = new Size(surface.ActualWidth, surface.ActualHeight);
                surface.Arrange(new Rect(size2));

                // At 96 dpi, one pixel equals one device-independent unit. An element 800.6 by 600
                // wide and high gives an 800 × 600 bitmap, since the casts truncate.
                var bitmap = new RenderTargetBitmap(
                    (int)surface.ActualWidth, (int)surface.ActualHeight,
                    96, 96, PixelFormats.Pbgra32);
                bitmap.Render(surface);

                // FileMode.Create overwrites an existing file of the same name.
                using (var stream = new FileStream(fname.LocalPath, FileMode.Create))
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    encoder.Save(stream);
                }
            }
            catch (Exception ex)
            {
                // A locked or read-only file, or an element of zero size, is reported and the
                // transform still restored.
                MessageBox.Show(" ExportToPNG: " + ex.Message);
            }
            finally
            {
                surface.LayoutTransform = oldTransform;
            }
        }
    }
}
