/*
 * Renders a page annotation offscreen. A FrameLayout holding one centred TextView is sized from
 * Bounds scaled by PdfFile.RENDERER_QUALITY. Init allocates BitmapDisplay at that size along with
 * a Canvas that draws into it. UpdateStyle applies a StyleAnnotation to the background and the
 * title and shrinks the text to fit. It then measures, lays out and draws the whole view into that
 * bitmap, so the result can be read as BitmapDisplay. Disposing with disposing true releases the
 * text view and the bitmap through DisposeChildrens.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Pdfs;
using AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views.Annotataions.StyleAnnotaions;
using AgreeApp.Views.Styles;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer
{
    namespace PdfViews
    {
        namespace PdfLibrarys.Views.Annotataions
        {
            public class Annotation : FrameLayout
            {
                /// <summary>
                /// Pixel padding on each side of the title. UpdateStyle subtracts the start and end
                /// padding from the bitmap width when it checks whether the text fits.
                /// </summary>
                public const int PaddingText = 2;

                protected TextView _titleTextView;
                protected Canvas _canvas;
                protected GradientDrawable _backgroundDrawable;
                /// <summary>
                /// Pixel size of BitmapDisplay, fixed in the constructor, which is also the only
                /// place Bounds is set.
                /// </summary>
                protected Size _sizeAnnotaion;
                /// <summary>
                /// Set by the first UpdateStyle call. Every later call returns at once, so the
                /// first style applied is the one that stays rendered.
                /// </summary>
                protected bool _isUpdated;

                public int IndexPage { get; }

                public RectF Bounds { get; private set; } = new RectF(0, 0, 1, 1);

                public StyleAnnotation TitleStyle { get; private set; }

                public Bitmap BitmapDisplay { get; private set; }

                public Paint Paint { get; private set; }

                public bool ReadOnly { get; set; }

                public Annotation(Context context, int indexPage, RectF bounds, StyleAnnotation style)
                    : base(context)
                {
                    Paint = new Paint();
                    TitleStyle = style;
                    IndexPage = indexPage;
                    // Bounds must be assigned before GetSizeAnnotaion reads it. Otherwise the
                    // default 1x1 rectangle would decide the bitmap size.
                    Bounds = bounds;

                    _sizeAnnotaion = GetSizeAnnotaion();

                    Init();
                }

                private void Init()
                {
                    // Bitmap.CreateBitmap rejects a width or height of zero, so Bounds times the
                    // quality factor must round to at least one pixel each way.
                    BitmapDisplay = Bitmap.CreateBitmap(_sizeAnnotaion.Width, _sizeAnnotaion.Height, Bitmap.Config.Argb8888);
                    FrameLayout.LayoutParams layoutParam = new FrameLayout.LayoutParams(
                        ViewGroup.LayoutParams.MatchParent,
                        ViewGroup.LayoutParams.WrapContent)
                    {
                        Gravity = GravityFlags.Center
                    };

                    _titleTextView = new TextView(this.Context);
                    _titleTextView.LayoutParameters = layoutParam;
                    _titleTextView.SetTypeface(Typeface.CreateFromAsset(this.Context.Assets, Fonts.FontJapanRegularFileName), TypefaceStyle.Normal);

                    // Every later Draw(_canvas) lands in BitmapDisplay through this canvas.
                    _canvas = new Canvas(BitmapDisplay);

                    _backgroundDrawable = new GradientDrawable();

                    AddView(_titleTextView);
                }

                private Size GetSizeAnnotaion()
                {
                    // Each side is scaled and rounded to the nearest whole pixel. For example, a
                    // width of 50.3 with a factor of 2 gives Round(100.6) = 101.
                    var width = Java.Lang.Math.Round(Bounds.Width() * PdfFile.RENDERER_QUALITY);
                    var height = Java.Lang.Math.Round(Bounds.Height() * PdfFile.RENDERER_QUALITY);

                    return new Size((int)width, (int)height);
                }

                public virtual void UpdateStyle(StyleAnnotation styleAnnotation)
                {
                    if (_isUpdated)
                    {
                        return;
                    }

                    _isUpdated = true;

                    // The drawable becomes the view background only here, so nothing is painted
                    // behind the title until a style is applied.
                    Background = _backgroundDrawable;

                    _backgroundDrawable.SetColor((int)styleAnnotation.BackgroundColor);

                    var layoutParam = _titleTextView.LayoutParameters as FrameLayout.LayoutParams;
                    // A top margin of -1 moves the title one pixel up inside the frame.
                    layoutParam.TopMargin = -1;
                    _titleTextView.LayoutParameters = layoutParam;

                    _titleTextView.Gravity = GravityFlags.Center;
                    _titleTextView.SetPadding(PaddingText, PaddingText, PaddingText, PaddingText);
                    _titleTextView.SetMaxLines(1);
                    _titleTextView.Text = styleAnnotation.Text;
                    // With one line and no ellipsis, overlong text is not cut off with dots. The
                    // shrink step below makes it fit instead.
                    _titleTextView.Ellipsize = null;
                    _titleTextView.SetIncludeFontPadding(false);
                    _titleTextView.SetTextColor(ColorStateList.ValueOf(styleAnnotation.TextColor));

                    // The font size lives in the same scaled pixel space as the bitmap: FontSize
                    // 10 becomes 10 × RENDERER_QUALITY pixels.
                    var fontSize = (float)styleAnnotation.FontSize * PdfFile.RENDERER_QUALITY;
                    _titleTextView.SetTextSize(ComplexUnitType.Px, fontSize);
                    var width = _titleTextView.Paint.MeasureText(_titleTextView.Text, 0, _titleTextView.Text.Length);

                    var widthView = _sizeAnnotaion.Width - (_titleTextView.PaddingStart + _titleTextView.PaddingEnd);
                    // Scales the text size by the ratio of available room to measured width. For
                    // example, room of 96 px and text 120 px wide at size 20 gives 96 / 120 × 20 =
                    // 16 px.
                    if (width > widthView)
                    {
                        var sizeScale = widthView / width * _titleTextView.TextSize;
                        _titleTextView.SetTextSize(ComplexUnitType.Px, sizeScale);
                    }

                    // Clears the bitmap to transparent so no earlier pixels remain. Laying out at
                    // (0,0) with the bitmap size then gives the view and title coordinates that
                    // match the canvas before drawing.
                    _canvas.DrawColor(Color.Transparent, PorterDuff.Mode.Clear);
                    this.Measure(_sizeAnnotaion.Width, _sizeAnnotaion.Height);
                    Layout(0, 0, _sizeAnnotaion.Width, _sizeAnnotaion.Height);
                    Draw(_canvas);
                }

                /// <summary>
                /// Null-conditional calls let this run when a field was never set. Subclasses
                /// override it to release their own objects and call this base version.
                /// </summary>
                public virtual void DisposeChildrens()
                {
                    _titleTextView?.Dispose();
                    BitmapDisplay?.Dispose();
                }

                protected override void Dispose(bool disposing)
                {
                    base.Dispose(disposing);

                    // Children are released only on an explicit dispose, not on the finalizer
                    // path.
                    if (disposing)
                    {
                        DisposeChildrens();
                    }
                }
            }
        }
    }
}
