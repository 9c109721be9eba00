using System.ComponentModel;

using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Runtime.CompilerServices;

using HelixToolkit.Wpf;
using System.Diagnostics;
using System.Windows;


namespace GARSALOR.Torus
{
    /// <summary>
    /// View model for the ring's size and mesh settings, plus a rotation that advances on every
    /// rendered frame.
    /// </summary>
    public class TorusMaster : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;     // PropertyChangedEventventhandler tells the caller which property value was changed
        public static bool AnimationRunning { get; set; }
        private double _torusdiameter = 5;
        private double _tubediameter = 1;
        private int _thetaDiv = 34;
        private int _phiDiv = 28;
        private double _rotationangle;
        private RotateTransform3D _rotationtransform;
        private AxisAngleRotation3D _torusrotation;
        private double RotationSpeed = 2;

        private readonly Stopwatch watch = new Stopwatch();       //watch will contain arbitrary stopclock time difference, if we will use watch.Restart at some time during rendering to capture the current render time.
        public readonly RenderingEventListener renderingEventListener;
        public TorusMaster()
        {
            // The rendering listener is registered here, so rotation starts advancing as soon as
            // an instance exists. Clearing AnimationRunning pauses it and setting it resumes it.
            renderingEventListener = new RenderingEventListener(OnCompositionTargetRendering);
            RenderingEventManager.AddListener(renderingEventListener);
            // The ring spins about the X axis, starting at 0 degrees.
            TorusRotation = new AxisAngleRotation3D(new Vector3D(1, 0, 0), 0);
            RotationTransform = new RotateTransform3D();
            // AnimationRunning is static, so this shared flag is set again for every instance
            // whenever any new one is built.
            TorusMaster.AnimationRunning = true;
        }

        public double TorusDiameter
        {
            get { return _torusdiameter; }
            set
            {
                _torusdiameter = value;
                OnPropertyChanged(nameof(TorusDiameter));
            }
        }

        public double TubeDiameter
        {
            get { return _tubediameter; }
            set
            {
                _tubediameter = value;
                OnPropertyChanged(nameof(TubeDiameter));
            }
        }

        public int ThetaDiv
        {
            get { return _thetaDiv; }
            set
            {
                _thetaDiv = value;
                OnPropertyChanged(nameof(ThetaDiv));
            }
        }
        public int PhiDiv
        {
            get { return _phiDiv; }
            set
            {
                _phiDiv = value;
                OnPropertyChanged(nameof(PhiDiv));
            }
        }

        public double RotationAngle
        {
            get { return _rotationangle; }
            set
            {
                _rotationangle = value;
                OnPropertyChanged(nameof(RotationAngle));
            }
        }
        public RotateTransform3D RotationTransform
        {
            get { return _rotationtransform; }
            set
            {
                _rotationtransform = value;
                OnPropertyChanged(nameof(RotationTransform));
            }
        }
        public AxisAngleRotation3D TorusRotation
        {
            get { return _torusrotation; }
            set
            {
                _torusrotation = value;
                OnPropertyChanged(nameof(TorusRotation));
            }
        }

        private void OnPropertyChanged(string property)
        {    //property will be the PropertyName
            if (PropertyChanged != null)    // if not null there is a client that bound to the property
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }


        private void OnCompositionTargetRendering(object sender, RenderingEventArgs e)
        {
            // While paused the frame adds nothing, and the watch is stopped so that resuming
            // starts again from diff 0.
            if (!TorusMaster.AnimationRunning)
            {
                watch.Reset();
                return;
            }

            // The watch is not started before the first Restart, so the first frame gives diff 0.
            // After that, a 16 ms frame gives 0.16.
            var diff = watch.ElapsedMilliseconds * 0.01;

            // At RotationSpeed 2 this is 12 degrees per unit of diff. A 16 ms frame adds 1.92
            // degrees, or about 120 degrees per second.
            RotationAngle += 360.0 * RotationSpeed / 60 * diff;
            TorusRotation.Angle = RotationAngle;
            // The same rotation object is reassigned each frame, so the transform picks up the new
            // angle.
            RotationTransform.Rotation = TorusRotation;
            watch.Restart();
        }
    }
}
