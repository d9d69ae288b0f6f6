/*
 * Registers notifications and reports the notification permission as a bool.
 */
namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IRegisterNotification
    {
        void RegisterNotification();

        bool GetPermissionNotification();
    }
}
