using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Request;

public partial class TemplateConfirmSignaturePositionInputPage : PageBase
{
    public TemplateConfirmSignaturePositionInputPage()
    {
        // Loads the controls declared in the page's XAML.
        InitializeComponent();
    }
}
