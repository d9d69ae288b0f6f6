/*
 * Lets the user pick one or more storage folders for a signed document or, when the envelope
 * allows it, choose not to store it. Each row is a TemplateAdditionalFolderPickerModel that shares
 * the row collection. Folder and duplicate changes arrive through the event aggregator and only
 * refresh IsEnableButtonSetStorage, which gates the confirm command. InitializeAsync loads the
 * folder list from the template service and seeds the rows, and confirming pops with the not-store
 * flag and the chosen folders. Destroy removes the event subscriptions made in the constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Template;
using AgreeApp.Views.Model.Request;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.Request;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// 書類保存先: the folders (/sp/folder/get) a signed document is stored in, or not storing it when
/// the envelope allows that ("KeyEnvelopeSignInfo"). Returns "KeyIsNotStoreDocument" and
/// "KeyStorageFolders"; a folder may be chosen only once.
/// </summary>
public class DocumentStorageLocationPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly ITemplateService _templateService;
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// The folder list from the server; each row gets its own new list of these as its picker
    /// items.
    /// </summary>
    private List<FolderRecord> _folders = new();
    private bool _isUseStorageDocument;
    private bool _visibleStoreDocument;

    public DocumentStorageLocationPageViewModel(INavigationService navigationService, ITemplateService templateService)
    {
        _navigationService = navigationService;
        _templateService = templateService;
        // Resolved from the container rather than injected; both subscriptions below must be
        // undone in Destroy.
        _eventAggregator = Ioc.Current.Resolve<IEventAggregator>();
        _eventAggregator.GetEvent<IsDuplicatedFolderChangedEvent>().Subscribe(OnFolderChanged);
        _eventAggregator.GetEvent<FolderPropertyChangedEvent>().Subscribe(OnFolderChanged);
    }

    public ObservableCollection<TemplateAdditionalFolderPickerModel> ListAdditionalFolders { get; } = new();

    /// <summary>
    /// True when "do not store" is ticked; the folders are hidden then.
    /// </summary>
    public bool IsUseStorageDocument
    {
        get => _isUseStorageDocument;
        set
        {
            SetProperty(ref _isUseStorageDocument, value);
            // Notified by hand because the button state depends on this flag.
            RaisePropertyChanged(nameof(IsEnableButtonSetStorage));
        }
    }

    public bool VisibleStoreDocument { get => _visibleStoreDocument; set => SetProperty(ref _visibleStoreDocument, value); }

    /// <summary>
    /// Enabled when not storing, or when there is at least one row, every row has a folder and no
    /// row is marked duplicated; for example, two rows both set to folder A make it false.
    /// </summary>
    public bool IsEnableButtonSetStorage => IsUseStorageDocument
        || (ListAdditionalFolders.Count > 0 && ListAdditionalFolders.All(f => f.SelectedFolder != null && !f.IsDuplicated));

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync());

    /// <summary>
    /// Toggles the not-store flag; the setter refreshes the button state.
    /// </summary>
    public DelegateCommand ChangeUseStorageDocumentCommand => new(() => IsUseStorageDocument = !IsUseStorageDocument);

    public DelegateCommand AddFolderCommand => new(() => AddFolder(null));

    public DelegateCommand<TemplateAdditionalFolderPickerModel> DeleteFolderCommand => new(folder =>
    {
        ListAdditionalFolders.Remove(folder);
        // Only rows already marked duplicated are rechecked. After one of two rows on folder A is
        // removed, the remaining A row counts 1 and is cleared; with three rows on A, the two left
        // count 2 and stay marked.
        foreach (var row in ListAdditionalFolders.Where(f => f.IsDuplicated))
            row.IsDuplicated = ListAdditionalFolders.Count(f => f.SelectedFolder?.FolderId == row.SelectedFolder?.FolderId) > 1;
        RaisePropertyChanged(nameof(IsEnableButtonSetStorage));
    });

    public DelegateCommand SetStorageLocationCommand => new(async () =>
    {
        // Repeats the button's enabled check, so a tap while the choice is incomplete returns
        // nothing.
        if (!IsEnableButtonSetStorage) return;
        await _navigationService.PopAsync(new NavigationParameters
        {
            { "KeyIsNotStoreDocument", IsUseStorageDocument },
            { "KeyStorageFolders", IsUseStorageDocument ? new List<FolderRecord>() : ListAdditionalFolders.Select(f => f.SelectedFolder).ToList() },
        });
    });

    /// <summary>
    /// Starts from the folders chosen before, else from those marked as the default for received
    /// documents.
    /// </summary>
    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        await base.InitializeAsync(parameters);
        // The opt-out is offered only when the envelope info says IsAllowNotStoreDocument.Yes;
        // missing info hides it.
        VisibleStoreDocument = parameters.GetValue<EnvelopeSignInfoDto>("KeyEnvelopeSignInfo")?.IsAllowNotStoreDocument == IsAllowNotStoreDocument.Yes;
        // An earlier choice not to store is restored only when the option is visible.
        IsUseStorageDocument = VisibleStoreDocument && parameters.GetValue<bool>("KeyIsNotStoreDocument");
        var dto = await _templateService.GetListFolders(new FolderGetRequest(), CancellationToken.None);
        // On error no rows are added, so confirm stays disabled unless not storing is ticked.
        if (!dto.IsStatusOk)
        {
            await ProcessErrorAsync(dto);
            return;
        }
        _folders = dto.Result?.FoldersList ?? new();
        // The earlier choice is used when it has at least one folder; otherwise the server's
        // default folders for received documents are used.
        var chosen = parameters.GetValue<List<FolderRecord>>("KeyStorageFolders") is { Count: > 0 } before
            ? before : _folders.Where(f => f.DefaultFolderFlagForReception == FolderState.Default).ToList();
        // DefaultIfEmpty yields one null when nothing was chosen, so the page always starts with
        // at least one row. Each folder is looked up by id in the fresh list, so a folder missing
        // from the server gives an empty row.
        foreach (var folder in chosen.DefaultIfEmpty())
            AddFolder(_folders.FirstOrDefault(f => f.FolderId == folder?.FolderId));
    }

    public override void Destroy()
    {
        _eventAggregator.GetEvent<IsDuplicatedFolderChangedEvent>().Unsubscribe(OnFolderChanged);
        _eventAggregator.GetEvent<FolderPropertyChangedEvent>().Unsubscribe(OnFolderChanged);
        base.Destroy();
    }

    private void AddFolder(FolderRecord folder)
    {
        // Only the first row added gets CanDelete false; each later row can be deleted.
        var row = new TemplateAdditionalFolderPickerModel(ListAdditionalFolders) { ListFolders = new(_folders), CanDelete = ListAdditionalFolders.Count > 0 };
        ListAdditionalFolders.Add(row);
        row.SelectedFolder = folder;
        RaisePropertyChanged(nameof(IsEnableButtonSetStorage));
    }

    /// <summary>
    /// Generic so that one handler serves both events whatever their payload type; the payload
    /// itself is ignored.
    /// </summary>
    private void OnFolderChanged<T>(T _) => RaisePropertyChanged(nameof(IsEnableButtonSetStorage));
}
