using HelixToolkit.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GARSALOR.Pipelay
{
    public class PipeLegend : RangeColorAxis
    {
        public double TrueMinTexture { get; set; }
        public double TrueMaxTexture { get; set; }
        public double Steps { get; set; }

        public PipeLegend()
        {
            Steps = 10;
        }

        /// <summary>
        /// Builds a new axis from TrueMinTexture, TrueMaxTexture and Steps rather than configuring
        /// this one; returns null when Steps is 0.
        /// </summary>
        public RangeColorAxis updatelegend()
        {
            if (this.Steps == 0)
            {
                MessageBox.Show(" updatelegend: Steps zero");
                return null;
            }

            LinearGradientBrush legendBrush = BrushHelper.CreateRainbowBrush(true);

            // Runs the rainbow vertically, bottom to top.
            legendBrush.StartPoint = new Point(0.5, 1);
            legendBrush.EndPoint = new Point(0.5, 0);

            // Step is the tick spacing: min -50, max 50 and Steps 10 give a tick every 10.
            RangeColorAxis ra = new RangeColorAxis()
            {
                Minimum = TrueMinTexture,
                Maximum = TrueMaxTexture,
                ColorScheme = legendBrush,
                Step = (TrueMaxTexture - TrueMinTexture) / this.Steps,
                FormatString = "F1",

                Margin = new Thickness(5),
                Padding = new Thickness(10, 10, 10, 12),
                Background = new SolidColorBrush(Color.FromArgb(128, 224, 255, 255)),
                FlipColorScheme = true,
                BorderThickness = new Thickness(2),
                BorderBrush = Brushes.Black
            };

            return ra;
        }


    }



}
