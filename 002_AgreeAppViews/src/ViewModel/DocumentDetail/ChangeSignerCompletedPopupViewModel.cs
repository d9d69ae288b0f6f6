using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// サイン者変更完了: closing tells the document detail ("ChangeSignerComplete"), which returns to the list.
/// </summary>
public class ChangeSignerCompletedPopupViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;

    public ChangeSignerCompletedPopupViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public DelegateCommand CloseCommand => new(async () => await _navigationService.PopAsync(new NavigationParameters { { "ChangeSignerComplete", true } }));
}
