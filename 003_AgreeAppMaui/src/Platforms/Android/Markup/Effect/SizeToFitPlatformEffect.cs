/*
 * Shrinks the text size of a native Android TextView behind a label or button until its text fits
 * on one line within a maximum width. OnAttached caches the element's starting font size and the
 * SizeToFitEffect settings, then fits once. Later, property changes and orientation changes seen
 * on MeasureInvalidated trigger a refit. Each fit measures on a throwaway single-line TextView,
 * stepping down from the cached size, and applies only the final size to the real view.
 */
using Android.Widget;
using AgreeAppMaui.Platforms.Android.Markup.Effect;
using AgreeAppMaui.Platforms.Android.Utils;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Platform;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;
public class SizeToFitPlatformEffect : PlatformEffect
{
    /// <summary>
    /// The native view whose text size is rewritten after each fit.
    /// </summary>
    private TextView _textView;
    /// <summary>
    /// Starting size in sp for every fit; it is refreshed from the element's FontSize only when
    /// extra properties are observed.
    /// </summary>
    private float _orgFontSize;
    private AgreeApp.Views.Markup.Effect.SizeToFitEffect _sizeToFitEffect;
    private Microsoft.Maui.Devices.DisplayOrientation _lastOrientation;
    private bool _observeExtraProperties;


    protected override void OnAttached()
    {
        _textView = Control as TextView;
        // Any element whose native control is not a TextView is rejected with
        // NotSupportedException.
        if (_textView == null)
        {
            throw new NotSupportedException(
                $"The SizeToFitEffect was not supported for type {Element.GetType().Name}");
        }

        _orgFontSize = GetOrgFontSize();

        _sizeToFitEffect = Element.Effects.FirstOrDefault(e => e is AgreeApp.Views.Markup.Effect.SizeToFitEffect) as AgreeApp.Views.Markup.Effect.SizeToFitEffect;
        _observeExtraProperties = _sizeToFitEffect.ObserveExtraProperties;

        if (Element is Microsoft.Maui.Controls.Label label)
        {
            label.FontAutoScalingEnabled = false;
        }
        else if(Element is Microsoft.Maui.Controls.Button button)
        {
            button.FontAutoScalingEnabled = false;
        }

        UpdateFitFont();

        if (Element is Microsoft.Maui.Controls.VisualElement visual)
        {
            // Measure invalidations refit only when the display orientation has changed since the
            // last check.
            visual.MeasureInvalidated += SizeToFitPlatformEffect_MeasureInvalidated;
        }
    }

    protected override void OnDetached()
    {
        if (Element != null && Element is Microsoft.Maui.Controls.VisualElement visual)
        {
            visual.MeasureInvalidated -= SizeToFitPlatformEffect_MeasureInvalidated;
        }
    }

    private void SizeToFitPlatformEffect_MeasureInvalidated(object sender, EventArgs e)
    {
        // _lastOrientation starts at the enum default, so the first invalidation whose orientation
        // differs from it refits and records the new value.
        if (_lastOrientation != Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Orientation)
        {
            _lastOrientation = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo.Orientation;
            UpdateFitFont();
        }
    }

    protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
    {
        base.OnElementPropertyChanged(args);

        switch (args.PropertyName)
        {
            // Layout and text changes refit from the cached starting size, so a size that was
            // already shrunk is never shrunk again from its own value.
            case "Width":
            case "Text":
            case "WidthRequest":
                {
                    UpdateFitFont();
                }
                break;
            case "Renderer":
            case "FontAttributes":
            case "FontSize":
                {
                    // Font changes update the cached starting size only when the effect opts in;
                    // otherwise fits keep starting from the size captured on attach.
                    if (_observeExtraProperties)
                    {
                        _orgFontSize = GetOrgFontSize();
                        UpdateFitFont();
                    }
                }
                break;
        }
    }

    private float GetOrgFontSize()
    {
        // Elements that are neither Label nor Button fall back to the default font, converted by
        // ToScaledPixel.
        float fontsize = Microsoft.Maui.Font.Default.ToScaledPixel();
        if (Element is Microsoft.Maui.Controls.Label label)
        {
            fontsize = (float)label.FontSize;
        }
        else if (Element is Microsoft.Maui.Controls.Button button)
        {
            fontsize = (float)button.FontSize;
        }
        return fontsize;
    }

    private void UpdateFitFont()
    {
        var maxWidth = GetMaxWidth();
        // A negative width means there is no usable bound, such as the -1 from GetMaxWidth for a
        // non-View element or an unmeasured View's Width, so the font is left unchanged.
        if (maxWidth < 0)
        {
            return;
        }

        float fontSize = _orgFontSize;
        using (TextView textView = CreateCalculator(_textView))
        {
            if (textView == null)
            {
                return;
            }

            textView.SetTextSize(global::Android.Util.ComplexUnitType.Sp, fontSize);
            textView.Text = _textView.Text;

            var width = textView.MeasureTextWidthSingleLine();
            int padding = (textView.PaddingLeft + textView.PaddingRight);
            // maxWidth is in MAUI units and is converted to pixels before it is compared with the
            // measured text width plus horizontal padding.
            float maxWidthPixels = textView.Context.ToPixels(maxWidth);
            // Steps down by 0.5 sp. Starting at 16 sp, text that first fits at 14 sp takes four
            // passes: 15.5, 15, 14.5, 14. The loop also stops once the size is no longer positive.
            while ((width + padding) > maxWidthPixels && fontSize > 0)
            {
                fontSize -= 0.5f;
                textView.SetTextSize(global::Android.Util.ComplexUnitType.Sp, fontSize);
                width = textView.MeasureTextWidthSingleLine();
            }
        }

        // Only the final size reaches the visible view, so the intermediate sizes are never shown.
        _textView.SetTextSize(global::Android.Util.ComplexUnitType.Sp, fontSize);
    }

    private TextView CreateCalculator(TextView fromTextView)
    {
        if (fromTextView == null)
        {
            return null;
        }

        // A separate view with the source's context, typeface and padding, forced to one line, so
        // measuring leaves the real view untouched; the caller disposes it.
        TextView calculator = new TextView(fromTextView.Context);
        calculator.Typeface = fromTextView?.Typeface ?? global::Android.Graphics.Typeface.Default;
        calculator.SetMaxLines(1);
        calculator.SetSingleLine(true);
        calculator.SetPadding(fromTextView.PaddingLeft, fromTextView.PaddingTop, fromTextView.PaddingRight, fromTextView.PaddingBottom);
        return calculator;
    }

    private double GetMaxWidth()
    {
        // An enabled MaxWidth on the effect wins over WidthRequest, and a positive WidthRequest
        // wins over the laid-out Width.
        if (_sizeToFitEffect != null && _sizeToFitEffect.UseMaxWidth)
        {
            return _sizeToFitEffect.MaxWidth;
        }

        if (Element is Microsoft.Maui.Controls.View visual)
        {
            if (visual.WidthRequest > 0.0)
            {
                return visual.WidthRequest;
            }
            return visual.Width;
        }
        return -1;
    }
}
