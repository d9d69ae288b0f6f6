/*
 * Lays children out left to right and starts a new row when the next child would pass the
 * available width. Measure sizes every child, and then both Measure and ArrangeChildren run the
 * same Place pass, so the measured size matches the arranged rows.
 */
using Microsoft.Maui.Layouts;

namespace AgreeApp.Views.Markup.Control.GroupElements;

/// <summary>
/// 子要素を横に並べ、幅が足りなくなったら次の行に折り返すレイアウト
/// </summary>
public class WrapLayout : Layout
{
    protected override ILayoutManager CreateLayoutManager() => new WrapLayoutManager(this);

    private sealed class WrapLayoutManager(WrapLayout layout) : LayoutManager(layout)
    {
        public override Size Measure(double widthConstraint, double heightConstraint)
        {
            // Height is unbounded, so each child reports its full natural height; collapsed
            // children are measured too, but Place skips them.
            foreach (var child in layout)
                child.Measure(widthConstraint, double.PositiveInfinity);
            var size = Place(widthConstraint, null);
            // With an unbounded width the widest row is reported; otherwise the layout claims the
            // whole offered width.
            return new Size(double.IsInfinity(widthConstraint) ? size.Width : widthConstraint, size.Height);
        }

        public override Size ArrangeChildren(Rect bounds)
        {
            // Relies on the DesiredSize values left by the preceding Measure.
            var size = Place(bounds.Width, bounds.Location);
            return new Size(bounds.Width, size.Height);
        }

        /// <summary>
        /// 各子要素の位置を決める。origin があれば配置もする。
        /// </summary>
        private Size Place(double width, Point? origin)
        {
            double x = 0, y = 0, rowHeight = 0, maxWidth = 0;
            foreach (var child in layout.Where(c => c.Visibility != Visibility.Collapsed))
            {
                var desired = child.DesiredSize;
                // The x > 0 test puts a child wider than the row at a row start instead of first
                // leaving an empty row. For example, with width 100 and children 60, 50 and 30: 50
                // wraps to row two, and 30 fits beside it at x 50.
                if (x > 0 && x + desired.Width > width)
                {
                    x = 0;
                    y += rowHeight;
                    rowHeight = 0;
                }
                if (origin is { } o)
                    child.Arrange(new Rect(o.X + x, o.Y + y, desired.Width, desired.Height));
                x += desired.Width;
                maxWidth = Math.Max(maxWidth, x);
                rowHeight = Math.Max(rowHeight, desired.Height);
            }
            return new Size(maxWidth, y + rowHeight);
        }
    }
}
