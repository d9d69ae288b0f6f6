/*
 * Makes the Android editor scroll inside its own bounds with a vertical scrollbar and removes its
 * background. It also installs a touch listener that keeps parent containers from taking over
 * drags that start in the editor.
 */
using Android.Views;
using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Handlers;

namespace AgreeAppMaui.Platforms.Android.Markup.Handlers;

/// <summary>
/// CustomEditorHandler
/// </summary>
public class CustomEditorHandler : EditorHandler
{
    /// <summary>
    /// ConnectHandler
    /// </summary>
    /// <param name="platformView">Platform view</param>
    protected override void ConnectHandler(AppCompatEditText platformView)
    {
        base.ConnectHandler(platformView);

        if (platformView is not null)
        {
            // Always allows overscroll, and draws the scrollbar inside the padded area.
            platformView.OverScrollMode = OverScrollMode.Always;
            platformView.ScrollBarStyle = ScrollbarStyles.InsideInset;
            platformView.VerticalScrollBarEnabled = true;

            //Rewrite OnTouchListener : https://www.horcrux.co.jp/blog/20251120_priority/
            platformView.SetOnTouchListener(new OnTouchListener());

            // Clearing the background removes the default underline drawable; the transparent
            // color then leaves only the page behind.
            platformView.Background = null;
            platformView.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
        }
    }

    /// <summary>
    /// OnTouchListener
    /// </summary>
    class OnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        /// <summary>
        /// While the finger is down on an EditText, parents may not intercept its touches; on Up,
        /// interception is allowed again so later gestures reach the parent. Returning false leaves
        /// each event to the EditText's own handling.
        /// </summary>
        public bool OnTouch(global::Android.Views.View? view, MotionEvent? e)
        {
            if (view is global::Android.Widget.EditText eText)
            {
                // テキスト入力の場合は親から来るタッチを無視する
                view.Parent!.RequestDisallowInterceptTouchEvent(true);
                if ((e!.Action & MotionEventActions.Mask) == MotionEventActions.Up)
                {
                    view.Parent.RequestDisallowInterceptTouchEvent(false);
                }
            }

            return false;
        }
    }
}
