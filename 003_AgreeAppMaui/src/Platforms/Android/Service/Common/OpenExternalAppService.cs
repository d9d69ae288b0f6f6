/*
 * Opens an installed Android app by package id, or falls back to that package's store page through
 * a market URI when the app has no launch intent.
 */
using AgreeApp.Logics.Service.Interfaces.OpenExternalAppService;

namespace AgreeAppMaui.Platforms.Android.Service.Common
{
    public class OpenExternalAppService : IOpenExternalAppService
    {

        public bool OpenExternalAppOrStore(string appId, string scheme = null)
        {
            try
            {
                global::Android.Content.PM.PackageManager packageManager = global::Android.App.Application.Context.PackageManager;
                if (packageManager is null)
                    return false;
                // GetLaunchIntentForPackage returns null when no launchable app with this package
                // id is installed, which selects the store branch.
                global::Android.Content.Intent intent = packageManager.GetLaunchIntentForPackage(appId);
                if (intent != null)
                {
                    // NewTask is needed because the activity is started from the application
                    // context rather than from an activity.
                    intent.SetFlags(global::Android.Content.ActivityFlags.NewTask);
                    global::Android.App.Application.Context.StartActivity(intent);
                }
                else
                {
                    var uri = global::Android.Net.Uri.Parse("market://details?id=" + appId);
                    global::Android.Content.Intent intentAppStore = new(global::Android.Content.Intent.ActionView);
                    intentAppStore.AddFlags(global::Android.Content.ActivityFlags.NewTask);
                    intentAppStore.SetData(uri);
                    global::Android.App.Application.Context.StartActivity(intentAppStore);
                }
                return true;
            }
            catch (global::Android.Content.ActivityNotFoundException) { }

            // Reached when the package manager is null or no activity can handle the intent.
            return false;
        }
    }
}
