using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GARSALOR.Charts
{
    /// <summary>
    /// Axis limits, ticks, titles and gridlines of a chart. Laying out places ChartCanvas inside
    /// TextCanvas, draws the gridlines on ChartCanvas and the tick labels, axis label and title on
    /// TextCanvas, and maps data coordinates onto ChartCanvas.
    /// </summary>
    public class ChartStyleGridlines
    {
        private const double LeftMargin = 60;
        private const double RightMargin = 20;
        private const double TopMargin = 30;
        private const double BottomMargin = 45;

        public enum GridlinePatternEnum
        {
            Solid,
            Dash,
            Dot,
            DashDot
        }

        public double Xmin { get; set; } = 0.0;
        public double Xmax { get; set; } = 10.0;
        public double Ymin { get; set; } = 0.0;
        public double Ymax { get; set; } = 10.0;
        public double XTick { get; set; } = 2.0;
        public double YTick { get; set; } = 2.0;
        public string Title { get; set; } = "Title";
        public string XLabel { get; set; } = "X Axis";
        public GridlinePatternEnum GridlinePattern { get; set; } = GridlinePatternEnum.Solid;
        public Brush GridlineColor { get; set; } = Brushes.LightGray;
        // Bar width in data units along X, and the fill of the bars.
        public double BarWidth { get; set; } = 0.5;
        public Brush BarBrush { get; set; } = Brushes.Gray;
        public Canvas TextCanvas { get; set; }
        public Canvas ChartCanvas { get; set; }
        // The series of a bar chart kept with its style; AddBars draws them when its own list is
        // empty.
        public List<DataSeries> BackupDataList { get; set; } = new List<DataSeries>();

        /// <summary>
        /// Lays out the chart. Returns false, drawing nothing and emptying the gridlines kept on
        /// ChartCanvas, without both canvases, for an empty or reversed range, a tick that is not
        /// positive, or a text canvas too small for a plot area.
        /// </summary>
        public bool AddChartStyle()
        {
            // The gridlines are the first child of ChartCanvas, which ClearChart keeps: it is
            // reused when it is there.
            Path gridlines = ChartCanvas != null && ChartCanvas.Children.Count > 0 ? ChartCanvas.Children[0] as Path : null;
            double width = TextCanvas == null ? 0 : TextCanvas.Width - LeftMargin - RightMargin;
            double height = TextCanvas == null ? 0 : TextCanvas.Height - TopMargin - BottomMargin;
            if (ChartCanvas == null || !(Xmax > Xmin) || !(Ymax > Ymin) || !(XTick > 0) || !(YTick > 0) || !(width > 0) || !(height > 0))
            {
                if (gridlines != null)
                {
                    gridlines.Data = null;
                }
                return false;
            }
            ChartCanvas.Width = width;
            ChartCanvas.Height = height;
            Canvas.SetLeft(ChartCanvas, LeftMargin);
            Canvas.SetTop(ChartCanvas, TopMargin);

            if (gridlines == null)
            {
                gridlines = new Path();
                ChartCanvas.Children.Insert(0, gridlines);
            }
            gridlines.Stroke = GridlineColor;
            gridlines.StrokeThickness = 1;
            gridlines.StrokeDashArray = LinePattern((int)GridlinePattern);
            GeometryGroup lines = new GeometryGroup();
            lines.Children.Add(new RectangleGeometry(new Rect(0, 0, width, height)));
            // Each tick is computed from the minimum and its index, so no rounding error builds up,
            // and printed without an exponent.
            for (int i = 0; Xmin + i * XTick <= Xmax + 1e-9 * (Xmax - Xmin); i++)
            {
                Point point = NormalizePoint(new Point(Xmin + i * XTick, Ymin));
                lines.Children.Add(new LineGeometry(new Point(point.X, 0), new Point(point.X, height)));
                AddText((Xmin + i * XTick).ToString("0.####"), LeftMargin + point.X, TopMargin + height + 4, 0.5, 0);
            }
            for (int i = 0; Ymin + i * YTick <= Ymax + 1e-9 * (Ymax - Ymin); i++)
            {
                Point point = NormalizePoint(new Point(Xmin, Ymin + i * YTick));
                lines.Children.Add(new LineGeometry(new Point(0, point.Y), new Point(width, point.Y)));
                AddText((Ymin + i * YTick).ToString("0.####"), LeftMargin - 4, TopMargin + point.Y, 1, 0.5);
            }
            gridlines.Data = lines;
            AddText(XLabel, LeftMargin + 0.5 * width, TextCanvas.Height - 4, 0.5, 1);
            AddText(Title, LeftMargin + 0.5 * width, 4, 0.5, 0).FontWeight = FontWeights.Bold;
            return true;
        }

        /// <summary>
        /// A bar chart has the same axes and gridlines as a line chart.
        /// </summary>
        public bool AddBarChartStyle()
        {
            return AddChartStyle();
        }

        /// <summary>
        /// Maps a data point onto ChartCanvas: Xmin to the left edge and Ymin to the bottom.
        /// </summary>
        public Point NormalizePoint(Point pt)
        {
            return new Point((pt.X - Xmin) * ChartCanvas.Width / (Xmax - Xmin),
                             ChartCanvas.Height - (pt.Y - Ymin) * ChartCanvas.Height / (Ymax - Ymin));
        }

        /// <summary>
        /// The dash array of a line pattern: 0 solid, 1 dash, 2 dot, 3 dash-dot.
        /// </summary>
        public static DoubleCollection LinePattern(int pattern)
        {
            switch (pattern)
            {
                case 1: return new DoubleCollection { 4, 3 };
                case 2: return new DoubleCollection { 1, 2 };
                case 3: return new DoubleCollection { 4, 2, 1, 2 };
                default: return null;
            }
        }

        // Places text on TextCanvas with its anchor at (x, y); alignX and alignY are the anchor's
        // position within the text, from 0 (left, top) to 1 (right, bottom).
        private TextBlock AddText(string text, double x, double y, double alignX, double alignY)
        {
            TextBlock block = new TextBlock { Text = text };
            block.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Canvas.SetLeft(block, x - alignX * block.DesiredSize.Width);
            Canvas.SetTop(block, y - alignY * block.DesiredSize.Height);
            TextCanvas.Children.Add(block);
            return block;
        }
    }
}
