/*
 * Tablet page kinds numbered 0 to 4, with NonePage as the zero default.
 */
namespace AgreeApp.Logics.Enums
{
    public enum PageItemTabletKind
    {
        NonePage = 0,
        ProfilePage = 1,
        PlanInforPage = 2,
        GeneralSettingsPage = 3,
        NotificationsPage = 4,
    }
}
