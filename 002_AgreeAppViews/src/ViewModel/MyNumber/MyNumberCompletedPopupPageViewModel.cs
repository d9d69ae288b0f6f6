/*
 * Closes the completion popup and returns the navigation stack to its root page, passing a flag
 * that tells that page a document's status changed.
 */
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.MyNumber;

/// <summary>
/// マイナンバー本人確認完了: closing returns to the document list, which reloads.
/// </summary>
public class MyNumberCompletedPopupPageViewModel : PopupViewModelBase
{
    private DelegateCommand _closeCommand;
    public DelegateCommand CloseCommand => _closeCommand ??= new DelegateCommand(async () =>
    {
        await CloseAsync(false);
        // The popup is closed first, then the stack returns to its root; the flag makes the root
        // page's OnNavigatedTo run with it, which triggers the reload.
        await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(new NavigationParameters { { "DocumentOrEnvelopeStatusHasBeenChanged", true } });
    });
}
