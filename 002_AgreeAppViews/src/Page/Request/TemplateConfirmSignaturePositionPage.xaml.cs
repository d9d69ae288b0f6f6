using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Request;

public partial class TemplateConfirmSignaturePositionPage : PageBase
{
    public TemplateConfirmSignaturePositionPage()
    {
        // Loads the controls declared in the page's XAML.
        InitializeComponent();
    }
}
