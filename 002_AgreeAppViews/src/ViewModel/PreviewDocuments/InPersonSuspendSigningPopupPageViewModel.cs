using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 対面署名の中断ポップアップ: back to signing, or log out so the device can be handed back.
/// </summary>
public class InPersonSuspendSigningPopupPageViewModel : PopupViewModelBase
{
    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await CloseAsync(true));

    private DelegateCommand _logoutCommand;
    public DelegateCommand LogoutCommand => _logoutCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy) return;
        IsBusy = true;
        await CloseAsync(false);
        await DoLogoutAsync();
        IsBusy = false;
    });
}
