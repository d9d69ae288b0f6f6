/*
 * Adds extra horizontal padding to an Android EditText from the left and right padding values
 * attached to the element, and tints its background with the element's BackgroundColor. The tint
 * is set once on attach and again whenever BackgroundColor changes.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Widget;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Views.Markup.Effect;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui.Platform;
using System.ComponentModel;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;

public class BorderEntryPlatformEffect : PlatformEffect
{
    EditText NativeControl => Control as EditText;
    protected override void OnAttached()
    {
        if (NativeControl is { })
        {
            double leftPadding = BorderEntryEffect.GetLeftPadding(Element);
            double rightPadding = BorderEntryEffect.GetRightPadding(Element);

            // Casting to int truncates the dp value before conversion, so 7.9 dp is treated as 7
            // dp.
            double leftPaddingInPixels = Utilities.ConvertDpToPx((int)leftPadding);
            double rightPaddingInPixels = Utilities.ConvertDpToPx((int)rightPadding);

            // The extra pixels are added to the control's existing left and right padding, while
            // top and bottom padding are set to zero.
            NativeControl.SetPadding(NativeControl.PaddingLeft + (int)leftPaddingInPixels, 0, NativeControl.PaddingRight + (int)rightPaddingInPixels, 0);
            NativeControl.SetCursorVisible(true);

            UpdateBackgroundColor();
        }
    }

    protected override void OnElementPropertyChanged(PropertyChangedEventArgs args)
    {
        base.OnElementPropertyChanged(args);

        if (args.PropertyName == nameof(VisualElement.BackgroundColor))
        {
            UpdateBackgroundColor();
        }
    }
    private void UpdateBackgroundColor()
    {
        if (Element is not VisualElement visualElement)
            return;

        // A null background color becomes transparent, so the tint list is always built from a
        // real color.
        var color = visualElement.BackgroundColor?.ToPlatform() ?? global::Android.Graphics.Color.Transparent;

        NativeControl.BackgroundTintList = global::Android.Content.Res.ColorStateList.ValueOf(color);
    }

    protected override void OnDetached()
    {

    }
}
