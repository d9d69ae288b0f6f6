/*
 * Screen code-behind that only loads its XAML layout on top of PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.DocumentDetail;

public partial class PreviewAttachmentFilePage : PageBase
{
    public PreviewAttachmentFilePage()
    {
        InitializeComponent();
    }
}
