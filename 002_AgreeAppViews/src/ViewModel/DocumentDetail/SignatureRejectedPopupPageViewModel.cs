using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// 署名拒否完了: closing returns to the document list, which reloads.
/// </summary>
public class SignatureRejectedPopupPageViewModel : PopupViewModelBase
{
    public DelegateCommand CloseCommand => new(async () =>
    {
        await CloseAsync(false);
        await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(new NavigationParameters { { "DocumentOrEnvelopeStatusHasBeenChanged", true } });
    });
}
