using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// 再依頼完了: closing tells the document detail to reload ("ReRequestComplete").
/// </summary>
public class ReRequestCompletedPopupViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;

    public ReRequestCompletedPopupViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync(new NavigationParameters { { "ReRequestComplete", true } }));
}
