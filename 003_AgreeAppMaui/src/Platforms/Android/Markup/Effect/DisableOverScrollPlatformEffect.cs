using Android.Views;
using Microsoft.Maui.Controls.Platform;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;

/// <summary>
/// When the content of a <see cref="Microsoft.Maui.Controls.Page"/> is taller, or wider than the available space, 
/// the Android version of .NET MAUI causes the content to bounce once it reaches the limit. You can prevent 
/// such behavior with this <see cref="PlatformEffect"/>.
/// </summary>
public class DisableOverScrollPlatformEffect : PlatformEffect
{
    protected override void OnAttached()
    {
        if (Control is null)
        {
            return;
        }

        // Applies only to the native control; with no control the effect does nothing.
        Control.OverScrollMode = OverScrollMode.Never;
    }

    protected override void OnDetached()
    {
    }
}
