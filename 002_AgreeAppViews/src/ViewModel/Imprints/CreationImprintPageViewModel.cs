using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using NavigationMode = Prism.Navigation.NavigationMode;

namespace AgreeApp.Views.ViewModel.Imprints;

/// <summary>
/// 印影作成: a seal drawn by hand on the signature pad, which opens over this page, or made from
/// text. The page's preview of the seal is rendered to an image, which is registered with the
/// text as its file name.
/// </summary>
public class CreationImprintPageViewModel : ImprintRegisterViewModelBase
{
    private readonly ISignaturePadService _signaturePadService;

    public CreationImprintPageViewModel(INavigationService navigationService, ISignatureService signatureService,
        IPageDialogService pageDialogService, IAnalyticsService analyticsService, ISignaturePadService signaturePadService)
        : base(navigationService, signatureService, pageDialogService, analyticsService)
    {
        _signaturePadService = signaturePadService;
    }

    /// <summary>
    /// The pad in seal mode closes itself and this page once the seal is registered; its button
    /// closes only itself, leaving the text on this page.
    /// </summary>
    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        if (parameters.GetValue<NavigationMode>(KnownNavigationParameters.NavigationMode) != NavigationMode.New || _signaturePadService.IsSignaturePadAlive())
            return;
        await _signaturePadService.Open(new NavigationParameters
        {
            { ParameterKey.KeyTedToSignaturePad, true },
            { ParameterKey.KeyRequireUpdateDefaultImprint, parameters.GetValue<bool>(ParameterKey.KeyRequireUpdateDefaultImprint) },
        });
    }

    private string _imprintText;
    public string ImprintText
    {
        get => _imprintText;
        set { SetProperty(ref _imprintText, value); RaisePropertyChanged(nameof(EnabledDone)); }
    }

    public bool EnabledDone => !string.IsNullOrWhiteSpace(ImprintText);

    private DelegateCommand<View> _doneCommand;
    /// <summary>
    /// The parameter is the preview of the seal.
    /// </summary>
    public DelegateCommand<View> DoneCommand => _doneCommand ??= new DelegateCommand<View>(async preview => await RunOnceAsync(async () =>
    {
        if (!EnabledDone)
            return;

        var image = _platformInfoService.RenderIImage(preview);
        await RegisterAsync(image, await Base64Utilities.ImageSourceToBase64(image), ImprintText.Trim(), "text_seal");
    }));
}
