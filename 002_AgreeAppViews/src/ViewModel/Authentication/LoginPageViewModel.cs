/*
 * View model for the login screen. Password, biometric and SAML logins all check the id first.
 * Password and biometric logins go through LoginAsync, which records the trimmed id, calls the
 * login API, then either asks for a two-factor code or runs ContinueLoginAsync. ContinueLoginAsync
 * is static and resolves its services from the container, so other screens can finish a login the
 * same way. IsBusy guards the commands against a second tap while one runs. OnNavigatedTo fills in
 * credentials from incoming parameters, decides whether biometric login is shown, then releases
 * WaitUntilReadyAsync.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.ApiDefinitions.SamlAuthentication;
using AgreeApp.Logics.ApiDefinitions.Verification;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.EmailVerification;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.FirebaseRemoteConfig;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Logics.Service.Interfaces.SamlAuthentication;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Authentication;

/// <summary>
/// ログイン画面: login id and password, SAML, biometric login and the forgot-password link.
/// </summary>
public class LoginPageViewModel : ViewModelBase
{
    /// <summary>
    /// Storage key of the biometric-login switch (生体認証ログイン設定).
    /// </summary>
    public const string BiometricEnabledKey = "IsEnabledBiometric";

    private readonly INavigationService _navigationService;
    private readonly IAuthenticateService _authenticateService;
    private readonly ISamlAuthenticationService _samlAuthenticationService;
    private readonly IStorageService _storageService;
    private readonly IExtendedPageDialogService _pageDialogService;
    private readonly IBiometricAuthenticationService _biometricAuthenticationService;
    private readonly IAnalyticsService _analyticsService;
    /// <summary>
    /// Completed in OnNavigatedTo once the credentials and the biometric flag are set;
    /// WaitUntilReadyAsync hands out its task.
    /// </summary>
    private readonly TaskCompletionSource _readyTcs = new();

    /// <summary>
    /// Starts from the session's last login id, so the entry is prefilled before any navigation.
    /// </summary>
    private string _userId = UserSession.Instance.CurrentLastLoginId;
    public string UserId
    {
        get => _userId;
        set => SetProperty(ref _userId, value);
    }

    private string _password;
    public string Password
    {
        get => _password;
        set => SetProperty(ref _password, value);
    }

    private bool _visibleBiometricLogin;
    public bool VisibleBiometricLogin
    {
        get => _visibleBiometricLogin;
        set => SetProperty(ref _visibleBiometricLogin, value);
    }

    private DelegateCommand _loginCommand;
    /// <summary>
    /// Uses the typed password and tags the analytics login as normal.
    /// </summary>
    public DelegateCommand LoginCommand => _loginCommand ??= new DelegateCommand(async () => await LoginAsync(Password, FireBaseConstants.LoginNormal));

    private DelegateCommand _biometricLoginCommand;
    /// <summary>
    /// After the device check, logs in with the password kept for the entered id.
    /// </summary>
    public DelegateCommand BiometricLoginCommand => _biometricLoginCommand ??= new DelegateCommand(async () =>
    {
        // The IsBusy and id checks run before the secure-storage read, and LoginAsync repeats
        // them.
        if (IsBusy || !await CheckUserIdAsync())
            return;

        // The password is read under the id exactly as typed, without trimming.
        var password = await _storageService.GetSecureAsync<string>(UserId);
        // If no password is stored, the command ends silently with no prompt or message.
        if (string.IsNullOrEmpty(password))
            return;

        var result = await _biometricAuthenticationService.Authenticate(AppResources.Login_BiometricButton,
            AppResources.Login_BiometricDescription, AppResources.Login_BiometricDescription, AppResources.Cancel);
        // A cancelled or failed prompt ends silently; only OK logs in.
        if (result == BiometricAuthenticationResult.OK)
        {
            await LoginAsync(password, FireBaseConstants.LoginBiometrics);
        }
    });

    private DelegateCommand _samlLoginCommand;
    /// <summary>
    /// Asks for a SAML request, keeps the id and token for the /saml/mobileApp link that ends the
    /// login, and opens the identity provider's page in the browser.
    /// </summary>
    public DelegateCommand SamlLoginCommand => _samlLoginCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy || !await CheckUserIdAsync())
            return;

        IsBusy = true;
        ShowBusyCursor();
        var samlAuthDto = await _samlAuthenticationService.GetSamlAuthRequest(new SamlAuthRequest { LoginId = UserId }, CancellationToken.None);
        HideBusyCursor();
        // Both a success status and a non-null result are needed before anything is stored or
        // opened.
        if (samlAuthDto.IsStatusOk && samlAuthDto.Result != null)
        {
            await _storageService.SetSecureAsync("SamlLoginId", UserId);
            await _storageService.SetSecureAsync("SamlToken", samlAuthDto.Result.SamlToken);
            await OpenUrl(_navigationService, samlAuthDto.Result.LoginUrl);
        }
        else if (samlAuthDto.ConnectionResult == ConnectionResult.Succeeded)
        {
            // This call keeps the raw response (no HTTP status code), so its error is shown here.
            await _pageDialogService.DisplayAlertAsync("", samlAuthDto.Description, null, AppResources.CloseDialogButton);
        }
        // A failed connection falls through here with no dialog, and IsBusy is still cleared.
        IsBusy = false;
    });

    private DelegateCommand _forgotPasswordCommand;
    public DelegateCommand ForgotPasswordCommand => _forgotPasswordCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy)
            return;

        IsBusy = true;
        // Passes the id as typed, possibly empty, to prefill the address on the reset form.
        await _navigationService.PushAsync<MailSendConfirmationPageViewModel>(new NavigationParameters { { "ForgotPasswordSendMail", UserId } });
        IsBusy = false;
    });

    public LoginPageViewModel(INavigationService navigationService, IAuthenticateService authenticateService,
        ISamlAuthenticationService samlAuthenticationService, IStorageService storageService,
        IExtendedPageDialogService pageDialogService, IBiometricAuthenticationService biometricAuthenticationService,
        IAnalyticsService analyticsService)
    {
        _navigationService = navigationService;
        _authenticateService = authenticateService;
        _samlAuthenticationService = samlAuthenticationService;
        _storageService = storageService;
        _pageDialogService = pageDialogService;
        _biometricAuthenticationService = biometricAuthenticationService;
        _analyticsService = analyticsService;
    }

    /// <summary>
    /// Completes once the page has taken its navigation parameters, so a page can be pushed from it.
    /// </summary>
    public Task WaitUntilReadyAsync() => _readyTcs.Task;

    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);

        // Each of these carries the login id and password to fill in.
        foreach (var key in new[] { "MailVerificationExistedUserName", "AutoLoginFailed", "MailVerificationProcess" })
        {
            // If more than one key is present, the last one in the array wins, since each match
            // overwrites both fields.
            if (parameters.TryGetValue<KeyValuePair<string, string>>(key, out var credentials))
            {
                UserId = credentials.Key;
                Password = credentials.Value;
            }
        }

        // Shown only when the device supports biometrics, has them available, and the stored
        // switch is on; the switch defaults to false.
        VisibleBiometricLogin = _biometricAuthenticationService.IsSupported() && _biometricAuthenticationService.IsAvailable()
            && await _storageService.GetOrCreateAsync(BiometricEnabledKey, false);
        // TrySetResult rather than SetResult, so a second OnNavigatedTo does not throw on the
        // completed task; it is released before the pushes below.
        _readyTcs.TrySetResult();

        // A maintenance notice takes precedence; the SAML URL is opened only when no
        // ServerReleaseInfo arrived.
        if (parameters.TryGetValue<ServerReleaseDto>("ServerReleaseInfo", out var serverReleaseDto))
        {
            await _navigationService.PushAsync<MaintenancePopupPageViewModel>(new NavigationParameters { { "ServerReleaseInfo", serverReleaseDto } });
        }
        else if (parameters.TryGetValue<string>("OpenUrlSamlAuthentication", out var url))
        {
            await OpenUrl(_navigationService, url);
        }
    }

    private async Task<bool> CheckUserIdAsync()
    {
        // Whitespace-only ids count as empty.
        if (!string.IsNullOrWhiteSpace(UserId))
            return true;

        await _pageDialogService.DisplayAlertAsync("", AppResources.Login_EmptyIdMessage, null, AppResources.CloseDialogButton);
        return false;
    }

    private async Task LoginAsync(string password, string method)
    {
        // Checked again here because the biometric path calls this after its own checks and the
        // prompt.
        if (IsBusy || !await CheckUserIdAsync())
            return;

        IsBusy = true;
        ShowBusyCursor();
        // Trimmed before use, so " abc " is stored and sent as "abc".
        var loginId = UserId.Trim();
        // Saved before the request, so even a rejected login prefills this id next time.
        UserSession.Instance.SetLastLoginId(loginId);
        var loginDto = await _authenticateService.Login(new LoginRequest { Email = loginId, Password = password }, CancellationToken.None);
        HideBusyCursor();
        // A success status with no result is treated as an error as well.
        if (!loginDto.IsStatusOk || loginDto.Result == null)
        {
            await ProcessErrorAsync(loginDto);
        }
        else
        {
            // Logged once the server accepts the password, before any two-factor step.
            _analyticsService.LogLogin(method);
            if (loginDto.Result.IsTwoFactorAuth == IsTwoFactorAuth.Required)
            {
                // Carries the trimmed id and the password on to the two-factor screen.
                await _navigationService.PushAsync<TwoFactorAuthPageViewModel>(new NavigationParameters
                {
                    { "TwoFactorAuth", new KeyValuePair<string, string>(loginId, password) },
                });
            }
            else
            {
                await ContinueLoginAsync(this, _navigationService, loginId, password, loginDto.Result);
            }
        }
        // Cleared only after navigation returns, so other commands stay blocked meanwhile.
        IsBusy = false;
    }

    /// <summary>
    /// After a login the server accepted (with its two-factor code if one was asked): keeps the
    /// session, then sends the verification mail for an unverified e-mail, or, after the version
    /// check, runs the document-sync step when needed and goes home.
    /// </summary>
    internal static async Task ContinueLoginAsync(ViewModelBase viewModel, INavigationService navigationService, string loginId, string password, Result result)
    {
        // This method is static, so services come from the container rather than fields; the
        // caller's view model is used only for error handling.
        var storageService = Ioc.Current.Resolve<IStorageService>();
        var authenticateService = Ioc.Current.Resolve<IAuthenticateService>();
        var pageDialogService = Ioc.Current.Resolve<IExtendedPageDialogService>();
        // The session is stored before any branch below runs.
        await NavigationShortcuts.SetLoginSessionAsync(loginId, password, null, result, storageService);
        // Sync is needed only when the documents are not yet synced and automatic storage is on;
        // if either condition is false, the flag is false.
        MemoryStorage.Instance.NeedSyncDocument = result.IsSyncedDocuments == IsSyncDocument.NotSynced
            && result.IsAutoLinkDocument == IsAutoLinkDocument.AutomaticStorageOn;

        // An unverified e-mail takes precedence over the version check, the sync and going home.
        if (result.IsAuthEmail == IsAuthEmail.Unauthenticated)
        {
            var mailSendDto = await Ioc.Current.Resolve<IEmailVerificationService>().SendMail(new MailSendRequest(), CancellationToken.None);
            if (!mailSendDto.IsStatusOk)
            {
                await viewModel.ProcessErrorAsync(mailSendDto);
                // A failed send shows the error on the calling view model and stops without
                // navigating.
                return;
            }
            await navigationService.PushAsync<MailSendCompletedPageViewModel>(new NavigationParameters
            {
                { "MailVerificationProcess", new KeyValuePair<string, string>(loginId, password) },
            });
            return;
        }

        // A required update stops the login here, before the sync or home.
        if (await NavigationShortcuts.CheckNewAppVersion(authenticateService, pageDialogService) == IsNewVersionRequired.Required)
            return;

        if (MemoryStorage.Instance.NeedSyncDocument)
        {
            // The sync step reuses the two-factor screen with "SyncDocs" and a null password.
            await navigationService.PushAsync<TwoFactorAuthPageViewModel>(new NavigationParameters
            {
                { "SyncDocs", new KeyValuePair<string, string>(loginId, null) },
            });
            return;
        }

        // Reached only when the e-mail is verified, no update is required and no sync is needed.
        await NavigationShortcuts.GoToHomePageAsync(loginId, storageService, pageDialogService, Ioc.Current.Resolve<IPlatformInfoService>(),
            Ioc.Current.Resolve<IBiometricAuthenticationService>(), authenticateService, Ioc.Current.Resolve<ISignatureService>());
    }
}
