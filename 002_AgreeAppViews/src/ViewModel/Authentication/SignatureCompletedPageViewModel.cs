/*
 * Closes the signature-completed popup through the injected navigation service and passes
 * "SignatureCompleted" = true to the page it returns to.
 */
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Authentication;

/// <summary>
/// 署名完了ポップアップ: closing it tells the preview underneath that the signature is complete.
/// </summary>
public class SignatureCompletedPageViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;

    public SignatureCompletedPageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    private DelegateCommand _closeCommand;
    public DelegateCommand CloseCommand => _closeCommand ??= new DelegateCommand(async () =>
    {
        // IsBusy stops a second tap from starting another pop while the first one is still
        // awaited.
        if (IsBusy) return;
        IsBusy = true;
        await _navigationService.PopAsync(new NavigationParameters { { "SignatureCompleted", true } });
        IsBusy = false;
    });
}
