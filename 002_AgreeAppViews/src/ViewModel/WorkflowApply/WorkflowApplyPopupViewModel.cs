/*
 * Shows the rejected text when the ApplyStatus passed by WorkflowApplyPageViewModel is Rejected,
 * and the approved text for any other status. Closing shuts the popup first, then goes back to the
 * root page and calls its OnNavigatedTo with DocumentOrEnvelopeStatusHasBeenChanged set to true.
 */
using System.Threading.Tasks;
using AgreeApp.Logics.Enums;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.WorkflowApply;

/// <summary>
/// The approval or rejection was sent; closing returns to the document list, which reloads.
/// </summary>
public class WorkflowApplyPopupViewModel : PopupViewModelBase
{
    private string _message;

    public string Message { get => _message; set => SetProperty(ref _message, value); }

    public DelegateCommand CloseCommand => new(async () =>
    {
        await CloseAsync(false);
        await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(new NavigationParameters { { "DocumentOrEnvelopeStatusHasBeenChanged", true } });
    });

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        Message = parameters.GetValue<WorkflowApplyStatus>("ApplyStatus") == WorkflowApplyStatus.Rejected
            ? AppResources.WorkflowApply_RejectedDescription : AppResources.WorkflowApply_ApprovedDescription;
        return base.InitializeAsync(parameters);
    }
}
