/*
 * Once the stock handler has connected the Android WebView, sets its overscroll mode to Never, so
 * no overscroll effect is drawn.
 */
using Android.Webkit;
using Microsoft.Maui.Handlers;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;
public class WebviewCustomHandler : WebViewHandler
{
    protected override void ConnectHandler(WebView platformView)
    {
        base.ConnectHandler(platformView);
        if (platformView is not null)
        {
            platformView.OverScrollMode = global::Android.Views.OverScrollMode.Never;
        }
    }
}
