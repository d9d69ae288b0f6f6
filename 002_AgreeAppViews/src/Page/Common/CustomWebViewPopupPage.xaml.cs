/*
 * Popup whose code-behind only builds the XAML layout it is declared with.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Common;

public partial class CustomWebViewPopupPage : PopupBase
{
    public CustomWebViewPopupPage()
    {
        InitializeComponent();
    }
}
