/*
 * Reads and writes the biometric-login flag that LoginPageViewModel keeps under
 * BiometricEnabledKey. InitializeAsync loads the stored value before _isLoaded is set, so that
 * first assignment is not saved back. After that, each change of the switch starts SaveAsync
 * without awaiting it. Switching on runs a biometric prompt and stores true only when the prompt
 * returns OK; switching off is stored at once.
 */
using System.Threading.Tasks;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Views.ViewModel.Authentication;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Settings;

/// <summary>
/// 生体認証ログイン設定: the switch the login page reads. Turning it on takes a successful
/// biometric check first; a failed or cancelled check leaves it off.
/// </summary>
public class FaceIDSettingPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IStorageService _storageService;
    private readonly IBiometricAuthenticationService _biometricAuthenticationService;
    /// <summary>
    /// False while the stored value is being applied, which stops the setter from prompting or
    /// saving during InitializeAsync.
    /// </summary>
    private bool _isLoaded;

    public FaceIDSettingPageViewModel(INavigationService navigationService, IStorageService storageService,
        IBiometricAuthenticationService biometricAuthenticationService)
    {
        _navigationService = navigationService;
        _storageService = storageService;
        _biometricAuthenticationService = biometricAuthenticationService;
    }

    private bool _isEnabledBiometric;
    public bool IsEnabledBiometric
    {
        get => _isEnabledBiometric;
        set
        {
            if (SetProperty(ref _isEnabledBiometric, value) && _isLoaded)
            {
                _ = SaveAsync(value);
            }
        }
    }

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.GoBackAsync());

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        IsEnabledBiometric = await _storageService.GetOrCreateAsync(LoginPageViewModel.BiometricEnabledKey, false);
        _isLoaded = true;
    }

    private async Task SaveAsync(bool enabled)
    {
        IsBusy = true;
        if (enabled && await _biometricAuthenticationService.Authenticate(AppResources.GeneralSettings_FaceID, AppResources.FaceIDSetting_Description,
                AppResources.FaceIDSetting_Description, AppResources.Cancel) != BiometricAuthenticationResult.OK)
        {
            // The field is reset directly rather than through the property, so the setter does not
            // start another SaveAsync. Raising the change moves the switch back to off.
            _isEnabledBiometric = false;
            RaisePropertyChanged(nameof(IsEnabledBiometric));
        }
        else
        {
            await _storageService.SetAsync(LoginPageViewModel.BiometricEnabledKey, enabled);
        }
        IsBusy = false;
    }
}
