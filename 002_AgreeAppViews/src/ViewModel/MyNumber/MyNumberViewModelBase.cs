using AgreeApp.Views.Model;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.DocumentDetail;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.MyNumber;

/// <summary>
/// Base of the individual-number card screens: each hands the document detail's parameters
/// ("MyNumber" = the registrationReady reply, the sign keys, "KeySubmenu") on to the next screen.
/// </summary>
public abstract class MyNumberViewModelBase : ViewModelBase, ISubmenu
{
    protected readonly INavigationService _navigationService;
    protected INavigationParameters _parameters = new NavigationParameters();

    protected MyNumberViewModelBase(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public bool VisibleSubmenu => _parameters.GetValue<SubmenuState>("KeySubmenu") != null;

    private DelegateCommand _openSubmenuCommand;
    public DelegateCommand OpenSubmenuCommand => _openSubmenuCommand ??= new DelegateCommand(async () =>
        await _navigationService.PushAsync<EnvelopeSubmenuPopupPageViewModel>(new NavigationParameters { { "KeySubmenu", _parameters.GetValue<SubmenuState>("KeySubmenu") } }));

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.PopAsync());

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        _parameters = parameters;
        RaisePropertyChanged(string.Empty);
        return base.InitializeAsync(parameters);
    }

    /// <summary>This screen's parameters, plus the given one, for the next screen.</summary>
    protected NavigationParameters Forward(string key = null, object value = null)
    {
        var next = new NavigationParameters();
        foreach (var (k, v) in _parameters.Where(p => p.Key is not (KnownNavigationParameters.NavigationMode or KnownNavigationParameters.Animated) && p.Key != key))
            next.Add(k, v);
        if (key != null)
            next.Add(key, value);
        return next;
    }
}
