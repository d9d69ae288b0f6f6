/*
 * Builds the Android picker's background as a rounded rectangle and applies its horizontal
 * padding. The mapper extends the stock picker mapper: the padding keys go to MapPadding, and
 * BackgroundColor and IsBorderLess go to MapIsBorderLess. Background goes to a method that does
 * nothing, which replaces the stock mapping for that key so it cannot overwrite the drawable built
 * here. Each mapping method returns early while the native view or the picker is missing.
 */
using Android.Graphics.Drawables;
using Android.Widget;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using GradientDrawableShape = global::Android.Graphics.Drawables.ShapeType;
using ColorStateList = global::Android.Content.Res.ColorStateList;
using Microsoft.Maui.Controls;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;

public class BorderPickerHandler : PickerHandler
{
    public BorderPickerHandler()
        : base(PropertyMapper)
    {

    }

    private static void IgnoreMap(BorderPickerHandler renderer, BorderPicker picker)
    {
        // Empty for ignor setproperty
    }

    /// <summary>
    /// Both branches build a new drawable that is filled with the picker's BackgroundColor
    /// (transparent when null) and given its corner radius. They differ only in the stroke: width 0
    /// when IsBorderLess is set, otherwise BorderWidth in BorderColor.
    /// </summary>
    private static void MapIsBorderLess(BorderPickerHandler hanlder, BorderPicker picker)
    {
        if (hanlder.PlatformView is not { } platformView || picker is null) return;
        if (picker.IsBorderLess)
        {
            GradientDrawable gradientDrawable = new GradientDrawable();
            ApplyCornerRadiusHandler(gradientDrawable);
            gradientDrawable.SetStroke(0, Colors.Transparent.ToAndroid());
            platformView.SetBackground(gradientDrawable);
        }
        else
        {
            // BorderWidth is truncated to whole dp before conversion, so 1.5 becomes 1 dp.
            double borderWidth = ((int)picker.BorderWidth).ConvertDpToPx();

            Color borderColor = picker.BorderColor;
            GradientDrawable gradientDrawable = new GradientDrawable();
            ApplyCornerRadiusHandler(gradientDrawable);
            gradientDrawable.SetStroke((int)borderWidth, borderColor.ToAndroid());
            platformView.SetBackground(gradientDrawable);
        }

        void ApplyCornerRadiusHandler(GradientDrawable rectShape = null)
        {
            // The float-then-int cast drops the fraction, so a CornerRadius of 8.7 is converted as
            // 8 dp.
            var cornerRadiusPx = ((int)(float)picker.CornerRadius).ConvertDpToPx();
            if (rectShape == null)
            {
                rectShape = new GradientDrawable();
            }

            // apply the corner radius
            rectShape.SetShape(GradientDrawableShape.Rectangle);
            rectShape.SetColor((picker.BackgroundColor ?? Colors.Transparent).ToPlatform());
            rectShape.SetCornerRadius((float)cornerRadiusPx);
            platformView.SetBackground(rectShape);
        }
    }

    /// <summary>
    /// Top and bottom padding are always set to 0. Left and right are truncated to whole dp before
    /// conversion to pixels.
    /// </summary>
    private static void MapPadding(BorderPickerHandler hanlder, BorderPicker picker)
    {
        if (hanlder.PlatformView is not { } platformView || picker is null) return;
        double doubleLeftPadding = picker.LeftPadding;
        double doubleRightPadding = picker.RightPadding;

        double leftPadding = ((int)doubleLeftPadding).ConvertDpToPx();
        double rightPadding = ((int)doubleRightPadding).ConvertDpToPx();

        platformView.SetPadding((int)leftPadding, 0, (int)rightPadding, 0);
        platformView.SetCursorVisible(true);
    }

    /// <summary>
    /// A key mapped here replaces the base mapper's entry for that key. All other picker keys keep
    /// their stock behaviour.
    /// </summary>
    public static IPropertyMapper<BorderPicker, BorderPickerHandler> PropertyMapper =
        new PropertyMapper<BorderPicker, BorderPickerHandler>(Microsoft.Maui.Handlers.PickerHandler.Mapper)
        {
            ["LeftPadding"] = MapPadding,
            ["RightPadding"] = MapPadding,
            ["BackgroundColor"] = MapIsBorderLess,
            ["IsBorderLess"] = MapIsBorderLess,
            ["Background"] = IgnoreMap
        };
}
