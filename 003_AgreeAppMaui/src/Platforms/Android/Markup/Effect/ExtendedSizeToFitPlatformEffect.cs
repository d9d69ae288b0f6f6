/*
 * Shrinks the font of the Android TextView behind a Label or Button until its text fits either a
 * maximum width or a circle of a given radius. OnAttached records the starting font size, finds
 * the effect instance on the element, allows up to four wrapped lines and turns off font auto
 * scaling, then fits once. Later fits run on Width or Text changes, and on measure invalidations
 * that come with an orientation change. Each fit measures on a temporary TextView that copies
 * typeface and padding, stepping the size down by 0.5 sp, and applies only the final size to the
 * real view.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Views.Markup.Effect;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Platform;
using System.ComponentModel;
using System.Linq;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;

public class ExtendedSizeToFitPlatformEffect : PlatformEffect
{
    private TextView _textView;

    /// <summary>
    /// Every fit starts from this size and only shrinks, so the font can grow back when the text
    /// gets shorter.
    /// </summary>
    float _orgFontSize;

    /// <summary>
    /// Starts at the enum default, so the first measure invalidation reporting a different
    /// orientation triggers a fit.
    /// </summary>
    DisplayOrientation _lastOrientation;

    AgreeApp.Views.Markup.Effect.ExtendedSizeToFitEffect _extendedSizeToFitEffect;

    bool _observeExtraProperties;

    protected override void OnAttached()
    {
        _textView = Control as TextView;
        // Any control that is not a TextView makes attaching throw.
        if (_textView == null)
            throw new NotSupportedException($"The {nameof(ExtendedSizeToFitEffect)} was not supported for type {Element.GetType().Name}");

        _orgFontSize = GetOrgFontSize();

        _extendedSizeToFitEffect = Element.Effects.OfType<AgreeApp.Views.Markup.Effect.ExtendedSizeToFitEffect>().FirstOrDefault();

        // Up to four lines in multi-line mode lets the text wrap before the size is reduced.
        _textView.SetMaxLines(4);
        _textView.SetSingleLine(false);
        if (Element is Label lbl)
        {
            // With auto scaling off, the system font scale does not change the size this effect
            // sets.
            lbl.FontAutoScalingEnabled = false;
        }
        else if (Element is Microsoft.Maui.Controls.Button btn)
        {
            btn.FontAutoScalingEnabled = false;
        }

        UpdateFitFont();
        (Element as VisualElement).MeasureInvalidated += SizeToFitPlatformEffect_MeasureInvalidated;
    }

    protected override void OnDetached()
    {
        if (Element != null)
        {
            (Element as VisualElement).MeasureInvalidated -= SizeToFitPlatformEffect_MeasureInvalidated;
        }
    }

    void SizeToFitPlatformEffect_MeasureInvalidated(object sender, EventArgs e)
    {
        // Measure invalidations can arrive often; a fit runs only when the orientation differs
        // from the one seen last.
        if (_lastOrientation != DeviceDisplay.MainDisplayInfo.Orientation)
        {
            _lastOrientation = DeviceDisplay.MainDisplayInfo.Orientation;
            UpdateFitFont();
        }
    }

    protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
    {
        base.OnElementPropertyChanged(args);

        switch (args.PropertyName)
        {
            case "Width":
            case "Text":
            // The when guards let these three cases match only while _observeExtraProperties is
            // true; otherwise the switch ignores them.
            case "Renderer" when _observeExtraProperties:
            case "FontAttributes" when _observeExtraProperties:
            case "FontSize" when _observeExtraProperties:
                // A new font size or font attributes resets the starting size, so the next fit
                // starts from the new value.
                if (_observeExtraProperties && (args.PropertyName == "FontAttributes" || args.PropertyName == "FontSize"))
                    _orgFontSize = GetOrgFontSize();

                UpdateFitFont();
                break;
        }
    }

    private float GetOrgFontSize()
    {
        // Fallback for elements that are neither a Label nor a Button.
        float result = Microsoft.Maui.Font.Default.ToScaledPixel();
        switch (Element)
        {
            case Label lbl:
                result = (float)lbl.FontSize;
                break;
            case Microsoft.Maui.Controls.Button btn:
                result = (float)btn.FontSize;
                break;
        }

        return result;
    }

    private void UpdateFitFont()
    {
        double maxWidth = GetMaxWidth();

        // Error / not initialized
        if (maxWidth < 0)
            return;

        if(Element is Label lb)
        {
            var text = lb?.Text;
            if (text == null)
            {
                return;
            }

            // The line count is the number of newline-separated parts, so "A\nB" gives 2, and the
            // view is set to exactly that many lines.
            int? LineCount = text?.Split('\n').Length;
            _textView.Text = text;

            _textView?.SetLines(LineCount.GetValueOrDefault());
        }

        float optimumSize = _orgFontSize;
        using (TextView calc = CreateCalculator(_textView))
        {
            if (calc == null)
                return;

            // Size up to max
            calc.SetTextSize(global::Android.Util.ComplexUnitType.Sp, optimumSize);
            // Iterate until fits
            calc.Text = _textView.Text;

            var textWidth = calc.MeasureTextWidthMultiLines();
            var padingWidth = calc.PaddingLeft + calc.PaddingRight;

            var textHeight = calc.GetTextHeight();
            var padingHeight = calc.PaddingTop + calc.PaddingBottom;

            double maxCircleRadius = ExtendedSizeToFitEffect.GetCircleRadius(Element);
            double borderWidth = ExtendedSizeToFitEffect.GetBorderWidthOfBounds(Element);

            // With a border the usable radius shrinks by twice the border width: radius 50 and
            // border 2 give 46 before conversion to pixels.
            var radius = borderWidth > 0 ? calc.Context.ToPixels(maxCircleRadius - (borderWidth * 2)) : calc.Context.ToPixels(maxCircleRadius);
            var maxWidthInPixels = calc.Context.ToPixels(maxWidth);
            if (ExtendedSizeToFitEffect.GetIsFitInCircle(Element))
            {
                // Each step takes 0.5 sp off and remeasures width and height; starting at 14 sp, a
                // fit found after four steps gives 12 sp. The optimumSize > 0 check ends the loop
                // when the size reaches 0.
                while (!IsFitToCircle(textWidth + padingWidth, textHeight + padingHeight, radius) && optimumSize > 0)
                {
                    optimumSize -= 0.5f;
                    calc.SetTextSize(global::Android.Util.ComplexUnitType.Sp, optimumSize);
                    textWidth = calc.MeasureTextWidthMultiLines();
                    textHeight = calc.GetTextHeight();
                }
            }
            else
            {
                // Outside circle mode only width is checked, measured across its lines.
                while (textWidth + padingWidth > maxWidthInPixels && optimumSize > 0)
                {
                    // Same 0.5 sp step as circle mode, but only the width is remeasured.
                    optimumSize -= 0.5f;
                    calc.SetTextSize(global::Android.Util.ComplexUnitType.Sp, optimumSize);
                    textWidth = calc.MeasureTextWidthMultiLines();
                }
            }
        }

        // Only the final size reaches the displayed view; the intermediate sizes are set on the
        // calculator alone.
        _textView.SetTextSize(global::Android.Util.ComplexUnitType.Sp, optimumSize);
    }

    bool IsFitToCircle(double width, double height, double radius = 60)
    {
        // The text fits when half the diagonal of its box is within the radius: 80 by 60 px gives
        // a half diagonal of 50, which fits a radius of 50.
        return Math.Sqrt(Math.Pow(width / 2, 2) + Math.Pow(height / 2, 2)) <= radius;
    }
    /// <summary>
    /// The calculator copies typeface, padding and the four-line limit from the real view; the
    /// caller's using block disposes it.
    /// </summary>
    private TextView CreateCalculator(TextView fromTextView)
    {
        if (fromTextView == null)
            return null;

        TextView textView = new TextView(fromTextView.Context);
        textView.Typeface = fromTextView?.Typeface ?? Typeface.Default;
        textView.SetMaxLines(4);
        textView.SetPadding(fromTextView.PaddingLeft, fromTextView.PaddingTop, fromTextView.PaddingRight, fromTextView.PaddingBottom);
        return textView;
    }

    private double GetMaxWidth()
    {
        // A MaxWidth enabled on the effect wins. Otherwise WidthRequest is used when positive,
        // then the laid-out Width, which in MAUI is -1 before layout and so stops the fit.
        if (_extendedSizeToFitEffect != null && _extendedSizeToFitEffect.UseMaxWidth)
            return _extendedSizeToFitEffect.MaxWidth;
        

        if (Element is Microsoft.Maui.Controls.View view)
        {
            return view.WidthRequest > 0 ? view.WidthRequest : view.Width;
        }

        return -1;
    }
}
