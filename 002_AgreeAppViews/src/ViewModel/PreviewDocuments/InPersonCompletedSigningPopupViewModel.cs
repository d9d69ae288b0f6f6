using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 対面署名の完了ポップアップ: closing it tells the preview underneath that the signature is complete.
/// </summary>
public class InPersonCompletedSigningPopupViewModel : PopupViewModelBase
{
    private readonly INavigationService _navigationService;

    public InPersonCompletedSigningPopupViewModel(INavigationService navigationService)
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
