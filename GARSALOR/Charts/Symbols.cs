/*
 * Builds one marker shape in a SymbolSize square whose corner is at the origin, then shifts it by
 * half that size so pt falls at its centre, and adds it to the given canvas.
 * DataCollection.AddLines calls it with points mapped onto the chart canvas, and Legend with
 * points on its own canvas.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GARSALOR.Charts
{
    /// <summary>
    /// The marker drawn at each symbol point of a series.
    /// </summary>
    public class Symbols
    {
        public enum SymbolTypeEnum
        {
            None,
            Box,
            Circle,
            Diamond,
            Triangle,
            Cross
        }

        private const double SymbolSize = 8.0;

        public SymbolTypeEnum SymbolType { get; set; } = SymbolTypeEnum.None;
        public Brush BorderColor { get; set; } = Brushes.Black;
        public Brush FillColor { get; set; } = Brushes.White;

        /// <summary>
        /// Draws the marker centred on pt, a point on the canvas. None draws nothing.
        /// </summary>
        public void AddSymbol(Canvas canvas, Point pt)
        {
            // With a size of 8, h is 4, so a point at (100, 50) puts the shape's corner at (96,
            // 46).
            double h = 0.5 * SymbolSize;
            Shape shape;
            switch (SymbolType)
            {
                case SymbolTypeEnum.Box:
                    shape = new Rectangle { Width = SymbolSize, Height = SymbolSize };
                    break;
                case SymbolTypeEnum.Circle:
                    shape = new Ellipse { Width = SymbolSize, Height = SymbolSize };
                    break;
                case SymbolTypeEnum.Diamond:
                    // The four corners are the midpoints of the square's edges.
                    shape = new Polygon { Points = new PointCollection { new Point(h, 0), new Point(SymbolSize, h), new Point(h, SymbolSize), new Point(0, h) } };
                    break;
                case SymbolTypeEnum.Triangle:
                    shape = new Polygon { Points = new PointCollection { new Point(h, 0), new Point(SymbolSize, SymbolSize), new Point(0, SymbolSize) } };
                    break;
                case SymbolTypeEnum.Cross:
                    // The path's coordinates run from 0 to 8, the current SymbolSize, and do not
                    // follow that constant.
                    shape = new Path { Data = Geometry.Parse("M0,0 L8,8 M0,8 L8,0") };
                    break;
                default:
                    // None, and any value without a case, returns before anything is added to the
                    // canvas.
                    return;
            }
            shape.Stroke = BorderColor;
            shape.Fill = FillColor;
            shape.StrokeThickness = 1;
            Canvas.SetLeft(shape, pt.X - h);
            Canvas.SetTop(shape, pt.Y - h);
            canvas.Children.Add(shape);
        }
    }
}
