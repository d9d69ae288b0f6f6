using System.Threading.Tasks;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;

namespace AgreeApp.Views.ViewModel.Imprints;

/// <summary>
/// 新たな印影を登録: a new imprint drawn or from text (the creation screen), a camera photo or a
/// library photo. What the creation screen registered is handed on back to the caller.
/// </summary>
public class RegisterImprintPageViewModel : ImprintRegisterViewModelBase, IMediaForeground
{
    public RegisterImprintPageViewModel(INavigationService navigationService, ISignatureService signatureService,
        IPageDialogService pageDialogService, IAnalyticsService analyticsService)
        : base(navigationService, signatureService, pageDialogService, analyticsService)
    {
    }

    private DelegateCommand _createImprintCommand;
    public DelegateCommand CreateImprintCommand => _createImprintCommand ??= new DelegateCommand(async () => await RunOnceAsync(() =>
        _navigationService.PushAsync<CreationImprintPageViewModel>(new NavigationParameters { { "KeyCreationImprintState", CreationImprintState.Normal } })));

    private DelegateCommand _takePhotoCommand;
    public DelegateCommand TakePhotoCommand => _takePhotoCommand ??= new DelegateCommand(async () => await RunOnceAsync(async () =>
        await RegisterPhotoAsync(await MediaPickerHelper.TakePhotoAsync(), "camera_seal")));

    private DelegateCommand _pickPhotoCommand;
    public DelegateCommand PickPhotoCommand => _pickPhotoCommand ??= new DelegateCommand(async () => await RunOnceAsync(async () =>
        await RegisterPhotoAsync(await MediaPickerHelper.PickPhotoAsync(), "image_seal")));

    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        if (parameters.TryGetValue<ImageSource>("KeyImprintToSelectImprintPage", out var image) || parameters.TryGetValue(ParameterKey.KeyFromToSignaturePad, out image))
        {
            await _navigationService.PopAsync(new NavigationParameters
            {
                { "KeyImprintToSelectImprintPage", image },
                { ParameterKey.KeyImprintToSelectId, parameters.GetValue<string>(ParameterKey.KeyImprintToSelectId) },
            });
        }
    }

    /// <summary>
    /// A cancelled pick (null) registers nothing; the photo is turned upright before it is sent.
    /// </summary>
    private async Task RegisterPhotoAsync(MediaFile photo, string sealKind)
    {
        if (photo != null && photo.TryGetImageSource(out var image))
        {
            await RegisterAsync(image, _platformInfoService.AdjsutOrentionImageWithExtensionFile(photo.ImageBase64), "noname", sealKind);
        }
    }
}
