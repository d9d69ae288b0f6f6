/*
 * Draws a rounded vertical scroll thumb near the right edge of a canvas, placed in proportion to
 * the current scroll offset within the PDF's total height. Each Draw that paints the thumb
 * restarts a one-second System.Timers.Timer. If the timer elapses with no newer paint, it sets
 * NeedHideIndicator and raises NotificationHidden so the owner can redraw. That next Draw consumes
 * the flag and paints nothing. Dispose detaches the handler and releases the timer.
 */
using Android.Graphics;
using Android.Util;
using System.Timers;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer
{
    namespace PdfViews
    {
        namespace PdfLibrarys.Views
        {
            public class ScrollIndicator : IDisposable
            {
                public const int TimeHideIndicatorDefault = 1000;
                public const float WidthIndicatorDefault = 10;
                public const float HeightIndicatorDefault = 100;
                public const float PaddingRightDefault = 5;
                /// <summary>
                /// Grey at alpha 127, about half transparent; used only by the parameterless
                /// constructor.
                /// </summary>
                public readonly Color ColorIndicatorDefault = Color.Argb(127, 165, 165, 165);
                private readonly SizeF _sizeIndicator;
                private readonly float _paddingRight;
                private readonly Color _colorIndicator;
                private Paint _paintStyle;
                /// <summary>
                /// With no SynchronizingObject set, Elapsed is raised on a thread-pool thread, so
                /// NeedHideIndicator is set and NotificationHidden is raised off the UI thread.
                /// </summary>
                private System.Timers.Timer _timerHideIndicator;

                public event EventHandler NotificationHidden;

                public bool NeedHideIndicator { get; private set; }

                public ScrollIndicator(SizeF sizeIndicator, float paddingRight, Color colorIndicator)
                {
                    _sizeIndicator = sizeIndicator;
                    _paddingRight = paddingRight;
                    _colorIndicator = colorIndicator;

                    InitEvents();
                }

                public ScrollIndicator()
                {
                    _sizeIndicator = new SizeF(WidthIndicatorDefault, HeightIndicatorDefault);
                    _paddingRight = PaddingRightDefault;
                    _colorIndicator = ColorIndicatorDefault;

                    InitEvents();
                }

                private void InitEvents()
                {
                    _paintStyle = new Paint()
                    {
                        Color = _colorIndicator
                    };

                    _timerHideIndicator = new System.Timers.Timer(TimeHideIndicatorDefault);
                    _timerHideIndicator.Elapsed += OnTimerElapsedHideIndicator;
                }

                /// <summary>
                /// Stopping here makes the hide fire once per quiet period instead of repeating
                /// every second.
                /// </summary>
                private void OnTimerElapsedHideIndicator(object sender, ElapsedEventArgs e)
                {
                    NeedHideIndicator = true;

                    _timerHideIndicator.Stop();
                    _timerHideIndicator.Enabled = false;

                    NotificationHidden?.Invoke(this, e);
                }

                public void Draw(Canvas canvas, PdfInfo pdfInfo, double currentY)
                {
                    if (pdfInfo == null)
                    {
                        return;
                    }

                    // No thumb is drawn when the whole content fits on the canvas. This check also
                    // guarantees maxY below is above zero.
                    if (pdfInfo.TotalHeightCurrent <= pdfInfo.CanvasSize.Height)
                    {
                        return;
                    }

                    // The Draw after a hide notification paints nothing and clears the flag. The
                    // Draw after that shows the thumb again and restarts the timer.
                    if (NeedHideIndicator)
                    {
                        NeedHideIndicator = false;
                        return;
                    }

                    // Stop followed by Start restarts the one-second countdown, so the thumb hides
                    // only after a full second without a painted draw.
                    _timerHideIndicator.Stop();
                    _timerHideIndicator.Start();
                    _timerHideIndicator.Enabled = true;

                    var left = pdfInfo.CanvasSize.Width - _sizeIndicator.Width - _paddingRight;

                    var maxY = pdfInfo.TotalHeightCurrent - pdfInfo.CanvasSize.Height;
                    // Example: total height 3000 on a 1000-high canvas gives maxY 2000. currentY
                    // 500 gives 0.25, and with the default 100-high thumb, top = (1000 − 100) ×
                    // 0.25 = 225. The fraction is not clamped.
                    var precent = (float)(currentY / maxY);
                    var top = (pdfInfo.CanvasSize.Height - _sizeIndicator.Height) * precent;

                    var rectF = new RectF(left, top, left + _sizeIndicator.Width, top + _sizeIndicator.Height);
                    // A corner radius of half the width gives fully rounded ends.
                    canvas.DrawRoundRect(rectF, _sizeIndicator.Width / 2, _sizeIndicator.Width / 2, _paintStyle);
                }

                public void Dispose()
                {
                    if (_timerHideIndicator != null)
                    {
                        _timerHideIndicator.Elapsed -= OnTimerElapsedHideIndicator;
                        _timerHideIndicator?.Dispose();
                    }
                }
            }
        }
    }
}
