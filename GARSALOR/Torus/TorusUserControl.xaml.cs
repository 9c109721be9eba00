/*
 * Shows a torus in a Helix viewport and exposes its size, mesh divisions and rotation as
 * dependency properties for binding. The constructor adds a sun light and fixes the camera. Only
 * the diameter and rotation properties have change callbacks, which push each new value onto the
 * UCTorus visual, while tube diameter and divisions are only stored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;

using GARSALOR.Torus;
using HelixToolkit.Wpf;

namespace GARSALOR.Torus
{
    /// <summary>
    /// Interaction logic for TorusUserControl.xaml
    /// </summary>
    public partial class TorusUserControl : UserControl
    {
        public TorusUserControl()
        {
            InitializeComponent();
            SunLight light = new SunLight();
            UCTorusView.Children.Add(light);
            // The look direction is the negated position, so the camera aims at the origin.
            UCTorusView.Camera.Position = new Point3D(15, 10, 15);
            UCTorusView.Camera.LookDirection = new Vector3D(-15, -10, -15);
            UCTorusView.Camera.UpDirection = new Vector3D(0, 1, 0);
            UCTorus.Fill = System.Windows.Media.Brushes.Blue;

        }

        public double UCTorusDiameter
        {
            get { return (double)GetValue(UCTorusDiameterProperty); }
            set { SetValue(UCTorusDiameterProperty, value); }
        }

        /// <summary>
        /// Property-changed callbacks run only on a change, so the 4.0 default never reaches
        /// UCTorus; the torus keeps its own diameter until this property is first set to a
        /// different value.
        /// </summary>
        public static readonly DependencyProperty UCTorusDiameterProperty =
            DependencyProperty.Register("UCTorusDiameter", typeof(double), typeof(TorusUserControl), new FrameworkPropertyMetadata(4.0, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnTorusDiameterChanged)));


        public double UCTubeDiameter
        {
            get { return (double)GetValue(UCTubeDiameterProperty); }
            set { SetValue(UCTubeDiameterProperty, value); }
        }

        public static readonly DependencyProperty UCTubeDiameterProperty =
            DependencyProperty.Register("UCTubeDiameter", typeof(double), typeof(TorusUserControl), new PropertyMetadata(1.0));


        public int UCThetaDiv
        {
            get { return (int)GetValue(UCThetaDivProperty); }
            set { SetValue(UCThetaDivProperty, value); }
        }

        public static readonly DependencyProperty UCThetaDivProperty =
            DependencyProperty.Register("UCThetaDiv", typeof(int), typeof(TorusUserControl), new PropertyMetadata(16));


        public int UCPhiDiv
        {
            get { return (int)GetValue(UCPhiDivProperty); }
            set { SetValue(UCPhiDivProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so its default is 0.
        /// </summary>
        public static readonly DependencyProperty UCPhiDivProperty =
            DependencyProperty.Register("UCPhiDiv", typeof(int), typeof(TorusUserControl));


        public RotateTransform3D UCRotationTransform
        {
            get { return (RotateTransform3D)GetValue(UCRotationTransformProperty); }
            set { SetValue(UCRotationTransformProperty, value); }
        }

        /// <summary>
        /// Defaults to null; each new transform object assigned here becomes the torus transform
        /// through OnTorusAngleChanged.
        /// </summary>
        public static DependencyProperty UCRotationTransformProperty =
            DependencyProperty.Register("UCRotationTransform", typeof(RotateTransform3D), typeof(TorusUserControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnTorusAngleChanged)));



        private static void OnTorusAngleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TorusUserControl instance = (TorusUserControl)sender;           // as kan je eigen type gebruiken, met (TorusUserControl)sender ook
            // Replaces the torus Transform outright, so any transform set on UCTorus elsewhere is
            // overwritten.
            instance.UCTorus.Transform = instance.UCRotationTransform;
        }

        private static void OnTorusDiameterChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            TorusUserControl instance = (TorusUserControl)sender;           // as kan je eigen type gebruiken, met (TorusUserControl)sender ook
            // Reads the already-updated property rather than e.NewValue; both hold the same value
            // inside this callback.
            instance.UCTorus.TorusDiameter = instance.UCTorusDiameter;
        }
    }
}
