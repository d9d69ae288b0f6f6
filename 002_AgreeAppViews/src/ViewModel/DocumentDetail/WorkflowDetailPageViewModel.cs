using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.Workflow;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Workflow;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.WorkflowApply;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// ワークフロー申請状況: the approvers (/sp/workflow/get) and documents (/sp/envelope/status) of an
/// envelope waiting for approval ("DocumentDetail"); an approver whose turn it is applies from here.
/// </summary>
public class WorkflowDetailPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IWorkflowService _workflowService;
    private readonly IEnvelopeService _envelopeService;
    private DocumentManagementModel _documentInfo;
    private List<ApproverInfoModel> _listApprovers = new();
    private List<EnvelopeDetailDocumentInfoModel> _listDocuments = new();
    private ApproverInfoModel _myTurn;

    public WorkflowDetailPageViewModel(INavigationService navigationService, IWorkflowService workflowService, IEnvelopeService envelopeService)
    {
        _navigationService = navigationService;
        _workflowService = workflowService;
        _envelopeService = envelopeService;
    }

    public DocumentManagementModel DocumentInfo { get => _documentInfo; set => SetProperty(ref _documentInfo, value); }

    public List<ApproverInfoModel> ListApprovers { get => _listApprovers; set => SetProperty(ref _listApprovers, value); }

    public bool VisibleListApprovers => ListApprovers.Count > 0;

    public List<EnvelopeDetailDocumentInfoModel> ListDocuments { get => _listDocuments; set => SetProperty(ref _listDocuments, value); }

    public string WorkflowStatus => ListApprovers.Any(a => a.ApprovalStatus == WorkflowApplyStatus.Rejected) ? AppResources.ApprovalStatus_Rejected
        : ListApprovers.All(a => a.ApprovalStatus == WorkflowApplyStatus.Approved) ? AppResources.ApprovalStatus_Approved : AppResources.ApprovalStatus_ApprovalRequired;

    public string WorkflowIcon => ListApprovers.Any(a => a.ApprovalStatus == WorkflowApplyStatus.Rejected) ? "workflow_reject"
        : ListApprovers.All(a => a.ApprovalStatus == WorkflowApplyStatus.Approved) ? "completed" : "waiting";

    public string BottomButtonText => AppResources.WorkflowDetail_btnApply;

    public bool VisibleBottomButton => _myTurn != null;

    public bool IsEnabledBottomButton => _myTurn != null && !IsBusy;

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync());

    public DelegateCommand BottomButtonCommand => new(async () =>
    {
        if (IsBusy || _myTurn == null) return;
        IsBusy = true;
        await _navigationService.PushAsync<WorkflowApplyPageViewModel>(new NavigationParameters { { "WorkflowToken", _myTurn.WorkflowToken }, { "DocumentDetail", DocumentInfo } });
        IsBusy = false;
    });

    public DelegateCommand<DetailListSignersInfoModel> SelectedDocumentCommand => new(async info =>
    {
        if (IsBusy || info == null) return;
        IsBusy = true;
        await _navigationService.PushAsync<DetailSignersPageViewModel>(new NavigationParameters { { "DetailListSignersInfoModel", info }, { "DocumentDetail", DocumentInfo } });
        IsBusy = false;
    });

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        await base.InitializeAsync(parameters);
        DocumentInfo = parameters.GetValue<DocumentManagementModel>("DocumentDetail");
        if (DocumentInfo == null)
            return;
        ShowBusyCursor();
        var workflow = await _workflowService.GetWorkflow(new WorkflowGetRequest
        {
            WorkflowId = DocumentInfo.WorkflowId, WorkflowToken = string.IsNullOrEmpty(DocumentInfo.WorkflowId) ? DocumentInfo.WorkflowToken : null,
        }, CancellationToken.None);
        var status = await _envelopeService.GetEnvelopeStatus(new EnvelopeStatusRequest { EnvelopeId = DocumentInfo.EnvelopeId }, CancellationToken.None);
        HideBusyCursor();
        if (!workflow.IsStatusOk || !status.IsStatusOk)
        {
            await ProcessErrorAsync(workflow.IsStatusOk ? status : workflow);
            await _navigationService.PopAsync();
            return;
        }
        ListApprovers = ApproverInfoModel.FromWorkflow(workflow.Result);
        // Only the hierarchy now asked is open for applying.
        _myTurn = ListApprovers.FirstOrDefault(a => a.UserId == MemoryStorage.Instance.UserId && a.HierachyNo == workflow.Result?.PresentHierachyNumber
            && a.ApprovalStatus == WorkflowApplyStatus.ApprovalRequired && !string.IsNullOrEmpty(a.WorkflowToken));
        var signers = status.EnvelopeSignerInfoListDtos.Select(s => new SignerInfoModel
        {
            OrderNo = s.OrderNo, SignerId = s.EnvelopeSignerId, UserId = s.UserId, Name = s.Name, OrganizeName = s.OrganizeName, Email = s.Email,
            SignedStatus = EnumHelper.ConvertEnvelopeSignStatusToDocumentSignStatus(s.SignedStatus), SignedDateDisplay = s.SigningDateTime,
        }).OrderBy(s => s.OrderNumber).ToList();
        var documents = status.Result?.EnvelopeDetailDocumentInfoList ?? new();
        ListDocuments = documents.Select((d, i) => new EnvelopeDetailDocumentInfoModel
        {
            DocumentName = d.DocumentName, DocumentInfoId = d.DocumentInfoId, DocumentId = d.DocumentId, IsVisibleLineSeparator = i < documents.Count - 1,
            DetailListSignersInfo = new DetailListSignersInfoModel
            {
                DocumentName = d.DocumentName, DocumentInfoId = d.DocumentInfoId, ControlNumber = d.ControlNumber, DocumentStatus = DocumentInfo.Status,
                ListSignersInfo = signers, GroupingType = DocumentInfo.GroupingType, EnvelopeStatus = status.Result?.EnvelopeStatus,
            },
        }).ToList();
        RaisePropertyChanged(string.Empty);
    }
}
