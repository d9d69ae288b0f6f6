/*
 * Sets the gravity of a Picker's Android EditText from the text alignment attached to the element,
 * once when the effect attaches.
 */
using Android.Views;
using Android.Widget;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Platform;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;
public class PickerTextAlignmentPlatformEffect : PlatformEffect
{
    public PickerTextAlignmentPlatformEffect()
    {
    }

    EditText NativePicker => Control as EditText;

    protected override void OnAttached()
    {
        UpdateTextAlignment();
    }

    protected override void OnDetached()
    {

    }

    private void UpdateTextAlignment()
    {
        var textAlignment = AgreeApp.Views.Markup.Effect.PickerTextAlignmentEffect.GetTextAlignment(Element);

        if (NativePicker is not null)
        {
            NativePicker.Gravity = ConvertTextAlignment(textAlignment);
        }
    }
    private GravityFlags ConvertTextAlignment(Microsoft.Maui.TextAlignment textAlignment)
    {
        // Left is also the result for any alignment other than the three cases below. Only End
        // adds vertical centering; Start and Center set a horizontal flag alone.
        GravityFlags gravityFlags = GravityFlags.Left;

        switch(textAlignment)
        {
            case Microsoft.Maui.TextAlignment.Start:
                gravityFlags = GravityFlags.Left;
                break;
            case Microsoft.Maui.TextAlignment.Center:
                gravityFlags = GravityFlags.CenterHorizontal;
                break;
            case Microsoft.Maui.TextAlignment.End:
                gravityFlags = GravityFlags.Right | GravityFlags.CenterVertical;
                break;
        }

        return gravityFlags;
    }
}
