using AgreeApp.Views.Page.Bases;

namespace AgreeApp.Views.Page.Imprints;

public partial class SelectRegisterImprintPage : PageBase
{
    /// <summary>
    /// A tapped row selects its imprint; the row's button deletes it.
    /// </summary>
    public SelectRegisterImprintPage() => InitializeComponent();
}
