/*
 * Stores the zoom mode, the current scale and its allowed range, and computes fit-to-view scales.
 * MinScale and MaxScale are 0 until ResetScaleRange sets them.
 */
using System;
using Android.Util;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.PdfViews.PdfLibrarys.Views;
public class PdfScale
{
    public const float ORIGINAL_SCALE = 1f;
    public const float MAX_SCALE = 4f;

    public PdfViewMode Mode { get; private set; } = PdfViewMode.FIT_WIDTH;
    public float MinScale { get; set; }
    public float MaxScale { get; set; }
    public float CurrentScale { get; private set; }
    public float OriginScale { get; }

    public void SetCurrentScale(float newValue)
    {
        CurrentScale = newValue;
    }

    /// <summary>
    /// A view 1080 wide and a document 540 wide give 2. A document width of 0 gives infinity.
    /// </summary>
    public float GetScaleToFitWidth(float viewWidth, float documentWidth)
    {
        return viewWidth / documentWidth;
    }

    /// <summary>
    /// Uses the smaller of the two ratios, so the whole page fits. An actual size of 1000x800 and
    /// an original of 500x800 give min(2, 1) = 1.
    /// </summary>
    private float GetScaleToFitWidthAndHeightScale(SizeF actual, SizeF origin)
    {
        return Math.Min(actual.Width / origin.Width, actual.Height / origin.Height);
    }

    public void UpdateCurrentScaleFitWidth(float viewWidth, float documentWidth)
    {
        CurrentScale = GetScaleToFitWidth(viewWidth, documentWidth);
    }

    public void UpdateCurrentScaleFitAll(SizeF actual, SizeF origin)
    {
        CurrentScale = GetScaleToFitWidthAndHeightScale(actual, origin);
    }

    public void ResetScaleRange()
    {
        MinScale = 1;
        MaxScale = 4;
    }
}
