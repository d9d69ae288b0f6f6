/*
 * Screen code-behind that only loads its XAML layout on top of PageBase.
 */
using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Imprints;

public partial class CreationImprintPage : PageBase
{
    public CreationImprintPage() => InitializeComponent();
}
