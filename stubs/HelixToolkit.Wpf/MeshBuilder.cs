// Replaces HelixToolkit.Wpf here: no registry serves it. A small working stand-in written from the
// program's calls: the mesh builder, text labels, brushes, materials and point conversions.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// Collects positions, texture coordinates and triangle indices, and gives them as one mesh.
    /// </summary>
    public class MeshBuilder
    {
        private readonly Point3DCollection positions = new Point3DCollection();
        private readonly PointCollection textureCoordinates = new PointCollection();
        private readonly Int32Collection triangleIndices = new Int32Collection();

        /// <summary>
        /// A grid of quads over points[row, column], with the given texture coordinates. A closed
        /// direction also joins its last row or column to the first. The quads face the cross
        /// product of the row direction and the column direction (outwards on the sphere and the
        /// torus).
        /// </summary>
        public void AddRectangularMesh(Point3D[,] points, Point[,] texCoords = null, bool closed0 = false, bool closed1 = false)
        {
            int rows = points.GetLength(0);
            int columns = points.GetLength(1);
            int index0 = positions.Count;
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    positions.Add(points[i, j]);
                    textureCoordinates.Add(texCoords != null ? texCoords[i, j] : new Point((double)j / Math.Max(columns - 1, 1), (double)i / Math.Max(rows - 1, 1)));
                }
            }
            for (int i = 0; i < rows - (closed0 ? 0 : 1); i++)
            {
                for (int j = 0; j < columns - (closed1 ? 0 : 1); j++)
                {
                    int i1 = (i + 1) % rows;
                    int j1 = (j + 1) % columns;
                    AddQuadIndices(index0 + i * columns + j, index0 + i1 * columns + j, index0 + i1 * columns + j1, index0 + i * columns + j1);
                }
            }
        }

        /// <summary>
        /// A tube of the given diameter along path, with thetaDiv sides.
        /// </summary>
        public void AddTube(IList<Point3D> path, double diameter, int thetaDiv, bool isTubeClosed, bool frontCap = false, bool backCap = false)
        {
            AddTube(path, null, diameter, null, thetaDiv, isTubeClosed, frontCap, backCap);
        }

        /// <summary>
        /// The twelve edges of the box as tubes.
        /// </summary>
        public void AddBoundingBox(Rect3D box, double diameter)
        {
            Point3D[] c = new Point3D[8];
            for (int k = 0; k < 8; k++)
            {
                c[k] = new Point3D(box.X + ((k & 1) != 0 ? box.SizeX : 0), box.Y + ((k & 2) != 0 ? box.SizeY : 0), box.Z + ((k & 4) != 0 ? box.SizeZ : 0));
            }
            int[] edges = { 0, 1, 2, 3, 4, 5, 6, 7, 0, 2, 1, 3, 4, 6, 5, 7, 0, 4, 1, 5, 2, 6, 3, 7 };
            for (int k = 0; k < edges.Length; k += 2)
            {
                AddTube(new[] { c[edges[k]], c[edges[k + 1]] }, diameter, 9, false);
            }
        }

        // The program never freezes the mesh.
        public MeshGeometry3D ToMesh(bool freeze = false)
        {
            return new MeshGeometry3D
            {
                Positions = positions.Clone(),
                TextureCoordinates = textureCoordinates.Clone(),
                TriangleIndices = triangleIndices.Clone()
            };
        }

        /// <summary>
        /// A tube with a diameter per path point (or one for all) and a texture U per point (or the
        /// position along the path). The cross sections keep one orientation along the path, so
        /// the tube does not twist. The sides and the caps face outwards, and a cap takes the texture
        /// U of its end. A path of coinciding points adds nothing.
        /// </summary>
        internal void AddTube(IList<Point3D> path, IList<double> diameters, double diameter, IList<double> values, int thetaDiv, bool isTubeClosed, bool frontCap, bool backCap)
        {
            int n = path.Count;
            Vector3D forward = new Vector3D();
            for (int k = 0; k + 1 < n && forward.LengthSquared == 0; k++)
            {
                forward = path[k + 1] - path[k];
            }
            if (forward.LengthSquared == 0)
            {
                return;
            }
            int index0 = positions.Count;
            Vector3D up = FindPerpendicular(forward);
            for (int i = 0; i < n; i++)
            {
                Point3D before = i > 0 ? path[i - 1] : (isTubeClosed ? path[n - 1] : path[i]);
                Point3D after = i < n - 1 ? path[i + 1] : (isTubeClosed ? path[0] : path[i]);
                if ((after - before).LengthSquared > 0)
                {
                    forward = after - before;
                }
                forward.Normalize();
                up -= Vector3D.DotProduct(up, forward) * forward;
                if (up.LengthSquared < 1e-12)
                {
                    up = FindPerpendicular(forward);
                }
                up.Normalize();
                Vector3D side = Vector3D.CrossProduct(forward, up);
                double radius = 0.5 * (diameters != null ? diameters[i] : diameter);
                double u = values != null ? values[i] : (double)i / (n - 1);
                for (int j = 0; j < thetaDiv; j++)
                {
                    double theta = 2 * Math.PI * j / thetaDiv;
                    positions.Add(path[i] + radius * (Math.Cos(theta) * up + Math.Sin(theta) * side));
                    textureCoordinates.Add(new Point(u, (double)j / (thetaDiv - 1)));
                }
            }
            for (int i = 0; i < n - (isTubeClosed ? 0 : 1); i++)
            {
                int i1 = (i + 1) % n;
                for (int j = 0; j < thetaDiv; j++)
                {
                    int j1 = (j + 1) % thetaDiv;
                    AddQuadIndices(index0 + i * thetaDiv + j, index0 + i * thetaDiv + j1, index0 + i1 * thetaDiv + j1, index0 + i1 * thetaDiv + j);
                }
            }
            if (frontCap)
            {
                AddCap(path[0], index0, thetaDiv, true);
            }
            if (backCap)
            {
                AddCap(path[n - 1], index0 + (n - 1) * thetaDiv, thetaDiv, false);
            }
        }

        /// <summary>
        /// A flat quad centred on center, length along lengthDirection and width along widthDirection,
        /// facing their cross product.
        /// </summary>
        internal void AddRectangle(Point3D center, Vector3D lengthDirection, Vector3D widthDirection, double length, double width)
        {
            lengthDirection.Normalize();
            widthDirection.Normalize();
            Vector3D l = 0.5 * length * lengthDirection;
            Vector3D w = 0.5 * width * widthDirection;
            int index0 = positions.Count;
            positions.Add(center - l - w);
            positions.Add(center + l - w);
            positions.Add(center + l + w);
            positions.Add(center - l + w);
            textureCoordinates.Add(new Point(0, 1));
            textureCoordinates.Add(new Point(1, 1));
            textureCoordinates.Add(new Point(1, 0));
            textureCoordinates.Add(new Point(0, 0));
            AddQuadIndices(index0, index0 + 1, index0 + 2, index0 + 3);
        }

        private void AddCap(Point3D center, int ringStart, int thetaDiv, bool front)
        {
            int centerIndex = positions.Count;
            positions.Add(center);
            textureCoordinates.Add(new Point(textureCoordinates[ringStart].X, 0.5));
            for (int j = 0; j < thetaDiv; j++)
            {
                int a = ringStart + j;
                int b = ringStart + (j + 1) % thetaDiv;
                triangleIndices.Add(centerIndex);
                triangleIndices.Add(front ? b : a);
                triangleIndices.Add(front ? a : b);
            }
        }

        private void AddQuadIndices(int i0, int i1, int i2, int i3)
        {
            triangleIndices.Add(i0);
            triangleIndices.Add(i1);
            triangleIndices.Add(i2);
            triangleIndices.Add(i0);
            triangleIndices.Add(i2);
            triangleIndices.Add(i3);
        }

        private static Vector3D FindPerpendicular(Vector3D v)
        {
            Vector3D p = Vector3D.CrossProduct(v, new Vector3D(0, 1, 0));
            if (p.LengthSquared < 1e-12 * Math.Max(v.LengthSquared, 1e-300))
            {
                p = Vector3D.CrossProduct(v, new Vector3D(1, 0, 0));
            }
            return p;
        }
    }

    /// <summary>
    /// Text shown on a flat quad in the scene.
    /// </summary>
    public static class TextCreator
    {
        /// <summary>
        /// A quad of the given height centred on center, running along over and up, showing text.
        /// The quad's width keeps the text's aspect; the program's labels are all double-sided.
        /// </summary>
        public static GeometryModel3D CreateTextLabelModel3D(string text, Brush textColor, bool isDoubleSided, double height, Point3D center, Vector3D over, Vector3D up)
        {
            TextBlock element = new TextBlock { Text = text, Foreground = textColor };
            Size size = Layout(element);
            double width = height * size.Width / size.Height;
            MeshBuilder builder = new MeshBuilder();
            builder.AddRectangle(center, over, up, width, height);
            Material material = new DiffuseMaterial(new VisualBrush(element));
            return new GeometryModel3D(builder.ToMesh(), material) { BackMaterial = material };
        }

        /// <summary>
        /// Lays out element once, for a brush to show it, and gives its size.
        /// </summary>
        internal static Size Layout(FrameworkElement element)
        {
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new Rect(element.DesiredSize));
            return element.DesiredSize;
        }
    }

    public static class BrushHelper
    {
        /// <summary>
        /// Red, orange, yellow, green, blue and violet, evenly spaced, left to right (the program
        /// asks for no other direction).
        /// </summary>
        public static LinearGradientBrush CreateRainbowBrush(bool horizontal = true)
        {
            GradientStopCollection stops = new GradientStopCollection
            {
                new GradientStop(Colors.Red, 0.0),
                new GradientStop(Colors.Orange, 0.2),
                new GradientStop(Colors.Yellow, 0.4),
                new GradientStop(Colors.Green, 0.6),
                new GradientStop(Colors.Blue, 0.8),
                new GradientStop(Colors.Violet, 1.0)
            };
            return new LinearGradientBrush(stops, new Point(0, 0.5), new Point(1, 0.5));
        }
    }

    public static class MaterialHelper
    {
        public static Material CreateMaterial(Color color, double opacity)
        {
            return CreateMaterial(new SolidColorBrush(color), null, null, opacity, 0);
        }

        public static Material CreateMaterial(Brush brush)
        {
            return CreateMaterial(brush, null, null, 1, 0);
        }

        /// <summary>
        /// A frozen diffuse material of the brush at the given opacity. The program gives no
        /// emissive or specular brush, and always freezes.
        /// </summary>
        public static Material CreateMaterial(Brush diffuse, Brush emissive, Brush specular, double opacity, double specularPower, bool freeze = true)
        {
            Brush brush = diffuse.Clone();
            brush.Opacity *= opacity;
            DiffuseMaterial material = new DiffuseMaterial(brush);
            material.Freeze();
            return material;
        }
    }

    public static class Materials
    {
        public static readonly Material Black = MaterialHelper.CreateMaterial(Brushes.Black);
    }

    public static class Point3DExtensions
    {
        public static Vector3D ToVector3D(this Point3D point)
        {
            return new Vector3D(point.X, point.Y, point.Z);
        }

        public static Point3D ToPoint3D(this Vector3D vector)
        {
            return new Point3D(vector.X, vector.Y, vector.Z);
        }
    }
}
