/*
 * Restyles the Android bottom bar of a BottomTabbedPage on top of the stock tabbed handler. It
 * digs the platform BottomNavigationView out of the TabbedPage's private manager by reflection,
 * then adds a rounded indicator view that slides under the selected tab, a small dot on the menu
 * tab, a top margin, and per-item padding and label size. ConnectHandler does the setup and posts
 * the steps that need measured sizes until after layout. OnPropertyChanged reacts to tab hiding,
 * dot visibility and page changes, and PlatformArrange re-places the indicator on tablets.
 * DisconnectHandler unsubscribes and releases the animator and indicator, while IndicatorAnimator
 * writes each animated value to the indicator's X.
 */
using Android.Animation;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Internal;
using Google.Android.Material.Navigation;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using System;
using System.ComponentModel;
using System.Reflection;
using AgreeAppMaui.Platforms.Android.Utils;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Styles;
using View = Android.Views.View;

namespace AgreeAppMaui.Platforms.Android.Markup.Handlers
{
    /// <summary>
    /// Handler for custom navigation in MAUI apps.
    /// </summary>
    public class BottomTabbedPageHandler : TabbedViewHandler
    {
        /// <summary>
        /// Platform bar found by reflection; stays null when the private fields are not found, and
        /// then setup stops right after the PropertyChanged subscription.
        /// </summary>
        private BottomNavigationView? _bottomNavigationView;
        /// <summary>
        /// Holds one item view per tab; the code looks up the tab at Children index i as its child
        /// at position i.
        /// </summary>
        private BottomNavigationMenuView _bottomNavigationMenuView;
        private View? _indicatorView;
        private IndicatorAnimator? _animationIndicator;
        /// <summary>
        /// Indicator size in pixels, converted from the page's IndicatorSize in dp; AddIndicator
        /// reads it, so it must be set first.
        /// </summary>
        private global::Android.Util.SizeF? _sizeIndicator;
        /// <summary>
        /// Built once on the first AddMenuNotificationIndicator call and reused after that.
        /// </summary>
        private View? _menuNotificationDot;
        /// <summary>
        /// Null whenever the virtual view is not a BottomTabbedPage.
        /// </summary>
        private BottomTabbedPage? _formView => VirtualView as BottomTabbedPage;

        protected override void ConnectHandler(View platformView)
        {
            base.ConnectHandler(platformView);

            if (VirtualView is BottomTabbedPage bottomTabbedPage)
            {
                bottomTabbedPage.PropertyChanged += OnPropertyChanged;

                _bottomNavigationView = GetBottomNavigationViewByReflection();

                if (_bottomNavigationView == null)
                {
                    return;
                }

                // Clearing the item background removes the default per-item background drawable so
                // only the custom indicator marks the selected tab.
                _bottomNavigationView.ItemBackground = null;

                // Computed before AddIndicator because the indicator's layout params are built
                // from this size.
                _sizeIndicator = new global::Android.Util.SizeF(
                    _formView!.IndicatorSize.Width.DpToPixels(),
                    _formView.IndicatorSize.Height.DpToPixels());

                AddIndicator();

                AddShadowBottomNavigation();

                // The first child of the bar is taken as the menu view that contains the item
                // views iterated below.
                _bottomNavigationMenuView = (BottomNavigationMenuView)_bottomNavigationView.GetChildAt(0)!;

                try
                {
                    if (_bottomNavigationMenuView != null)
                    {
                        // Labeled mode shows the label on every item, not only on the selected
                        // one.
                        _bottomNavigationMenuView.LabelVisibilityMode = NavigationBarView.LabelVisibilityLabeled;

                        for (int i = 0; i < _bottomNavigationMenuView.ChildCount; i++)
                        {
                            var item = _bottomNavigationMenuView.GetChildAt(i) as BottomNavigationItemView;

                            if (item != null)
                            {
                                // Shifting mode is turned off for each item.
                                item.SetShifting(false);
                                // Vertical padding
                                item.SetPadding(0, (int)DynamicSize.CalculateSize(10).DpToPixels(), 0, 0);

                                // Re-applies the checked state from the menu data after the item
                                // has been restyled.
                                item.SetChecked(item.ItemData!.IsChecked);

                                // Fixed ripple icon when click
                                item.SetBackgroundResource(0);

                                // The second child of the item is treated as a BaselineLayout
                                // holding two labels; both get the same padding and font size so
                                // the label looks the same whether the item is selected or not.
                                if (item.GetChildAt(1) is View baselineLayout)
                                {
                                    var title1 = (TextView)((BaselineLayout)baselineLayout).GetChildAt(0)!;
                                    var title2 = (TextView)((BaselineLayout)baselineLayout).GetChildAt(1);

                                    LayoutText(title2!);
                                    LayoutText(title1!);
                                }
                            }
                        }

                        // Rebuilds the items from the menu so the changed settings take effect.
                        _bottomNavigationMenuView.UpdateMenuView();

                        // Posted so it runs after the bar has been measured and laid out: before
                        // that, widths and Height are zero and MoveIndicator would return early.
                        // The Handler check skips the work if the handler was disconnected in the
                        // meantime.
                        platformView.Post(() =>
                        {
                             if (bottomTabbedPage.Handler != null)
                             {
                                 AddMenuNotificationIndicator();
                                 MoveIndicator(0, false);
                                 // Converts the pixel height to device-independent units, e.g. 168
                                 // px at density 3.0 gives 56.
                                 bottomTabbedPage.HeightTabBar = _bottomNavigationView.Height / global::Android.Content.Res.Resources.System!.DisplayMetrics!.Density;
                             }
                        });
                    }
                }
                catch (Exception )
                {
                }
            }
        }

        /// <summary>
        /// On tablets, each arrange posts a jump of the indicator to the current tab after layout,
        /// so it follows item positions that change with the frame.
        /// </summary>
        public override void PlatformArrange(Microsoft.Maui.Graphics.Rect frame)
        {
            base.PlatformArrange(frame);

            if (CommonUtilities.IsTablet && PlatformView is not null && VirtualView is BottomTabbedPage bottomTabbedPage)
            {
                PlatformView.Post(() =>
                {
                    if (bottomTabbedPage.Handler != null)
                    {
                        int index = GetPositionCurrentPage();
                        MoveIndicator(index, false);
                    }
                });
            }
        }

        /// <summary>
        /// Unsubscribes first so no property change reaches a handler whose views are being
        /// released.
        /// </summary>
        protected override void DisconnectHandler(View platformView)
        {
            if (_formView != null)
            {
                _formView.PropertyChanged -= OnPropertyChanged;
            }

            if (_animationIndicator != null)
            {
                if (_animationIndicator.IsStarted)
                {
                    // End moves a running animation to its final value, so the indicator is left
                    // at its target before the animator is disposed.
                    _animationIndicator.End();
                    _animationIndicator.Cancel();
                }
                _animationIndicator.Dispose();
            }

            _indicatorView?.Dispose();
            
            base.DisconnectHandler(platformView);
        }

        /// <summary>
        /// Reads TabbedPage's private _tabbedPageManager, then that object's private
        /// _bottomNavigationView. A missing field or value at either step makes the
        /// null-conditional chain return null.
        /// </summary>
        private BottomNavigationView? GetBottomNavigationViewByReflection()
        {
            var tabbedPageManager = typeof(TabbedPage).GetField("_tabbedPageManager", BindingFlags.Instance | BindingFlags.NonPublic);
            var tabbedPageManagerInstance = tabbedPageManager?.GetValue(VirtualView);
            var bottomNavigationViewField = tabbedPageManagerInstance?.GetType().GetField("_bottomNavigationView", BindingFlags.Instance | BindingFlags.NonPublic);
            return bottomNavigationViewField?.GetValue(tabbedPageManagerInstance) as BottomNavigationView;
        }

        private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(BottomTabbedPage.TabHidden):
                    HideTab(_formView!.TabHidden);
                    break;
                case nameof(BottomTabbedPage.IsVisibleMenuTabNotificationDot):
                    UpdateIsVisibleMenuTabNotificationDot();
                    break;
                case nameof(BottomTabbedPage.CurrentPage):
                    // Animates only when the indicator already has a non-zero X; an indicator
                    // still at X 0 has not been placed yet and jumps straight to the tab.
                    if (_indicatorView != null)
                    {
                        int index = GetPositionCurrentPage();
                        MoveIndicator(index, _indicatorView.GetX() != 0);
                    }
                    break;
            }
        }

        private void LayoutText(View view)
        {
            if (view is TextView textView)
            {
                // Adds bottom padding under each label and sets its size in sp from the page's
                // FontSize.
                textView.SetPadding(0, 0, 0, (int)DynamicSize.CalculateSize(5).DpToPixels());
                textView.SetTextSize(global::Android.Util.ComplexUnitType.Sp, _formView!.FontSize);
            }
        }

        private void HideTab(bool tabHidden)
        {
            var layoutParameters = _bottomNavigationView!.LayoutParameters;
            // Height 0 collapses the bar; WrapContent restores its natural height. Assigning
            // LayoutParameters back makes the new height apply.
            layoutParameters!.Height = tabHidden ? 0 : ViewGroup.LayoutParams.WrapContent;
            _bottomNavigationView.LayoutParameters = layoutParameters;
            _bottomNavigationView.Invalidate();
        }

        private int GetPositionCurrentPage()
        {
            if (VirtualView is BottomTabbedPage bottomNavigation)
            {
                // Falls back to 0 when the current page is not in Children, or when the view is
                // not a BottomTabbedPage.
                int index = bottomNavigation.Children.IndexOf(bottomNavigation.CurrentPage);
                if (index == -1)
                {
                    return 0;
                }
                else
                {
                    return index;
                }
            }

            return 0;
        }

        /// <summary>
        /// Adds a notification indicator to the MenuTab item with the title MenuTitle.
        /// This indicator is a red circle displayed at the top right corner of the item's icon.
        /// </summary>
        private void AddMenuNotificationIndicator()
        {
            // Scans from the last item to the first and stops at the first match, so only one item
            // gets the dot: the last one whose title equals MenuTitle.
            for (int i = _bottomNavigationMenuView.ChildCount - 1; i >= 0; i--)
            {
                if (_bottomNavigationMenuView!.GetChildAt(i) is ViewGroup child &&
                    child.FindChildOfType<ViewGroup>() is ViewGroup iconView &&
                    child is BottomNavigationItemView itemView &&
                    itemView.ItemData?.Title is { } title &&
                    !string.IsNullOrWhiteSpace(title) &&
                    string.Equals(title, NavigationShortcuts.MenuTitle))
                {
                    // The dot is 7 dp across, converted to pixels.
                    var notificationDotSize = (int)Context!.ToPixels(7.0);
                    
                    if (_menuNotificationDot == null)
                    {
                        _menuNotificationDot = new View(Context);
                        // Half the size as every corner radius turns the rectangle into a circle;
                        // e.g. a 21 px dot gets radius 10 (integer division).
                        int radius = (int)notificationDotSize / 2;
                        var drawable = new global::Android.Graphics.Drawables.GradientDrawable();
                        drawable.SetShape(global::Android.Graphics.Drawables.ShapeType.Rectangle);
                        drawable.SetColor(global::Android.Content.Res.ColorStateList.ValueOf(Colors.TextColorRed.ToPlatform()));
                        drawable.SetCornerRadii(new float[] { radius, radius, radius, radius, radius, radius, radius, radius });

                        _menuNotificationDot.SetBackground(drawable);
                        _menuNotificationDot.LayoutParameters = new FrameLayout.LayoutParams((int)notificationDotSize, (int)notificationDotSize);
                    }
                    
                    // X is the item's centre plus half the icon width plus a small offset, so the
                    // dot sits just right of the icon. Y is the icon's top minus the item's top
                    // padding and the same offset, so it sits just above the icon.
                    var positionX = itemView.Width / 2 + iconView.Width / 2 + Context!.ToPixels(DynamicSize.CalculateSize(2.25));
                    var positionY = iconView.Top - itemView.PaddingTop - Context.ToPixels(DynamicSize.CalculateSize(2.25));

                    _menuNotificationDot.SetX(positionX);
                    _menuNotificationDot.SetY(positionY);
                    
                    itemView.AddView(_menuNotificationDot);
                    
                    // Applies the current IsVisibleMenuTabNotificationDot value as soon as the dot
                    // is attached.
                    UpdateIsVisibleMenuTabNotificationDot();
                    
                    return;
                }
            }
        }

        private void UpdateIsVisibleMenuTabNotificationDot()
        {
            if(_menuNotificationDot == null || _formView == null)
            {
                return;
            }
            
            // Invisible, unlike Gone, keeps the dot in layout, so its position stays fixed while
            // hidden.
            _menuNotificationDot.Visibility = _formView.IsVisibleMenuTabNotificationDot
                ? ViewStates.Visible
                : ViewStates.Invisible;
        }

        private void AddIndicator()
        {
            // Returns early if the indicator already exists, so repeated calls add only one
            // indicator view.
            if (_formView == null || _bottomNavigationView == null || _indicatorView != null)
            {
                return;
            }

            _indicatorView = new View(Context);
            float radius = _formView.IndicatorRadius.DpToPixels();

            var drawableBottomTab = new global::Android.Graphics.Drawables.GradientDrawable();
            drawableBottomTab.SetShape(global::Android.Graphics.Drawables.ShapeType.Rectangle);
            drawableBottomTab.SetColor(global::Android.Content.Res.ColorStateList.ValueOf(_formView.HighlightTabColor.ToPlatform()));
            // Radii go in pairs for the top-left, top-right, bottom-right and bottom-left corners,
            // so the top corners stay square and the bottom corners are rounded.
            drawableBottomTab.SetCornerRadii(new float[] { 0, 0, 0, 0, radius, radius, radius, radius });
            _indicatorView.SetBackground(drawableBottomTab);

            _indicatorView.LayoutParameters = new FrameLayout.LayoutParams((int)_sizeIndicator!.Width, (int)_sizeIndicator!.Height);
            // Added as a child of the bar; its horizontal place is set later only through SetX in
            // MoveIndicator.
            _bottomNavigationView.AddView(_indicatorView);

            _animationIndicator = new IndicatorAnimator(_indicatorView);
        }

        private void AddShadowBottomNavigation()
        {
            if (_bottomNavigationView == null)
            {
                return;
            }

            var bottomNavigationViewLayout = _bottomNavigationView.LayoutParameters as CoordinatorLayout.LayoutParams;
            if (bottomNavigationViewLayout != null)
            {
                // Sets a top margin of 8 in raw pixels; it applies only when the bar's layout
                // params are CoordinatorLayout params.
                bottomNavigationViewLayout.TopMargin = 8;
                _bottomNavigationView.LayoutParameters = bottomNavigationViewLayout;
            }
        }

        private void MoveIndicator(int position, bool animation = true)
        {
            //Bỏ qua khi bottomNavigationView chưa được khởi tạo
            if (_indicatorView == null || _bottomNavigationView!.Width <= 0 || _animationIndicator == null || _bottomNavigationMenuView == null)
            {
                return;
            }

            //Lấy phần tử có vị trí position trong BottomNavigationMenuView
            var view = _bottomNavigationMenuView.GetChildAt(position);
            if (view == null)
            {
                return;
            }

            // Tính toán vị trí mới cho indicatorView
            //_bottomNavigationMenuView.GetX() + view.GetX() = Khoảng cách giữa phần tử tab position và mép bên trái của bottomNavigationView
            float leftMargin = _bottomNavigationMenuView.GetX() + view.GetX();
            int itemWidth = view.Width;
            float newIndicatorX = leftMargin + (itemWidth - _indicatorView.Width) / 2;

            if (animation)
            {
                // Cancelling first lets a new tap restart the animation from wherever the
                // indicator currently is.
                _animationIndicator.Cancel();
                _animationIndicator.SetFloatValues(_indicatorView.GetX(), newIndicatorX);
                _animationIndicator.Start();
            }
            else
            {
                _indicatorView.SetX(newIndicatorX);
            }
        }
    }

    /// <summary>
    /// ValueAnimator that is its own update listener: each animated float becomes the X of the
    /// indicator view. The default duration is 250 ms, and the start and end values are set by the
    /// caller through SetFloatValues.
    /// </summary>
    public class IndicatorAnimator : ValueAnimator, ValueAnimator.IAnimatorUpdateListener
    {
        private View _indicatorView;
        public IndicatorAnimator(View view, int duration = 250)
        {
            _indicatorView = view;
            SetDuration(duration);
            AddUpdateListener(this);
        }

        public void OnAnimationUpdate(ValueAnimator animation)
        {
            if (_indicatorView != null)
            {
                // AnimatedValue holds the float produced from the values passed to SetFloatValues.
                float value = (float)animation.AnimatedValue;
                _indicatorView.SetX(value);
            }
        }
    }
}
