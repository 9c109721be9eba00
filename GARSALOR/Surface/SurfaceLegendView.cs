/*
 * Turns a HelixToolkit color axis into the legend for a surface plot: the constructor and
 * updatelegend copy the plot's legend brush and texture Z range and apply fixed styling, so
 * calling updatelegend again refreshes the legend.
 */
using GARSALOR.Torus;
using System.Windows;
using System.Windows.Media;
using HelixToolkit.Wpf;

namespace GARSALOR.Surface
{
    public class SurfaceLegendView : RangeColorAxis
    {
        public SurfaceLegendView(SurfacePlotVisual3D SurfaceVisual)
        {
            updatelegend(SurfaceVisual);
        }

        public void updatelegend(SurfacePlotVisual3D SurfaceVisual)
        {
            this.ColorScheme = SurfaceVisual.LegendBrush;
            this.Minimum = SurfaceVisual.TextureMinZ;
            this.Maximum = SurfaceVisual.TextureMaxZ;
            // A tenth of the range gives ten tick intervals, e.g. a range of 0 to 2 steps by 0.2.
            this.Step = 0.1* (Maximum - Minimum);
            this.FormatString = "F2";
            this.Margin = new Thickness(5);
            this.Padding = new Thickness(10, 10, 10, 12);
            this.Background = new SolidColorBrush(Color.FromArgb(128, 0xE0, 0xFF, 0xFF));
            this.FlipColorScheme = false;
            this.BorderThickness = new Thickness(2);
            this.BorderBrush = Brushes.Black;
        }
    }
}
