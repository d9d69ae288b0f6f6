/*
 * Sets the main activity window's background to white or its status bar to a given MAUI color.
 * Both methods take the activity from MainActivity's weak reference and dereference it directly,
 * so the activity must still be alive.
 */
using Android.Graphics.Drawables;
using AgreeApp.Logics.Service.Interfaces.Common;
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
using Microsoft.Maui.Graphics;

namespace AgreeAppMaui.Platforms.Android.Service.Common
{
    public class AndroidSystemColorService : IAndroidSystemColorService
    {
        public void SetBackground()
        {
            MainActivity.WeakReference.TryGetTarget(out var mainActivity);
            mainActivity.Window.SetBackgroundDrawable(new ColorDrawable(global::Android.Graphics.Color.White));
        }

        public void SetStatusBar(Color color)
        {
            MainActivity.WeakReference.TryGetTarget(out var mainActivity);
            var nativeColor = color.ToAndroid();
            mainActivity.Window.SetStatusBarColor(nativeColor);
        }
    }
}
