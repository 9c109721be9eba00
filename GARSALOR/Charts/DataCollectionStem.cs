using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace GARSALOR.Charts
{
    /// <summary>
    /// The series of a bar chart, each data point drawn as a bar.
    /// </summary>
    public class DataCollectionStem
    {
        public List<DataSeries> DataList { get; set; } = new List<DataSeries>();

        /// <summary>
        /// Draws a bar of cs.BarWidth for each point of each series, from the X axis (or Ymin when
        /// the axis is below the chart) to the point, filled with cs.BarBrush and outlined in the
        /// series' line colour. It draws the series kept with the style when it holds any (the
        /// data of the last load), else its own.
        /// </summary>
        public void AddBars(ChartStyleGridlines cs)
        {
            foreach (DataSeries ds in cs.BackupDataList.Count > 0 ? cs.BackupDataList : DataList)
            {
                foreach (Point pt in ds.LineSeries.Points)
                {
                    Point top = cs.NormalizePoint(new Point(pt.X - 0.5 * cs.BarWidth, pt.Y));
                    Point bottom = cs.NormalizePoint(new Point(pt.X + 0.5 * cs.BarWidth, System.Math.Max(0.0, cs.Ymin)));
                    Rectangle bar = new Rectangle
                    {
                        Width = System.Math.Abs(bottom.X - top.X),
                        Height = System.Math.Abs(bottom.Y - top.Y),
                        Fill = cs.BarBrush,
                        Stroke = ds.LineColor,
                        StrokeThickness = ds.LineThickness
                    };
                    Canvas.SetLeft(bar, System.Math.Min(top.X, bottom.X));
                    Canvas.SetTop(bar, System.Math.Min(top.Y, bottom.Y));
                    cs.ChartCanvas.Children.Add(bar);
                }
                ds.SeriesNormalized = true;
            }
        }
    }
}
