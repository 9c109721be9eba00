// Replaces HelixToolkit.Wpf here: no registry serves it. A small working stand-in written from the
// program's calls: the shape visuals build their triangle mesh from the properties that are set,
// and the billboards show their text on quads that face the camera.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// A visual whose content is one mesh, rebuilt each time one of its properties is set.
    /// </summary>
    public abstract class MeshVisual3D : ModelVisual3D
    {
        private Brush fill;
        private Material material = MaterialHelper.CreateMaterial(Brushes.Blue);
        private Material backMaterial;

        /// <summary>
        /// Setting a fill replaces the material with a diffuse one of that brush.
        /// </summary>
        public Brush Fill
        {
            get { return fill; }
            set { fill = value; Material = MaterialHelper.CreateMaterial(value); }
        }

        public Material Material
        {
            get { return material; }
            set { Set(ref material, value); }
        }

        public Material BackMaterial
        {
            get { return backMaterial; }
            set { Set(ref backMaterial, value); }
        }

        protected abstract void Tessellate(MeshBuilder builder);

        protected void Set<T>(ref T field, T value)
        {
            field = value;
            MeshBuilder builder = new MeshBuilder();
            Tessellate(builder);
            Content = new GeometryModel3D(builder.ToMesh(), material) { BackMaterial = backMaterial };
        }
    }

    /// <summary>
    /// A box centred on Center: Length along X, Width along Y and Height along Z, with all six
    /// faces.
    /// </summary>
    public class BoxVisual3D : MeshVisual3D
    {
        private Point3D center;
        private double length = 1, width = 1, height = 1;

        public Point3D Center { get { return center; } set { Set(ref center, value); } }
        public double Length { get { return length; } set { Set(ref length, value); } }
        public double Width { get { return width; } set { Set(ref width, value); } }
        public double Height { get { return height; } set { Set(ref height, value); } }
        // Kept as set; the program always asks for both.
        public bool TopFace { get; set; }
        public bool BottomFace { get; set; }

        protected override void Tessellate(MeshBuilder builder)
        {
            Vector3D x = new Vector3D(1, 0, 0), y = new Vector3D(0, 1, 0), z = new Vector3D(0, 0, 1);
            builder.AddRectangle(center + 0.5 * length * x, y, z, width, height);
            builder.AddRectangle(center - 0.5 * length * x, z, y, height, width);
            builder.AddRectangle(center + 0.5 * width * y, z, x, height, length);
            builder.AddRectangle(center - 0.5 * width * y, x, z, length, height);
            builder.AddRectangle(center + 0.5 * height * z, x, y, length, width);
            builder.AddRectangle(center - 0.5 * height * z, y, x, width, length);
        }
    }

    public class SphereVisual3D : MeshVisual3D
    {
        private Point3D center;
        private double radius = 1;
        private int phiDiv = 30;
        private const int ThetaDiv = 60;

        public Point3D Center { get { return center; } set { Set(ref center, value); } }
        public double Radius { get { return radius; } set { Set(ref radius, value); } }
        public int PhiDiv { get { return phiDiv; } set { Set(ref phiDiv, value); } }

        protected override void Tessellate(MeshBuilder builder)
        {
            Point3D[,] points = new Point3D[phiDiv + 1, ThetaDiv + 1];
            for (int i = 0; i <= phiDiv; i++)
            {
                double phi = Math.PI * i / phiDiv;
                for (int j = 0; j <= ThetaDiv; j++)
                {
                    double theta = 2 * Math.PI * j / ThetaDiv;
                    points[i, j] = center + radius * new Vector3D(Math.Sin(phi) * Math.Cos(theta), Math.Cos(phi), -Math.Sin(phi) * Math.Sin(theta));
                }
            }
            builder.AddRectangularMesh(points);
        }
    }

    /// <summary>
    /// A capped cylinder from Point1 to Point2. A pipe wall is not drawn: InnerDiameter is kept.
    /// </summary>
    public class PipeVisual3D : MeshVisual3D
    {
        private Point3D point1, point2 = new Point3D(0, 0, 10);
        private double diameter = 1;
        private int thetaDiv = 36;

        public Point3D Point1 { get { return point1; } set { Set(ref point1, value); } }
        public Point3D Point2 { get { return point2; } set { Set(ref point2, value); } }
        public double Diameter { get { return diameter; } set { Set(ref diameter, value); } }
        public double InnerDiameter { get; set; }
        public int ThetaDiv { get { return thetaDiv; } set { Set(ref thetaDiv, value); } }

        protected override void Tessellate(MeshBuilder builder)
        {
            builder.AddTube(new[] { point1, point2 }, diameter, thetaDiv, false, true, true);
        }
    }

    /// <summary>
    /// A shaft and a cone head from Point1 to Point2; the head is three diameters long.
    /// </summary>
    public class ArrowVisual3D : MeshVisual3D
    {
        private Point3D point1, point2 = new Point3D(0, 0, 10);
        private double diameter = 1;

        public Point3D Point1 { get { return point1; } set { Set(ref point1, value); } }
        public Point3D Point2 { get { return point2; } set { Set(ref point2, value); } }
        public double Diameter { get { return diameter; } set { Set(ref diameter, value); } }

        protected override void Tessellate(MeshBuilder builder)
        {
            Vector3D direction = point2 - point1;
            if (direction.LengthSquared == 0)
            {
                return;
            }
            double headLength = Math.Min(3 * diameter, direction.Length);
            direction.Normalize();
            Point3D neck = point2 - headLength * direction;
            builder.AddTube(new[] { point1, neck, neck, point2 }, new[] { diameter, diameter, 2 * diameter, 0 }, 0, null, 36, false, true, false);
        }
    }

    /// <summary>
    /// A tube along Path with both ends capped, coloured along its length by TextureCoordinates
    /// where they are given.
    /// </summary>
    public class TubeVisual3D : MeshVisual3D
    {
        private Point3DCollection path = new Point3DCollection();
        private DoubleCollection textureCoordinates;
        private double diameter = 1;
        private int thetaDiv = 36;

        public Point3DCollection Path { get { return path; } set { Set(ref path, value); } }
        public DoubleCollection TextureCoordinates { get { return textureCoordinates; } set { Set(ref textureCoordinates, value); } }
        public double Diameter { get { return diameter; } set { Set(ref diameter, value); } }
        public int ThetaDiv { get { return thetaDiv; } set { Set(ref thetaDiv, value); } }
        // Kept as set; the program's tubes are all open.
        public bool IsPathClosed { get; set; }

        protected override void Tessellate(MeshBuilder builder)
        {
            IList<double> values = textureCoordinates != null && textureCoordinates.Count == path.Count ? textureCoordinates : null;
            builder.AddTube(path, null, diameter, values, thetaDiv, false, true, true);
        }
    }

    public class TorusVisual3D : MeshVisual3D
    {
        private double torusDiameter = 3;
        private const double TubeDiameter = 1;
        private const int Div = 36;

        public double TorusDiameter { get { return torusDiameter; } set { Set(ref torusDiameter, value); } }

        protected override void Tessellate(MeshBuilder builder)
        {
            Point3D[,] points = new Point3D[Div, Div];
            for (int i = 0; i < Div; i++)
            {
                double u = 2 * Math.PI * i / Div;
                for (int j = 0; j < Div; j++)
                {
                    double v = 2 * Math.PI * j / Div;
                    double r = 0.5 * torusDiameter + 0.5 * TubeDiameter * Math.Cos(v);
                    points[i, j] = new Point3D(r * Math.Cos(u), 0.5 * TubeDiameter * Math.Sin(v), -r * Math.Sin(u));
                }
            }
            builder.AddRectangularMesh(points, null, true, true);
        }
    }

    /// <summary>
    /// A flat rectangle centred on Origin, Length along LengthDirection, facing Normal.
    /// </summary>
    public class RectangleVisual3D : MeshVisual3D
    {
        private Point3D origin;
        private Vector3D normal = new Vector3D(0, 0, 1), lengthDirection = new Vector3D(1, 0, 0);
        private double length = 10, width = 10;

        public Point3D Origin { get { return origin; } set { Set(ref origin, value); } }
        public Vector3D Normal { get { return normal; } set { Set(ref normal, value); } }
        public Vector3D LengthDirection { get { return lengthDirection; } set { Set(ref lengthDirection, value); } }
        public double Length { get { return length; } set { Set(ref length, value); } }
        public double Width { get { return width; } set { Set(ref width, value); } }

        protected override void Tessellate(MeshBuilder builder)
        {
            builder.AddRectangle(origin, lengthDirection, Vector3D.CrossProduct(normal, lengthDirection), length, width);
        }
    }

    /// <summary>
    /// Grid lines over a Length by Width plane centred on Center, both families facing Normal:
    /// minor lines Thickness wide, major lines twice that.
    /// </summary>
    public class GridLinesVisual3D : MeshVisual3D
    {
        private Point3D center;
        private Vector3D normal = new Vector3D(0, 0, 1), lengthDirection = new Vector3D(1, 0, 0);
        private double length = 200, width = 200, minorDistance = 2.5, majorDistance = 10, thickness = 0.08;

        public Point3D Center { get { return center; } set { Set(ref center, value); } }
        public Vector3D Normal { get { return normal; } set { Set(ref normal, value); } }
        public Vector3D LengthDirection { get { return lengthDirection; } set { Set(ref lengthDirection, value); } }
        public double Length { get { return length; } set { Set(ref length, value); } }
        public double Width { get { return width; } set { Set(ref width, value); } }
        public double MinorDistance { get { return minorDistance; } set { Set(ref minorDistance, value); } }
        public double MajorDistance { get { return majorDistance; } set { Set(ref majorDistance, value); } }
        public double Thickness { get { return thickness; } set { Set(ref thickness, value); } }

        protected override void Tessellate(MeshBuilder builder)
        {
            Vector3D l = lengthDirection;
            l.Normalize();
            Vector3D w = Vector3D.CrossProduct(normal, l);
            w.Normalize();
            // A line faces across x along, so the first family runs along -w.
            AddLines(builder, l, -w, length, width);
            AddLines(builder, w, l, width, length);
        }

        // Lines across the 'along' direction, one every MinorDistance from the middle outwards.
        private void AddLines(MeshBuilder builder, Vector3D along, Vector3D across, double span, double lineLength)
        {
            if (!(minorDistance > 0))
            {
                return;
            }
            for (double d = 0; d <= 0.5 * span + 1e-9; d += minorDistance)
            {
                bool major = majorDistance > 0 && Math.Abs(Math.IEEERemainder(d, majorDistance)) < 1e-6;
                foreach (double s in d == 0 ? new[] { 0.0 } : new[] { d, -d })
                {
                    builder.AddRectangle(center + s * along, across, along, lineLength, major ? 2 * thickness : thickness);
                }
            }
        }
    }

    /// <summary>
    /// Each pair of Points is one segment, drawn as a thin four-sided tube. Thickness, a width in
    /// pixels for the library, is taken here as a tenth of a world unit per pixel.
    /// </summary>
    public class LinesVisual3D : MeshVisual3D
    {
        private Point3DCollection points = new Point3DCollection();
        private Color color = Colors.Black;
        private double thickness = 1;

        public Point3DCollection Points { get { return points; } set { Set(ref points, value); } }
        public Color Color { get { return color; } set { Material = MaterialHelper.CreateMaterial(new SolidColorBrush(value)); Set(ref color, value); } }
        public double Thickness { get { return thickness; } set { Set(ref thickness, value); } }

        protected override void Tessellate(MeshBuilder builder)
        {
            for (int i = 0; i + 1 < points.Count; i += 2)
            {
                builder.AddTube(new[] { points[i], points[i + 1] }, 0.1 * thickness, 4, false);
            }
        }
    }

    /// <summary>
    /// Labels that face the camera: each shows a laid-out element on a quad centred on its
    /// position, at the element's size in pixels on the screen. The viewport places them again
    /// whenever its camera or its width has changed.
    /// </summary>
    public abstract class BillboardVisual3D : ModelVisual3D
    {
        private readonly Model3DGroup group = new Model3DGroup();
        private readonly List<(Point3D Position, Size Size, MeshGeometry3D Mesh)> labels = new List<(Point3D, Size, MeshGeometry3D)>();
        private (Point3D, Vector3D, Vector3D, double, double) placedFor;

        protected BillboardVisual3D()
        {
            Content = group;
        }

        protected void ClearLabels()
        {
            group.Children.Clear();
            labels.Clear();
        }

        protected void AddLabel(FrameworkElement element, Point3D position)
        {
            MeshGeometry3D mesh = new MeshGeometry3D
            {
                TextureCoordinates = new PointCollection { new Point(0, 1), new Point(1, 1), new Point(1, 0), new Point(0, 0) },
                TriangleIndices = new Int32Collection { 0, 1, 2, 0, 2, 3 }
            };
            labels.Add((position, TextCreator.Layout(element), mesh));
            Material material = new DiffuseMaterial(new VisualBrush(element));
            group.Children.Add(new GeometryModel3D(mesh, material) { BackMaterial = material });
            placedFor = default;
        }

        /// <summary>
        /// At a depth d in front of the camera, one pixel of a viewport w pixels wide is
        /// 2 d tan(FieldOfView / 2) / w world units.
        /// </summary>
        internal void Place(PerspectiveCamera camera, double viewportWidth)
        {
            var view = (camera.Position, camera.LookDirection, camera.UpDirection, camera.FieldOfView, viewportWidth);
            if (view.Equals(placedFor) || !(viewportWidth > 0))
            {
                return;
            }
            placedFor = view;
            Vector3D look = camera.LookDirection;
            look.Normalize();
            Vector3D right = Vector3D.CrossProduct(look, camera.UpDirection);
            right.Normalize();
            Vector3D up = Vector3D.CrossProduct(right, look);
            double perPixel = 2 * Math.Tan(camera.FieldOfView * Math.PI / 360.0) / viewportWidth;
            foreach (var label in labels)
            {
                double scale = perPixel * Vector3D.DotProduct(label.Position - camera.Position, look);
                Vector3D w = 0.5 * scale * label.Size.Width * right;
                Vector3D h = 0.5 * scale * label.Size.Height * up;
                label.Mesh.Positions = new Point3DCollection { label.Position - w - h, label.Position + w - h, label.Position + w + h, label.Position - w + h };
            }
        }
    }

    /// <summary>
    /// Text in a bordered box at Position, facing the camera; FontSize is in pixels on the screen.
    /// </summary>
    public class BillboardTextVisual3D : BillboardVisual3D
    {
        private readonly TextBlock text = new TextBlock { FontSize = 12 };
        private readonly Border border = new Border();
        private Point3D position;

        public BillboardTextVisual3D()
        {
            border.Child = text;
            Update();
        }

        public string Text { get { return text.Text; } set { text.Text = value; Update(); } }
        public double FontSize { get { return text.FontSize; } set { text.FontSize = value; Update(); } }
        public FontWeight FontWeight { get { return text.FontWeight; } set { text.FontWeight = value; Update(); } }
        public Brush Foreground { get { return text.Foreground; } set { text.Foreground = value; Update(); } }
        public Brush Background { get { return border.Background; } set { border.Background = value; Update(); } }
        public Brush BorderBrush { get { return border.BorderBrush; } set { border.BorderBrush = value; Update(); } }
        public Thickness BorderThickness { get { return border.BorderThickness; } set { border.BorderThickness = value; Update(); } }
        public Thickness Padding { get { return border.Padding; } set { border.Padding = value; Update(); } }
        public Point3D Position { get { return position; } set { position = value; Update(); } }

        private void Update()
        {
            ClearLabels();
            AddLabel(border, position);
        }
    }

    public class BillboardTextItem
    {
        public string Text { get; set; }
        public Point3D Position { get; set; }
        // Kept as set; the labels are not drawn in front of the scene.
        public double WorldDepthOffset { get; set; }
    }

    /// <summary>
    /// One bordered label per item, at the item's position, facing the camera, in 12 pixel text.
    /// </summary>
    public class BillboardTextGroupVisual3D : BillboardVisual3D
    {
        private IList<BillboardTextItem> items;
        private Brush background, borderBrush = Brushes.Black;
        private FontWeight fontWeight = FontWeights.Normal;
        private Thickness padding;

        public IList<BillboardTextItem> Items { get { return items; } set { items = value; Update(); } }
        public Brush Background { get { return background; } set { background = value; Update(); } }
        public Brush BorderBrush { get { return borderBrush; } set { borderBrush = value; Update(); } }
        public FontWeight FontWeight { get { return fontWeight; } set { fontWeight = value; Update(); } }
        public Thickness Padding { get { return padding; } set { padding = value; Update(); } }
        // Kept as set.
        public bool IsEnabled { get; set; }

        private void Update()
        {
            ClearLabels();
            foreach (BillboardTextItem item in items)
            {
                Border label = new Border
                {
                    Background = background,
                    BorderBrush = borderBrush,
                    BorderThickness = new Thickness(1),
                    Padding = padding,
                    Child = new TextBlock { Text = item.Text, FontSize = 12, FontWeight = fontWeight }
                };
                AddLabel(label, item.Position);
            }
        }
    }
}
