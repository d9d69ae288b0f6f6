/*
 * Notification version numbers 1 and 2; no member holds 0.
 */
namespace AgreeApp.Logics.Enums
{
    public enum NotificationVersion
    {
        Version1 = 1,
        Version2 = 2,
    }
}
