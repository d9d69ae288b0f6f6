/*
 * Screen page whose code-behind only loads its XAML; behavior comes from PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Common;

public partial class SecureWebViewPage : PageBase
{
    public SecureWebViewPage()
    {
        InitializeComponent();
    }
}
