using AgreeApp.Views.ViewModel.Bases;
using Mopups.Pages;

namespace AgreeApp.Views.Page.Bases;

/// <summary>
/// Base of every popup page; Prism's popup navigation shows it through Mopups. Like PageBase, it
/// gives its view model the page that owns the busy overlay.
/// </summary>
public class PopupBase : PopupPage
{
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (BindingContext is ViewModelBase viewModel)
        {
            viewModel.GetOwnerPage = () => this;
        }
    }
}
