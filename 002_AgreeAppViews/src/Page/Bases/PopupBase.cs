using AgreeApp.Logics.Service.Implements.Loading;
using AgreeApp.Views.ViewModel.Bases;
using Mopups.Pages;

namespace AgreeApp.Views.Page.Bases;

/// <summary>
/// Base of every popup page; Prism's popup navigation shows it through Mopups. Like PageBase, it
/// gives its view model the page that owns the busy overlay.
/// </summary>
public class PopupBase : PopupPage, ITemplatedPage
{
    /// <inheritdoc cref="PageBase.TemplateContainer"/>
    public AbsoluteLayout TemplateContainer { get; set; }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (BindingContext is ViewModelBase viewModel)
        {
            viewModel.GetOwnerPage = () => this;
        }
    }
}
