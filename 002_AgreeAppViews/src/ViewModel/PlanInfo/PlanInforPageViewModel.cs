using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Util;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.PlanInfo;

/// <summary>
/// プランについて: the user's plan under the price table image of the app's language, and a link to the price page.
/// </summary>
public class PlanInforPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;

    public PlanInforPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public string PlanName => MemoryStorage.Instance.PlanName;

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.GoBackAsync());

    /// <summary>
    /// Opens the service's price page in the in-app web view.
    /// </summary>
    public DelegateCommand OpenPriceListCommand => new(async () => await OpenUrl(_navigationService, UrlConfig.PlanInfo, isWebview: true, title: AppResources.Menu_PlanInfo));
}
