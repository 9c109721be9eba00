// Replaces HelixToolkit.Wpf here: no registry serves it. A small working stand-in written from the
// program's calls: the viewport, the container and lights, and the rendering events.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]

namespace HelixToolkit.Wpf
{
    public enum CameraRotationMode
    {
        Turntable,
        Turnball,
        Trackball
    }

    /// <summary>
    /// A Viewport3D with a perspective camera, and a title and subtitle above it. XAML content goes
    /// into the viewport's children. There is no mouse control of the camera.
    /// </summary>
    [ContentProperty("Children")]
    public class HelixViewport3D : ContentControl
    {
        private readonly Viewport3D viewport = new Viewport3D();
        private readonly TextBlock title = new TextBlock { FontSize = 16, FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center };
        private readonly TextBlock subTitle = new TextBlock { FontSize = 12, HorizontalAlignment = HorizontalAlignment.Center };

        public HelixViewport3D()
        {
            viewport.Camera = new PerspectiveCamera(new Point3D(0, 0, 10), new Vector3D(0, 0, -10), new Vector3D(0, 1, 0), 45);
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(subTitle, 1);
            Grid.SetRow(viewport, 2);
            grid.Children.Add(title);
            grid.Children.Add(subTitle);
            grid.Children.Add(viewport);
            Content = grid;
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

        // Kept as set; this stand-in draws no coordinate system and zooms only when asked.
        public bool ShowCoordinateSystem { get; set; }
        public bool ZoomExtentsWhenLoaded { get; set; }
        public CameraRotationMode CameraRotationMode { get; set; }

        /// <summary>
        /// Moves the camera along its look direction so that the sphere around the scene's bounds
        /// fills the field of view. The animation time is not used.
        /// </summary>
        public void ZoomExtents(double animationTime = 0)
        {
            Rect3D bounds = Rect3D.Empty;
            foreach (Visual3D child in Children)
            {
                bounds.Union(VisualTreeHelper.GetDescendantBounds(child));
            }
            if (bounds.IsEmpty)
            {
                return;
            }
            Vector3D diagonal = new Vector3D(bounds.SizeX, bounds.SizeY, bounds.SizeZ);
            Point3D center = bounds.Location + 0.5 * diagonal;
            double distance = Math.Max(0.5 * diagonal.Length, 1e-6) / Math.Sin(Camera.FieldOfView * Math.PI / 360.0);
            Vector3D direction = Camera.LookDirection;
            direction.Normalize();
            Camera.Position = center - distance * direction;
            Camera.LookDirection = distance * direction;
        }
    }

    /// <summary>
    /// A plain container of its children; they are drawn in the order they were added.
    /// </summary>
    public class SortingVisual3D : ModelVisual3D
    {
        // Kept as set; the children are not re-sorted.
        public double SortingFrequency { get; set; }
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
