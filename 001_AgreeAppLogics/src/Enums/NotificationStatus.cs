/*
 * Notification status: 0 action required, 1 requesting, 2 completed.
 */
namespace AgreeApp.Logics.Enums
{
    public enum NotificationStatus
    {
        ActionRequired = 0,
        Requesting = 1,
        Completed = 2
    }
}
