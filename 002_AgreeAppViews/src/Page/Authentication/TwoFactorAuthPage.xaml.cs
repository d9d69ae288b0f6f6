/*
 * Screen code-behind that only builds its XAML layout on top of PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Authentication;

public partial class TwoFactorAuthPage : PageBase
{
    public TwoFactorAuthPage() => InitializeComponent();
}
