/*
 * Keeps a list of attached files whose last entry is an add tile (IsAdd). Every insert goes at
 * Count - 1 so the tile stays last, and Files filters the tile out wherever real files are
 * counted, checked or returned. Each picked file is filtered by its extension and by the running
 * total size. It is then read into bytes and stored with its base64 text, its size and, for an
 * image, a preview. A delete mode lets taps mark files and DeleteCommand remove them, and leaving
 * the mode clears every mark. Confirming pops back with the real files under
 * KeyListAttachMultiFile.
 */
using System.Collections.ObjectModel;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;
using NavigationMode = Prism.Navigation.NavigationMode;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 資料添付画面: the files (PDF or images) the signer attaches to the envelope, with a delete
/// mode; the list goes back to the preview (KeyListAttachMultiFile). The last tile adds files.
/// </summary>
public class AttachMultiFilePageViewModel : ViewModelBase, IMediaForeground
{
    // Files that can be attached, and their size limit in total (10 MB).
    private static readonly string[] FileExtensions = { ".pdf", ".jpg", ".jpeg", ".png" };
    /// <summary>
    /// The new file's byte count plus the SizeFile total of the files already listed is checked
    /// against this limit: 10 * 1024 * 1024 = 10485760 bytes.
    /// </summary>
    private const long TotalLimitSizeFile = 10 * 1024 * 1024;
    private readonly INavigationService _navigationService;

    public AttachMultiFilePageViewModel(INavigationService navigationService)
    {
        _navigationService = navigationService;
        EditTextButton = AppResources.Edit;
    }

    /// <summary>
    /// The add tile exists from construction, so it is present before any navigation fills the
    /// list.
    /// </summary>
    public ObservableCollection<AttachedFileModel> AttachFiles { get; } = new() { new AttachedFileModel { IsAdd = true } };

    private IEnumerable<AttachedFileModel> Files => AttachFiles.Where(x => !x.IsAdd);

    private bool _isVisibleDelete;
    public bool IsVisibleDelete { get => _isVisibleDelete; set => SetProperty(ref _isVisibleDelete, value); }

    private string _editTextButton;
    public string EditTextButton { get => _editTextButton; set => SetProperty(ref _editTextButton, value); }

    public bool EnabledAttachButton => Files.Any();

    public bool EnabledDeleteButton => Files.Any(x => x.IsSelected);

    private bool _isVisibleErrorExtensionFile;
    public bool IsVisibleErrorExtensionFile { get => _isVisibleErrorExtensionFile; set => SetProperty(ref _isVisibleErrorExtensionFile, value); }

    private bool _isVisibleErrorTotalLimitSizeFile;
    public bool IsVisibleErrorTotalLimitSizeFile { get => _isVisibleErrorTotalLimitSizeFile; set => SetProperty(ref _isVisibleErrorTotalLimitSizeFile, value); }

    private string _comment;
    /// <summary>What the sender asks to be attached (the envelope's attachment description).</summary>
    public string Comment { get => _comment; set { SetProperty(ref _comment, value); RaisePropertyChanged(nameof(IsVisibleComment)); } }

    public bool IsVisibleComment => !string.IsNullOrEmpty(Comment);

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // Only a new navigation fills the list, so returning to this page does not insert the
        // passed files a second time.
        if (parameters.GetValue<NavigationMode>(KnownNavigationParameters.NavigationMode) != NavigationMode.New)
            return;
        Comment = parameters.GetValue<EnvelopeSignInfoDto>("KeyEnvelopeSignInfo")?.UploadAttachmentDescription;
        foreach (var file in parameters.GetValue<List<AttachedFileModel>>("KeyListAttachMultiFile") ?? new())
            AttachFiles.Insert(AttachFiles.Count - 1, file.ShallowCopy());
        RaiseListChanged();
    }

    private DelegateCommand _addFileAttachCommand;
    public DelegateCommand AddFileAttachCommand => _addFileAttachCommand ??= new DelegateCommand(async () =>
    {
        // Adding is refused in delete mode and while a pick is still running.
        if (IsBusy || IsVisibleDelete) return;
        IsBusy = true;
        // Both error flags are cleared before each pick, so they report only files rejected in
        // this pick.
        IsVisibleErrorExtensionFile = IsVisibleErrorTotalLimitSizeFile = false;
        foreach (var picked in await FilePicker.Default.PickMultipleAsync() ?? [])
        {
            if (picked == null) continue;
            // The extension is lower-cased first, so a file named SCAN.PDF matches .pdf.
            var extension = Path.GetExtension(picked.FileName).ToLowerInvariant();
            if (!FileExtensions.Contains(extension))
            {
                IsVisibleErrorExtensionFile = true;
                continue;
            }
            // The whole file is read into memory before the size check, because its length is
            // taken from the bytes read.
            await using var stream = await _platformInfoService.OpenReadCustomAsync(picked);
            using var memory = new MemoryStream();
            await stream.CopyToAsync(memory);
            var bytes = memory.ToArray();
            // A file over the limit is skipped but the loop goes on: with 9 MB listed, a 2 MB file
            // is rejected (11 MB > 10 MB), while a 0.5 MB file after it is still added.
            if (Files.Sum(x => x.SizeFile) + bytes.Length > TotalLimitSizeFile)
            {
                IsVisibleErrorTotalLimitSizeFile = true;
                continue;
            }
            // Every allowed extension other than .pdf is an image, so it gets a preview built from
            // its bytes; a PDF gets no Image.
            var isPdf = extension == ".pdf";
            AttachFiles.Insert(AttachFiles.Count - 1, new AttachedFileModel
            {
                FileName = picked.FileName,
                FileType = isPdf ? FileType.PdfFile : FileType.ImageFile,
                Image = isPdf ? null : ImageSource.FromStream(() => new MemoryStream(bytes)),
                Base64Encode = Convert.ToBase64String(bytes),
                SizeFile = bytes.Length,
            });
        }
        // Raised once after the loop, because the button states depend on the whole list.
        RaiseListChanged();
        IsBusy = false;
    });

    private DelegateCommand<AttachedFileModel> _selectImageCommand;
    /// <summary>In delete mode a tap marks or unmarks the file.</summary>
    public DelegateCommand<AttachedFileModel> SelectImageCommand => _selectImageCommand ??= new DelegateCommand<AttachedFileModel>(item =>
    {
        // Taps outside delete mode do nothing, and the add tile can never be marked.
        if (!IsVisibleDelete || item == null || item.IsAdd) return;
        item.IsSelected = !item.IsSelected;
        RaisePropertyChanged(nameof(EnabledDeleteButton));
    });

    private DelegateCommand _switchModeCommand;
    public DelegateCommand SwitchModeCommand => _switchModeCommand ??= new DelegateCommand(() => SetDeleteMode(!IsVisibleDelete));

    private DelegateCommand _deleteCommand;
    public DelegateCommand DeleteCommand => _deleteCommand ??= new DelegateCommand(() =>
    {
        // ToList takes the marked files first, because removing from AttachFiles while enumerating
        // the Files query over it would change the collection mid-enumeration.
        foreach (var file in Files.Where(x => x.IsSelected).ToList())
            AttachFiles.Remove(file);
        // Deleting also ends delete mode and puts the Edit caption back.
        SetDeleteMode(false);
        RaiseListChanged();
    });

    private DelegateCommand _confirmAttachMultiFileCommand;
    /// <summary>
    /// Files.ToList() sends only the real files, without the add tile.
    /// </summary>
    public DelegateCommand ConfirmAttachMultiFileCommand => _confirmAttachMultiFileCommand ??= new DelegateCommand(async () =>
        await _navigationService.PopAsync(new NavigationParameters { { "KeyListAttachMultiFile", Files.ToList() } }));

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () =>
    {
        // In delete mode, back only leaves the mode; the page is popped by the next back.
        if (IsVisibleDelete)
            SetDeleteMode(false);
        else
            await _navigationService.PopAsync();
    });

    /// <summary>
    /// Called by the toggle, by delete and by back. Each file's mark is cleared whether the mode
    /// opens or closes, so no mark carries over from an earlier round.
    /// </summary>
    private void SetDeleteMode(bool isDelete)
    {
        IsVisibleDelete = isDelete;
        EditTextButton = isDelete ? AppResources.Cancel : AppResources.Edit;
        foreach (var file in Files)
            file.IsSelected = false;
        RaisePropertyChanged(nameof(EnabledDeleteButton));
    }

    private void RaiseListChanged()
    {
        // Both states are read from Files, so they are raised after any change to the list.
        RaisePropertyChanged(nameof(EnabledAttachButton));
        RaisePropertyChanged(nameof(EnabledDeleteButton));
    }
}
