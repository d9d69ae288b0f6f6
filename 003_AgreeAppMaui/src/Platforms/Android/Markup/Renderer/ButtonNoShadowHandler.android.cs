/*
 * Once the stock handler has connected the Material button, on API levels above Lollipop, removes
 * its state list animator, so pressing the button no longer animates its elevation.
 */
using Android.Animation;
using Android.OS;
using Google.Android.Material.Button;
using MauiButtonHandler = Microsoft.Maui.Handlers.ButtonHandler;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;
public class ButtonNoShadowHandler : MauiButtonHandler
{
    protected override void ConnectHandler(MaterialButton platformView)
    {
        base.ConnectHandler(platformView);

        if (Build.VERSION.SdkInt > BuildVersionCodes.Lollipop)
        {
            platformView.StateListAnimator = null;
        }

    }
}
