/*
 * Fetches notifications and requests an update of the unread state, manages subscriptions to that
 * bool update, and marks notifications read by id.
 */
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Notifications
{
    public interface INotificationsService
    {
        /// <summary>
        /// Takes a CancellationTokenSource rather than a CancellationToken.
        /// </summary>
        Task<NotificationsDto> GetNotificationsAndRequestUpdateUiHasUnreadNotification(CancellationTokenSource cts);

        void SubscribeUpdateUIHasUnreadNotification(System.Action<bool> actionHasUnreadNotification);

        void UnsubscribeUpdateUIHasUnreadNotification(System.Action<bool> actionHasUnreadNotification);

        Task UpdateReadNotifications(string id);

        void RequestUpdateUIHasUnreadNotification(bool hasUnreadNotification);
    }

    /// <summary>
    /// Response outcome codes: 0 succeeded, 1 common error, 2 cancelled.
    /// </summary>
    public enum ResponseStatus
    {
        Succeed = 0,
        CommonError = 1,
        Cancelled = 2,
    }
}
