using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class DocumentDetailPage : PageBase
{
    public DocumentDetailPage()
    {
        // Builds the XAML layout; Prism attaches the view model from markup.
        InitializeComponent();
    }
}
