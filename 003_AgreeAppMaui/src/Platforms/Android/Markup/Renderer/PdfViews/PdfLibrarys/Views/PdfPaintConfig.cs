/*
 * Creates the Paint objects the PDF view draws with: white for page bitmaps, grey for separators,
 * the background and text. The separator stroke is 10 and the text starts at 40.
 * MeasureTextMatchScale rescales the shared text paint before measuring a string.
 */
using Android.Graphics;
using Android.Util;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views;
public class PdfPaintConfig
{
    /// <summary>
    /// OrginTextSize and OriginTextSize hold the same value. The constructor reads one of them and
    /// the measure method reads the other.
    /// </summary>
    private static readonly float OrginTextSize = 40f;
    private static readonly string BitmapPaintColor = "#FFFFFF";
    private static readonly string SeparatorPaintColor = "#A8A8A8";
    private static readonly string BackgroundPaintColor = "#A8A8A8";
    private static readonly string TextPaintColor = "#A8A8A8";
    private static readonly float OriginTextSize = 40f;
    public Paint BitmapPaint { get; }
    public Paint SeparatorPaint { get; }
    public Paint BackgroundPaint { get; }
    public Paint TextPaint { get; }

    public PdfPaintConfig()
    {
        BitmapPaint = new Paint();
        BitmapPaint.Color = Color.ParseColor(BitmapPaintColor);

        SeparatorPaint = new Paint();
        SeparatorPaint.SetStyle(Paint.Style.FillAndStroke);
        SeparatorPaint.StrokeWidth = 10;
        SeparatorPaint.Color = Color.ParseColor(SeparatorPaintColor);

        BackgroundPaint = new Paint();
        BackgroundPaint.SetStyle(Paint.Style.FillAndStroke);
        BackgroundPaint.Color = Color.ParseColor(BackgroundPaintColor);

        TextPaint = new Paint();
        TextPaint.SetStyle(Paint.Style.FillAndStroke);
        TextPaint.Color = Color.ParseColor(TextPaintColor);
        TextPaint.TextSize = OriginTextSize;
    }

    public SizeF MeasureTextMatchScale(string text, float scaleValue)
    {
        if (TextPaint is null)
        {
            return new SizeF(-1, -1);
        }

        // This changes the shared TextPaint, so later drawing with it uses the last measured
        // scale. A scale of 1.5 gives a size of 60. The returned height is that size, not the
        // font's line height.
        TextPaint.TextSize = OrginTextSize * scaleValue;
        var fontHeight = TextPaint.TextSize;

        return new SizeF(TextPaint.MeasureText(text), fontHeight);
    }


}
