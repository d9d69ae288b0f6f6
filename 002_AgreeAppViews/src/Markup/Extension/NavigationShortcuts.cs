using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Models;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FirebaseCrashlytics;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Logics.Service.Interfaces.OpenExternalAppService;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using Mopups.Services;
using Prism.Navigation;

namespace AgreeApp.Views.Markup.Extension;

/// <summary>
/// App-wide navigation: the first page at start, login, home, and clearing what covers the main
/// stack. Paths are absolute, so they replace the window's page.
/// </summary>
public static class NavigationShortcuts
{
    private const string LoginPagePath = "/NavigationPage/LoginPageViewModel";

    /// <summary>
    /// Home: the document list and menu tabs of BottomTabbedPage under the main NavigationPage.
    /// </summary>
    private const string HomePagePath = "/NavigationPage/BottomTabbedPage?createTab=DocumentManagementPageViewModel&createTab=RequestTemplatePageViewModel&createTab=MenuPageViewModel";

    /// <summary>
    /// Secure key of the login id whose session reached home; with the password kept under that
    /// id, the next start logs in automatically. Logout removes it.
    /// </summary>
    public const string LoggedInLoginIdKey = "Email";

    /// <summary>
    /// Title of the menu tab (the Android tab bar draws the unread-notifications dot on it).
    /// </summary>
    public static string MenuTitle => AppResources.Menu;

    /// <summary>
    /// First page at start: during a maintenance window the login page with ServerReleaseInfo;
    /// otherwise, after the version check, home through auto-login with the saved credentials, or
    /// else the login page.
    /// </summary>
    public static async Task InitFirstPage(INavigationService navigationService)
    {
        var serverReleaseDto = await CommonUtilities.CheckServerMaintenance();
        if (serverReleaseDto != null)
        {
            await GoToLoginPageAsync(new NavigationParameters { { "ServerReleaseInfo", serverReleaseDto } }, navigationService);
            return;
        }

        var authenticateService = Ioc.Current.Resolve<IAuthenticateService>();
        var pageDialogService = Ioc.Current.Resolve<IExtendedPageDialogService>();
        if (await CheckNewAppVersion(authenticateService, pageDialogService) != IsNewVersionRequired.Required)
        {
            var storageService = Ioc.Current.Resolve<IStorageService>();
            var loginId = await storageService.GetSecureAsync<string>(LoggedInLoginIdKey);
            var password = string.IsNullOrWhiteSpace(loginId) ? null : await storageService.GetSecureAsync<string>(loginId);
            if (!string.IsNullOrWhiteSpace(password))
            {
                var loginState = await PerformAutoLoginAsync(loginId, password, null, Ioc.Current.Resolve<IBiometricAuthenticationService>(),
                    authenticateService, storageService, pageDialogService, Ioc.Current.Resolve<ISignatureService>(), Ioc.Current.Resolve<IPlatformInfoService>());
                if (loginState.IsSucceeded)
                    return;
            }
        }

        await GoToLoginPageAsync(null, navigationService);
    }

    /// <summary>
    /// Asks the server for the app's versions. When a required version is newer than this app,
    /// the update dialog opens the store and Required is returned.
    /// </summary>
    public static async Task<IsNewVersionRequired> CheckNewAppVersion(IAuthenticateService authenticateService, IExtendedPageDialogService pageDialogService)
    {
        var request = new SpVersionGetRequest { Type = CommonUtilities.IsAndroidPlatform ? PlatformType.Android : PlatformType.iOS };
        var spVersionGetDto = await authenticateService.GetSpVersion(request, CancellationToken.None);
        var currentVersion = Version.Parse(AppInfo.Current.VersionString);
        var isRequired = spVersionGetDto.Result?.VersionList?.Any(info => info.IsRequired == IsNewVersionRequired.Required
            && Version.TryParse(info.Version, out var version) && version > currentVersion) == true;
        if (!isRequired)
            return IsNewVersionRequired.Optional;

        await pageDialogService.DisplayAlertAsync("", AppResources.NewVersionRequiredMessage, null, AppResources.UpdateDialogButton);
        Ioc.Current.Resolve<IOpenExternalAppService>()?.OpenExternalAppOrStore(AppInfo.Current.PackageName);
        return IsNewVersionRequired.Required;
    }

    /// <summary>
    /// Logs in without the login page (password or SAML token) and goes home. A login the login
    /// screens must finish (two-factor code, e-mail verification, expired password) or a failed
    /// one returns IsSucceeded false with the server status as ErrorCode ("1214": SAML needed).
    /// </summary>
    public static async Task<LoginState> PerformAutoLoginAsync(string loginId, string password, string samlToken,
        IBiometricAuthenticationService biometricAuthenticationService, IAuthenticateService authenticateService,
        IStorageService storageService, IExtendedPageDialogService pageDialogService, ISignatureService signatureService,
        IPlatformInfoService platformInfoService)
    {
        UserSession.Instance.SetLastLoginId(loginId);
        var loginDto = await authenticateService.Login(new LoginRequest
        {
            Email = loginId,
            Password = password,
            SamlToken = samlToken,
            IsAutoLogin = IsAutoLogin.AutoLogin,
        }, CancellationToken.None);

        var result = loginDto.Result;
        if (!loginDto.IsStatusOk || result == null || result.IsTwoFactorAuth == IsTwoFactorAuth.Required
            || result.IsAuthEmail == IsAuthEmail.Unauthenticated || result.PasswordExpired == PasswordExpired.Expired)
        {
            return new LoginState { IsSucceeded = false, ErrorCode = loginDto.Status };
        }

        await SetLoginSessionAsync(loginId, password, samlToken, result, storageService);
        await GoToHomePageAsync(loginId, storageService, pageDialogService, platformInfoService, biometricAuthenticationService, authenticateService, signatureService);
        return new LoginState { IsSucceeded = true };
    }

    /// <summary>
    /// Keeps the session of a login the server accepted: tokens, the user's data in MemoryStorage,
    /// and the password (saved under the login id for the next start).
    /// </summary>
    public static async Task SetLoginSessionAsync(string loginId, string password, string samlToken, Result result, IStorageService storageService)
    {
        RequestBase.CurrentLoginId = loginId;
        RequestBase.SetAccessToken(result.AccessToken);
        RequestBase.SetRefreshToken(result.RefreshToken);
        RequestBase.SetExpirationDate(result.ExpirationDate);
        var memoryStorage = MemoryStorage.Instance;
        memoryStorage.UserId = result.UserId;
        memoryStorage.UserName = result.NameNm;
        memoryStorage.PlanId = result.PlanId;
        memoryStorage.PlanName = result.PlanName;
        memoryStorage.IsDeletableAccount = result.IsDeletableAccount;
        memoryStorage.Timezone = result.TimeZone;
        memoryStorage.TypeLogin = samlToken == null ? TypeLogin.LoginNormal : TypeLogin.LoginSaml;
        if (password != null)
        {
            await storageService.SetSecureAsync(loginId, password);
        }
    }

    /// <summary>
    /// After a login: marks the session logged in and remembers its login id, registers this
    /// device for push notifications, starts fetching the default imprint, and shows home.
    /// </summary>
    public static async Task GoToHomePageAsync(string userlogin, IStorageService storageService, IExtendedPageDialogService pageDialogService,
        IPlatformInfoService platformInfoService, IBiometricAuthenticationService biometricAuthenticationService,
        IAuthenticateService authenticateService, ISignatureService signatureService)
    {
        MemoryStorage.Instance.IsLoggedIn = true;
        await storageService.SetSecureAsync(LoggedInLoginIdKey, userlogin);
        CrashlyticsHelper.LogGlobalCustomKeyCrashlytics(userlogin, MemoryStorage.Instance.UserId);

        var registerDeviceTokenDto = await authenticateService.RegisterDeviceTokenSkipNetworkErrors(new RegisterDeviceTokenRequest(), CancellationToken.None);
        if (registerDeviceTokenDto.IsStatusOk && !string.IsNullOrEmpty(registerDeviceTokenDto.Result?.DeviceId))
        {
            await storageService.SetAsync("DeviceId", registerDeviceTokenDto.Result.DeviceId);
        }

        signatureService.BeginFectchDefaultImprintInBackground();
        await NavigateAsync(HomePagePath, null, null);
    }

    public static Task GoToLoginPageAsync(INavigationParameters parameters = null, INavigationService navigationService = null)
    {
        return NavigateAsync(LoginPagePath, parameters, navigationService);
    }

    /// <summary>
    /// Shows TViewModel's screen over a fresh login page, so going back from it lands on login.
    /// </summary>
    public static Task GoToPageTargetWithPrefixLoginPage<TViewModel>(Microsoft.Maui.Controls.Page currentPage, INavigationParameters parameters)
    {
        return NavigateAsync($"{LoginPagePath}/{typeof(TViewModel).Name}", parameters, currentPage?.CreateNavigationService());
    }

    /// <summary>
    /// The page shown on the main stack (through flyout detail, navigation stack and current tab),
    /// leaving out modal pages and popups.
    /// </summary>
    public static Microsoft.Maui.Controls.Page GetCurrentPageOfMainStack()
    {
        var page = Application.Current?.MainPage;
        while (true)
        {
            var innerPage = page switch
            {
                FlyoutPage flyoutPage => flyoutPage.Detail,
                NavigationPage navigationPage => navigationPage.CurrentPage,
                TabbedPage tabbedPage => tabbedPage.CurrentPage,
                _ => null,
            };
            if (innerPage == null)
                return page;
            page = innerPage;
        }
    }

    public static async Task ClearPopups()
    {
        if (MopupService.Instance.PopupStack.Count > 0)
        {
            await MopupService.Instance.PopAllAsync(false);
        }
    }

    public static async Task ClearModalPages()
    {
        var navigation = Application.Current?.MainPage?.Navigation;
        while (navigation?.ModalStack.Count > 0)
        {
            await navigation.PopModalAsync(false);
        }
    }

    private static Task NavigateAsync(string path, INavigationParameters parameters, INavigationService navigationService)
    {
        navigationService ??= GetCurrentPageOfMainStack()?.CreateNavigationService() ?? Ioc.Current.Resolve<INavigationService>();
        return navigationService.NavigateAsync(path, parameters);
    }
}
