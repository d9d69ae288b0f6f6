/*
 * Page code-behind whose constructor only builds the components declared in its XAML.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class RejectSignPage : PageBase
{
    public RejectSignPage()
    {
        InitializeComponent();
    }
}
