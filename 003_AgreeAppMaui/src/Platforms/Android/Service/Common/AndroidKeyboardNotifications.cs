/*
 * Detects the Android soft keyboard with an invisible popup that has zero width and full height,
 * resizes with the keyboard, and is measured on each layout pass. StartListening shows the popup
 * and subscribes to layout changes; StopListening unsubscribes and dismisses it. Each pass waits
 * 300 ms, then compares the space hidden below the visible frame with a quarter of the usable
 * height and raises KeyboardShowing with the height in dp, or KeyboardHiding.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeAppMaui.Platforms.Android.Utils;
using Microsoft.Maui.ApplicationModel;

namespace AgreeAppMaui.Platforms.Android.Service.Common;

public class AndroidKeyboardNotifications : PopupWindow, IKeyboardNotifications
{
    #region *** Global Variables ***
    private View _popupView;
    private View _rootView;
    private Activity _activity;
    private Task _keyboardShowingTask;
    #endregion

    public double BaseKeyboardHeightiOS => 0;

    public bool UseController { get; set; }

    public AndroidKeyboardNotifications()
    {
        StopListening();

        _activity = Platform.CurrentActivity;

        LayoutInflater layoutInflater = (LayoutInflater)_activity.GetSystemService(global::Android.Content.Context.LayoutInflaterService);
        _popupView = layoutInflater.Inflate(Resource.Layout.avoid_keyboard_layout, null, false);
        ContentView = _popupView;

        // AdjustResize makes the popup window shrink when the keyboard opens, and the layout
        // handler measures that shrinkage.
        SoftInputMode = SoftInput.AdjustResize | SoftInput.StateAlwaysVisible;
        InputMethodMode = InputMethod.Needed;

        View rootView = _activity.Window.DecorView;
        _rootView = rootView.FindViewById(global::Android.Resource.Id.Content);

        Width = 0;
        Height = WindowManagerLayoutParams.MatchParent;
    }

    public event EventHandler<KeyboardShownEventArgs> KeyboardShowing;
    public event EventHandler KeyboardHiding;

    private async void PopupViewTreeObserverOnGlobalLayout(object sender, EventArgs e)
    {
        if (_popupView != null)
        {
            if (UseController)
            {
                // With UseController set, a pass is skipped while the previous pass's marker task
                // is still running; that marker is a 1 ms delay.
                if (_keyboardShowingTask != null && !_keyboardShowingTask.IsCompleted)
                    return;

                _keyboardShowingTask = Task.Delay(1);
            }

            await Task.Delay(300);

            Rect rect = new Rect();
            _popupView.GetWindowVisibleDisplayFrame(rect);

            int rootViewHeight = _rootView.RootView.Height;

            int activityContentTop = GetBottomNavigationBarHeight();

            int heightDifference = rootViewHeight - rect.Bottom - activityContentTop;
            int usableViewHeight = rootViewHeight - activityContentTop - rect.Top;

            // Example: root height 2400, navigation bar 126, visible frame bottom 1400 and top 80
            // give a difference of 874 and a usable height of 2194; 874 exceeds 548, so
            // KeyboardShowing fires. A difference exactly equal to the quarter raises neither
            // event.
            if (heightDifference > (usableViewHeight / 4))
            {
                double convertDpToPx = Utilities.ConvertPxToDp(heightDifference);
                KeyboardShowing?.Invoke(this, new KeyboardShownEventArgs(convertDpToPx));
            }
            else if (heightDifference < (usableViewHeight / 4))
            {
                KeyboardHiding?.Invoke(this, new KeyboardShownEventArgs(0));
            }
        }
    }
    public void StartListening()
    {
        // Shows the popup only when it is not already showing and the content view is attached to
        // a window.
        if (!IsShowing && _rootView.WindowToken != null)
        {
            SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            ShowAtLocation(_rootView, GravityFlags.NoGravity, 0, 0);
            _popupView.ViewTreeObserver.GlobalLayout += PopupViewTreeObserverOnGlobalLayout;
        }
    }

    public void StopListening()
    {
        if (_popupView != null)
        {
            _popupView.ViewTreeObserver.GlobalLayout -= PopupViewTreeObserverOnGlobalLayout;
            Dismiss();
        }
    }

    private int GetBottomNavigationBarHeight()
    {
        var resources = Platform.CurrentActivity.Resources;
        // Reads the system "navigation_bar_height" dimension, in pixels.
        var resourceId = resources.GetIdentifier("navigation_bar_height", "dimen", "android");
        var height = resources.GetDimensionPixelSize(resourceId);
        return height;
    }
}
