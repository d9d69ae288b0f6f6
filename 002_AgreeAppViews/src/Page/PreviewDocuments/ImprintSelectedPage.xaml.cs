/*
 * Screen page whose code-behind only loads its XAML on top of PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.PreviewDocuments;

public partial class ImprintSelectedPage : PageBase
{
    public ImprintSelectedPage()
    {
        InitializeComponent();
    }
}
