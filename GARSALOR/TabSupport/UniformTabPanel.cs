/*
 * Hosts tab items in a single uniform row; on each measure it either pins every tab to its
 * MaxWidth and left-aligns the row when they fit, or clears the widths so the tabs stretch into
 * equal cells.
 */
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using GARSALOR.Torus;

namespace GARSALOR.TabSupport
{
    public class UniformTabPanel : UniformGrid
    {
        public UniformTabPanel()
        {
            IsItemsHost = true;
            Rows = 1;
            HorizontalAlignment = HorizontalAlignment.Stretch;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            var tabs = Children.OfType<TabItem>();
            // MaxWidth defaults to infinity, so any tab without one makes the sum infinite and
            // skips this sizing.
            var totalTabWidth = tabs.Sum(tab => tab.MaxWidth);

            if (double.IsInfinity(totalTabWidth) == false)
            {
                // E.g. three tabs of MaxWidth 100 sit left at 100 each when 400 is offered, but
                // stretch when only 250 is.
                HorizontalAlignment = (constraint.Width > totalTabWidth)
                    ? HorizontalAlignment.Left
                    : HorizontalAlignment.Stretch;

                foreach (var tab in tabs)
                {
                    tab.Width = (HorizontalAlignment == HorizontalAlignment.Left)
                        ? tab.MaxWidth
                        : double.NaN;
                }
            }

            return base.MeasureOverride(constraint);
        }
    }
}
