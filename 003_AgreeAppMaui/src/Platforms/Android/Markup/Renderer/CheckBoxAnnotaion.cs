/*
 * Draws a check box directly onto a canvas the caller supplies. The base view is built with no
 * title style and its title hidden. DrawCheckBox fills a square with CheckBoxStyle's background
 * colour, then adds either a white tick when checked or a white inset square when unchecked. Every
 * size derives from the rectangle passed in, so the same object can be drawn at any size. The
 * paints, path and inner rectangle are created on the first DrawCheckBox call and reused
 * afterwards.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views.Annotataions.StyleAnnotaions;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer
{
    namespace PdfViews
    {
        namespace PdfLibrarys.Views.Annotataions
        {
            public class CheckBoxAnnotaion : Annotation
            {
                // ratio of padding of check box
                private const float RatioPadding = 0.3f;
                // ratio of line width of check box
                private const float RatioLineWidth = 0.1f;

                /// <summary>
                /// Created lazily in DrawCheckBox and reused across calls. They stay null until its
                /// first call, which is why DisposeChildrens uses null-conditional calls.
                /// </summary>
                private Paint _paintBound;
                private Paint _paintInSideEmpty;
                private Paint _paintTick;
                private RectF _rectInSideEmpty;
                private Path _pathTick;

                public StyleAnnotation UnCheckBoxStyle { get; private set; }
                public StyleAnnotation CheckBoxStyle { get; private set; }

                /// <summary>
                /// Passing null to the base means TitleStyle stays null for this annotation.
                /// </summary>
                public CheckBoxAnnotaion(Context context, int indexPage, RectF bounds, StyleAnnotation unCheckBoxStyle, StyleAnnotation checkBoxStyle)
                    : base(context, indexPage, bounds, null)
                {
                    // DrawCheckBox's background comes from the checkBoxStyle argument.
                    CheckBoxStyle = checkBoxStyle;
                    UnCheckBoxStyle = unCheckBoxStyle;

                    // Calls this class's own private Init, which runs after the base constructor
                    // has created the title view it hides.
                    Init();
                }

                private void Init()
                {
                    _titleTextView.Visibility = ViewStates.Invisible;
                }

                public void DrawCheckBox(Canvas canvas, RectF boundCurrent, float scaleCurent, bool check)
                {
                    _paintBound = _paintBound == null ? new Paint() : _paintBound;
                    _paintTick = _paintTick == null ? new Paint() : _paintTick;
                    _pathTick = _pathTick == null ? new Path() : _pathTick;
                    _paintInSideEmpty = _paintInSideEmpty == null ? new Paint() : _paintInSideEmpty;
                    _rectInSideEmpty = _rectInSideEmpty == null ? new RectF() : _rectInSideEmpty;

                    // Padding scales with the width, while the tick offset and line width scale
                    // with the height. A 100 × 100 box gets padding 30, offset 34 and line width
                    // 10.
                    var padding = RatioPadding * boundCurrent.Width();
                    var offset = 0.34f * boundCurrent.Height();

                    var lineWidth = RatioLineWidth * boundCurrent.Height();

                    // The whole box is filled first; the checked and unchecked branches then paint
                    // over it in white.
                    _paintBound.Color = CheckBoxStyle.BackgroundColor;
                    _paintBound.SetStyle(Paint.Style.FillAndStroke);
                    canvas.DrawRect(boundCurrent, _paintBound);

                    // draw check box
                    if (check)
                    {
                        // init check bound
                        var left = boundCurrent.Left + padding;
                        // For a box at (0,0)-(100,100), the tick runs from (30,50) down to (45,66)
                        // and up to (70,34).
                        var top = boundCurrent.Top + boundCurrent.Height() / 2;
                        var center = boundCurrent.Left + boundCurrent.Width() * 0.45f;
                        var bottom = boundCurrent.Bottom - offset;
                        var right = boundCurrent.Right - padding;
                        var topEnd = boundCurrent.Top + offset;

                        _paintTick.Color = Color.White;
                        _paintTick.StrokeCap = Paint.Cap.Square;
                        // The tick's stroke width uses the width, while the unchecked border uses
                        // the height, so the two match only for square boxes.
                        _paintTick.StrokeWidth = RatioLineWidth * boundCurrent.Width();
                        _paintTick.SetStyle(Paint.Style.Stroke);

                        // Reset clears the previous call's segments, since the path object is
                        // reused.
                        _pathTick.Reset();
                        _pathTick.MoveTo(left, top);
                        _pathTick.LineTo(center, bottom);
                        _pathTick.LineTo(right, topEnd);
                        canvas.DrawPath(_pathTick, _paintTick);

                        // Returning here skips the inner white square, so a checked box keeps its
                        // full coloured fill under the tick.
                        return;
                    }

                    _paintInSideEmpty.Color = Color.White;
                    _paintInSideEmpty.SetStyle(Paint.Style.FillAndStroke);

                    // Insetting by lineWidth leaves a coloured border that thick. A 100 × 100 box
                    // gets a white square from 10 to 90 on each axis.
                    _rectInSideEmpty.Left = boundCurrent.Left + lineWidth;
                    _rectInSideEmpty.Top = boundCurrent.Top + lineWidth;
                    _rectInSideEmpty.Right = boundCurrent.Right - lineWidth;
                    _rectInSideEmpty.Bottom = boundCurrent.Bottom - lineWidth;
                    canvas.DrawRect(_rectInSideEmpty, _paintInSideEmpty);
                }

                public override void DisposeChildrens()
                {
                    // Releases base resources first, then the bound paint, tick paint and inner
                    // rectangle if they were created.
                    base.DisposeChildrens();

                    _paintBound?.Dispose();
                    _paintTick?.Dispose();
                    _rectInSideEmpty?.Dispose();
                }
            }
        }
    }
}
