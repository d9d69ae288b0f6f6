using System.Threading.Tasks;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Logics.Util;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Settings;

/// <summary>
/// 基本設定: opens each setting screen by its navigation key. Biometric login is listed only where
/// the device supports it, the password change only for an ID/password login, and account deletion
/// only when the server allows it for this user.
/// </summary>
public class GeneralSettingsPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;

    public GeneralSettingsPageViewModel(INavigationService navigationService, IBiometricAuthenticationService biometricAuthenticationService)
    {
        _navigationService = navigationService;
        VisibleFaceID = biometricAuthenticationService.IsSupported();
    }

    public bool VisibleFaceID { get; }

    public bool VisibleChangePassword => MemoryStorage.Instance.TypeLogin == TypeLogin.LoginNormal;

    public bool VisibleDeleteAccount => MemoryStorage.Instance.IsDeletableAccount == IsDeletableAccount.Yes;

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.GoBackAsync());

    private DelegateCommand<string> _navigateCommand;
    /// <summary>
    /// The parameter is the setting screen's navigation key, e.g. "LanguageSettingPageViewModel".
    /// </summary>
    public DelegateCommand<string> NavigateCommand => _navigateCommand ??= new DelegateCommand<string>(async key =>
    {
        if (IsBusy)
            return;

        IsBusy = true;
        await _navigationService.NavigateAsync(key);
        IsBusy = false;
    });
}
