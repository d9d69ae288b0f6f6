/*
 * Screen page whose code-behind only builds its XAML; behavior comes from PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Settings;

public partial class DeleteAccountPage : PageBase
{
    public DeleteAccountPage() => InitializeComponent();
}
