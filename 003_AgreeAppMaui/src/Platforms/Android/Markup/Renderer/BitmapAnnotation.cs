/*
 * Annotation variant with two render paths. The constructor renders the title through the base
 * UpdateStyle. A later UpdateStyle call with any other style hides the title and repaints the
 * bitmap with only a bordered, transparent-filled background. Each path runs at most once, tracked
 * by its own flag.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views.Annotataions.StyleAnnotaions;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer
{
    namespace PdfViews
    {
        namespace PdfLibrarys.Views.Annotataions
        {
            public class BitmapAnnotation : Annotation
            {
                public static readonly int Padding = 3;

                private bool _updateBitmap;

                public BitmapStyleAnnotation BitmapStyle { get; private set; }

                public BitmapAnnotation(Context context, int indexPage, RectF bounds, StyleAnnotation styleAnnotation, BitmapStyleAnnotation bitmapStyle)
                    : base(context, indexPage, bounds, styleAnnotation)
                {
                    BitmapStyle = bitmapStyle;
                    // This goes through the override below. Because the argument equals
                    // TitleStyle, it takes the base title path and sets the base flag.
                    UpdateStyle(TitleStyle);
                }

                public override void UpdateStyle(StyleAnnotation styleAnnotation)
                {
                    // styleAnnotation must not be null, because Equals is called on it.
                    if (styleAnnotation.Equals(TitleStyle))
                    {
                        base.UpdateStyle(styleAnnotation);
                        return;
                    }

                    if (_updateBitmap)
                    {
                        return;
                    }

                    // Guards only the border path; the title path is guarded by the base class
                    // flag.
                    _updateBitmap = true;

                    _titleTextView.Visibility = ViewStates.Invisible;

                    // Replaces the fill that the title path set on the shared drawable, leaving
                    // only the stroke of BorderWidth and BorderColor visible.
                    _backgroundDrawable.SetColor((int)Color.Transparent);
                    _backgroundDrawable.SetStroke(styleAnnotation.BorderWidth, ColorStateList.ValueOf(styleAnnotation.BorderColor));

                    Background = _backgroundDrawable;

                    // Same clear, measure, layout and draw sequence as the base, so BitmapDisplay
                    // now holds just the border.
                    _canvas.DrawColor(Color.Transparent, PorterDuff.Mode.Clear);
                    this.Measure(_sizeAnnotaion.Width, _sizeAnnotaion.Height);
                    Layout(0, 0, _sizeAnnotaion.Width, _sizeAnnotaion.Height);
                    Draw(_canvas);
                }

                public override void DisposeChildrens()
                {
                    base.DisposeChildrens();
                }

                protected override void Dispose(bool disposing)
                {
                    base.Dispose(disposing);

                    DisposeChildrens();
                }
            }
        }
    }
}
