/*
 * Builds the page's XAML layout, then sets its logo image from the shared resources.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Authentication;

public partial class MailSendCompletedPage : PageBase
{
    public MailSendCompletedPage()
    {
        InitializeComponent();
        imgLogo.Source = AppResources.LogoLogin;
    }
}
