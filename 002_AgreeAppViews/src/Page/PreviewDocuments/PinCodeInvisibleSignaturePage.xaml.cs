/*
 * Code-behind that only builds this page's XAML layout; shared behavior comes from PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class PinCodeInvisibleSignaturePage : PageBase
{
    public PinCodeInvisibleSignaturePage()
    {
        InitializeComponent();
    }
}
