using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.SignaturePad;

/// <summary>
/// サインパッド中間画面: holds the place of the signature pad in the main stack while the pad is
/// shown over it, so closing the pad two levels lands on the screen that asked for the signature.
/// </summary>
public partial class SignturePageMiddlePage : PageBase
{
    public SignturePageMiddlePage()
    {
        InitializeComponent();
    }
}
