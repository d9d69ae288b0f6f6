/*
 * Takes the signing PIN and passes it forward to the scan page, which checks it on the card. When
 * the scan page returns a ValidatePasswordResult, OnNavigatedTo either shows the tries left or
 * switches to a locked state. In the locked state the entry is hidden, the texts change, and the
 * bottom button closes the card flow. The bottom button's enabled state depends on both the PIN
 * and the locked state, so the setters of both raise IsEnableBottomButton.
 */
using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Service.Interfaces.YourSign;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.MyNumber;

/// <summary>
/// 署名用電子証明書の暗証番号: the PIN goes on to the scan ("KeyMyNumberPin"), which checks it on the card.
/// Back from the scan with "KeyMyNumberPinResult": a wrong PIN shows the tries left; a locked card
/// hides the entry and its button closes the card flow.
/// </summary>
public class MyNumberPasswordPageViewModel : MyNumberViewModelBase
{
    private const string IconShowPin = "show_password";
    private const string IconHidePin = "hide_password";

    public MyNumberPasswordPageViewModel(INavigationService navigationService) : base(navigationService)
    {
    }

    private string _pin;
    public string Pin
    {
        get => _pin;
        set
        {
            SetProperty(ref _pin, value);
            RaisePropertyChanged(nameof(IsEnableBottomButton));
        }
    }

    private bool _isPassword = true;
    public bool IsPassword
    {
        get => _isPassword;
        set
        {
            SetProperty(ref _isPassword, value);
            RaisePropertyChanged(nameof(SourceIconShowPin));
        }
    }

    /// <summary>
    /// While the PIN is masked the "show" icon appears; tapping it reveals the PIN.
    /// </summary>
    public ImageSource SourceIconShowPin => IsPassword ? IconShowPin : IconHidePin;

    private DelegateCommand _showPinCommand;
    public DelegateCommand ShowPinCommand => _showPinCommand ??= new DelegateCommand(() => IsPassword = !IsPassword);

    private string _textTitle = AppResources.MyNumberPassword_Title;
    public string TextTitle { get => _textTitle; set => SetProperty(ref _textTitle, value); }

    private string _textDescription = AppResources.MyNumberPassword_Description;
    public string TextDescription { get => _textDescription; set => SetProperty(ref _textDescription, value); }

    /// <summary>False once the card is locked.</summary>
    private bool _visibleEnterPin = true;
    public bool VisibleEnterPin
    {
        get => _visibleEnterPin;
        set
        {
            SetProperty(ref _visibleEnterPin, value);
            RaisePropertyChanged(nameof(EnableEty));
            RaisePropertyChanged(nameof(IsEnableBottomButton));
        }
    }

    /// <summary>
    /// The entry is enabled exactly when it is visible, so a locked card disables it too.
    /// </summary>
    public bool EnableEty => VisibleEnterPin;

    private bool _visibleWrongPin;
    public bool VisibleWrongPin { get => _visibleWrongPin; set => SetProperty(ref _visibleWrongPin, value); }

    private bool _visibleForgetPass;
    public bool VisibleForgetPass { get => _visibleForgetPass; set => SetProperty(ref _visibleForgetPass, value); }

    private string _bottomButtonText = AppResources.Next;
    public string BottomButtonText { get => _bottomButtonText; set => SetProperty(ref _bottomButtonText, value); }

    /// <summary>
    /// Example: locked gives true, so the Close button works with no PIN. Unlocked with an empty
    /// PIN gives false. Unlocked with "1234" gives true.
    /// </summary>
    public bool IsEnableBottomButton => !VisibleEnterPin || !string.IsNullOrEmpty(Pin);

    private DelegateCommand _forgetPinCommand;
    public DelegateCommand ForgetPinCommand => _forgetPinCommand ??= new DelegateCommand(async () =>
        await OpenUrl(_navigationService, UrlConfig.MyNumberHelpLink));

    private DelegateCommand _bottomButtonCommand;
    public DelegateCommand BottomButtonCommand => _bottomButtonCommand ??= new DelegateCommand(async () =>
    {
        // When locked, the page pops with "KeyMyNumberClose". The intro page sees that key and
        // pops itself, which leaves the card flow.
        if (!VisibleEnterPin)
            await _navigationService.PopAsync(new NavigationParameters { { "KeyMyNumberClose", true } });
        else if (IsEnableBottomButton)
            await _navigationService.PushAsync<MyNumberScanPageViewModel>(Forward("KeyMyNumberPin", Pin));
    });

    public override void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);
        // Runs only when the scan page returns a result; the first display of the page changes
        // nothing.
        if (!parameters.TryGetValue<ValidatePasswordResult>("KeyMyNumberPinResult", out var result))
            return;
        // After any result the PIN is cleared, so it must be typed again, and the forgot-PIN link
        // is shown.
        Pin = null;
        VisibleForgetPass = true;
        if (result is ValidatePasswordResult.LOCKED or ValidatePasswordResult.ALREADY_LOCKED)
        {
            // The chained assignment hides both the entry and the wrong-PIN message.
            VisibleEnterPin = VisibleWrongPin = false;
            TextTitle = AppResources.MyNumberPassword_LockedTitle;
            TextDescription = AppResources.MyNumberPassword_LockedDescription;
            BottomButtonText = AppResources.Close;
            return;
        }
        VisibleWrongPin = true;
        // The tries left shown are the negated enum value; for example, a result whose value is -2
        // shows 2. The locked states returned earlier and never reach this line.
        TextDescription = string.Format(AppResources.MyNumberPassword_TriesLeft, -(int)result);
    }
}
