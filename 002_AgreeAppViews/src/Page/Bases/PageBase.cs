using AgreeApp.Logics.Service.Implements.Loading;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Navigation;

namespace AgreeApp.Views.Page.Bases;

/// <summary>
/// Base of every screen page. It gives its view model the page that owns the busy overlay, lets
/// SwipeEnable block going back, and receives Prism's destroy and navigated-from calls.
/// </summary>
public class PageBase : ContentPage, IDestructible, ITemplatedPage
{
    /// <summary>
    /// The busy overlay host, when the page has a template; otherwise the loading service wraps Content.
    /// </summary>
    public AbsoluteLayout TemplateContainer { get; set; }

    /// <summary>
    /// When false, the back gesture and the device back button are consumed and the page stays.
    /// </summary>
    public static readonly BindableProperty SwipeEnableProperty =
        BindableProperty.Create(nameof(SwipeEnable), typeof(bool), typeof(PageBase), true);

    public bool SwipeEnable
    {
        get => (bool)GetValue(SwipeEnableProperty);
        set => SetValue(SwipeEnableProperty, value);
    }

    /// <inheritdoc/>
    public virtual void Destroy()
    {
    }

    /// <summary>
    /// On navigated from.
    /// </summary>
    /// <param name="parameters">Navigation Parameters.</param>
    public virtual void OnNavigatedFrom(INavigationParameters parameters)
    {
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        if (BindingContext is ViewModelBase viewModel)
        {
            viewModel.GetOwnerPage = () => this;
        }
    }

    protected override bool OnBackButtonPressed() => !SwipeEnable || base.OnBackButtonPressed();
}
