using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using GARSALOR.Pipelay;

namespace GARSALOR.Pipelay
{
    /// <summary>
    /// Interaction logic for UCBargeControl.xaml
    /// </summary>
    public partial class UCBargeControl : UserControl
    {
        /// <summary>
        /// In OnBargePropertyChanged, each model change sets a flag to 1; rebuilding happens only
        /// when both flags are set, and then both are reset, so a new barge and a new stinger must
        /// both arrive before the next rebuild.
        /// </summary>
        public static int objectcount = 0;

        // User control dependency properties

        public static readonly DependencyProperty UCTitleProperty = DependencyProperty.Register(
           "UCTitle",
            typeof(string),
            typeof(UCBargeControl),  // The owner of the property
             new PropertyMetadata("My Title"));

        public static readonly DependencyProperty UCSubTitleProperty = DependencyProperty.Register(
           "UCSubTitle",
            typeof(string),
            typeof(UCBargeControl),  // The owner of the property
             new PropertyMetadata("My SubTitle"));


        public static DependencyProperty UCBargeModelProperty = DependencyProperty.Register(
               "UCBargeModel", typeof(BargeModel), typeof(UCBargeControl), new FrameworkPropertyMetadata(
               default(BargeModel), FrameworkPropertyMetadataOptions.AffectsRender,
              new PropertyChangedCallback(OnBargePropertyChanged)));

        public static DependencyProperty UCStingerModelProperty = DependencyProperty.Register(
            "UCStingerModel", typeof(StingerModel), typeof(UCBargeControl), new FrameworkPropertyMetadata(
            default(StingerModel), FrameworkPropertyMetadataOptions.AffectsRender,
           new PropertyChangedCallback(OnBargePropertyChanged)));


        // User control properties
        public BargeModel ucbm { get; set; }
        public StingerModel ucsm { get; set; }
        public ModelVisual3D BargeVisual { get; set; }
        public ModelVisual3D StingerVisual { get; set; }

        public bool visualbuilt { get; set; }

        // counters to see if both models have new data
        public short ucstingermodel { get; set; }
        public short ucbargemodel { get; set; }
        public int parmcount { get; set; }

        // Constructor
        public UCBargeControl()
        {
            InitializeComponent();
            ucbm =     new BargeModel();
            ucsm = new StingerModel();
            BargeVisual = new ModelVisual3D();
            StingerVisual = new ModelVisual3D();
            visualbuilt = false;
            ucstingermodel = 0;
            ucbargemodel = 0;
            parmcount = 0;
        }
        // Methods

        public void updatevisuals()
        {
            // Clears everything, lights included, so the lights are added back before the models.
            bargehelixviewport.Children.Clear();
            bargehelixviewport.Children.Add(new DefaultLights());

            bargehelixviewport.CameraRotationMode = CameraRotationMode.Trackball;

            BargeView bargeview = new BargeView();
            StingerView stingerview = new StingerView();
            StingerVisual = stingerview.updatestingervisual(ucsm);

            if (StingerVisual != null) { bargehelixviewport.Children.Add(StingerVisual); }

            BargeVisual = bargeview.updatebargevisual(ucbm);

            if (BargeVisual != null)
            {
                bargehelixviewport.Children.Add(BargeVisual);
            }

            bargehelixviewport.Camera.UpDirection = new Vector3D(0, 1, 0);
            bargehelixviewport.Camera.LookDirection = new Vector3D(-4, -3, -6);
            bargehelixviewport.Title = "--- Barge and J-Lay tower model ---";
            bargehelixviewport.SubTitle = "";
            // Called again on the first build only and then marks the visual as built.
            bargehelixviewport.ZoomExtents();
            if (!visualbuilt)
            {

                bargehelixviewport.ZoomExtents();
                visualbuilt = true;
            }

        }

        private void chartGridChanged(object sender, SizeChangedEventArgs e)
        {
        }


        // User Control Dependency Properties 
        public string UCTitle
        {
            get { return (string)GetValue(UCTitleProperty); }
            set { SetValue(UCTitleProperty, value); }
        }
        public string UCSubTitle
        {
            get { return (string)GetValue(UCSubTitleProperty); }
            set { SetValue(UCSubTitleProperty, value); }
        }

        public BargeModel UCBargeModel
        {
            get { return (BargeModel)GetValue(UCBargeModelProperty); }
            set { SetValue(UCBargeModelProperty,value); }
        }

        public StingerModel UCStingerModel
        {
            get { return (StingerModel)GetValue(UCStingerModelProperty); }
            set { SetValue(UCStingerModelProperty, value); }

        }
        /// <summary>
        /// Refits the camera each time the grid is resized.
        /// </summary>
        private void bargechartGridChanged(object sender, SizeChangedEventArgs e)
        {
            bargehelixviewport.ZoomExtents();
        }

        /// <summary>
        /// Shared callback for both model properties; the property name tells which one changed.
        /// parmcount counts every non-null update, and a null value only shows a message and sets
        /// no flag.
        /// </summary>
        private static void OnBargePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UCBargeControl stedctrl = sender as UCBargeControl;
            // Matches on the registered property name, so renaming a property in its Register call
            // also needs this string changed.
            if (e.Property.ToString() == "UCBargeModel")
            {
                if (stedctrl.UCBargeModel != null)
                {
                    stedctrl.ucbm = stedctrl.UCBargeModel;
                    stedctrl.ucbargemodel = 1;
                    stedctrl.parmcount++;
                    if (stedctrl.UCBargeModel.RollerCount > 0)
                    {
                        stedctrl.ucbargemodel = 1;
                    }
                }
                else
                {
                    MessageBox.Show("BargeCombo: OnBargePropertyChanged: UCBargeModel null");
                }
             }
                    
            if (e.Property.ToString() == "UCStingerModel")
            {
                if (stedctrl.UCStingerModel != null)
                {
                    stedctrl.ucsm = stedctrl.UCStingerModel;
                    stedctrl.ucstingermodel = 1;
                    stedctrl.parmcount++;
                    if (stedctrl.UCStingerModel.NumberOfSections > 0)
                    {
                        stedctrl.ucstingermodel = 1;
                    }
                }
                else
                {
                    MessageBox.Show(" OnBargePropertyChanged: UCStingerModel null");
                }
            }

            // When both flags are set, rebuilds once and clears both flags.
            if ( (stedctrl.ucstingermodel + stedctrl.ucbargemodel) == 2)
            {
                stedctrl.updatevisuals();
                stedctrl.ucbargemodel = 0;
                stedctrl.ucstingermodel = 0;
            }
        }
    }
}
