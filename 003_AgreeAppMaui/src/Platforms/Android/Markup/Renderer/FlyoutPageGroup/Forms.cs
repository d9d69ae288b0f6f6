/*
 * Publishes a static event reporting that a MAUI visual element has been paired with its Android
 * native view. Code in this assembly raises it through the extension method, and subscribers read
 * both views from the arguments.
 */
using System;
using Android.Views;
using Microsoft.Maui.Controls.Platform;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.FlyoutPageGroup {
    public static class Forms {
        public static event EventHandler<ViewInitializedEventArgs> ViewInitialized;

        internal static void SendViewInitialized(this Microsoft.Maui.Controls.VisualElement self, global::Android.Views.View nativeView) {
            // With no handler attached, nothing is raised and no argument object is created.
            if (ViewInitialized != null) {
                ViewInitialized(self, new ViewInitializedEventArgs {
                    View = self,
                    NativeView = nativeView
                });
            }
        }
    }

    public class ViewInitializedEventArgs : EventArgs {
        public global::Android.Views.View NativeView {
            get;
            internal set;
        }

        public Microsoft.Maui.Controls.VisualElement View {
            get;
            internal set;
        }
    }
}
