/*
 * Confirmation popup for in-person signing. Confirming pops back to the preview with
 * "KeySigningInPerson" set to true; going back only closes the popup.
 */
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 対面署名の確認ポップアップ: confirming tells the preview underneath to sign (KeySigningInPerson).
/// </summary>
public class InPersonConfirmSigningPopupViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;

    public InPersonConfirmSigningPopupViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    private DelegateCommand _confirmSignInPersonCommand;
    public DelegateCommand ConfirmSignInPersonCommand => _confirmSignInPersonCommand ??= new DelegateCommand(async () =>
    {
        // IsBusy ignores further taps while the first pop is still running, so the preview is not
        // told twice.
        if (IsBusy) return;
        IsBusy = true;
        await _navigationService.PopAsync(new NavigationParameters { { "KeySigningInPerson", true } });
        IsBusy = false;
    });

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await CloseAsync(true));
}
