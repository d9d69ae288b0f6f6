/*
 * Once the stock handler has connected the MAUI scroll view, sets its overscroll mode to Never, so
 * Android draws no overscroll effect at the edges.
 */
using Android.Views;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;
public class ScrollViewCustomHandler : ScrollViewHandler
{
    protected override void ConnectHandler(MauiScrollView platformView)
    {
        base.ConnectHandler(platformView);

        if (platformView is not null)
        {
            platformView.OverScrollMode = OverScrollMode.Never;
        } 
    }
}
