/*
 * Starts the app and handles incoming app links. OnInitialized migrates stored data, then blocks
 * while it sets the culture, runs new-install cleanup, and prepares the encryption key and date
 * formats. It then sets the REST dialog texts, opens the first page, and only after that marks
 * initialization as done. A link that arrives before that point is held and replayed afterwards.
 * Each link is first checked for server maintenance and then sent, by URI path, to the email
 * verification, password reset, registration auto-login or SAML login handler. These handlers
 * share the MemoryStorage singleton and RequestBase's static token state.
 */
using AgreeApp.Logics;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Views;
using AgreeApp.Views.Converters;
using AgreeApp.Views.Markup.Extension;
using Microsoft.Maui.Controls;
using Prism.Ioc;
using Prism.Navigation;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Web;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.ApiDefinitions.Verification;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Models;
using AgreeApp.Logics.Service;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Service.Interfaces.EmailVerification;
using AgreeApp.Logics.Service.Interfaces.FirebaseCrashlytics;
using AgreeApp.Logics.Service.Interfaces.FirebaseRemoteConfig;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Styles;
using AgreeApp.Views.ViewModel.Bases;
using Mopups.Interfaces;
using Mopups.Pages;
using Prism.Common;
using Prism.Services;
using AgreeApp.Views.ViewModel.Authentication;

namespace AgreeAppMaui;

public partial class App : Application
{
    /// <summary>
    /// Becomes true only as the last step of OnInitialized. Until then OnAppLinkRequestReceived
    /// stores its work in _pendingOnAppLinkRequestReceived instead of running it.
    /// </summary>
    private bool _isDoneOnInitialzed = false;
    private INavigationService _navigationService = null;
    /// <summary>
    /// Holds at most one deferred link handler. A second link that arrives before initialization
    /// replaces the first, so only the latest link is replayed.
    /// </summary>
    private Func<Task> _pendingOnAppLinkRequestReceived = null;
    /// <summary>
    /// VerifyEmailAsync cancels this source and replaces it on every call, so a verification still
    /// in flight is cancelled when a newer email link arrives.
    /// </summary>
    private CancellationTokenSource _verifyEmailCts = null;
    /// <summary>
    /// Replaced the same way on each RefreshToken call, so only the newest refresh request keeps a
    /// live token.
    /// </summary>
    private CancellationTokenSource _refreshTokenCts = null;
    public App()
    {
        
    }

    public async Task OnInitialized(INavigationService navigationService)
    {
        InitializeComponent();
        _navigationService = navigationService;

        // Migration runs first so that the culture, install-flag and encryption steps below read
        // keys from the migrated storage.
        await MirgateDataStorage();

        var storageService = ContainerLocator.Container.Resolve<IStorageService>();
        // The order inside this block matters. SetCulture must run before PrepareRestoredData,
        // because PrepareRestoredData writes HadLaunched as true and IsNewAppInstall then returns
        // false. PrepareEncryption must come after it, because a new install wipes secure storage
        // and a fresh key is generated. Wait blocks startup until all four steps finish, and an
        // exception from any of them surfaces here as an AggregateException.
        Task.Run(async () =>
        {
            await SetCulture(storageService);
            await PrepareRestoredData(storageService);
            await PrepareEncryption(storageService);
            await DateTimeFormatConverter.Instance.Initialize(storageService);
        }).Wait();

        // The localized texts are read after SetCulture has set AppResources.Culture, so the REST
        // dialogs use the chosen language.
        var pageDialogService = ContainerLocator.Container.Resolve<IRestFactory>();
        pageDialogService.Init(AppResources.RestDialogErrorMessage, AppResources.RestDialogTimeoutMessage, AppResources.RetryDialogButton, AppResources.CancelDialogButton, AppResources.RestDialogDefaultServerErrorMessage);

        await NavigationShortcuts.InitFirstPage(_navigationService);

        // Set only once the first page exists, so that a deferred link handler finds a page to
        // show loading on and to navigate from.
        _isDoneOnInitialzed = true;

        if (_pendingOnAppLinkRequestReceived != null)
        {
            await _pendingOnAppLinkRequestReceived();
        }
    }

    private async Task MirgateDataStorage()
    {
        // Ioc.Current may be null, and each migration is skipped when its service cannot be
        // resolved.
        var storageService = Ioc.Current?.Resolve<IStorageService>();
        if (storageService is not null)
        {
            await storageService.MigrateDataStorage();
        }

        var legacySecureService = Ioc.Current?.Resolve<ILegacySecureService>();
        if (legacySecureService is not null)
        {
            await legacySecureService.MigrateDataSecure();
        }
    }

    private async Task SetCulture(IStorageService storageService)
    {
        var platformInfoService = ContainerLocator.Container.Resolve<IPlatformInfoService>();
        var isNewInstall = await IsNewAppInstall(storageService);

        // Set language when first launch after a new install
        var osLang = platformInfoService.GetLanguageOSCurrent();
        // The OS language only selects between two cultures: "ja" gives ja-JP and every other
        // value gives en-US. For example, "fr" becomes en-US.
        string newInstalledLang = osLang switch
        {
            "ja" => "ja-JP",
            "en" => "en-US",
            _ => "en-US"
        };
        if (isNewInstall)
        {
            // On a new install the OS choice is stored as "ja" or "en", so later launches read it
            // back through the Language key below.
            await storageService.SetAsync("Language", osLang.Equals("ja") ? "ja" : "en");
        }

        // "ja" is the fallback when nothing is stored. Any stored value other than "ja" or "en"
        // throws, and that exception propagates out through the Wait in OnInitialized.
        var language = await storageService.GetOrCreateAsync("Language", "ja");
        var lang = language switch
        {
            "ja" => "ja-JP",
            "en" => "en-US",
            _ => throw new ArgumentOutOfRangeException($"Language: {language} was not supported yet")
        };
        // On a new install the culture comes from the OS mapping. On later launches it comes from
        // the stored Language value.
        var ci = isNewInstall ? new CultureInfo(newInstalledLang) : new CultureInfo(lang);
        Thread.CurrentThread.CurrentUICulture = ci;
        Thread.CurrentThread.CurrentCulture = ci;
        // Setting the process-wide defaults, not just this thread pool thread's culture, lets
        // threads that have no explicit culture pick it up.
        CultureInfo.DefaultThreadCurrentCulture = ci;
        CultureInfo.DefaultThreadCurrentUICulture = ci;

        // localized resource culture
        AppResources.Culture = ci;
    }

    private async Task PrepareEncryption(IStorageService storageService)
    {
        var encryptionService = ContainerLocator.Container.Resolve<IEncryptionService>();
        // An empty array is passed as the default, so both null and zero length mean that no key
        // has been saved yet.
        var keyStorage = await storageService.GetSecureOrCreateAsync("Encryption", new byte[] { });
        if (keyStorage == null || keyStorage.Length == 0)
        {
            // A fresh AES key and IV are generated and saved under two separate secure keys. Both
            // must be present on later launches for the else branch to succeed.
            using (Aes myAes = Aes.Create())
            {
                await storageService.SetSecureAsync("Encryption", myAes.Key);
                await storageService.SetSecureAsync("EncryptionVector", myAes.IV);
                encryptionService.Prepare(myAes.Key, myAes.IV);
            }
        }
        else
        {
            // If the key exists but the vector is missing, startup fails with the exception below
            // instead of encrypting with a wrong IV.
            byte[] iv = await storageService.GetSecureAsync<byte[]>("EncryptionVector");
            if (iv == null)
                throw new NullReferenceException(
                    "Check logic: Make sure to saved $EncryptionVector key before receiving the value of this key in secure storage!!!");
            encryptionService.Prepare(keyStorage, iv);
        }
    }

    private async Task PrepareRestoredData(IStorageService storageService)
    {
        var isNewInstall = await IsNewAppInstall(storageService);
        if (isNewInstall)
        {
            // When the launch flags say this is a new install, all secure entries are cleared.
            // This includes any earlier Encryption key, so PrepareEncryption creates a new one.
            storageService.RemoveAllSecure();
        }

        // The flag is written to both stores, so IsNewAppInstall returns false from now on unless
        // either store is later cleared.
        await storageService.SetAsync("HadLaunched", true);
        await storageService.SetSecureAsync("HadLaunched", true);
    }

    private async Task<bool> IsNewAppInstall(IStorageService storageService)
    {
        var isNewInstall = false;
        // The install is treated as new unless both stores hold true. For example, local true and
        // secure false counts as a new install.
        var launchedFromLocal = await storageService.GetOrCreateAsync("HadLaunched", false);
        var launchedFromSecure = await storageService.GetSecureOrCreateAsync("HadLaunched", false);
        var isAndroid = CommonUtilities.IsAndroidPlatform;
        if (!isAndroid)
        {
            // Outside Android this is the same condition as the Android branch: new unless both
            // flags are true.
            isNewInstall = !(launchedFromLocal && launchedFromSecure);
        }
        else
        {
            if (isAndroid)
            {
                isNewInstall = !launchedFromLocal || !launchedFromSecure;
            }
        }
        return isNewInstall;
    }

    /// <summary>
    /// Because this override is async void, its caller does not await it. The link work continues
    /// on its own after the first await.
    /// </summary>
    protected override async void OnAppLinkRequestReceived(Uri uri)
    {
        base.OnAppLinkRequestReceived(uri);
        if (!_isDoneOnInitialzed)
        {
            // The closure captures uri, so the replay after initialization handles this same link.
            _pendingOnAppLinkRequestReceived = async () =>
            {
                await OnAppLinkRequestReceivedAsync();
            };
            return;
        }

        await OnAppLinkRequestReceivedAsync();

        async Task OnAppLinkRequestReceivedAsync()
        {
            // Loading is shown on the page from GetShowingPage, which may be the signature pad
            // page rather than the main stack's page.
            var currentPage = GetShowingPage();
            var viewModelBase = currentPage?.BindingContext as ViewModelBase;
            viewModelBase?.ShowLoading();

            // A non-null result means the server is in maintenance. The maintenance flow replaces
            // path dispatch for this link.
            var serverReleaseDto = await CommonUtilities.CheckServerMaintenance();
            if (serverReleaseDto != null)
            {
                await ProcessMaintenance(serverReleaseDto);
                viewModelBase?.HideLoading();
                return;
            }

            // Only LocalPath is compared, with an exact ordinal string match. Any other path does
            // nothing except hide the loading indicator.
            switch (uri.LocalPath)
            {
                case "/email_authenticate":
                    await ProcessEmailAuthenticationLinkReceived(uri);
                    break;
                case "/password_change":
                    await ProcessForgotPasswordPath(uri);
                    break;
                case "/sp_login":
                    await ProcessNewAccountRegisteredPath(uri);
                    break;
                case "/saml/mobileApp":
                    await ProcessSamlAthenticationPath(uri);
                    break;
            }
            viewModelBase?.HideLoading();
        }
    }

    private Page GetShowingPage()
    {
        // A page reported by the signature pad service takes priority over the current page of
        // MainPage.
        var signaturePadService = ContainerLocator.Container.Resolve<ISignaturePadService>();
        var signaturePaPage = signaturePadService?.GetShowingPage();
        Page currentPage;
        if (signaturePaPage != null)
        {
            currentPage = signaturePaPage;
        }
        else
        {
            currentPage = MvvmHelpers.GetCurrentPage(MainPage);
        }
        return currentPage;
    }

    private async Task GoToAllDocsPageAsync()
    {
        var currentPage = GetShowingPage();
        var popupStack = ContainerLocator.Container.Resolve<IPopupNavigation>().PopupStack;
        // When any popup is open, the topmost popup (the last in the stack) supplies the view
        // model. Otherwise the current page's binding context is used.
        var viewModelBase = popupStack.Any() switch
        {
            true => popupStack.LastOrDefault().BindingContext as PopupViewModelBase,
            false => currentPage.BindingContext as ViewModelBase,
        };
        await viewModelBase.GoToAllDocsPageIfTokenAliveAsync();
    }

    private async Task ProcessEmailAuthenticationLinkReceived(Uri uri)
    {
        var authenticateService = ContainerLocator.Container.Resolve<IAuthenticateService>();
        var biometricAuthenticationService = ContainerLocator.Container.Resolve<IBiometricAuthenticationService>();
        var pageDialogService = ContainerLocator.Container.Resolve<IExtendedPageDialogService>();
        var signatureService = ContainerLocator.Container.Resolve<ISignatureService>();
        var platformInfoService = ContainerLocator.Container.Resolve<IPlatformInfoService>();
        // Email links are ignored while a user is already logged in, and also when the query is
        // empty.
        if (authenticateService.IsLoggedIn())
            return;

        if (string.IsNullOrWhiteSpace(uri.Query))
            return;

        // Query values are read by position, not by name: the first value is the username and the
        // second is the token. For example, ?a=user1&b=xyz gives user1 and xyz. A query with a
        // single parameter yields a null token, and the method returns.
        var username = HttpUtility.ParseQueryString(uri.Query)[0];
        var token = HttpUtility.ParseQueryString(uri.Query).Count > 1 ? HttpUtility.ParseQueryString(uri.Query)[1] : null;
        if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(token))
            return;

        // Execute background authentication (provides better UX 
        // than waiting for navigation stacks to sync): 
        var currentPage = NavigationShortcuts.GetCurrentPageOfMainStack();
        var viewModelBase = currentPage?.BindingContext as ViewModelBase;
        viewModelBase?.ShowLoading();

        var storageService = ContainerLocator.Container.Resolve<IStorageService>();
        // VerifyEmailAsync returns null after any failure, and it shows its own alert for those
        // failures.
        var mailConfirmationDto = await VerifyEmailAsync(username, token);
        if (mailConfirmationDto != null)
        {
            // When verification succeeds and the in-memory session can be resumed, this method
            // ends with the user already navigated to home or to sync.
            if (await ProcessContinueLoginWithDataFromMemory(username, mailConfirmationDto.ResponseTime,
                    currentPage, biometricAuthenticationService, authenticateService, storageService, pageDialogService,
                    signatureService, platformInfoService))
            {
                viewModelBase?.HideLoading();
                return;
            }

            // We have already handled the "Validated" state and need to clear the memory:
            MemoryStorage.Instance.Reset();
            
        }
        // Reached on failed verification and on a session that could not be resumed. The login
        // page gets the username and its stored password as a pair only when a password exists
        // under that username key.
        var param = new NavigationParameters();
        if (await ExistValidatedEmailAsync(storageService, username))
        {
            var password = await storageService.GetSecureAsync<string>(username);
            param.Add("MailVerificationExistedUserName", new KeyValuePair<string, string>(username, password));
        }

        await NavigationShortcuts.GoToLoginPageAsync(param);
        viewModelBase?.HideLoading();
    }

    // Trả về True nếu redirect đến HomePage: login với token trong bộ nhớ thành công hoặc đã login sẵn ở máy
    private async Task<bool> ProcessContinueLoginWithDataFromMemory(string userlogin, DateTime? currentTime, 
        Page currentPage, IBiometricAuthenticationService biometricAuthenticationService, 
        IAuthenticateService authenticateService, IStorageService storageService, IExtendedPageDialogService pageDialogService,
        ISignatureService signatureService, IPlatformInfoService platformInfoService)
    {
        // Resuming needs four things: a non-empty in-memory user id, a current login id equal to
        // the link's username, and both an expiration date and a server response time. If any one
        // is missing, the method returns false.
        var memoryStorage = MemoryStorage.Instance;
        if (memoryStorage is not null && !string.IsNullOrWhiteSpace(memoryStorage.UserId))
        {
            if (RequestBase.CurrentLoginId == userlogin)
            {
                if (RequestBase.CurrentExpirationDate.HasValue && currentTime.HasValue)
                {
                    // A response time at or after the expiry triggers a refresh. For example, a
                    // response at 10:05 with expiry at 10:00 refreshes. A failed refresh returns
                    // false, and the caller then resets memory and shows login.
                    if (currentTime.Value.CompareTo(RequestBase.CurrentExpirationDate.Value) >= 0)
                    {
                        // Try refreshing token first
                        var rs = await RefreshToken();
                        if (!rs)
                        {
                            return false;
                        }
                    }
                    // A required app update stops the resume, and the caller falls back to the
                    // login page.
                    if (await NavigationShortcuts.CheckNewAppVersion(authenticateService, pageDialogService) == IsNewVersionRequired.Required)
                    {
                        return false;
                    }
                    // When documents need syncing, the user goes to the two-factor page with the
                    // sync parameters. ProcessContinueLoginSyncWithState is passed as the callback
                    // to run after the sync finishes.
                    if (memoryStorage.NeedSyncDocument)
                    {
                        KeyValuePair<string, string?> syncDocParm = new KeyValuePair<string, string?>(userlogin, null);
                        Action goToRelatedPageAfterSynced = ProcessContinueLoginSyncWithState;
                        NavigationParameters navParam = new NavigationParameters();
                        navParam.Add("SyncDocs", syncDocParm);
                        navParam.Add("SyncDocsUserId", memoryStorage.UserId);
                        navParam.Add("SyncDocsPlanName", memoryStorage.PlanName);
                        navParam.Add("SyncDocsFinishLogin", goToRelatedPageAfterSynced);
                        await NavigationShortcuts
                            .GoToPageTargetWithPrefixLoginPage<TwoFactorAuthPageViewModel>(currentPage, navParam);
                        return true;
                    }
                    // Without a pending sync, the logged-in state is applied first and then the
                    // home page is opened.
                    ProcessContinueLoginSyncWithState();
                    await NavigationShortcuts.GoToHomePageAsync(userlogin, storageService, pageDialogService, platformInfoService, biometricAuthenticationService, authenticateService, signatureService);
                    return true;
                }
            }
        }

        return false;
    }

    private async Task<bool> ExistValidatedEmailAsync(IStorageService storageService, string username)
    {
        // Passwords are stored in secure storage with the username itself as the key.
        string currentPassword = await storageService.GetSecureAsync<string>(username);
        // On Android an empty result triggers migration of the legacy entry for just this
        // username, followed by a second read.
        if (CommonUtilities.IsAndroidPlatform && string.IsNullOrEmpty(currentPassword))
        {
            // Process for android before not yet use username as key
            var legacySecureService = Ioc.Current?.Resolve<ILegacySecureService>();
            if (legacySecureService is not null)
            {
                await legacySecureService.MigrateDataSecureNotUseDefineKey(new List<string> { username }, true);
                currentPassword = await storageService.GetSecureAsync<string>(username);
            }
        }

        return !string.IsNullOrWhiteSpace(currentPassword);
    }

    private async Task<MailVerificationDto> VerifyEmailAsync(string username, string token)
    {
        var emailVerificationService = ContainerLocator.Container.Resolve<IEmailVerificationService>();
        // The previous verification is cancelled before a new source is created for this request.
        _verifyEmailCts?.Cancel();
        _verifyEmailCts = new CancellationTokenSource();
        MailVerificationDto mailVerificationDto = null;
        var mailVerificationRequest = new MailVerificationRequest()
        {
            UserName = username,
            VerificationToken = token,
        };

        // The last login id is recorded before the request, so it is set even when verification
        // fails.
        UserSession.Instance.SetLastLoginId(mailVerificationRequest.UserName);
        var verifictionResult = await emailVerificationService.VerifyEmail(mailVerificationRequest,
            _verifyEmailCts.Token);
        // This status is checked before the connection result. It shows the token-not-exist alert
        // and returns null without running the switch.
        if (verifictionResult?.Status == "37")
        {
            var pageDialogService = ContainerLocator.Container.Resolve<IPageDialogService>();
            await pageDialogService.DisplayAlertAsync("", AppResources.MessageVerifyEmailTokenNotExist,
                AppResources.CloseDialogButton);
            return null;
        }
        // Succeeded with an OK status returns the result. Succeeded with a non-OK status passes
        // error display to the main stack's view model. Failed shows a generic alert. Any other
        // result returns null with no message.
        switch (verifictionResult.ConnectionResult)
        {
            case ConnectionResult.Succeeded:
            {
                if (verifictionResult.IsStatusOk)
                {
                    mailVerificationDto = verifictionResult;
                }
                else
                {
                    if (!verifictionResult.IsStatusOk)
                    {
                        var currentPage = NavigationShortcuts.GetCurrentPageOfMainStack();
                        var viewModelBase = currentPage.BindingContext as ViewModelBase;
                        if (viewModelBase != null)
                        {
                            await viewModelBase.ProcessErrorAsync(verifictionResult, false);
                        }
                    }
                }

                break;
            }
            case ConnectionResult.Failed:
                await ShowMessageVerifyEmailFailed();
                break;
        }

        return mailVerificationDto;
    }

    private async Task ShowMessageVerifyEmailFailed()
    {
        var pageDialogService = ContainerLocator.Container.Resolve<IPageDialogService>();
        await pageDialogService.DisplayAlertAsync("", AppResources.MessageVerifyEmailFailed,
            AppResources.CloseDialogButton);
    }

    private async Task ProcessMaintenance(ServerReleaseDto serverReleaseDto)
    {
        var authenticateService = ContainerLocator.Container.Resolve<IAuthenticateService>();
        var param = new NavigationParameters();
        param.Add("ServerReleaseInfo", serverReleaseDto);
        var currentPage = NavigationShortcuts.GetCurrentPageOfMainStack();
        var viewModelBase = currentPage?.BindingContext as ViewModelBase;
        viewModelBase?.ShowLoading();
        // Users who are logged in stay on their current page. Only users who are logged out go to
        // login with the release info.
        if (!authenticateService.IsLoggedIn())
        {
            await NavigationShortcuts.GoToLoginPageAsync(param);
        }
        viewModelBase?.HideLoading();
    }

    private async Task ProcessForgotPasswordPath(Uri uri)
    {
        if (ContainerLocator.Container.Resolve<IAuthenticateService>().IsLoggedIn())
            return;

        if (string.IsNullOrWhiteSpace(uri.Query))
            return;

        // As in the email handler, the first query value is taken by position as the reset token.
        var token = HttpUtility.ParseQueryString(uri.Query)[0];
        if (string.IsNullOrWhiteSpace(token))
            return;

        var currentPage = NavigationShortcuts.GetCurrentPageOfMainStack();
        var viewModelBase = currentPage?.BindingContext as ViewModelBase;
        viewModelBase?.ShowLoading();

        // Popups are cleared before navigating. The leading slash makes this an absolute Prism
        // navigation that replaces the stack, leaving login beneath the confirmation page.
        await NavigationShortcuts.ClearPopups();
        var path = "/NavigationPage/LoginPageViewModel/MailSendConfirmationPageViewModel";
        var navigationService = NavigationExtentions.CreateNavigationService(currentPage);
        var navigationParams = new NavigationParameters();
        navigationParams.Add("ForgotPasswordCreateNew", token);
        // Adds a parameter named "animated" set to false for this navigation.
        navigationParams.Add("animated", false);
        await navigationService.NavigateAsync(path, navigationParams);
    }

    private async Task ProcessNewAccountRegisteredPath(Uri uri)
    {
        if (ContainerLocator.Container.Resolve<IAuthenticateService>().IsLoggedIn())
            return;

        if (string.IsNullOrWhiteSpace(uri.Query))
            return;

        // Unlike the email link, this one reads named "id" and "password" parameters, and both
        // must be non-blank.
        var username = HttpUtility.ParseQueryString(uri.Query).Get("id");
        var password = HttpUtility.ParseQueryString(uri.Query).Get("password");
        if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
            return;

        // Execute background authentication (provides better UX  than waiting for navigation stacks to sync): 
        var currentPage = NavigationShortcuts.GetCurrentPageOfMainStack();
        var viewModelBase = currentPage?.BindingContext as ViewModelBase;
        viewModelBase?.ShowLoading();
        await AutoLoginAndGoToDocumentsPageAsync(username, password);
    }
    
    private async Task ProcessSamlAthenticationPath(Uri uri)
    {
        var storageService = ContainerLocator.Container.Resolve<IStorageService>();
        var authenticateService = ContainerLocator.Container.Resolve<IAuthenticateService>();
        var biometricAuthenticationService = ContainerLocator.Container.Resolve<IBiometricAuthenticationService>();
        var pageDialogService = ContainerLocator.Container.Resolve<IExtendedPageDialogService>();
        var signatureService = ContainerLocator.Container.Resolve<ISignatureService>();
        var platformInfoService = ContainerLocator.Container.Resolve<IPlatformInfoService>();
        // The login id and token come from secure storage, not from the link. The query only has
        // to be non-empty.
        var loginId = await storageService.GetSecureAsync<string>("SamlLoginId");
        var token = await storageService.GetSecureAsync<string>("SamlToken");

        if (authenticateService.IsLoggedIn() || string.IsNullOrWhiteSpace(loginId) || string.IsNullOrWhiteSpace(token) || string.IsNullOrWhiteSpace(uri.Query))
            return;

        // Execute background authentication (provides better UX 
        // than waiting for navigation stacks to sync): 
        var currentPage = NavigationShortcuts.GetCurrentPageOfMainStack();
        var viewModelBase = currentPage?.BindingContext as ViewModelBase;
        viewModelBase?.ShowLoading();

        // Logs in with the stored token and a null password. AutoLoginAndGoToDocumentsPageAsync
        // passes password and token the other way round.
        var loginState = await NavigationShortcuts.PerformAutoLoginAsync(loginId, null, token, biometricAuthenticationService, authenticateService, storageService, pageDialogService, 
            signatureService, platformInfoService);
        if (!loginState.IsSucceeded)
        {
            // If login is unsuccessful, navigate to 
            // the login page
            var navParam = new NavigationParameters();
            // Only this error code adds an address parameter for the login page to open. Any other
            // failure opens login with no parameters.
            if (loginState.ErrorCode == "1214")
                navParam.Add("OpenUrlSamlAuthentication", "https://secure.esign.example/top/");

            await NavigationShortcuts.GoToLoginPageAsync(navParam);
        }
        viewModelBase?.HideLoading();
    }

    private async Task AutoLoginAndGoToDocumentsPageAsync(string username, string password)
    {
        var authenticateService = ContainerLocator.Container.Resolve<IAuthenticateService>();
        var storageService = ContainerLocator.Container.Resolve<IStorageService>();
        var biometricAuthenticationService = ContainerLocator.Container.Resolve<IBiometricAuthenticationService>();
        var pageDialogService = ContainerLocator.Container.Resolve<IExtendedPageDialogService>();
        var signatureService = ContainerLocator.Container.Resolve<ISignatureService>();
        var platformInfoService = ContainerLocator.Container.Resolve<IPlatformInfoService>();

        // Uses the link's password with a null token.
        var loginState = await NavigationShortcuts.PerformAutoLoginAsync(username, password, null, biometricAuthenticationService, authenticateService, storageService, pageDialogService, signatureService, platformInfoService);
        if (!loginState.IsSucceeded)
        {
            // If login is unsuccessful, navigate to 
            // the login page with the credentials pre-filled
            var param = new NavigationParameters();
            // The same pair is passed on, so the login page can prefill both fields after a failed
            // auto-login.
            var usernameAndPasswordKeyPair = new KeyValuePair<string, string>(username, password);
            param.Add("AutoLoginFailed",
                usernameAndPasswordKeyPair);
            await NavigationShortcuts.GoToLoginPageAsync(param);
            return;
        }
        // If login is successful, let hoxt app 
        // continue with this behavior:
        await GoToAllDocsPageAsync();
    }

    private async Task<bool> RefreshToken()
    {
        var authenticateService = ContainerLocator.Container.Resolve<IAuthenticateService>();
        bool rs = false;
        _refreshTokenCts?.Cancel();
        _refreshTokenCts = new CancellationTokenSource();
        // The request is sent with no properties set.
        var request = new RefreshTokenRequest()
        {
        };
        var refreshTokenDto = await authenticateService.RefreshToken(request, _refreshTokenCts.Token);
        switch (refreshTokenDto.ConnectionResult)
        {
            case ConnectionResult.Succeeded:
                // Only a succeeded connection with an OK status updates the static access token,
                // expiry and refresh token and the in-memory user id, and returns true. Every
                // other outcome returns false and changes nothing.
                if(refreshTokenDto.IsStatusOk)
                {
                    RequestBase.SetAccessToken(refreshTokenDto.Result?.AccessToken);
                    RequestBase.SetExpirationDate(refreshTokenDto.Result?.ExpirationDate);
                    RequestBase.SetRefreshToken(refreshTokenDto.Result?.RefreshToken);
                    MemoryStorage.Instance.UserId = refreshTokenDto.Result.UserId;
                    rs = true;
                }
                break;
            case ConnectionResult.Failed:
                break;
        }
        return rs;
    }
    
    internal static void ProcessContinueLoginSyncWithState()
    {
        // This method is static and takes no arguments, so it can be passed as the post-sync
        // Action. It also sets NeedSyncDocument to true before logging the login id and user id as
        // crash report keys.
        MemoryStorage.Instance.IsLoggedIn = true;
        MemoryStorage.Instance.NeedSyncDocument = true;
        
        CrashlyticsHelper.LogGlobalCustomKeyCrashlytics(RequestBase.CurrentLoginId, MemoryStorage.Instance.UserId);
    }
}
