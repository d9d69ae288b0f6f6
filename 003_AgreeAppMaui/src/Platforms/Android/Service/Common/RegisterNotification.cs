/*
 * On Android this reports notification permission as granted and performs no registration step.
 */
using AgreeApp.Logics.Service.Interfaces.Common;

namespace AgreeAppMaui.Platforms.Android.Service.Common
{
    public class RegisterNotification : IRegisterNotification
    {

        public RegisterNotification()
        {

        }

        public bool GetPermissionNotification()
        {
            return true;
        }

        void IRegisterNotification.RegisterNotification()
        {

        }
    }
}
