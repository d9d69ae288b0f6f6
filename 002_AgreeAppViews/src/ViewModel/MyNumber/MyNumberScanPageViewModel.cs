using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.YourSign;
using AgreeApp.Views.Page.MyNumber;
using Prism.Navigation;
using NavigationMode = Prism.Navigation.NavigationMode;

namespace AgreeApp.Views.ViewModel.MyNumber;

/// <summary>
/// マイナンバースキャン: the card held to the reader checks the PIN ("KeyMyNumberPin"). A right PIN
/// goes on to the confirmation with the card's PersonalInfo ("KeyPersonalInfo"); a wrong PIN or a
/// locked card goes back to the PIN entry with "KeyMyNumberPinResult".
/// </summary>
public class MyNumberScanPageViewModel : MyNumberViewModelBase
{
    private readonly INfcScannerService _nfcScannerService;
    private readonly IYourSignPlatformService _yourSignPlatformService;

    public MyNumberScanPageViewModel(INavigationService navigationService, INfcScannerService nfcScannerService,
        IYourSignPlatformService yourSignPlatformService) : base(navigationService)
    {
        _nfcScannerService = nfcScannerService;
        _yourSignPlatformService = yourSignPlatformService;
    }

    private MyNumberScanPage Page => GetOwnerPage?.Invoke() as MyNumberScanPage;

    public bool VisibleScanBox => true;

    public string TitleScanText => AppResources.MyNumberScan_ScanTitle;

    public bool VisibleTitleScanText => true;

    private string _descriptionScanText = AppResources.MyNumberScan_Description;
    public string DescriptionScanText { get => _descriptionScanText; set => SetProperty(ref _descriptionScanText, value); }

    public bool VisibleDescriptionScanText => true;

    public string CancelScanText => AppResources.Cancel;

    public bool VisibleCancelScanText => true;

    /// <summary>False while the card is being read: back is blocked.</summary>
    private bool _swipeEnabled = true;
    public bool SwipeEnabled { get => _swipeEnabled; set => SetProperty(ref _swipeEnabled, value); }

    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // Back from the confirmation: the card is read again after the PIN.
        if (parameters.GetValue<NavigationMode>(KnownNavigationParameters.NavigationMode) == NavigationMode.Back)
            await _navigationService.PopAsync();
        else
            _nfcScannerService.OnMessageReceived += OnMessageReceived;
    }

    public override void Destroy()
    {
        _nfcScannerService.OnMessageReceived -= OnMessageReceived;
        base.Destroy();
    }

    public Task GoToMyNumberConfirm() =>
        _navigationService.PushAsync<MyNumberConfirmPageViewModel>(Forward("KeyPersonalInfo", _yourSignPlatformService.PersonalInfo));

    private async void OnMessageReceived(object tag, NfcTagTypeEventArgs nfcTagTypeEventArgs)
    {
        // The individual-number card is an NFC type B card.
        if (nfcTagTypeEventArgs?.TechList?.Any(tech => tech.EndsWith("NfcB")) != true)
        {
            DescriptionScanText = AppResources.MyNumberScan_NotTypeB;
            await Page.AnimateScanNotTypeBAndroid();
            return;
        }
        _nfcScannerService.OnMessageReceived -= OnMessageReceived;
        SwipeEnabled = false;
        DescriptionScanText = AppResources.MyNumberScan_Description;
        Page.ResetLayoutScanAndroid();
        _yourSignPlatformService.ValidatePasswordOfSignature(tag, _parameters.GetValue<string>("KeyMyNumberPin"), OnPasswordValidated);
    }

    private async void OnPasswordValidated(string exceptionMessage, ValidatePasswordResult result)
    {
        if (result == ValidatePasswordResult.SUCCESS)
        {
            // The page goes on to GoToMyNumberConfirm when its animation ends.
            await Page.AnimateScanSucceed();
            return;
        }
        await Page.AnimateScanFailed();
        if (result is ValidatePasswordResult.UNEXPECTED or ValidatePasswordResult.BROKEN)
        {
            // Not read: the card may be held again.
            DescriptionScanText = exceptionMessage ?? AppResources.MyNumberScan_Failed;
            SwipeEnabled = true;
            _nfcScannerService.OnMessageReceived += OnMessageReceived;
            return;
        }
        await _navigationService.PopAsync(new NavigationParameters { { "KeyMyNumberPinResult", result } });
    }
}
