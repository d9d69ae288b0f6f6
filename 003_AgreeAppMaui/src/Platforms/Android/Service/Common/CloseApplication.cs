/*
 * Exits the app by killing its own process, so no further code runs after the call.
 */
using Android.OS;
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeAppMaui.Platforms.Android.Service.Common
{
    public class CloseApplication : ICloseApplication
    {
        public void ExitApp()
        {
            Process.KillProcess(Process.MyPid());
        }
    }
}
