/*
 * Holds the settings for drawing a surface: the grid domain in x and y, tick intervals, the axis
 * ratios, labels and the title. The constructor fills in a 0-to-6 domain and placeholder text.
 * Zlabel, LegendTitle, SurfaceMaterial, LegendType and TitlePosition keep their type defaults.
 */
using System.Windows.Media.Media3D;

namespace GARSALOR.Surface
{
    public class SurfaceStyle
    {
        public double MinX { get; set; }
        public double MaxX { get; set; }
        public double MinY { get; set; }
        public double MaxY { get; set; }
        public double IntervalX { get; set; }
        public double IntervalY { get; set; }
        public double IntervalZ { get; set; }
        public double YXratio { get; set; }
        public double ZXratio { get; set; }
        public string Xlabel { get; set; }
        public string Ylabel { get; set; }
        public string Zlabel { get; set; }
        public string SurfaceTitle { get; set; }
        public Point3D TitlePosition { get; set; }
        public string LegendTitle { get; set; }
        public Material SurfaceMaterial { get; set; }
        public int LegendType { get; set; }

        public SurfaceStyle()
        {
            // toto yung mga initializations para sa graph
            MinX = 0;
            MaxX = 6;
            MinY = 0;
            MaxY = 6;
            IntervalX = 1;
            IntervalY = 1;
            // The z step is finer than x and y; like them, it is in raw data units.
            IntervalZ = 0.25;
            YXratio = 1;
            ZXratio = 1;
            Xlabel = "X Label";
            Ylabel = "Y Label";
            SurfaceTitle = "--- Example Surface ---";
        }
    }

}
