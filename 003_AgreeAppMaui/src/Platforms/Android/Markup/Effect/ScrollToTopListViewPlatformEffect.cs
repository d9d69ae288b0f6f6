/*
 * Scrolls a native ListView back to its first row when the shared effect raises ScrollToTop. The
 * handler is subscribed on attach and removed on detach.
 */
using Android.Widget;
using AgreeApp.Views.Markup.Effect;
using Microsoft.Maui.Controls.Platform;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;
public class ScrollToTopListViewPlatformEffect : PlatformEffect
{
    private ScrollToTopListViewEffect _scrollToTopListViewEffect;
    protected override void OnAttached()
    {
        if (Element != null)
        {
            _scrollToTopListViewEffect = Element.Effects.FirstOrDefault((t) => (t is ScrollToTopListViewEffect)) as ScrollToTopListViewEffect;

            if (_scrollToTopListViewEffect != null)
            {
                _scrollToTopListViewEffect.ScrollToTop += OnScrollToTop;
            }
        }
    }

    private void OnScrollToTop(object sender, EventArgs e)
    {
        var listView = Control as global::Android.Widget.ListView;
        if (listView != null)
        {
            // A missing or empty adapter skips the scroll; otherwise focus goes to the first
            // visible child, if there is one.
            if (listView.Adapter?.Count > 0)
            {
                listView.SetSelection(0);

                listView.GetChildAt(0)?.RequestFocus();
            }
        }
    }

    protected override void OnDetached()
    {
        if (_scrollToTopListViewEffect != null)
        {
            _scrollToTopListViewEffect.ScrollToTop -= OnScrollToTop;
        }
    }
}
