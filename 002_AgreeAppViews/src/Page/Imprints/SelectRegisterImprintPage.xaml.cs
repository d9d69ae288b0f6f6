using AgreeApp.Views.Page.Bases;
using AgreeApp.Views.ViewModel.Imprints;

namespace AgreeApp.Views.Page.Imprints;

public partial class SelectRegisterImprintPage : PageBase
{
    /// <summary>
    /// A tapped row selects its imprint; the row's button deletes it.
    /// </summary>
    public SelectRegisterImprintPage() => InitializeComponent();

    /// <summary>The device back button does what the screen's back button does (it reports the number left).</summary>
    protected override bool OnBackButtonPressed()
    {
        (BindingContext as SelectRegisterImprintPageViewModel)?.GoBackCommand.Execute();
        return true;
    }
}
