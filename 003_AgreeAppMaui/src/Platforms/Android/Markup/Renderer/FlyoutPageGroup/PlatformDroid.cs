/*
 * Reaches internal members of the compatibility Platform class through reflection: a renderer
 * factory method and a renderer bindable property. Each helper throws InvalidOperationException
 * when its member cannot be found, and also wraps Android's view id generator.
 */
using Android.Content;
using Android.Views;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using System;
using System.Reflection;
using AndroidX.Fragment.App;
using Microsoft.Maui.Controls;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.FlyoutPageGroup
{
    public static class PlatformDroid
    {
        // Dùng để generate một view ID độc lập trên Android
        internal static int GenerateViewId()
        {
            return global::Android.Views.View.GenerateViewId();
        }

        // Dùng để tạo renderer từ interal method
        internal static IVisualElementRenderer PlatformCreateRenderer(VisualElement element, Context context, FragmentManager fragmentManager, LayoutInflater layoutInflater)
        {
            // Looks up the static non-public CreateRenderer; the argument array below must match
            // its parameter order and types, or Invoke throws.
            var method = typeof(Platform).GetMethod("CreateRenderer", BindingFlags.Static | BindingFlags.NonPublic);
            if (method == null)
            {
                throw new InvalidOperationException("CreateRenderer method not found.");
            }
            var parameters = new object[] { element, context, fragmentManager, layoutInflater };
            // The result is null if the invoked method returns something other than an
            // IVisualElementRenderer.
            return method.Invoke(null, parameters) as IVisualElementRenderer;
        }

        // Dùng để lấy property renderer từ internal field
        internal static BindableProperty PlatformGetRendererProperty()
        {
            var field = typeof(Platform).GetField("RendererProperty", BindingFlags.Static | BindingFlags.NonPublic);
            if (field == null)
            {
                throw new InvalidOperationException("RendererProperty field not found.");
            }
            // The static field is read with a null instance; the result is null if the value is
            // not a BindableProperty.
            return field.GetValue(null) as BindableProperty;
        }
    }
}
