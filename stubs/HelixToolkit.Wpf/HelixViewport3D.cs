// Replaces HelixToolkit.Wpf here: no registry serves it. A small working stand-in written from the
// program's calls: the viewport with its mouse camera, the sorting container and lights, and the
// rendering events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]

namespace HelixToolkit.Wpf
{
    public enum CameraRotationMode
    {
        Trackball
    }

    /// <summary>
    /// A Viewport3D with a perspective camera, and a title and subtitle above it. XAML content goes
    /// into the viewport's children. Dragging with the left button turns the camera about the point
    /// it looks at (Position + LookDirection), as a trackball; the wheel moves it nearer or further.
    /// While it is shown, each frame re-sorts the sorting visuals and turns the billboards to the
    /// camera, anywhere in the scene.
    /// </summary>
    [ContentProperty("Children")]
    public class HelixViewport3D : ContentControl
    {
        private readonly Viewport3D viewport = new Viewport3D();
        private readonly TextBlock title = new TextBlock { FontSize = 16, FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center };
        private readonly TextBlock subTitle = new TextBlock { FontSize = 12, HorizontalAlignment = HorizontalAlignment.Center };
        private Point lastMouse;

        public HelixViewport3D()
        {
            // Obliquely from above, Z up, from the -Y side.
            viewport.Camera = new PerspectiveCamera(new Point3D(10, -20, 15), new Vector3D(-10, 20, -15), new Vector3D(0, 0, 1), 45);
            // A background, so that the mouse is caught where the scene is empty too.
            Grid grid = new Grid { Background = Brushes.Transparent };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(subTitle, 1);
            Grid.SetRow(viewport, 2);
            grid.Children.Add(title);
            grid.Children.Add(subTitle);
            grid.Children.Add(viewport);
            Content = grid;
            Loaded += (sender, e) => CompositionTarget.Rendering += OnRendering;
            Unloaded += (sender, e) => CompositionTarget.Rendering -= OnRendering;
        }

        public Visual3DCollection Children => viewport.Children;

        public PerspectiveCamera Camera => (PerspectiveCamera)viewport.Camera;

        public string Title
        {
            get { return title.Text; }
            set { title.Text = value; }
        }

        public string SubTitle
        {
            get { return subTitle.Text; }
            set { subTitle.Text = value; }
        }

        // Kept as set; this stand-in draws no coordinate system, zooms only when asked and always
        // turns the camera as a trackball.
        public bool ShowCoordinateSystem { get; set; }
        public bool ZoomExtentsWhenLoaded { get; set; }
        public CameraRotationMode CameraRotationMode { get; set; }

        /// <summary>
        /// Moves the camera along its look direction so that the sphere around the scene's bounds
        /// fills the narrower of the horizontal and vertical fields of view. The animation time is
        /// not used.
        /// </summary>
        public void ZoomExtents(double animationTime = 0)
        {
            Rect3D bounds = Rect3D.Empty;
            foreach (Visual3D child in Children)
            {
                bounds.Union(Bounds(child));
            }
            if (bounds.IsEmpty)
            {
                return;
            }
            Vector3D diagonal = new Vector3D(bounds.SizeX, bounds.SizeY, bounds.SizeZ);
            Point3D center = bounds.Location + 0.5 * diagonal;
            // FieldOfView is horizontal; a viewport wider than high sees less vertically.
            double aspect = viewport.ActualHeight > 0 ? viewport.ActualWidth / viewport.ActualHeight : 1;
            double halfAngle = Math.Atan(Math.Tan(Camera.FieldOfView * Math.PI / 360.0) * Math.Min(1, 1 / aspect));
            double distance = Math.Max(0.5 * diagonal.Length, 1e-6) / Math.Sin(halfAngle);
            Vector3D direction = Camera.LookDirection;
            direction.Normalize();
            Camera.Position = center - distance * direction;
            Camera.LookDirection = distance * direction;
        }

        /// <summary>
        /// The bounds of a visual and its descendants, through its own transform.
        /// </summary>
        internal static Rect3D Bounds(Visual3D visual)
        {
            Rect3D bounds = VisualTreeHelper.GetDescendantBounds(visual);
            return bounds.IsEmpty ? bounds : visual.Transform.TransformBounds(bounds);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            lastMouse = e.GetPosition(this);
            CaptureMouse();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            ReleaseMouseCapture();
        }

        /// <summary>
        /// The scene follows the mouse, half a degree a pixel: the camera turns the other way about
        /// the point it looks at.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!IsMouseCaptured)
            {
                return;
            }
            Point mouse = e.GetPosition(this);
            Vector delta = mouse - lastMouse;
            lastMouse = mouse;
            Vector3D right = Vector3D.CrossProduct(Camera.LookDirection, Camera.UpDirection);
            right.Normalize();
            Vector3D up = Vector3D.CrossProduct(right, Camera.LookDirection);
            up.Normalize();
            Vector3D axis = delta.X * up + delta.Y * right;
            if (axis.LengthSquared == 0)
            {
                return;
            }
            RotateTransform3D turn = new RotateTransform3D(new AxisAngleRotation3D(axis, -0.5 * delta.Length), Camera.Position + Camera.LookDirection);
            Camera.Position = turn.Transform(Camera.Position);
            Camera.LookDirection = turn.Transform(Camera.LookDirection);
            Camera.UpDirection = turn.Transform(Camera.UpDirection);
        }

        /// <summary>
        /// Each notch of the wheel forward brings the camera a fifth nearer the point it looks at.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            Point3D target = Camera.Position + Camera.LookDirection;
            Camera.LookDirection *= Math.Pow(0.8, e.Delta / 120.0);
            Camera.Position = target - Camera.LookDirection;
        }

        private void OnRendering(object sender, EventArgs e)
        {
            foreach (Visual3D child in Children)
            {
                Update(child, ((RenderingEventArgs)e).RenderingTime);
            }
        }

        private void Update(Visual3D visual, TimeSpan time)
        {
            (visual as SortingVisual3D)?.Sort(Camera.Position, time);
            (visual as BillboardVisual3D)?.Place(Camera, viewport.ActualWidth);
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Update((Visual3D)VisualTreeHelper.GetChild(visual, i), time);
            }
        }
    }

    /// <summary>
    /// A container that reorders its children from the farthest to the nearest from the camera, so
    /// that semi-transparent ones blend over what lies behind them: at most SortingFrequency times
    /// a second, while the camera moves or after its children have changed.
    /// </summary>
    public class SortingVisual3D : ModelVisual3D
    {
        private TimeSpan sortedAt;
        private Point3D sortedFor;
        private List<Visual3D> sorted = new List<Visual3D>();

        public double SortingFrequency { get; set; }

        internal void Sort(Point3D camera, TimeSpan time)
        {
            if ((time - sortedAt).TotalSeconds < 1 / SortingFrequency || (camera == sortedFor && Children.SequenceEqual(sorted)))
            {
                return;
            }
            sortedAt = time;
            sortedFor = camera;
            sorted = Children.OrderByDescending(child => Distance(child, camera)).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                if (Children[i] != sorted[i])
                {
                    Children.Remove(sorted[i]);
                    Children.Insert(i, sorted[i]);
                }
            }
        }

        private static double Distance(Visual3D child, Point3D camera)
        {
            Rect3D bounds = HelixViewport3D.Bounds(child);
            return bounds.IsEmpty ? 0 : (bounds.Location + 0.5 * new Vector3D(bounds.SizeX, bounds.SizeY, bounds.SizeZ) - camera).Length;
        }
    }

    /// <summary>
    /// An ambient light and two directional lights.
    /// </summary>
    public class DefaultLights : ModelVisual3D
    {
        public DefaultLights()
        {
            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(Color.FromRgb(64, 64, 64)));
            lights.Children.Add(new DirectionalLight(Color.FromRgb(190, 190, 190), new Vector3D(-1, -1, -1)));
            lights.Children.Add(new DirectionalLight(Color.FromRgb(120, 120, 120), new Vector3D(1, -0.5, 0.5)));
            Content = lights;
        }
    }

    /// <summary>
    /// A white light from above and an ambient fill.
    /// </summary>
    public class SunLight : ModelVisual3D
    {
        public SunLight()
        {
            Model3DGroup lights = new Model3DGroup();
            lights.Children.Add(new AmbientLight(Color.FromRgb(48, 48, 48)));
            lights.Children.Add(new DirectionalLight(Colors.White, new Vector3D(-1, -2, -1)));
            Content = lights;
        }
    }

    /// <summary>
    /// A handler that RenderingEventManager calls on each CompositionTarget.Rendering.
    /// </summary>
    public class RenderingEventListener
    {
        private readonly EventHandler<RenderingEventArgs> handler;

        public RenderingEventListener(EventHandler<RenderingEventArgs> handler)
        {
            this.handler = handler;
        }

        internal void OnRendering(object sender, RenderingEventArgs e)
        {
            handler(sender, e);
        }
    }

    /// <summary>
    /// Subscribes to CompositionTarget.Rendering while it has listeners, and calls each of them.
    /// </summary>
    public static class RenderingEventManager
    {
        private static readonly List<RenderingEventListener> listeners = new List<RenderingEventListener>();

        public static void AddListener(RenderingEventListener listener)
        {
            if (listeners.Count == 0)
            {
                CompositionTarget.Rendering += OnRendering;
            }
            listeners.Add(listener);
        }

        public static void RemoveListener(RenderingEventListener listener)
        {
            if (listeners.Remove(listener) && listeners.Count == 0)
            {
                CompositionTarget.Rendering -= OnRendering;
            }
        }

        private static void OnRendering(object sender, EventArgs e)
        {
            foreach (RenderingEventListener listener in listeners.ToArray())
            {
                listener.OnRendering(sender, (RenderingEventArgs)e);
            }
        }
    }
}
