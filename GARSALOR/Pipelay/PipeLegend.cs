/*
 * Builds a color-bar legend for pipe values. updatelegend creates a new RangeColorAxis spanning
 * TrueMinTexture to TrueMaxTexture with a rainbow gradient, and spaces its ticks so the range
 * splits into Steps parts. The PipeLegend object only holds these parameters, and the returned
 * axis is a separate instance.
 */
using HelixToolkit.Wpf;
using System.Windows;
using System.Windows.Media;

namespace GARSALOR.Pipelay
{
    public class PipeLegend : RangeColorAxis
    {
        // Properties to store the legend parameters
        public double TrueMinTexture { get; set; }
        public double TrueMaxTexture { get; set; }
        public double Steps { get; set; }
        public PipeLegend()
        {
            Steps = 10;
        }

        /// <summary>
        /// A Steps value of zero shows a message box and returns null. Otherwise, for example, a
        /// minimum of 0, a maximum of 50 and 10 steps give a tick Step of 5.
        /// </summary>
        public RangeColorAxis updatelegend()
        {
            if (Steps == 0)
            {
                MessageBox.Show(" updatelegend: Steps zero");
                return null;
            }

            LinearGradientBrush myColorSchemeBrush = BrushHelper.CreateRainbowBrush(true);
            // Start at the bottom and end at the top, so the gradient runs vertically.
            myColorSchemeBrush.StartPoint = new Point(0.5, 1);
            myColorSchemeBrush.EndPoint = new Point(0.5, 0);

            RangeColorAxis myPipeLegend = new RangeColorAxis()
            {
                Minimum = this.TrueMinTexture,
                Maximum = this.TrueMaxTexture,
                ColorScheme = myColorSchemeBrush,
                Step = (TrueMaxTexture - TrueMinTexture) / Steps,
                FormatString = "F1",
                Margin = new Thickness(5),
                Padding = new Thickness(10, 10, 10, 12),
                Background = new SolidColorBrush(Color.FromArgb(128, 224, 255, 255)),
                FlipColorScheme = true,
                BorderThickness = new Thickness(2),
                BorderBrush = Brushes.Black
            };

            return myPipeLegend;
        }
    }
}
