/*
 * Collects the envelope name and a list of folder picker rows. The folders are fetched on every
 * LoadAsync. The first non-edit load starts the rows from the folders flagged as send defaults;
 * later loads start from the current rows or, if there are none, from Request.Folders. Two
 * aggregator events re-evaluate IsEnabledButtonNext whenever a folder row changes; they are
 * subscribed in the constructor and released in Destroy. Next stores the trimmed name and the
 * selected folders on Request.
 */
using System.Collections.ObjectModel;
using AgreeApp.Logics.ApiDefinitions.Template;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Views.Model.Request;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Request;

/// <summary>
/// 入力者情報: the envelope's name and the folders (/sp/folder/get) it is stored in; the folders
/// marked as the default for sending are chosen at first, and one folder may be chosen only once.
/// </summary>
public class TemplateInputInformationPageViewModel : TemplateRequestViewModelBase
{
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// The last fetched folder list. It stays null until the first successful fetch, which is how
    /// LoadAsync tells a first load.
    /// </summary>
    private List<FolderRecord> _folders;
    private string _envelopeName;

    public TemplateInputInformationPageViewModel(INavigationService navigationService) : base(navigationService)
    {
        _eventAggregator = Ioc.Current.Resolve<IEventAggregator>();
        _eventAggregator.GetEvent<IsDuplicatedFolderChangedEvent>().Subscribe(OnFolderChanged);
        _eventAggregator.GetEvent<FolderPropertyChangedEvent>().Subscribe(OnFolderChanged);
    }

    public string EnvelopeName
    {
        get => _envelopeName;
        set
        {
            SetProperty(ref _envelopeName, value);
            RaisePropertyChanged(nameof(IsEnabledButtonNext));
        }
    }

    public bool IsEnvelopeNameRequired => true;

    public ObservableCollection<TemplateAdditionalFolderPickerModel> ListAdditionalFolders { get; } = new();

    /// <summary>
    /// Next needs a non-blank name and no row flagged as duplicate. Rows with no selection do not
    /// block it.
    /// </summary>
    public bool IsEnabledButtonNext => !string.IsNullOrWhiteSpace(EnvelopeName) && !ListAdditionalFolders.Any(f => f.IsDuplicated);

    public DelegateCommand AddFolderCommand => new(() => AddFolder(null));

    public DelegateCommand<TemplateAdditionalFolderPickerModel> DeleteFolderCommand => new(folder =>
    {
        ListAdditionalFolders.Remove(folder);
        // After a removal, only rows still flagged are rechecked; a row stays flagged while
        // another row holds the same folder id. With rows A, A and B, deleting one A leaves one A,
        // which is cleared.
        foreach (var row in ListAdditionalFolders.Where(f => f.IsDuplicated))
            row.IsDuplicated = ListAdditionalFolders.Count(f => f.SelectedFolder?.FolderId == row.SelectedFolder?.FolderId) > 1;
        RaisePropertyChanged(nameof(IsEnabledButtonNext));
    });

    public DelegateCommand NextCommand => new(async () =>
    {
        if (!IsEnabledButtonNext)
            return;
        Request.EnvelopeName = EnvelopeName.Trim();
        // Rows without a selection are dropped. Duplicates cannot reach here, because Next is
        // blocked while any row is flagged.
        Request.Folders = ListAdditionalFolders.Select(f => f.SelectedFolder).Where(f => f != null).ToList();
        await NextOrBackAsync<TemplateSenderInfoPageViewModel>();
    });

    public override async Task LoadAsync()
    {
        // The name comes from Request before the fetch, so it shows even when the fetch fails.
        EnvelopeName = Request.EnvelopeName;
        var dto = await CallAsync(token => _templateService.GetListFolders(new FolderGetRequest(), token));
        if (dto == null)
            return;
        // Computed before _folders is overwritten. The edit page never applies the defaults.
        var first = _folders == null && !IsEdit;
        _folders = dto.Result?.FoldersList ?? new();
        var chosen = first ? _folders.Where(f => f.DefaultFolderFlagForSend == FolderState.Default).ToList()
            : ListAdditionalFolders.Count > 0 ? ListAdditionalFolders.Select(f => f.SelectedFolder).ToList() : Request.Folders;
        // Each chosen folder is matched by id in the fresh list, so rows point at fetched records.
        // A folder no longer listed gives an empty row.
        ListAdditionalFolders.Clear();
        foreach (var folder in chosen)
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
        // Each row gets its own copy of the fetched folders, empty before any fetch, and the
        // shared row collection.
        var row = new TemplateAdditionalFolderPickerModel(ListAdditionalFolders) { ListFolders = new(_folders ?? new()) };
        ListAdditionalFolders.Add(row);
        row.SelectedFolder = folder;
    }

    /// <summary>
    /// Generic so one handler fits both event payload types; the payload is ignored.
    /// </summary>
    private void OnFolderChanged<T>(T _) => RaisePropertyChanged(nameof(IsEnabledButtonNext));
}
