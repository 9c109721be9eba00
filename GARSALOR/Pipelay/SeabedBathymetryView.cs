/*
 * Turns the route's seabed point cloud into a WPF mesh. generatebatheymetry clears the three field
 * collections and refills them from pm.RouteData's cloud points, texture coordinates and triangle
 * indices. updatebathemetryvisual then builds a MeshGeometry3D on those fields, so it must run
 * after generatebatheymetry or the mesh has no geometry. Two brush factories return linear
 * gradients whose direction is chosen by a type code.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using GARSALOR.GridSupport;
using System.Windows.Media.Effects;
using Point = System.Windows.Point;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace GARSALOR.Pipelay
{
    public class SeabedBathymetryView : ModelVisual3D
    {
        /// <summary>
        /// Vertex positions, one per cloud point; triangle indices refer to positions by their
        /// place in this list, so the three lists are loaded together.
        /// </summary>
        Point3DCollection points = new Point3DCollection();
        PointCollection textures = new PointCollection();
        Int32Collection indices = new Int32Collection();
        /// <summary>
        /// Front faces are drawn flat blue and back faces with the seabed gradient, so which side
        /// shows the gradient depends on the winding order of the triangle indices.
        /// </summary>
        public ModelVisual3D updatebathemetryvisual(PipeModel pm)
        {
            MeshGeometry3D seabedmesh1 = new MeshGeometry3D();
            seabedmesh1.Positions = points;
            seabedmesh1.TextureCoordinates = textures;
            seabedmesh1.TriangleIndices = indices;
            // The mesh texture coordinates pick where on this gradient each vertex falls.
            Material mySeabedMaterial = MaterialHelper.CreateMaterial(MySeabedBrush(1), null, null, 1, 0, true);
            GeometryModel3D mySeabedMesh1 = new GeometryModel3D();
            mySeabedMesh1.Geometry = seabedmesh1;
            mySeabedMesh1.Material = new DiffuseMaterial(System.Windows.Media.Brushes.Blue);
            mySeabedMesh1.BackMaterial = mySeabedMaterial;
            ModelVisual3D seabedMesh1 = new ModelVisual3D();
            seabedMesh1.Content = mySeabedMesh1;
            return seabedMesh1;
        }

        public void generatebatheymetry(PipeModel pm)
        {
            // Clearing first keeps a repeated call from appending a second copy of the cloud.
            points.Clear();
            textures.Clear();
            indices.Clear();
            foreach (Point3D mp1 in pm.RouteData.CloudPoints)
            {
                points.Add(mp1);
            }
            foreach (Point mp2 in pm.RouteData.Textures)
            {
                textures.Add(mp2);
            }
            foreach (int mp3 in pm.RouteData.TriangleIndices)
            {
                indices.Add(mp3);
            }
        }

        /// <summary>
        /// Type picks the gradient direction in the brush's unit square: 1 left to right, 2 right
        /// to left, 3 bottom to top, 4 top to bottom. Any other value returns the HelixToolkit
        /// rainbow brush without the stops below.
        /// </summary>
        public Brush MyLightSurfaceBrush(int type = 1)
        {
            LinearGradientBrush brush = new LinearGradientBrush();
            switch (type)
            {
                case 1:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(1, 0);
                    break;
                case 2:
                    brush.StartPoint = new Point(1, 0);
                    brush.EndPoint = new Point(0, 0);
                    break;
                case 3:
                    brush.StartPoint = new Point(0, 1);
                    brush.EndPoint = new Point(0, 0);
                    break;
                case 4:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(0, 1);
                    break;
                default:
                    return BrushHelper.CreateRainbowBrush(true);
            }
            // Stops are uneven, at 0, 0.25, 0.4, 0.55, 0.7, 0.85 and 1, so the first band is wider
            // than the others.
            brush.GradientStops.Add(new GradientStop(Colors.Red, 0.0));
            brush.GradientStops.Add(new GradientStop(Colors.Salmon, 0.25));
            brush.GradientStops.Add(new GradientStop(Colors.LightPink, 0.4));
            brush.GradientStops.Add(new GradientStop(Colors.Violet, 0.55));
            brush.GradientStops.Add(new GradientStop(Colors.LightCyan, 0.7));
            brush.GradientStops.Add(new GradientStop(Colors.PowderBlue, 0.85));
            brush.GradientStops.Add(new GradientStop(Colors.Cyan, 1.0));
            return brush;
        }
        /// <summary>
        /// Uses the same direction codes as MyLightSurfaceBrush, with five custom colours for the
        /// first five stops and the same two named colours at 0.85 and 1.
        /// </summary>
        public Brush MySeabedBrush(int type = 1)
        {
            LinearGradientBrush brush = new LinearGradientBrush();
            switch (type)
            {
                case 1:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(1, 0);
                    break;
                case 2:
                    brush.StartPoint = new Point(1, 0);
                    brush.EndPoint = new Point(0, 0);
                    break;
                case 3:
                    brush.StartPoint = new Point(0, 1);
                    brush.EndPoint = new Point(0, 0);
                    break;
                case 4:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(0, 1);
                    break;
                default:
                    return BrushHelper.CreateRainbowBrush(true);
            }

            var col1 = (Color)ColorConverter.ConvertFromString("#91dacf");
            var col2 = (Color)ColorConverter.ConvertFromString("#5d9383");
            var col3 = (Color)ColorConverter.ConvertFromString("#436b62");
            var col4 = (Color)ColorConverter.ConvertFromString("#0c3635");
            var col5 = (Color)ColorConverter.ConvertFromString("#31493b");
            brush.GradientStops.Add(new GradientStop(col1, 0.0));
            brush.GradientStops.Add(new GradientStop(col2, 0.25));
            brush.GradientStops.Add(new GradientStop(col3, 0.4));
            brush.GradientStops.Add(new GradientStop(col4, 0.55));
            brush.GradientStops.Add(new GradientStop(col5, 0.7));
            brush.GradientStops.Add(new GradientStop(Colors.PowderBlue, 0.85));
            brush.GradientStops.Add(new GradientStop(Colors.Cyan, 1.0));
            return brush;
        }
    }
}
