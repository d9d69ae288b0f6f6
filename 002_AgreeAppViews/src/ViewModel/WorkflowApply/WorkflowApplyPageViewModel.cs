/*
 * Sends the approver's decision on one workflow step. InitializeAsync takes the step's token and
 * the envelope shown on the page from the navigation parameters. The approve and reject commands
 * both go through ApplyAsync with their status and the typed comment. On success the result popup
 * is pushed with that status; on a server error ProcessErrorAsync shows it and the page stays.
 */
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Workflow;
using AgreeApp.Views.Model;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.WorkflowApply;

/// <summary>
/// ワークフロー完了申請: the approver whose turn it is ("WorkflowToken") approves or rejects the
/// envelope ("DocumentDetail") with a comment (/sp/workflow/apply).
/// </summary>
public class WorkflowApplyPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IWorkflowService _workflowService;
    /// <summary>
    /// Names this approver's step in the apply request; it is read only from the navigation
    /// parameters.
    /// </summary>
    private string _workflowToken;
    private DocumentManagementModel _documentInfo;
    private string _comment;

    public WorkflowApplyPageViewModel(INavigationService navigationService, IWorkflowService workflowService)
    {
        _navigationService = navigationService;
        _workflowService = workflowService;
    }

    public DocumentManagementModel DocumentInfo { get => _documentInfo; set => SetProperty(ref _documentInfo, value); }

    public string Comment { get => _comment; set => SetProperty(ref _comment, value); }

    /// <summary>
    /// These commands are expression-bodied, so every read of the property creates a new
    /// DelegateCommand.
    /// </summary>
    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync());

    public DelegateCommand ApproveCommand => new(async () => await ApplyAsync(WorkflowApplyStatus.Approved));

    public DelegateCommand RejectCommand => new(async () => await ApplyAsync(WorkflowApplyStatus.Rejected));

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        _workflowToken = parameters.GetValue<string>("WorkflowToken");
        DocumentInfo = parameters.GetValue<DocumentManagementModel>("DocumentDetail");
        return base.InitializeAsync(parameters);
    }

    private async Task ApplyAsync(WorkflowApplyStatus applyStatus)
    {
        // While IsBusy is set, a second tap on either button returns at once, until the request
        // and the navigation or error that follows are done.
        if (IsBusy) return;
        IsBusy = true;
        ShowBusyCursor();
        var dto = await _workflowService.ApplyWorkflow(new WorkflowApplyRequest { WorkflowToken = _workflowToken, ApplyStatus = applyStatus, Comment = Comment }, CancellationToken.None);
        // The cursor is hidden as soon as the answer arrives, before either outcome is handled.
        HideBusyCursor();
        if (dto.IsStatusOk)
            await _navigationService.PushAsync<WorkflowApplyPopupViewModel>(new NavigationParameters { { "ApplyStatus", applyStatus } });
        else
            await ProcessErrorAsync(dto);
        IsBusy = false;
    }
}
