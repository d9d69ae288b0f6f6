/*
 * Screen page whose code-behind only builds its XAML; behavior comes from PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class SignerCommentsPage : PageBase
{
    public SignerCommentsPage()
    {
        InitializeComponent();
    }
}
