/*
 * Serves as the shared base for the app's view models. At construction it resolves loading,
 * internal navigation and platform services from the container, and it forwards Prism navigation,
 * page and app lifecycle calls to empty virtual hooks. It counts nested busy-cursor requests so
 * the loading page opens once and closes once. Its largest part sorts API error responses:
 * ProcessErrorAsync classifies a DtoBase, shows a dialog and, for logout cases, runs
 * DoLogoutAsync, which clears login data, calls the logout APIs, closes overlays and goes to login
 * now or on the next OnNavigatedTo. Other helpers open URLs and route to the document tab or a
 * promotion page.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection.Metadata;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Infrastructure.Network.Refit;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Loading;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Control.ExtendedElements;
using AgreeApp.Views.Markup.Control.GroupElements;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.Page.Authentication;
using AgreeApp.Views.Page.Loading;
using AgreeApp.Views.Page.SignaturePad;
using AgreeApp.Views.ViewModel.Authentication;
using AgreeApp.Views.ViewModel.Common;
using AgreeApp.Views.ViewModel.SignaturePad;
using Prism;
using Prism.AppModel;
using Prism.Common;
using Prism.Dialogs;
using Prism.Mvvm;
using Prism.Navigation;
using AgreeApp.Views.ViewModel.DocumentManagement;
using Microsoft.Maui;
using Microsoft.Maui.Authentication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;

namespace AgreeApp.Views.ViewModel.Bases;

/// <summary>
/// ViewModel base abstract class.
/// </summary>
public abstract class ViewModelBase : BindableBase, INavigatedAware, IPageLifecycleAware, IDestructible, IInitializeAsync, IActiveAware, IApplicationLifecycleAware
{
    /// <summary>
    /// Drives the loading overlay; only ShowBusyCursor and HideBusyCursor use it, so every show and
    /// hide goes through the counter below.
    /// </summary>
    private readonly ILoadingService _loadingService;
    protected readonly INavigationInternalService _navigationInternalService;
    protected readonly IPlatformInfoService _platformInfoService;
    private bool _isActive;
    private string _title;
    private bool _isBusy;
    /// <summary>
    /// Number of outstanding ShowBusyCursor calls not yet matched by HideBusyCursor; guarded by
    /// _lockBusyCursorObject.
    /// </summary>
    private int _busyCursorCount;

    /// <summary>
    /// Static, so a single pending error-processing result is shared by every view model instance;
    /// GoodToProcess replaces it once the previous one has completed, and ProcessErrorAsync
    /// completes it.
    /// </summary>
    private static TaskCompletionSource<ProcessResult> _processorTcs;

    public ViewModelBase()
    {
        // Services come from the global container, so the container must be built before any view
        // model is constructed.
        _loadingService = Ioc.Current.Resolve<ILoadingService>();
        _navigationInternalService = Ioc.Current.Resolve<INavigationInternalService>();
        _platformInfoService = Ioc.Current.Resolve<IPlatformInfoService>();
    }

    #region implementation IActiveAware interface

    /// <inheritdoc />
    public event EventHandler IsActiveChanged;

    public bool IsActive
    {
        get => _isActive;
        set
        {
            // Returning early on an unchanged value keeps IsActiveChanged from firing when nothing
            // changed, since the event is raised unconditionally after SetProperty.
            if (_isActive.Equals(value))
                return;

            SetProperty(ref _isActive, value);
            IsActiveChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    #endregion

    /// <summary>
    /// Must be assigned before ShowBusyCursor runs, because the first busy request calls it to get
    /// the page that owns the loading overlay.
    /// </summary>
    public Func<Microsoft.Maui.Controls.Page> GetOwnerPage { get; set; }

    /// <summary>
    /// Get/set Page Title
    /// </summary>
    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    /// <summary>
    /// Get/set Page busy.
    /// </summary>
    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }
    #region implementation IDestructible interface

    /// <inheritdoc/>
    public virtual void Destroy()
    {
    }

    #endregion

    #region implementation INavigationAware interface

    /// <summary>
    /// Deferred navigation to the login page, set by DoLogoutAsync when the view model is not yet
    /// initialized and run once by OnNavigatedTo.
    /// </summary>
    private Func<Task> _goToLoginAsync;

    /// <inheritdoc cref="IPageLifecycleAware.OnAppearing"/>
    public virtual void OnAppearing()
    {
    }

    /// <summary>
    /// OnDisappearing.
    /// </summary>
    public virtual void OnDisappearing()
    {
    }

    /// <summary>
    /// On navigated from.
    /// </summary>
    /// <param name="parameters">Navigation Parameters.</param>
    public virtual void OnNavigatedFrom(INavigationParameters parameters)
    {
    }

    /// <summary>
    /// On navigated to.
    /// </summary>
    /// <param name="parameters">Navigation Parameters.</param>
    public virtual async void OnNavigatedTo(INavigationParameters parameters)
    {
        // Runs the pending login navigation stored by DoLogoutAsync, then clears it so later
        // navigations to this view model do not repeat it.
        if (_goToLoginAsync != null)
        {
            await _goToLoginAsync();
            _goToLoginAsync = null;
        }
    }
    #endregion

    /// <summary>
    /// Get/set is initialized.
    /// </summary>
    protected bool IsInitialized
    {
        get => _isInitialized;
        set => SetProperty(ref _isInitialized, value);
    }

    /// <summary>
    /// Starts as true, so DoLogoutAsync navigates to login immediately unless a derived class
    /// clears this flag.
    /// </summary>
    private bool _isInitialized = true;

    /// <summary>
    /// InitializeAsync
    /// </summary>
    /// <param name="parameters">Navigation Parameters.</param>
    /// <returns>Task.</returns>
    public virtual Task InitializeAsync(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Loads the screen's data.
    /// </summary>
    /// <returns>Task.</returns>
    public virtual Task LoadAsync()
    {
        return Task.CompletedTask;
    }

    /// <inheritdoc cref="IApplicationLifecycleAware.OnResume"/>
    public virtual void OnResume()
    {
    }

    /// <inheritdoc cref="IApplicationLifecycleAware.OnSleep"/>
    public virtual void OnSleep()
    {
    }

    #region Loading
    /// <summary>
    /// Separate locks keep the busy-cursor counter and the error-processing handoff from blocking
    /// each other.
    /// </summary>
    private object _lockBusyCursorObject = new object();
    private object _lockObj = new object();

    /// <summary>
    /// Show busy cursor.
    /// </summary>
    protected virtual void ShowBusyCursor()
    {
        lock (_lockBusyCursorObject)
        {
            // Only the 0 to 1 transition opens the loading page; for example, two nested Show
            // calls give a count of 2, and the page stays open until two Hide calls bring it back
            // to 0.
            _busyCursorCount++;
            if (_busyCursorCount == 1)
            {
                _loadingService.Show<LoadingPage>(GetOwnerPage(), null);
            }
        }
    }

    /// <summary>
    /// Hide busy cursor.
    /// </summary>
    protected virtual void HideBusyCursor()
    {
        lock (_lockBusyCursorObject)
        {
            // Only the transition back to 0 closes the loading page, so inner Hide calls leave the
            // overlay visible while an outer operation still runs.
            _busyCursorCount--;
            if (_busyCursorCount == 0)
            {
                _loadingService.Close<LoadingPage>();
            }
        }
    }

    /// <summary>
    /// Public entry points for callers outside the hierarchy; they delegate to the virtual methods,
    /// so overrides also apply here.
    /// </summary>
    public void ShowLoading()
    {
        ShowBusyCursor();
    }

    public void HideLoading()
    {
        HideBusyCursor();
    }
    #endregion

    /// <summary>
    /// Zero when the service is unavailable.
    /// </summary>
    public double SafeAreaBottom =>
        _platformInfoService?.GetSafeAreaInset().Bottom ?? default;

    /// <summary>
    /// Acts only on Android and only when this view model implements IMediaForeground; it clears
    /// the media-service-running flag and the busy state.
    /// </summary>
    public void HandleAppForegroundOnMediaServiceRunning()
    {
        if (!CommonUtilities.IsAndroidPlatform)
            return;
        
        if (!(this is IMediaForeground))
            return;

        MediaPickerHelper.SetMediaServiceRunning(false);
        IsBusy = false;
    }

    /// <summary>
    /// With isWebview set, pushes an in-app web view page or popup built from navigation
    /// parameters; otherwise it hands url to the system browser or to the launcher according to
    /// launchMode.
    /// </summary>
    protected async Task OpenUrl(INavigationService navigationService, string url, HtmlWebViewSource htmlSource = null, bool isWebview = false, string title = null, 
        BrowserLaunchMode launchMode = BrowserLaunchMode.SystemPreferred,
        WebViewPageType webViewPageType = WebViewPageType.PageBase,
        ToolBarType.CenterToolBarType webViewCenterToolBarType = ToolBarType.CenterToolBarType.None)
    {
        if (isWebview == true)
        {
            NavigationParameters parameters = new NavigationParameters();
            // TitleWeb is always added; UrlWeb takes precedence, and HtmlSource is added only when
            // url is null.
            parameters.Add("TitleWeb", title);
            
            if(url != null)
            {
                parameters.Add("UrlWeb", url);
            }
            else if(htmlSource != null)
            {
                parameters.Add("HtmlSource", htmlSource);
            }

            switch(webViewPageType)
            {
                case WebViewPageType.PageBase:

                    // Only the two logo variants are passed as ToolBarType; every other center
                    // toolbar value leaves the parameter out.
                    if (webViewCenterToolBarType == ToolBarType.CenterToolBarType.LogoSubVersionFixedVer1 || webViewCenterToolBarType == ToolBarType.CenterToolBarType.LogoSubVersionFixedVer2)
                    {
                        parameters.Add("ToolBarType", webViewCenterToolBarType);
                    }

                    // When the main navigation page currently shows the tabbed page, the web view
                    // is pushed from the root stack instead of through the supplied navigation
                    // service.
                    if ((Application.Current.MainPage as NavigationPage).CurrentPage is BottomTabbedPage)
                    {
                        await parameters.RootPushAsync<WebViewPageViewModel>(true);
                    }
                    else
                    {
                        await navigationService.PushAsync<WebViewPageViewModel>(parameters, true);
                    }
                    break;
                case WebViewPageType.PopupBase:
                    await navigationService.PushAsync<CustomWebViewPopupViewModel>(parameters, true);
                    break;
            }
        }
        else
        {
            // Only SystemPreferred and External are handled; any other launch mode opens nothing.
            switch(launchMode)
            {
                case BrowserLaunchMode.SystemPreferred:
                    await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
                    break;
                case BrowserLaunchMode.External:
                    await Launcher.OpenAsync(url);
                    break;
            }
        }
    }

    public async Task GoBackSystem()
    {
        NavigationPage currentNavigationPage = null;
        // On tablets, the navigation page to go back in is the parent of the current page; on
        // phones it is the main page itself. If neither is a NavigationPage, nothing happens.
        if (CommonUtilities.IsTablet)
        {
            currentNavigationPage = (MvvmHelpers.GetCurrentPage(Microsoft.Maui.Controls.Application.Current.MainPage) as Element)?.Parent as NavigationPage;
        }
        else
        {
            currentNavigationPage = Application.Current.MainPage as NavigationPage;
        }

        if (currentNavigationPage != null)
        {
            await MvvmHelpers.HandleNavigationPageGoBack(currentNavigationPage);
        }
    }

    /// <summary>
    /// Process dto error code.
    /// </summary>
    /// <param name="dto">Dto.</param>
    /// <param name="skipCommonBussinessError">Skip common business error</param>
    /// <returns>Process result.</returns>
    public virtual async Task<ProcessResult> ProcessErrorAsync(DtoBase dto, bool skipCommonBussinessError = false)
    {
        // Stays NothingHappen until a branch sets it, and that is the value the catch blocks
        // report to waiting callers.
        var result = ProcessResult.NothingHappen;

        try
        {
            // Connection failures, cancellations and status codes other than 200 or 500 to 599
            // (for example 404) return at once without touching the shared completion source.
            if (dto.ConnectionResult is ConnectionResult.Failed or ConnectionResult.Canceled
                || !IsStatusCodeInRange(dto.StatusCode))
            {
                return ProcessResult.NothingHappen;
            }

            // GoodToProcess returns false while another call's dialog is still pending, so this
            // call waits for that outcome instead of showing a second dialog.
            if (!GoodToProcess())
            {
                var tcsResult = await _processorTcs.Task;

                switch (tcsResult)
                {
                    // NothingHappen lets this call go on to process its own dto.
                    case ProcessResult.NothingHappen:
                        break;
                    case ProcessResult.DialogShown:
                        // After a plain dialog, this call continues only when its own dto needs a
                        // logout; for example, a waiting dto with status "21" still runs the
                        // session path.
                        if (!IsLogout(dto))
                            return tcsResult;
                        break;
                    case ProcessResult.LoggedOut:
                        // After a logout, every waiting call returns LoggedOut without showing
                        // anything more.
                        return tcsResult;
                }
            }

            // Checks run in a fixed order of fatal, then server, then session, then default, so a
            // dto with status "90" and code 503 takes the fatal path.
            if (IsFatalError(dto.Status))
            {
                result = ProcessResult.LoggedOut;
                await ProcessFatalError(dto);

                _processorTcs.TrySetResult(result);
                return result;
            }

            if (IsServerError(dto.Status, dto.StatusCode))
            {
                result = ProcessResult.LoggedOut;
                await ProcessServerError(dto);

                _processorTcs.TrySetResult(result);
                return result;
            }
            if (IsInvalidSession(dto.Status))
            {
                result = ProcessResult.LoggedOut;
                await ProcessInvalidSession();

                _processorTcs.TrySetResult(result);
                return result;
            }

            // Any other status falls through to a dialog built by CreateDefaultCodeDialogMessage.
            result = ProcessResult.DialogShown;
            await ProcesDefaultCode(dto);

            _processorTcs.TrySetResult(result);
            return result;
        }
        catch (TaskCanceledException)
        {
            // A cancelled dialog or logout still completes the shared source, so waiting callers
            // are released with the result set so far.
            _processorTcs.TrySetResult(result);
            return result;
        }
        catch (Exception)
        {
            // Completes the shared source before rethrowing, so callers waiting on it are released
            // rather than left pending.
            _processorTcs?.TrySetResult(result);
            throw;
        }
    }
    
    /// <summary>
    /// True only for a non-null dto that is not OK and whose status is none of "90", "99", "40",
    /// "41" or "21"; for example, a failed dto with status "50" yields true, and the HTTP status
    /// code is not consulted.
    /// </summary>
    public bool IsNotServerFatalOrSessionError(DtoBase dto)
    {
        if (dto == null)
        {
            return false;
        }

        var isStatusOk = dto.IsStatusOk;
        var status = dto.Status;
        return !isStatusOk && status != "90" && status != "99" && status != "40" && status != "41" && status != "21";
    }

    private bool IsStatusCodeInRange(int statusCode)
    {
        // Accepts exactly 200 and the 500 to 599 range; for example, 499 and 600 are both out of
        // range.
        return statusCode == 200 ||
               (500 <= statusCode && statusCode <= 599);
    }

    private bool IsLogout(DtoBase dto)
    {
        // Groups every status that ProcessErrorAsync answers with LoggedOut.
        return IsInvalidSession(dto.Status) || IsServerError(dto.Status, dto.StatusCode) || IsFatalError(dto.Status);
    }

    private bool IsFatalError(string status)
    {
        return status == "90" || status == "99";
    }

    private bool IsInvalidSession(string resultCode)
    {
        return resultCode == "21";
    }

    /// <summary>
    /// A 5xx HTTP code alone is enough, regardless of the status string.
    /// </summary>
    private bool IsServerError(string status, int statusCode)
    {
        return (500 <= statusCode && statusCode <= 599) || status == "40" || status == "41";
    }

    private bool GoodToProcess()
    {
        lock (_lockObj)
        {
            // True when no source exists yet or the last one has completed; in that case a fresh
            // source is created under the lock, so only one concurrent caller becomes the
            // processor.
            var isProcessResultCompleted = _processorTcs?.Task?.IsCompleted != false;
            if (isProcessResultCompleted)
                _processorTcs = new();

            return isProcessResultCompleted;
        }
    }

    private async Task ProcessInvalidSession()
    {
        await ShowMessageAsync(AppResources.SessionMessage, AppResources.GoToLoginDialogButton);

        // The dialog is shown first; logout runs only if a user is still logged in when it closes.
        if (Ioc.Current.Resolve<IAuthenticateService>().IsLoggedIn())
        {
            await DoLogoutAsync();
        }
    }

    private async Task ProcessServerError(DtoBase dto)
    {
        // Falls back to the numeric status code when Status is null; for example, Status null and
        // code 503 formats the message with "503".
        await ShowMessageAsync(string.Format(AppResources.FormatedServerErrorMessage, dto.Status ?? dto.StatusCode.ToString()), AppResources.GoToLoginDialogButton);

        if (Ioc.Current.Resolve<IAuthenticateService>().IsLoggedIn())
        {
            await DoLogoutAsync();
        }
    }

    private async Task ProcessFatalError(DtoBase dto)
    {
        await ShowMessageAsync(string.Format(AppResources.FormatedFatalErrorMessage, dto.Status), AppResources.GoToLoginDialogButton);

        if (Ioc.Current.Resolve<IAuthenticateService>().IsLoggedIn())
        {
            await DoLogoutAsync();
        }
    }

    private async Task ProcesDefaultCode(DtoBase dto)
    {
        await ShowMessageAsync(CreateDefaultCodeDialogMessage(dto), AppResources.CloseDialogButton);
    }

    /// <summary>
    /// Override point for the message of the default dialog; the base returns the dto's
    /// Description.
    /// </summary>
    protected virtual string CreateDefaultCodeDialogMessage(DtoBase dto)
    {
        return dto.Description;
    }

    /// <summary>
    /// The order matters: local login data is cleared, the device token and session are deleted on
    /// the server, overlays are closed, and only then does navigation to login happen.
    /// </summary>
    protected async Task DoLogoutAsync()
    {
        var storageService = Ioc.Current.Resolve<IStorageService>();
        var authenticateService = Ioc.Current.Resolve<IAuthenticateService>();

        MemoryStorage.Instance.Reset();
        storageService.RemoveSecure(NavigationShortcuts.LoggedInLoginIdKey);

        // Reads the stored device id, creating it if absent, so the token delete request always
        // carries an id.
        var deviceId = await storageService.GetOrCreateAsync<string>("DeviceId");
        var deleteDeviceTokenRequest = new DeleteDeviceTokenRequest()
        {
            DeviceId = deviceId,
        };
        // RetryMode.None and no cancellation token are passed to both logout calls.
        await authenticateService.DeleteDeviceToken(deleteDeviceTokenRequest, CancellationToken.None, RetryMode.None);
        await authenticateService.UserLogout(new UserLogoutRequest(), CancellationToken.None, RetryMode.None);

        await CloseSignaturePageAndPopupsAndModalPages();

        // An initialized view model navigates now; otherwise the navigation is stored and run by
        // OnNavigatedTo.
        if (IsInitialized)
        {
            await NavigationShortcuts.GoToLoginPageAsync();
        }
        else
        {
            _goToLoginAsync = async () =>
            {
                var navigationService = Ioc.Current.Resolve<INavigationService>();

                if (navigationService != null)
                {
                    await NavigationShortcuts.GoToLoginPageAsync(null, navigationService);
                }
            };
        }
    }

    private Task ShowMessageAsync(string message, string closeButton)
    {
        var extendedPageDialogService = Ioc.Current.Resolve<IExtendedPageDialogService>();
        // Shows an alert with only the given close button and no accept button.
        return extendedPageDialogService.DisplayAlertAsync("", message,null, closeButton);
    }

    /// <summary>
    /// Closes the signature page first, then popups, then modal pages, each awaited in turn.
    /// </summary>
    private async Task CloseSignaturePageAndPopupsAndModalPages()
    {
        await CloseSignaturePage();
        await NavigationShortcuts.ClearPopups();
        await NavigationShortcuts.ClearModalPages();
    }

    private async Task CloseSignaturePage()
    {
        if (GetShowingPage()?.BindingContext is SignaturePadPageViewModel signaturePadPageViewModel)
        {
            await signaturePadPageViewModel.CloseAsync(false);
        }
    }

    private Microsoft.Maui.Controls.Page GetShowingPage()
    {
        // Prefers the page tracked by the signature pad service and falls back to the current page
        // under the main page.
        return Ioc.Current.Resolve<ISignaturePadService>()?.GetShowingPage() ?? MvvmHelpers.GetCurrentPage(Application.Current.MainPage);
    }

    public async Task GoToAllDocsPageIfTokenAliveAsync()
    {
        await CloseSignaturePageAndPopupsAndModalPages();

        // Does anything only when the main navigation page's root is the tabbed page.
        if (Application.Current?.MainPage is NavigationPage navigationPage && navigationPage.RootPage is BottomTabbedPage)
        {
            if (navigationPage.CurrentPage is BottomTabbedPage)
            {
                await ChangeTab();
            }
            else
            {
                // From a pushed page, it returns to the root with a flag telling the root page's
                // OnNavigatedTo that it was reached from a link or push, then switches tabs.
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("AllDocsUniversalLinkOrPushReceived", true);
                await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(parameters, true);

                await ChangeTab();
            }
        }
    }
    
    public async Task GoToAllDocumentPageIfTokenAliveAsync(DocumentNotificationPayload notificationPayload)
    {
        var authenticateService = Ioc.Current.Resolve<IAuthenticateService>();

        // Returns before touching any page when no user is logged in.
        if (!authenticateService.IsLoggedIn())
            return;

        await CloseSignaturePageAndPopupsAndModalPages();

        if (Application.Current?.MainPage is NavigationPage navigationPage && navigationPage.RootPage is BottomTabbedPage)
        {
            if (navigationPage.CurrentPage is BottomTabbedPage)
            {
                await ChangeTabAndSwitchVersionIfNeed(notificationPayload);
            }
            else
            {
                NavigationParameters parameters = new NavigationParameters();
                parameters.Add("AllDocsUniversalLinkOrPushReceived", true);
                await _navigationInternalService.GoBackToRootInvokeCurrentPageOnNavigatedToAsync(parameters, true);

                await ChangeTabAndSwitchVersionIfNeed(notificationPayload);
            }
        }
    }

    private async Task ChangeTabAndSwitchVersionIfNeed(DocumentNotificationPayload notificationPayload)
    {
        await ChangeTab();

        // After the tab switch, the document view model is asked to select the version and status
        // from the payload; any other current view model is left as is.
        if (MvvmHelpers.GetCurrentPage(Application.Current.MainPage)?.BindingContext is DocumentManagementPageViewModel documentManagementPageViewModel)
        {
            await documentManagementPageViewModel.SwitchToVersionAndStatusTarget(notificationPayload);
        }
    }

    public async Task GoToPromotionPage(string targetUrl)
    {
        // Opening the same URL as the last promotion does nothing; the URL is recorded only after
        // OpenUrl completes, so an open that throws is not recorded.
        if (targetUrl.Equals(MemoryStorage.Instance.LastPromotionUrl))
        {
            return;
        }

        var authenticateService = Ioc.Current.Resolve<IAuthenticateService>();

        if (authenticateService.IsLoggedIn())
        {
            await CloseSignaturePage();
        }

        var showingPage = GetShowingPage();
        // Pauses one second when a signature page or the signature middle page is showing, before
        // the main navigation stack is read.
        if (showingPage?.BindingContext is SignaturePadPageViewModel || showingPage is SignturePageMiddlePage)
        {
            await Task.Delay(1000);
        }


        var currentPageOfMainStack = NavigationShortcuts.GetCurrentPageOfMainStack();
        if (currentPageOfMainStack is SignturePageMiddlePage signturePageMiddlePage && signturePageMiddlePage.Navigation != null &&
        signturePageMiddlePage.Navigation.NavigationStack.Count is > 0)
        {
            // Uses the page below the middle page; for example, a stack of 3 gives index 1, and a
            // stack of 1 gives -1, which falls back to index 0.
            var previousPageIndex = signturePageMiddlePage.Navigation.NavigationStack.Count - 2;
            if (previousPageIndex >= 0)
            {
                currentPageOfMainStack = signturePageMiddlePage.Navigation.NavigationStack[previousPageIndex];
            }
            else
            {
                currentPageOfMainStack = signturePageMiddlePage.Navigation.NavigationStack[0];
            }
        }

        var navigationService = currentPageOfMainStack.CreateNavigationService();

        // When the target is the login page, waits for its view model to report ready before
        // opening the URL.
        if (currentPageOfMainStack is LoginPage loginPage && loginPage.BindingContext is LoginPageViewModel loginPageViewModel)
        {
            await loginPageViewModel.WaitUntilReadyAsync();
        }
        // Called with defaults, so the URL opens in the system-preferred browser rather than a web
        // view.
        await OpenUrl(navigationService, targetUrl);

        MemoryStorage.Instance.LastPromotionUrl = targetUrl;
    }

    private async Task ChangeTab()
    {
        // Switches the current page's tabs to the one whose view model is
        // DocumentManagementPageViewModel.
        await MvvmHelpers.GetCurrentPage(Application.Current.MainPage).CreateNavigationService().ChangeTabAsync<DocumentManagementPageViewModel>();
    }

    /// <summary>
    /// True when this instance's runtime type is TViewModel or derives from it.
    /// </summary>
    private bool ThisIsTypeOf<TViewModel>() => typeof(TViewModel).IsAssignableFrom(GetType());
}
