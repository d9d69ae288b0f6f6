using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Contract;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.ApiDefinitions.Share;
using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Contract;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.DocumentManagement;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentManagement;

/// <summary>
/// 文書管理: the document list tab. In display mode ver1 it lists envelopes (/sp/envelope/search2)
/// by DocumentState, in ver2 contracts (/sp/contract/search) by ContractStateGroup. The status
/// tiles show each state's count and filter the list; the filter, period and mode live in
/// MemoryStorage so they survive leaving the tab.
/// </summary>
public class DocumentManagementPageViewModel : ViewModelBase
{
    private const int PerPage = 100;

    /// <summary>
    /// Parameters that screens returning to the list send when the list must be reloaded.
    /// </summary>
    private static readonly string[] ReloadKeys =
    {
        "AllDocsUniversalLinkOrPushReceived", "FailedToGetDocumentDetailAndStatus", "FailedToGetLatestDocumentInfo",
        "CancelSignatureComplete", "KeyReloadDataDriverLicenseFailedAll", "KeyVersionDisplayMode",
        "DocumentOrEnvelopeStatusHasBeenChanged",
    };

    private readonly INavigationService _navigationService;
    private readonly IEnvelopeService _envelopeService;
    private readonly IContractService _contractService;
    private CancellationTokenSource _cts;
    private DocumentStatusModel _stateSelected;
    private int _displayPeriodIndex;
    private bool _isRefreshing;
    private int _listCount;
    private DelegateCommand<DocumentStatusModel> _filterDocStatusCommand;
    private DelegateCommand<DocumentManagementModel> _itemTappedCommand;
    private DelegateCommand<DocumentManagementModel> _itemAppearingCommand;

    public DocumentManagementPageViewModel(INavigationService navigationService, IEnvelopeService envelopeService, IContractService contractService)
    {
        _navigationService = navigationService;
        _envelopeService = envelopeService;
        _contractService = contractService;
    }

    public ObservableCollection<DocumentStatusModel> DocumentStatuses { get; } = new();

    public ObservableCollection<DocumentManagementModel> Documents { get; } = new();

    /// <summary>
    /// The tile the list is filtered by; null lists every state.
    /// </summary>
    public DocumentStatusModel StateSelected
    {
        get => _stateSelected;
        set => SetProperty(ref _stateSelected, value);
    }

    /// <summary>
    /// Display period choices, in DocumentSearchPeriod order.
    /// </summary>
    public List<string> DisplayPeriods { get; } = new()
    {
        AppResources.DisplayPeriod_All, AppResources.DisplayPeriod_Last7Days, AppResources.DisplayPeriod_Last30Days, AppResources.DisplayPeriod_Last6Months,
    };

    public int DisplayPeriodIndex
    {
        get => _displayPeriodIndex;
        set
        {
            // The picker gives -1 while it has no items yet (its index binds before its list).
            if (value < 0 || !SetProperty(ref _displayPeriodIndex, value))
                return;
            MemoryStorage.Instance.DisplayPeriod = (DocumentSearchPeriod)value;
            _ = LoadAsync();
        }
    }

    /// <summary>
    /// Only the envelope search (ver1) takes a period.
    /// </summary>
    public bool IsDisplayPeriodVisible => !IsVersion2;

    public string DisplayModeText => IsVersion2 ? AppResources.VersionDisplayMode_Version2 : AppResources.VersionDisplayMode_Version1;

    public bool IsRefreshing
    {
        get => _isRefreshing;
        set => SetProperty(ref _isRefreshing, value);
    }

    private static bool IsVersion2 => MemoryStorage.Instance.DocumentVersionDisplayMode == VersionDisplayMode.Version2;

    /// <summary>
    /// Tapping a tile filters the list by its state; tapping the selected tile again clears the filter.
    /// </summary>
    public DelegateCommand<DocumentStatusModel> FilterDocStatusCommand => _filterDocStatusCommand ??= new(async status =>
    {
        StateSelected = StateSelected == status ? null : status;
        if (IsVersion2)
            MemoryStorage.Instance.DocumentSearchStatusContract = (ContractStateGroup?)StateSelected?.State;
        else
            MemoryStorage.Instance.DocumentSearchStatus = (DocumentState?)StateSelected?.State;
        await LoadAsync();
    });

    public DelegateCommand RefreshCommand => new(async () => await LoadAsync());

    public DelegateCommand ChangeDisplayModeCommand => new(async () => await _navigationService.PushAsync<VersionDisplayModePopupPageViewModel>());

    /// <summary>
    /// Opens the tapped document's detail.
    /// </summary>
    public DelegateCommand<DocumentManagementModel> ItemTappedCommand => _itemTappedCommand ??= new(async document =>
    {
        if (document == null || IsBusy)
            return;
        IsBusy = true;
        // A contract row (ver2) names only its envelope: it opens as that envelope's own row.
        if (IsVersion2)
        {
            var dto = await _envelopeService.SearchEnvelope(new EnvelopeSearchRequest { EnvelopeId = document.EnvelopeId, Page = 1, PerPage = 1 }, new ParallelInfo(), CancellationToken.None);
            var envelope = dto.IsStatusOk ? dto.EnvelopeSearchInfoDtos.FirstOrDefault() : null;
            document = envelope != null ? DocumentManagementModel.FromEnvelope(envelope) : document;
        }
        // An approver's turn opens the workflow to approve; everything else opens the detail.
        var target = !string.IsNullOrEmpty(document.WorkflowToken) && document.Status == DocumentState.CorrespondenceRequired
            ? "WorkflowDetailPageViewModel" : "DocumentDetailPageViewModel";
        await _navigationService.NavigateAsync(target, new NavigationParameters { { "DocumentDetail", document } });
        IsBusy = false;
    });

    /// <summary>
    /// The last row coming into view loads the next page of the list's search, while it has more.
    /// </summary>
    public DelegateCommand<DocumentManagementModel> ItemAppearingCommand => _itemAppearingCommand ??= new(async document =>
    {
        var request = MemoryStorage.Instance.LastDocumentSearchRequest;
        if (document == null || document != Documents.LastOrDefault() || Documents.Count >= _listCount || request == null || IsBusy)
            return;
        IsBusy = true;
        var token = _cts.Token;
        request.Page = Documents.Count / PerPage + 1;
        ShowBusyCursor();
        try
        {
            var result = await SearchAsync(request, DocumentStatuses.Count, token);
            if (token.IsCancellationRequested)
                return;
            if (!result.Dto.IsStatusOk)
            {
                await ProcessErrorAsync(result.Dto);
                return;
            }
            foreach (var item in result.Documents)
                Documents.Add(item);
        }
        finally
        {
            HideBusyCursor();
            IsBusy = false;
        }
    });

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        await base.InitializeAsync(parameters);
        _displayPeriodIndex = (int)MemoryStorage.Instance.DisplayPeriod;
        RaisePropertyChanged(nameof(DisplayPeriodIndex));
        BuildStatuses();
        await LoadAsync();
    }

    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        if (!ReloadKeys.Any(parameters.ContainsKey))
            return;
        if (parameters.ContainsKey("KeyVersionDisplayMode"))
            BuildStatuses();
        await LoadAsync();
    }

    /// <summary>
    /// Shows the display mode and status a tapped document notification asks for.
    /// </summary>
    public async Task SwitchToVersionAndStatusTarget(DocumentNotificationPayload notificationPayload)
    {
        var isVersion2 = notificationPayload?.Version == NotificationVersion.Version2;
        MemoryStorage.Instance.DocumentVersionDisplayMode = isVersion2 ? VersionDisplayMode.Version2 : VersionDisplayMode.Version1;
        MemoryStorage.Instance.AllDocsPageCurrentDisplayMode = isVersion2 ? VersionDisplayModeConfig.Version2 : VersionDisplayModeConfig.Version1;
        if (notificationPayload?.Status != null)
            MemoryStorage.Instance.DocumentSearchStatus = notificationPayload.Status;
        BuildStatuses();
        await LoadAsync();
    }

    /// <summary>
    /// Counts every tile and fetches the list's first page for the selected one, all at once.
    /// </summary>
    public override async Task LoadAsync()
    {
        _cts?.Cancel();
        _cts = new CancellationTokenSource();
        var token = _cts.Token;
        ShowBusyCursor();
        try
        {
            var searches = DocumentStatuses.Select(status => CreateRequest(status.State, SearchType.GetCountInfo)).ToList();
            var listRequest = CreateRequest(StateSelected?.State, SearchType.GetListData);
            searches.Add(listRequest);
            var results = await Task.WhenAll(searches.Select((request, index) => SearchAsync(request, index, token)));
            if (token.IsCancellationRequested)
                return;

            var failed = results.FirstOrDefault(result => !result.Dto.IsStatusOk).Dto;
            if (failed != null)
            {
                await ProcessErrorAsync(failed);
                return;
            }

            for (var i = 0; i < DocumentStatuses.Count; i++)
                DocumentStatuses[i].NumberOfDocument = results[i].Count;
            Documents.Clear();
            foreach (var document in results[^1].Documents)
                Documents.Add(document);
            _listCount = results[^1].Count;
            MemoryStorage.Instance.LastDocumentSearchRequest = listRequest;
        }
        finally
        {
            HideBusyCursor();
            IsRefreshing = false;
        }
    }

    public override void Destroy()
    {
        _cts?.Cancel();
        base.Destroy();
    }

    /// <summary>
    /// Makes the tiles of the current display mode and reselects the stored filter.
    /// </summary>
    private void BuildStatuses()
    {
        DocumentStatuses.Clear();
        var statuses = IsVersion2
            ? new (object State, string Text, string Icon)[]
            {
                (ContractStateGroup.ActionRequired, AppResources.ContractState_ActionRequired, "status_action_required"),
                (ContractStateGroup.WaitingForConfirmation, AppResources.ContractState_WaitingForConfirmation, "status_requesting"),
                (ContractStateGroup.Expired, AppResources.ContractState_Expired, "status_expired"),
                (ContractStateGroup.End, AppResources.ContractState_End, "status_completed"),
            }
            : new (object State, string Text, string Icon)[]
            {
                (DocumentState.CorrespondenceRequired, AppResources.DocState_CorrespondenceRequired, "status_action_required"),
                (DocumentState.Requesting, AppResources.DocState_Requesting, "status_requesting"),
                (DocumentState.Completed, AppResources.DocState_Completed, "status_completed"),
                (DocumentState.Suspended, AppResources.DocState_Suspended, "status_suspended"),
            };
        foreach (var (state, text, icon) in statuses)
            DocumentStatuses.Add(new DocumentStatusModel { State = state, StateDisplay = text, Icon = icon });

        object selected = IsVersion2 ? MemoryStorage.Instance.DocumentSearchStatusContract : MemoryStorage.Instance.DocumentSearchStatus;
        StateSelected = DocumentStatuses.FirstOrDefault(status => status.State.Equals(selected));
        RaisePropertyChanged(nameof(DisplayModeText));
        RaisePropertyChanged(nameof(IsDisplayPeriodVisible));
    }

    private static ISearchRequest CreateRequest(object state, SearchType searchType)
    {
        if (IsVersion2)
            return new ContractSearchRequest { StatusContract = (ContractStateGroup?)state, SearchType = searchType, Page = 1, PerPage = PerPage };

        (CreateAtFrom? From, CreatedAtFromUnit? Unit) period = MemoryStorage.Instance.DisplayPeriod switch
        {
            DocumentSearchPeriod.Last7Days => (CreateAtFrom.Week, CreatedAtFromUnit.Day),
            DocumentSearchPeriod.Last30Days => (CreateAtFrom.Month, CreatedAtFromUnit.Day),
            DocumentSearchPeriod.Last6Months => (CreateAtFrom.HalfYear, CreatedAtFromUnit.Month),
            _ => (null, null),
        };
        return new EnvelopeSearchRequest { Status = (DocumentState?)state, SearchType = searchType, Page = 1, PerPage = PerPage, CreatedFrom = period.From, CreatedFromUnit = period.Unit };
    }

    private async Task<(DtoBase Dto, int Count, IEnumerable<DocumentManagementModel> Documents)> SearchAsync(ISearchRequest request, int index, CancellationToken token)
    {
        var parallelInfo = new ParallelInfo { Index = index };
        if (request is ContractSearchRequest)
        {
            var contractDto = await _contractService.SearchContract(request, parallelInfo, token);
            return (contractDto, contractDto.Count, contractDto.ContractList.Select(DocumentManagementModel.FromContract));
        }
        var envelopeDto = await _envelopeService.SearchEnvelope(request, parallelInfo, token);
        return (envelopeDto, envelopeDto.Count, envelopeDto.EnvelopeSearchInfoDtos.Select(DocumentManagementModel.FromEnvelope));
    }
}
