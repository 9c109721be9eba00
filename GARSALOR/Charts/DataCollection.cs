using System.Collections.Generic;
using System.Windows;
using System.Windows.Shapes;

namespace GARSALOR.Charts
{
    /// <summary>
    /// The series of a line chart.
    /// </summary>
    public class DataCollection
    {
        public List<DataSeries> DataList { get; set; } = new List<DataSeries>();

        /// <summary>
        /// Draws every series as a line on the chart canvas, with its markers when showsymbols is
        /// set.
        /// </summary>
        public void AddLines(ChartStyleGridlines cs, bool showsymbols)
        {
            foreach (DataSeries ds in DataList)
            {
                Polyline line = new Polyline
                {
                    Stroke = ds.LineColor,
                    StrokeThickness = ds.LineThickness,
                    StrokeDashArray = ChartStyleGridlines.LinePattern((int)ds.LinePattern)
                };
                foreach (Point pt in ds.LineSeries.Points)
                {
                    line.Points.Add(cs.NormalizePoint(pt));
                }
                cs.ChartCanvas.Children.Add(line);
                if (showsymbols)
                {
                    foreach (Point pt in ds.LineSymbolSeries.Points)
                    {
                        ds.Symbols.AddSymbol(cs.ChartCanvas, cs.NormalizePoint(pt));
                    }
                }
                ds.SeriesNormalized = true;
            }
        }
    }
}
