/*
 * Collects a photo of each side of the licence, keeping both its preview and its base64 text;
 * checking is allowed only once both base64 strings are set. The front is checked first, and the
 * back only after the front comes back Completed. The last reply decides what happens. A reply
 * over the limit records that in DriverLicenseVerificationState and shows the all-failed popup,
 * Completed pushes the success popup, any other reply shows ProcedureFailed, and a failed call
 * adds nothing more. When navigation returns with KeyDriverLicenseSucceed, the page pops itself
 * and passes that on.
 */
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Model;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 運転免許証確認画面: photos of the front and back of the signer's driver's licence go to
/// /sp/envelope/licenseFormatCheck; the result popup then returns to signing or, when every
/// attempt has failed, to the document list.
/// </summary>
public class DriverLicenseVerificationPageViewModel : ViewModelBase, IMediaForeground
{
    private readonly INavigationService _navigationService;
    private readonly IEnvelopeService _envelopeService;
    private readonly IPageDialogService _pageDialogService;
    private DocumentManagementModel _documentInfo;
    private SignerInfoModel _signerInfo;
    /// <summary>
    /// Base64 text of each side's photo, sent as ImageData; each stays null until that side is set.
    /// </summary>
    private string _frontBase64, _backBase64;

    public DriverLicenseVerificationPageViewModel(INavigationService navigationService, IEnvelopeService envelopeService, IPageDialogService pageDialogService)
    {
        _navigationService = navigationService;
        _envelopeService = envelopeService;
        _pageDialogService = pageDialogService;
    }

    private ImageSource _frontImage;
    public ImageSource FrontImage { get => _frontImage; set => SetProperty(ref _frontImage, value); }

    private ImageSource _backImage;
    public ImageSource BackImage { get => _backImage; set => SetProperty(ref _backImage, value); }

    public bool EnabledCheck => _frontBase64 != null && _backBase64 != null;

    private string _errorMessage;
    public string ErrorMessage { get => _errorMessage; set => SetProperty(ref _errorMessage, value); }

    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // KeyDriverLicenseSucceed is also the key this page pushes the success popup with. When it
        // is present, the page pops itself and hands true back to the page below instead of
        // loading its data.
        if (parameters.ContainsKey("KeyDriverLicenseSucceed"))
        {
            await _navigationService.PopAsync(new NavigationParameters { { "KeyDriverLicenseSucceed", true } });
            return;
        }
        // The ??= keeps the first values, so a later navigation to this page without these keys
        // does not clear them.
        _documentInfo ??= parameters.GetValue<DocumentManagementModel>("KeyDocumentInfo");
        _signerInfo ??= parameters.GetValue<SignerInfoModel>("KeySignerInfo");
        // If the limit has already been reached, the all-failed popup is shown on arrival, before
        // any photo is taken.
        if (DriverLicenseVerificationState.Instance.IsLimitAlreadyOver)
            await ShowFailedAllAsync();
    }

    private DelegateCommand<string> _takePhotoCommand;
    /// <summary>Takes or picks the photo of one side ("Front" or "Back").</summary>
    public DelegateCommand<string> TakePhotoCommand => _takePhotoCommand ??= new DelegateCommand<string>(async surface =>
    {
        var answer = await _pageDialogService.DisplayActionSheetAsync(null, AppResources.Cancel, null, AppResources.TakeWithACamera, AppResources.SelectFromPhotoLibrary);
        var photo = answer == AppResources.TakeWithACamera ? await MediaPickerHelper.TakePhotoAsync()
            : answer == AppResources.SelectFromPhotoLibrary ? await MediaPickerHelper.PickPhotoAsync() : null;
        // Cancelling, or a photo that can't be used, leaves both sides as they were.
        if (photo == null || !photo.TryGetImageSource(out var image))
            return;
        // The command parameter is parsed as a DriverLicenseSurfaceType name, and any parsed value
        // other than Front fills the back side.
        if (Enum.Parse<DriverLicenseSurfaceType>(surface) == DriverLicenseSurfaceType.Front)
            (FrontImage, _frontBase64) = (image, photo.ImageBase64);
        else
            (BackImage, _backBase64) = (image, photo.ImageBase64);
        // Replacing a photo clears the error from an earlier check.
        ErrorMessage = null;
        RaisePropertyChanged(nameof(EnabledCheck));
    });

    private DelegateCommand _checkCommand;
    public DelegateCommand CheckCommand => _checkCommand ??= new DelegateCommand(async () =>
    {
        // Guards against a double tap and against a side that is still missing.
        if (IsBusy || !EnabledCheck) return;
        IsBusy = true;
        ShowBusyCursor();
        var front = await CheckAsync(DriverLicenseSurfaceType.Front, _frontBase64);
        // When the front's reply is null or not Completed, it stands in for the back's and the
        // back is never sent, so the branches below judge the front's result.
        var back = front?.IsDriverLicenseCheckedOk == IsDriverLicenseChecked.Completed ? await CheckAsync(DriverLicenseSurfaceType.Back, _backBase64) : front;
        HideBusyCursor();
        // The limit is tested before Completed, so a reply that reports the limit over leads to
        // the all-failed popup even when its side came back Completed.
        if (back != null && back.IsDriverLicenseCheckLimitOver == IsDriverLicenseCheckLimitOver.Yes)
        {
            DriverLicenseVerificationState.Instance.UpdateStateLimitAlreadyOver();
            await ShowFailedAllAsync();
        }
        else if (back?.IsDriverLicenseCheckedOk == IsDriverLicenseChecked.Completed)
            await _navigationService.PushAsync<DriverLicenseVerificationCompletedPopupPageViewModel>(new NavigationParameters { { "KeyDriverLicenseSucceed", true } });
        else if (back != null)
            ErrorMessage = AppResources.ProcedureFailed;
        // A null reply skips every branch, because CheckAsync has already dealt with its error;
        // only the busy flag is reset.
        IsBusy = false;
    });

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.PopAsync());

    /// <summary>One side's check; null when the call failed (its error is already shown).</summary>
    private async Task<EnvelopeLicenseFormatCheckDto> CheckAsync(DriverLicenseSurfaceType surface, string imageData)
    {
        var request = new EnvelopeLicenseFormatCheckRequest
        {
            EnvelopeId = _documentInfo?.EnvelopeId,
            EnvelopeSignerId = _signerInfo?.SignerId,
            EnvelopeSignToken = _signerInfo?.SignToken,
            SurfaceType = surface,
            ImageData = imageData,
        };
        // CancellationToken.None means the check runs to its end even if the page goes away.
        var result = await _envelopeService.CheckDriverLicenseFormat(request, new ParallelInfo { Index = (int)surface }, CancellationToken.None);
        // A connection that didn't succeed returns null without ProcessErrorAsync, while a reply
        // whose status is not OK goes through ProcessErrorAsync before null is returned.
        if (result.ConnectionResult != ConnectionResult.Succeeded)
            return null;
        if (result.IsStatusOk)
            return result;
        await ProcessErrorAsync(result);
        return null;
    }

    /// <summary>
    /// Pushed from two places: on arrival when the limit was already reached, and after a check
    /// that reached it.
    /// </summary>
    private Task ShowFailedAllAsync() => _navigationService.PushAsync<DriverLicenseVerificationCompletedPopupPageViewModel>(
        new NavigationParameters { { "KeyDriverLicenseFailedAll", true }, { "KeyReloadDataDriverLicenseFailedAll", true } });
}
