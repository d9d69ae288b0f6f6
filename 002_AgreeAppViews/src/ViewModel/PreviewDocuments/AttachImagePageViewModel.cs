/*
 * Holds a single photo for attaching. It starts from the first image passed in under
 * KeyAttachImage and lets the user replace it from the camera or the photo library through an
 * action sheet. It returns the photo to the previous page as a one-item list under the same key.
 * The attach button is enabled only while an image is set.
 */
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Model.PreviewDocuments;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 画像添付画面 (one photo): the photo taken or picked goes back to the preview as the attached
/// images (KeyAttachImage).
/// </summary>
public class AttachImagePageViewModel : ViewModelBase, IMediaForeground
{
    private readonly INavigationService _navigationService;
    private readonly IPageDialogService _pageDialogService;

    public AttachImagePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
    {
        _navigationService = navigationService;
        _pageDialogService = pageDialogService;
    }

    private ImageSource _image;
    public ImageSource Image
    {
        get => _image;
        set
        {
            SetProperty(ref _image, value);
            // EnabledAttachButton is computed from Image, so the binding has to be told it changed
            // each time Image is set.
            RaisePropertyChanged(nameof(EnabledAttachButton));
        }
    }

    public bool EnabledAttachButton => Image != null;

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // The ??= keeps a photo already chosen here when the page is navigated to again, so only
        // an empty Image takes the passed one. A null or empty list leaves it null.
        Image ??= parameters.GetValue<List<AttachedImageModel>>("KeyAttachImage")?.FirstOrDefault()?.Image;
    }

    private DelegateCommand _selectImageCommand;
    public DelegateCommand SelectImageCommand => _selectImageCommand ??= new DelegateCommand(async () =>
    {
        // IsBusy keeps a second tap from opening another sheet or picker while one is open.
        if (IsBusy) return;
        IsBusy = true;
        var answer = await _pageDialogService.DisplayActionSheetAsync(null, AppResources.Cancel, null, AppResources.TakeWithACamera, AppResources.SelectFromPhotoLibrary);
        var photo = answer == AppResources.TakeWithACamera ? await MediaPickerHelper.TakePhotoAsync()
            : answer == AppResources.SelectFromPhotoLibrary ? await MediaPickerHelper.PickPhotoAsync() : null;
        // Cancelling the sheet, or a picker or conversion that yields nothing, leaves the current
        // image and the button state unchanged.
        if (photo != null && photo.TryGetImageSource(out var image))
            Image = image;
        IsBusy = false;
    });

    private DelegateCommand _confirmAttachCommand;
    public DelegateCommand ConfirmAttachCommand => _confirmAttachCommand ??= new DelegateCommand(async () =>
        await _navigationService.PopAsync(new NavigationParameters { { "KeyAttachImage", new List<AttachedImageModel> { new() { Image = Image } } } }));

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.PopAsync());
}
