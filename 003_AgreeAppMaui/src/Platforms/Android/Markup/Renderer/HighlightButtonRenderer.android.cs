/*
 * Replaces the button's background with a state list of two rounded rectangles. Both share the
 * element's corner radius and border. One is filled with HighlightColor while the button is
 * pressed, and the other is filled with BackgroundColor in every other state. This runs in
 * OnElementChanged for each new element, and the elevation animator is cleared as well.
 */
using Android.Content;
using Android.OS;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat;
using Microsoft.Maui.Controls.Platform;
using PdfHighlightButtonRenderer = Microsoft.Maui.Controls.Compatibility.Platform.Android.AppCompat.ButtonRenderer;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Color = Microsoft.Maui.Graphics.Color;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Views.Markup.Control.ExtendedElements;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;
public class HighlightButtonRenderer : PdfHighlightButtonRenderer
{
    public HighlightButtonRenderer(Context context) : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<Microsoft.Maui.Controls.Button> e)
    {
        base.OnElementChanged(e);

        if (e.NewElement is not { } newElement)
        {
            return;
        }

        // On Lollipop and below the method returns before changing anything, so the stock
        // background and animator remain.
        if (Build.VERSION.SdkInt <= BuildVersionCodes.Lollipop)
        {
            return;
        }
        Control.StateListAnimator = null;

        StateListDrawable stateListDrawable = new StateListDrawable();
        GradientDrawable gradientShape = new GradientDrawable();
        gradientShape.SetShape(ShapeType.Rectangle);

        double cornerRadius = Element.CornerRadius;
        gradientShape.SetCornerRadius(cornerRadius.DpToPixels());

        // When BorderColor is null, neither shape gets a stroke. The width is BorderWidth
        // converted to pixels and truncated.
        if (Element?.BorderColor is not null)
        {
            gradientShape.SetStroke(
                (int)Element.BorderWidth.DpToPixels(),
            ColorStateList.ValueOf(Element.BorderColor.ToAndroid())
            );
        }

        // When HighlightColor is null, the pressed shape is left without a fill color.
        if (Element is HighlightButton button && button.HighlightColor is not null)
        {
            gradientShape.SetColor(ColorStateList.ValueOf(button.HighlightColor.ToAndroid()));
        }

        GradientDrawable gradientShape2 = new GradientDrawable();
        gradientShape2.SetShape(ShapeType.Rectangle);

        gradientShape2.SetCornerRadius(cornerRadius.DpToPixels());

        if (Element?.BorderColor is not null)
        {
            gradientShape2.SetStroke(
                (int)Element.BorderWidth.DpToPixels(),
            ColorStateList.ValueOf(Element.BorderColor.ToAndroid())
            );
        }

        if (Element is HighlightButton highlightButton && highlightButton.BackgroundColor is not null)
        {
            gradientShape2.SetColor(ColorStateList.ValueOf(highlightButton.BackgroundColor.ToAndroid()));
        }

        // A StateListDrawable uses the first entry whose states match. Pressed and not selected
        // fails the first entry and matches the second, giving the highlight. Selected and pressed
        // also matches the second. Selected and not pressed falls to the third, giving the normal
        // shape.
        stateListDrawable.AddState(new[] { -global::Android.Resource.Attribute.StateSelected, -global::Android.Resource.Attribute.StatePressed }, gradientShape2);
        stateListDrawable.AddState(new[] { global::Android.Resource.Attribute.StatePressed }, gradientShape);
        stateListDrawable.AddState(new[] { global::Android.Resource.Attribute.StateSelected, -global::Android.Resource.Attribute.StatePressed }, gradientShape2);

        Control.SetBackground(stateListDrawable);
    }
}
