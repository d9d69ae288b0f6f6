/*
 * Once the stock handler has connected the RecyclerView, removes its item animator, so item
 * changes are not animated, and turns off the overscroll effect.
 */
using Microsoft.Maui.Controls.Handlers.Items;
using AndroidX.RecyclerView.Widget;
using Android.Views;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer;
public class CollectionViewNoAnimatorHandler : CollectionViewHandler
{
    protected override void ConnectHandler(RecyclerView platformView)
    {
        base.ConnectHandler(platformView);
        if (platformView is not null)
        {
            platformView.SetItemAnimator(null);
            platformView.OverScrollMode = OverScrollMode.Never;
        }
    }
}
