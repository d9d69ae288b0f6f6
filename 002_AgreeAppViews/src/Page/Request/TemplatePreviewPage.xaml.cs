/*
 * Screen code-behind that only loads its XAML layout on top of PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Request;

public partial class TemplatePreviewPage : PageBase
{
    public TemplatePreviewPage()
    {
        InitializeComponent();
    }
}
