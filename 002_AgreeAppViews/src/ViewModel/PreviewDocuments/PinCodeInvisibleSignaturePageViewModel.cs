/*
 * Asks for the signer's PIN before an invisible signature. DoneCommand checks it through the
 * profile service's AuthPinCode. A valid PIN is stored in MemoryStorage, which also prefills the
 * box the next time this page opens. The page then pops back with
 * "KeyPinCodeValidatedInvisibleSignature".
 */
using AgreeApp.Logics.ApiDefinitions.Profile;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Util;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.PreviewDocuments;

/// <summary>
/// 暗号化署名なし画面: the signer's PIN (/sp/user/authPinCode) confirms an invisible signature;
/// a valid PIN is kept for the session and reported to the preview (KeyPinCodeValidatedInvisibleSignature).
/// </summary>
public class PinCodeInvisibleSignaturePageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IProfileService _profileService;

    public PinCodeInvisibleSignaturePageViewModel(INavigationService navigationService, IProfileService profileService)
    {
        _navigationService = navigationService;
        _profileService = profileService;
        // Prefilled with the PIN kept by an earlier successful check.
        PinCode = MemoryStorage.Instance.PinCode;
    }

    private string _pinCode;
    public string PinCode
    {
        get => _pinCode;
        set
        {
            SetProperty(ref _pinCode, value);
            // Any edit hides the warning, so it only stands for the PIN that was just rejected.
            VisibleInvalidPinCode = false;
        }
    }

    private bool _visibleInvalidPinCode;
    public bool VisibleInvalidPinCode { get => _visibleInvalidPinCode; set => SetProperty(ref _visibleInvalidPinCode, value); }

    private DelegateCommand _doneCommand;
    public DelegateCommand DoneCommand => _doneCommand ??= new DelegateCommand(async () =>
    {
        // An empty PIN is not sent, and taps are ignored while a check is running.
        if (IsBusy || string.IsNullOrEmpty(PinCode)) return;
        IsBusy = true;
        ShowBusyCursor();
        var result = await _profileService.AuthPinCode(new UserAuthPinCodeRequest { PinCode = PinCode }, CancellationToken.None);
        HideBusyCursor();
        // A failed connection matches none of the three branches: it only clears IsBusy and leaves
        // the page open for another try. An error status goes to ProcessErrorAsync. A successful
        // call whose result is not Valid shows the warning.
        if (result.ConnectionResult == ConnectionResult.Succeeded && !result.IsStatusOk)
            await ProcessErrorAsync(result);
        else if (result.ConnectionResult == ConnectionResult.Succeeded && result.Result != AuthPinCodeResult.Valid)
            VisibleInvalidPinCode = true;
        else if (result.ConnectionResult == ConnectionResult.Succeeded)
        {
            // Kept only after the server accepted it, so the prefill never holds a rejected PIN.
            MemoryStorage.Instance.PinCode = PinCode;
            await _navigationService.PopAsync(new NavigationParameters { { "KeyPinCodeValidatedInvisibleSignature", true } });
        }
        IsBusy = false;
    });

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.PopAsync());
}
