/*
 * Deletes the signed-in user's account after a confirmation dialog, then logs out through the base
 * class's DoLogoutAsync. A server error is shown by ProcessErrorAsync and the user stays on this
 * page.
 */
using System.Threading;
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.Settings;

/// <summary>
/// アカウント削除: after a confirmation the account is deleted on the server, then the app logs
/// out to the login page.
/// </summary>
public class DeleteAccountPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IProfileService _profileService;
    private readonly IPageDialogService _pageDialogService;

    public DeleteAccountPageViewModel(INavigationService navigationService, IProfileService profileService, IPageDialogService pageDialogService)
    {
        _navigationService = navigationService;
        _profileService = profileService;
        _pageDialogService = pageDialogService;
    }

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.GoBackAsync());

    private DelegateCommand _deleteAccountCommand;
    public DelegateCommand DeleteAccountCommand => _deleteAccountCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy)
            return;

        // IsBusy is set before the dialog opens, so taps made while the dialog or the request is
        // open are ignored. Choosing Cancel only clears it again.
        IsBusy = true;
        if (await _pageDialogService.DisplayAlertAsync("", AppResources.DeleteAccount_ConfirmMessage, AppResources.Delete, AppResources.Cancel))
        {
            var response = await _profileService.DeleteAccount(new AccountDeleteRequest(), CancellationToken.None);
            if (response.IsStatusOk)
            {
                await DoLogoutAsync();
            }
            else
            {
                await ProcessErrorAsync(response);
            }
        }
        IsBusy = false;
    });
}
