/*
 * Draws a legend for a DataCollection onto LegendCanvas in two passes over DataList: first it
 * measures every series name to size the block, then it draws one row per series with a line
 * sample styled through ChartStyleGridlines.LinePattern, the series' marker when showsymbols is
 * set, and its name. The block's vertical place comes from the chart canvas's Canvas.Top and
 * Height and from LegendPosition, so the chart canvas should already be laid out, as AddChartStyle
 * does.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace GARSALOR.Charts
{
    /// <summary>
    /// The legend of a line chart: one line sample, marker and series name per series, on
    /// LegendCanvas beside the chart.
    /// </summary>
    public class Legend
    {
        private const double EntryHeight = 20;
        private const double SampleLength = 30;

        public enum LegendPositionEnum
        {
            North,
            NorthWest,
            West,
            SouthWest,
            South,
            SouthEast,
            East,
            NorthEast
        }

        public bool IsLegend { get; set; }
        public bool IsBorder { get; set; }
        public LegendPositionEnum LegendPosition { get; set; } = LegendPositionEnum.NorthEast;
        public Canvas LegendCanvas { get; set; }

        /// <summary>
        /// Sizes LegendCanvas to its entries and places them level with the top, middle or bottom
        /// of the chart canvas as LegendPosition says. Nothing is drawn unless IsLegend is set.
        /// </summary>
        public void AddLegend(Canvas chartcanvas, DataCollection datacollection, bool showsymbols)
        {
            if (!IsLegend || LegendCanvas == null)
            {
                return;
            }
            double width = 0;
            foreach (DataSeries ds in datacollection.DataList)
            {
                TextBlock name = new TextBlock { Text = ds.SeriesName };
                name.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                width = System.Math.Max(width, name.DesiredSize.Width);
            }
            // The extra 20 covers the 5 before the sample, the 10 between sample and name, and 5
            // after the name; a widest name of 70 gives 70 + 30 + 20 = 120.
            width += SampleLength + 20;
            // Each entry takes 20, plus 5 of padding above and below; three series give 70.
            double height = EntryHeight * datacollection.DataList.Count + 10;
            double top = Canvas.GetTop(chartcanvas);
            // Canvas.GetTop is NaN when the chart canvas has no top set, so it counts as 0.
            top = double.IsNaN(top) ? 0 : top;
            // North, NorthWest and NorthEast keep the chart's top; a chart 300 high with a legend
            // 70 high puts West or East 115 lower, and the south positions 230 lower.
            if (LegendPosition == LegendPositionEnum.West || LegendPosition == LegendPositionEnum.East)
            {
                top += 0.5 * (chartcanvas.Height - height);
            }
            else if (LegendPosition == LegendPositionEnum.SouthWest || LegendPosition == LegendPositionEnum.South || LegendPosition == LegendPositionEnum.SouthEast)
            {
                top += chartcanvas.Height - height;
            }
            // A legend taller than the chart would start above the canvas, so it is held at 0.
            top = System.Math.Max(0, top);
            LegendCanvas.Width = width;
            // Entries are placed at absolute y on LegendCanvas, so its height includes the offset
            // above the block.
            LegendCanvas.Height = top + height;
            if (IsBorder)
            {
                Rectangle border = new Rectangle { Width = width, Height = height, Stroke = Brushes.Black };
                Canvas.SetTop(border, top);
                LegendCanvas.Children.Add(border);
            }
            // y is the centre line of the first entry: 5 of padding plus half an entry.
            double y = top + 5 + 0.5 * EntryHeight;
            foreach (DataSeries ds in datacollection.DataList)
            {
                LegendCanvas.Children.Add(new Line
                {
                    X1 = 5, Y1 = y, X2 = 5 + SampleLength, Y2 = y,
                    Stroke = ds.LineColor,
                    StrokeThickness = ds.LineThickness,
                    StrokeDashArray = ChartStyleGridlines.LinePattern((int)ds.LinePattern)
                });
                if (showsymbols)
                {
                    ds.Symbols.AddSymbol(LegendCanvas, new Point(5 + 0.5 * SampleLength, y));
                }
                TextBlock name = new TextBlock { Text = ds.SeriesName };
                Canvas.SetLeft(name, 15 + SampleLength);
                Canvas.SetTop(name, y - 0.5 * EntryHeight + 2);
                LegendCanvas.Children.Add(name);
                y += EntryHeight;
            }
        }
    }
}
