/*
 * Code-behind that only loads this page's XAML layout on top of PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class AttachImagePage : PageBase
{
    public AttachImagePage()
    {
        InitializeComponent();
    }
}
