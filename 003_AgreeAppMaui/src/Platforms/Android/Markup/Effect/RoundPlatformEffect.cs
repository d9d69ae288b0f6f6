/*
 * Clips the native control, or its container when there is no control, to a rounded rectangle
 * whose corner radius comes from the element. The clip is set on attach and refreshed when the
 * CornerRadius property changes.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using AgreeApp.Views.Markup.Effect;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Platform;
using System.ComponentModel;

namespace AgreeAppMaui.Platforms.Android.Markup.Effect;
public class RoundPlatformEffect : PlatformEffect
{
    protected override void OnAttached()
    {
        UpdateRadius();
    }

    protected override void OnDetached()
    {

    }

    protected override void OnElementPropertyChanged(PropertyChangedEventArgs e)
    {
        base.OnElementPropertyChanged(e);

        if (e.PropertyName == RoundEffect.CornerRadiusProperty.PropertyName)
            UpdateRadius();
    }

    private void UpdateRadius()
    {
        var view = Control ?? Container;
        if (view != null)
        {
            float radius = RoundEffect.GetCornerRadius(Element);
            // An existing RoundViewOutlineProvider is reused so only its radius changes; any other
            // provider is replaced.
            if (view.OutlineProvider is not RoundViewOutlineProvider provider)
            {
                view.OutlineProvider = provider = new RoundViewOutlineProvider();
            }

            provider.Radius = radius;
            view.SetClipToOutline(true);
            view.Invalidate();
        }
    }

    private class RoundViewOutlineProvider : ViewOutlineProvider
    {
        public float Radius { get; set; }
        public override void GetOutline(global::Android.Views.View view, Outline outline)
        {
            // The radius is converted from device-independent units to pixels here, and the
            // outline spans the view's full current size.
            outline.SetRoundRect(0, 0, view.Width, view.Height, view.Context.ToPixels((double)Radius));
        }
    }
}
