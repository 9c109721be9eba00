using System.Windows.Media;
using System.Windows.Shapes;

namespace GARSALOR.Charts
{
    /// <summary>
    /// One series of data points: LineSeries holds the points of the line and LineSymbolSeries the
    /// points that get markers, both in data coordinates.
    /// </summary>
    public class DataSeries
    {
        // The first value is the plain line; the time-series charts cycle through the others.
        public enum LinePatternEnum
        {
            Solid,
            Dash,
            Dot,
            DashDot
        }

        public Polyline LineSeries { get; set; } = new Polyline();
        public Polyline LineSymbolSeries { get; set; } = new Polyline();
        public Symbols Symbols { get; set; } = new Symbols();
        public Brush LineColor { get; set; } = Brushes.Black;
        public double LineThickness { get; set; } = 1.0;
        public LinePatternEnum LinePattern { get; set; } = LinePatternEnum.Solid;
        public string SeriesName { get; set; } = "Default Name";
        // Set once the series has been mapped onto a chart canvas; the data points stay as they
        // are, so a redraw maps them again.
        public bool SeriesNormalized { get; set; }
    }
}
