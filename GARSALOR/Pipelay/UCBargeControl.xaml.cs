/*
 * Hosts a Helix 3D viewport showing a barge and its stinger, fed by two bindable model properties.
 * Setting either model property runs one shared change handler. The handler copies a non-null
 * model into the ucbm or ucsm field and may raise a flag for that model. Once both flags are up,
 * updatevisuals clears the viewport, adds lights, rebuilds both visuals from the stored models and
 * resets the camera directions. Title and subtitle are separate string dependency properties with
 * default text.
 */
using System.Windows;
using System.Windows.Controls;
using HelixToolkit.Wpf;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using NativeModel;



namespace GARSALOR.Pipelay
{
    /// <summary>
    /// Interaction logic for UCBargeControl.xaml
    /// </summary>
    public partial class UCBargeControl : UserControl
    {
        public static int objectcount = 0;

        public static readonly DependencyProperty UCTitleProperty =
    DependencyProperty.Register("UCTitle", typeof(string), typeof(UCBargeControl), new PropertyMetadata("My Title"));

        public static readonly DependencyProperty UCSubTitleProperty =
   DependencyProperty.Register("UCSubTitle", typeof(string), typeof(UCBargeControl), new PropertyMetadata("My SubTitle"));

       /// <summary>
       /// Both model properties share OnBargePropertyChanged, which tells them apart by property
       /// name.
       /// </summary>
       public static DependencyProperty UCBargeModelProperty = DependencyProperty.Register(
            "UCBargeModel", typeof(BargeModel), typeof(UCBargeControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnBargePropertyChanged));

     public static DependencyProperty UCStingerModelProperty = DependencyProperty.Register(
                "UCStingerModel", typeof(StingerModel), typeof(UCBargeControl),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnBargePropertyChanged));
       

 
        /// <summary>
        /// These are the models the scene is drawn from. The constructor fills them with empty
        /// models, and the handler only replaces them with non-null values.
        /// </summary>
        public BargeModel ucbm { get; set; }
        public StingerModel ucsm { get; set; }
        public ModelVisual3D BargeVisual { get; set; }
        public ModelVisual3D StingerVisual { get; set; }
        /// <summary>
        /// Becomes true after the first build, so ZoomExtents runs only once and later rebuilds
        /// keep the camera's position.
        /// </summary>
        public bool visualbuilt {get; set; }
        /// <summary>
        /// These are 0 until a stinger with sections or a barge with rollers arrives, then 1. The
        /// scene is built whenever their sum is 2.
        /// </summary>
        public short ucstingermodel {get; set;}
        public short ucbargemodel {get; set;}

        /// <summary>
        /// Counts each non-null model assignment the change handler receives.
        /// </summary>
        public int parmcount {get; set;}

        public UCBargeControl()
        {
            InitializeComponent();
            ucbm = new BargeModel();
            ucsm = new StingerModel();
            BargeVisual = new ModelVisual3D();
            StingerVisual = new ModelVisual3D();
            visualbuilt = false;
            ucstingermodel = 0;
            ucbargemodel = 0;
            parmcount = 0;
        }
 
        public void updatevisuals()
        {
             
            // Clearing first removes the old barge, stinger and lights, so each call rebuilds the
            // whole scene instead of stacking copies. The lights must therefore be added again.
            bargehelixviewport.Children.Clear();

            bargehelixviewport.Children.Add(new DefaultLights());
            bargehelixviewport.CameraRotationMode = CameraRotationMode.Trackball;
           
            BargeView myview = new BargeView();
            // Either builder may return null, for example on a stinger section count mismatch, and
            // that part is then left out of the scene.
            BargeVisual = myview.updatebargevisual(ucbm);

           if (BargeVisual != null)
                bargehelixviewport.Children.Add(BargeVisual);

            StingerView mystingervisual = new StingerView();

            // Drawing rewrites each stinger section's GlobalHingeLocation in the ucsm model as the
            // chain is laid out.
            StingerVisual = mystingervisual.updatestingervisual(ucsm);
            
            if (StingerVisual != null)
             bargehelixviewport.Children.Add (StingerVisual);

             bargehelixviewport.Camera.UpDirection = new Vector3D(0.0, 1.0, 0.0);
            // Looking along (-4,-3,-6) with Y up views the scene from above and from the positive
            // X and Z side.
            bargehelixviewport.Camera.LookDirection = new Vector3D(-4.0, -3.0, -6.0);
            bargehelixviewport.Title = "--- Barge and stinger model ---";
            bargehelixviewport.SubTitle = "";
            
            if (!visualbuilt)
            {
                 bargehelixviewport.ZoomExtents(0);
                visualbuilt = true;
            }
            // end if not built
           
        }
        private void chartGridChanged(object sender, SizeChangedEventArgs e)
        {
        }

 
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
           set { SetValue(UCBargeModelProperty, value);}

        }
        
          public StingerModel UCStingerModel
        {
           get { return (StingerModel)GetValue(UCStingerModelProperty); }
           set { SetValue(UCStingerModelProperty, value);}

        }

        private void bargechartGridChanged(object sender, SizeChangedEventArgs e)
        {
           // Refits the view to the whole scene each time the grid's size changes.
           bargehelixviewport.ZoomExtents(0);
        }


        private static void OnBargePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The cast relies on both model properties being registered only on UCBargeControl.
            UCBargeControl sendervc = sender as UCBargeControl;
            // Each call reports a single property change, so at most one of the two branches runs.
            if (e.Property.ToString() == "UCBargeModel")
            {
                if (sendervc.UCBargeModel != null)
                {
                    sendervc.ucbm = sendervc.UCBargeModel;
                    sendervc.parmcount++;
                    // Only a barge with rollers and a stinger with sections raise their flags; a
                    // model that fails the check is stored but does not count toward the first build.
                    if (sendervc.UCBargeModel.RollerCount > 0)
                     sendervc.ucbargemodel = 1;
                    
                }
                else
                    MessageBox.Show("BargeCombo: OnBargePropertyChanged: UCBargeModel null");
            }
            if (e.Property.ToString() == "UCStingerModel")
            {
                if (sendervc.UCStingerModel != null)
                {
                    sendervc.ucsm = sendervc.UCStingerModel;
                    sendervc.parmcount++;
                    if (sendervc.UCStingerModel.NumberOfSections > 0 )
                        sendervc.ucstingermodel = 1;       
                }
                else
                    MessageBox.Show(" OnBargePropertyChanged: UCStingerModel null");
            }
            // All parms have been updated. The flags stay set, so a later barge or stinger model
            // alone rebuilds the scene with the other model kept.
            if ((sendervc.ucstingermodel + sendervc.ucbargemodel) == 2)
            {

                sendervc.updatevisuals();
            }
        }  

   }       

}
