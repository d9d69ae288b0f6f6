using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.FlyoutPageGroup
{
    public static class VisualElementExtensions
    {
        /// <summary>
        /// True only when the page chain reaches a page whose parent is the application or window,
        /// and no renderer along the way is marked for disposal.
        /// </summary>
        internal static bool IsAttachedToRoot(this VisualElement Element)
        {
            var flyoutDetail = Element.GetRenderer() as ILifeCycleState;

            if (flyoutDetail?.MarkedForDispose ?? false)
            {
                return false;
            }

            // Walking the tree is more accurate than IsDescendantOf which walks the control's parents.
            // If your Navigation Root isn't in the tree usually nothing in that tree will work such as navigation and modals
            Page p = Element as Page;
            var parent = Element.RealParent;

            // Climbs to the nearest enclosing page when the element itself is not a page.
            while (p == null && parent != null)
            {
                p = parent as Page;
                parent = parent.RealParent;
            }

            while (!IsApplicationOrWindowOrNull(p.RealParent))
            {
                p = (Page)p.RealParent;
                if (p.GetRenderer() is ILifeCycleState pageRenderer && pageRenderer.MarkedForDispose)
                {
                    return false;
                }
            }

            // The top page counts as attached only if it has a parent.
            return p.RealParent != null && (p.GetRenderer() as ILifeCycleState)?.MarkedForDispose != true;
        }
        internal static bool IsApplicationOrWindowOrNull(object element)
        {
            return element is IApplication
                || element is IWindow
                || element is null;
        }
    }
}
