// Replaces HelixToolkit.Wpf here: no registry serves it. A small working stand-in written from the
// program's calls: a colour legend.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// Draws ColorScheme as a vertical bar, Minimum at the bottom, with a tick label every Step up
    /// to Maximum. FlipColorScheme turns the bar's colours upside down.
    /// </summary>
    public class RangeColorAxis : Control
    {
        private const double BarWidth = 20;
        private double minimum, maximum = 1, step = 0.1;
        private Brush colorScheme;
        private string formatString = "G";
        private bool flipColorScheme;

        /// <summary>
        /// These are plain properties in this stub, whereas HelixToolkit declares them as
        /// dependency properties, so bindings, styles and animations cannot target them here; each
        /// setter only stores the value and asks for a redraw.
        /// </summary>
        public double Minimum { get { return minimum; } set { minimum = value; InvalidateVisual(); } }
        public double Maximum { get { return maximum; } set { maximum = value; InvalidateVisual(); } }
        public double Step { get { return step; } set { step = value; InvalidateVisual(); } }
        public Brush ColorScheme { get { return colorScheme; } set { colorScheme = value; InvalidateVisual(); } }
        public string FormatString { get { return formatString; } set { formatString = value; InvalidateVisual(); } }
        public bool FlipColorScheme { get { return flipColorScheme; } set { flipColorScheme = value; InvalidateVisual(); } }

        protected override Size MeasureOverride(Size constraint)
        {
            return new Size(BarWidth + 80 + Padding.Left + Padding.Right, 300);
        }

        protected override void OnRender(DrawingContext dc)
        {
            Pen pen = new Pen(Brushes.Black, 1);
            dc.DrawRectangle(Background, new Pen(BorderBrush, BorderThickness.Left), new Rect(RenderSize));
            Rect bar = new Rect(Padding.Left, Padding.Top, BarWidth, System.Math.Max(0, RenderSize.Height - Padding.Top - Padding.Bottom));
            Brush scheme = colorScheme;
            if (flipColorScheme)
            {
                scheme = scheme.Clone();
                scheme.RelativeTransform = new ScaleTransform(1, -1, 0.5, 0.5);
            }
            dc.DrawRectangle(scheme, pen, bar);
            if (!(step > 0) || !(maximum > minimum))
            {
                return;
            }
            double pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            for (double value = minimum; value <= maximum + 1e-9 * (maximum - minimum); value += step)
            {
                double y = bar.Bottom - (value - minimum) / (maximum - minimum) * bar.Height;
                dc.DrawLine(pen, new Point(bar.Right, y), new Point(bar.Right + 4, y));
                FormattedText label = new FormattedText(value.ToString(formatString, CultureInfo.CurrentCulture), CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11, Brushes.Black, pixelsPerDip);
                dc.DrawText(label, new Point(bar.Right + 6, y - 0.5 * label.Height));
            }
        }
    }
}
