/*
 * Draws the Android native view behind a BorderEntry as a rounded rectangle whose fill, stroke and
 * corner radius come from the element, and applies its side padding and requested size to the
 * native control. OnElementChanged caches the element as a BorderEntry and applies padding and
 * border once. OnElementPropertyChanged then redraws only the part tied to the changed property.
 * Each border update builds a new GradientDrawable, lets UpdateCornerRadius give it shape, fill
 * colour and radius, then sets the stroke and assigns it as the background.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeAppMaui.Platforms.Android.Utils;
using Microsoft.Maui.Controls.Platform.Compatibility;
using Entry = Microsoft.Maui.Controls.Entry;
using System.ComponentModel;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Platform;
using Color = Microsoft.Maui.Graphics.Color;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;

public class BorderEntryRenderer : EntryRenderer
{
    /// <summary>
    /// Set only in OnElementChanged; it is null when the element is not a BorderEntry, and then
    /// OnElementPropertyChanged ignores all property changes.
    /// </summary>
    BorderEntry _formEntry;

    public BorderEntryRenderer(Context context)
    : base(context)
    {
    }

    protected override void OnElementChanged(Microsoft.Maui.Controls.Platform.ElementChangedEventArgs<Entry> e)
    {
        base.OnElementChanged(e);

        // Both the new element and the native control must exist before styling, since every
        // update method writes to Control.
        if (e.NewElement is not null
            && Control is not null)
        {
            try
            {
                _formEntry = Element as BorderEntry;
                ApplyDefaultConfig();
            }
            catch (Exception)
            {

            }
        }

    }

    private void ApplyDefaultConfig()
    {
        if (Control is null) return;
        UpdatePadding();
        UpdateIsBorderless();
    }

    protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        base.OnElementPropertyChanged(sender, e);
        if (_formEntry is null) return;
        switch (e.PropertyName)
        {
            // Left and right padding share one update, and so do border colour and width, because
            // each pair is applied in a single call.
            case nameof(BorderEntry.LeftPadding):
            case nameof(BorderEntry.RightPadding):
                UpdatePadding();
                break;
            case nameof(BorderEntry.IsBorderLess):
                UpdateIsBorderless();
                break;
            case nameof(BorderEntry.BorderColor):
            case nameof(BorderEntry.BorderWidth):
                UpdateBorderWidthAndBorderColor();
                break;
        }
    }

    private void UpdatePadding()
    {
        var nativeEntry = Control;
        double leftPadding = _formEntry.LeftPadding;
        double rightPadding = _formEntry.RightPadding;

        // Values are truncated to whole dp before conversion, so a padding of 4.8 is converted as
        // 4.
        var density = Utilities.ConvertDpToPx((int)leftPadding);
        var densityRight = Utilities.ConvertDpToPx((int)rightPadding);
        var width = Utilities.ConvertDpToPx((int)(_formEntry?.WidthRequest ?? 0));
        var height = Utilities.ConvertDpToPx((int)(_formEntry?.HeightRequest ?? 0));

        // MAUI leaves WidthRequest and HeightRequest at -1 when they are unset, so the native view
        // is sized only when a size was requested.
        if (_formEntry.WidthRequest >= 0)
            nativeEntry.SetWidth((int)width);
        if (_formEntry.HeightRequest >= 0)
            nativeEntry.SetHeight((int)height);

        // Converted padding is added to the control's current left and right padding, and top and
        // bottom padding become zero.
        nativeEntry.SetPadding(nativeEntry.PaddingLeft + (int)density, 0, nativeEntry.PaddingRight + (int)densityRight, 0);
        nativeEntry.SetCursorVisible(true);
    }

    void UpdateIsBorderless()
    {
        void UpdateBorderless()
        {
            var nativeEntry = Control;
            GradientDrawable gradientDrawable = new GradientDrawable();
            UpdateCornerRadius(gradientDrawable);
            // A zero-width transparent stroke leaves only the fill and rounded corners set by
            // UpdateCornerRadius.
            gradientDrawable.SetStroke(0, Colors.Transparent.ToAndroid());

            nativeEntry.SetBackground(gradientDrawable);
        }

        if (_formEntry.IsBorderLess)
        {
            UpdateBorderless();
        }
        else
        {
            UpdateBorderWidthAndBorderColor();
        }
    }

    void UpdateBorderWidthAndBorderColor()
    {
        var nativeEntry = Control;
        double borderWidh = Utilities.ConvertDpToPx((int)_formEntry.BorderWidth);
        Color borderColor = _formEntry.BorderColor;
        GradientDrawable gradientDrawableBorder = new GradientDrawable();
        UpdateCornerRadius(gradientDrawableBorder);
        gradientDrawableBorder.SetStroke((int)borderWidh, borderColor.ToAndroid());
        nativeEntry.SetBackground(gradientDrawableBorder);
    }

    /// <summary>
    /// Sets the shape, fill and radius on the given drawable, or on a new one when none is passed.
    /// It uses a transparent fill when the element has no background colour. The drawable is
    /// assigned as the background here, and callers that add a stroke assign it again.
    /// </summary>
    void UpdateCornerRadius(GradientDrawable rectShape = null)
    {
        var nativeControl = Control;
        var borderRadius = Utilities.ConvertDpToPx((int)(float)_formEntry.CornerRadius);
        rectShape = rectShape ?? new GradientDrawable();
        rectShape.SetShape(ShapeType.Rectangle);
        rectShape.SetColor((_formEntry.BackgroundColor ?? Colors.Transparent).ToAndroid());
        rectShape.SetCornerRadius((float)borderRadius);
        nativeControl.SetBackground(rectShape);
    }
}
