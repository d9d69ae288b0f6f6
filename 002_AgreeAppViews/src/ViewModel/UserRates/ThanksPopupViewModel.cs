using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.UserRates;

/// <summary>
/// 感謝ポップアップ: shown after the first signature when the user found the app helpful; closing
/// it hands the completed signature back to the preview.
/// </summary>
public class ThanksPopupViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;

    public ThanksPopupViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    private DelegateCommand _closeCommand;
    public DelegateCommand CloseCommand => _closeCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        await _navigationService.PopAsync(new NavigationParameters { { "SignatureCompleted", true } });
        IsBusy = false;
    });
}
