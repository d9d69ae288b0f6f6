using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Authentication;

public partial class LoginPage : PageBase
{
    /// <summary>
    /// Loads the XAML layout; the logo's file name is a resource, like on the mail pages.
    /// </summary>
    public LoginPage()
    {
        InitializeComponent();
        imgLogo.Source = AppResources.LogoLogin;
    }
}
