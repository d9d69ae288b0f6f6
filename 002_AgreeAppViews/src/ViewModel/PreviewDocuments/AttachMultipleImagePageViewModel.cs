/*
 * Keeps the photos attached to the signature in a collection that ends with an add tile. Every
 * insert goes at Count - 1 so the tile stays last, and Images filters the tile out for counting,
 * checking and returning. On a new navigation, the photos passed under KeyAttachImage are copied
 * into fresh models that hold only their Image. AddImageCommand appends a photo from the camera or
 * the library. In delete mode a photo is marked by setting its ImageSelected to SelectedImage, and
 * confirming pops back with the photos under KeyAttachImage.
 */
using System.Collections.ObjectModel;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using NavigationMode = Prism.Navigation.NavigationMode;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 画像添付画面: the photos attached to the signature (taken or picked), with a delete mode; the
/// list goes back to the preview (KeyAttachImage). The last tile adds a photo.
/// </summary>
public class AttachMultipleImagePageViewModel : ViewModelBase, IMediaForeground
{
    /// <summary>
    /// A photo counts as marked only while its ImageSelected equals this value; unmarking sets it
    /// back to null.
    /// </summary>
    private const string SelectedImage = "choose_whiteBg";
    private readonly INavigationService _navigationService;
    private readonly IPageDialogService _pageDialogService;

    public AttachMultipleImagePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
    {
        _navigationService = navigationService;
        _pageDialogService = pageDialogService;
        EditTextButton = AppResources.Edit;
    }

    /// <summary>
    /// The add tile is in the collection from the start and stays last, because every insert goes
    /// at Count - 1.
    /// </summary>
    public ObservableCollection<AttachedImageModel> ImagesAttached { get; } = new() { new AttachedImageModel { IsAdd = true } };

    private IEnumerable<AttachedImageModel> Images => ImagesAttached.Where(x => !x.IsAdd);

    private bool _isVisibleDelete;
    public bool IsVisibleDelete { get => _isVisibleDelete; set => SetProperty(ref _isVisibleDelete, value); }

    private string _editTextButton;
    public string EditTextButton { get => _editTextButton; set => SetProperty(ref _editTextButton, value); }

    public bool IsVisibleEditButton => Images.Any();

    public bool EnabledAttachButton => Images.Any();

    public bool EnabledDeleteButton => Images.Any(x => x.ImageSelected == SelectedImage);

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // Only a new navigation fills the list, so returning to this page does not add the passed
        // photos a second time.
        if (parameters.GetValue<NavigationMode>(KnownNavigationParameters.NavigationMode) != NavigationMode.New)
            return;
        foreach (var image in parameters.GetValue<List<AttachedImageModel>>("KeyAttachImage") ?? new())
            ImagesAttached.Insert(ImagesAttached.Count - 1, new AttachedImageModel { Image = image.Image });
        RaiseListChanged();
    }

    private DelegateCommand _addImageCommand;
    public DelegateCommand AddImageCommand => _addImageCommand ??= new DelegateCommand(async () =>
    {
        // Adding is refused in delete mode and while the sheet or picker is still open.
        if (IsBusy || IsVisibleDelete) return;
        IsBusy = true;
        var answer = await _pageDialogService.DisplayActionSheetAsync(null, AppResources.Cancel, null, AppResources.TakeWithACamera, AppResources.SelectFromPhotoLibrary);
        var photo = answer == AppResources.TakeWithACamera ? await MediaPickerHelper.TakePhotoAsync()
            : answer == AppResources.SelectFromPhotoLibrary ? await MediaPickerHelper.PickPhotoAsync() : null;
        // Cancelling, or a photo that can't become an ImageSource, adds nothing and leaves the
        // list and the button states unchanged.
        if (photo != null && photo.TryGetImageSource(out var image))
        {
            ImagesAttached.Insert(ImagesAttached.Count - 1, new AttachedImageModel { Image = image });
            RaiseListChanged();
        }
        IsBusy = false;
    });

    private DelegateCommand<AttachedImageModel> _selectImageCommand;
    /// <summary>In delete mode a tap marks or unmarks the photo.</summary>
    public DelegateCommand<AttachedImageModel> SelectImageCommand => _selectImageCommand ??= new DelegateCommand<AttachedImageModel>(item =>
    {
        if (!IsVisibleDelete || item == null || item.IsAdd) return;
        // Toggles between the marker value and null, so a second tap unmarks the photo.
        item.ImageSelected = item.ImageSelected == SelectedImage ? null : SelectedImage;
        RaisePropertyChanged(nameof(EnabledDeleteButton));
    });

    private DelegateCommand _editCommand;
    public DelegateCommand EditCommand => _editCommand ??= new DelegateCommand(() => SetDeleteMode(!IsVisibleDelete));

    private DelegateCommand _deleteCommand;
    public DelegateCommand DeleteCommand => _deleteCommand ??= new DelegateCommand(() =>
    {
        // ToList takes the marked photos first, because removing from ImagesAttached while
        // enumerating the query over it would change the collection mid-enumeration.
        foreach (var image in Images.Where(x => x.ImageSelected == SelectedImage).ToList())
            ImagesAttached.Remove(image);
        SetDeleteMode(false);
        RaiseListChanged();
    });

    private DelegateCommand _confirmAttachCommand;
    /// <summary>
    /// Images.ToList() returns only the photos, without the add tile.
    /// </summary>
    public DelegateCommand ConfirmAttachCommand => _confirmAttachCommand ??= new DelegateCommand(async () =>
        await _navigationService.PopAsync(new NavigationParameters { { "KeyAttachImage", Images.ToList() } }));

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () =>
    {
        // In delete mode, back only leaves the mode and the page stays open.
        if (IsVisibleDelete)
            SetDeleteMode(false);
        else
            await _navigationService.PopAsync();
    });

    private void SetDeleteMode(bool isDelete)
    {
        IsVisibleDelete = isDelete;
        EditTextButton = isDelete ? AppResources.Cancel : AppResources.Edit;
        // Each photo is unmarked whether the mode opens or closes, so no mark carries over from an
        // earlier round.
        foreach (var image in Images)
            image.ImageSelected = null;
        RaisePropertyChanged(nameof(EnabledDeleteButton));
    }

    private void RaiseListChanged()
    {
        // All three are read from Images, so any change to the list raises them together;
        // IsVisibleEditButton hides Edit while only the add tile is left.
        RaisePropertyChanged(nameof(IsVisibleEditButton));
        RaisePropertyChanged(nameof(EnabledAttachButton));
        RaisePropertyChanged(nameof(EnabledDeleteButton));
    }
}
