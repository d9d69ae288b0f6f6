/*
 * ViewGroup that wraps the native view of one legacy renderer and gives itself a generated id. On
 * layout, it can fit that view into the owning page's ContainerArea instead of its own bounds.
 * Measuring passes straight through to the child, and disposing detaches the child only once.
 */
using Android.Runtime;
using Android.Views;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Fragment.App;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Platform;
using System;
using Android.Content;
using Microsoft.Maui.Controls;

namespace AgreeAppMaui.Platforms.Android.Markup.Renderer.FlyoutPageGroup
{
    /// <summary>
    /// PageContainer
    /// </summary>
    internal class PageContainer : ViewGroup
    {
        bool _disposed;
        /// <summary>
        /// Initializes a new instance of the <see cref="PageContainer"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="child">Visual element renderer.</param>
        public PageContainer(Context context, IVisualElementRenderer child, bool inFragment = false) : base(context)
        {
            // A generated id gives the container an id of its own.
            Id = PlatformDroid.GenerateViewId();
            Child = child;
            IsInFragment = inFragment;

            // The renderer's view becomes the only child of this container.
            AddView(child.View);
        }

        protected PageContainer(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Child
        /// </summary>
        public IVisualElementRenderer? Child { get; set; }

        public bool IsInFragment { get; set; }

        /// <summary>
        /// On layout
        /// </summary>
        /// <param name="changed">Changed</param>
        /// <param name="l">L</param>
        /// <param name="t">t</param>
        /// <param name="r">r</param>
        /// <param name="b">b</param>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            // Only content, coordinator and fragment container views are measured and placed here;
            // other child types get just UpdateLayout.
            Child!.UpdateLayout();
            if (Child.View is ContentViewGroup ||
                Child.View is CoordinatorLayout ||
                Child.View is FragmentContainerView)
            {
                if(Child.Element.Parent is IPageController pageController)
                {
                    // A non-empty ContainerArea, in device-independent units, replaces the given
                    // edges with pixel edges; e.g. Rect(0, 56, 360, 600) at density 2 becomes left
                    // 0, top 112, right 720, bottom 1312.
                    if (!pageController.ContainerArea.IsEmpty)
                    {
                        (l, t, r, b) = Context!.ToPixels(pageController.ContainerArea);
                    }
                }

                // Exactly specs force the child to be exactly r - l wide and b - t tall.
                var measureSpec = MeasureSpecMode.Exactly;
                var width = MeasureSpecExtensions.MakeMeasureSpec(measureSpec, r - l);
                var height = MeasureSpecExtensions.MakeMeasureSpec(measureSpec, b - t);

                Child.View.Measure(width, height);
                Child.View.Layout(l, t, r, b);
            }
        }

        /// <summary>
        /// On measure
        /// </summary>
        /// <param name="widthMeasureSpec">Width measure spec</param>
        /// <param name="heightMeasureSpec">Height measure spec</param>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Parent specs go to the child unchanged, and the container reports the child's
            // measured size as its own.
            Child!.View.Measure(widthMeasureSpec, heightMeasureSpec);
            SetMeasuredDimension(Child.View.MeasuredWidth, Child.View.MeasuredHeight);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">Disposing</param>
        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls return at once.
            if (_disposed)
            {
                return;
            }

            _disposed = true;

            if (disposing)
            {
                if (Child is not null)
                {
                    // The child's view is removed before the reference is cleared, so it is no
                    // longer attached to this container.
                    RemoveView(Child.View);
                    Child = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
