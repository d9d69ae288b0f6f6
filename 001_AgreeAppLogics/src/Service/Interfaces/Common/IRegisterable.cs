/*
 * Registers for remote notifications through a single call.
 */
namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IRegisterable
    {
        void RegisterRemoteNotification();
    }
}
