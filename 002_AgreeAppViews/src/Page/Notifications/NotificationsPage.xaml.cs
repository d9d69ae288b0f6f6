/*
 * Screen page whose code-behind only builds its XAML layout on PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Notifications;

public partial class NotificationsPage : PageBase
{
    public NotificationsPage()
    {
        InitializeComponent();
    }
}
