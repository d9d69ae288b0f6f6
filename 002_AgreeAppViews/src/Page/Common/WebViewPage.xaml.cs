/*
 * Code-behind that loads this page's XAML and adds nothing beyond PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Common;

public partial class WebViewPage : PageBase
{
    public WebViewPage()
    {
        InitializeComponent();
    }
}
