/*
 * Handles the two-factor login screen and, in a second mode, the document sync that runs after a
 * login. OnNavigatedTo picks the mode from the parameters. With "TwoFactorAuth" it keeps the login
 * id and password for LoginCommand, which sends them with the trimmed code and hands a good result
 * to LoginPageViewModel.ContinueLoginAsync. With "SyncDocs" it hides the code entry and starts
 * SyncDocsAsync at once. IsBusy is shared by the commands and the sync, so only one of them runs
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Authentication;
using AgreeApp.Logics.ApiDefinitions.Documents;
using AgreeApp.Logics.Service.Interfaces.Authentication;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.Documents;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Authentication;

/// <summary>
/// 二要素認証画面: the code sent by mail finishes the login ("TwoFactorAuth" = login id and
/// password). With "SyncDocs" it is the document-sync step after a login instead: it links the
/// user's documents, runs "SyncDocsFinishLogin" and goes home.
/// </summary>
public class TwoFactorAuthPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IAuthenticateService _authenticateService;
    private readonly IDocumentService _documentService;
    private readonly IStorageService _storageService;
    private readonly IExtendedPageDialogService _pageDialogService;
    private readonly IBiometricAuthenticationService _biometricAuthenticationService;
    private readonly ISignatureService _signatureService;
    /// <summary>
    /// Key is the login id and Value the password; it keeps its default (null key and value) when
    /// the page is opened for sync.
    /// </summary>
    private KeyValuePair<string, string> _credentials;

    private string _code;
    public string Code
    {
        get => _code;
        set => SetProperty(ref _code, value);
    }

    /// <summary>
    /// Starts visible; only the sync mode hides it.
    /// </summary>
    private bool _visibleCodeEntry = true;
    public bool VisibleCodeEntry
    {
        get => _visibleCodeEntry;
        set => SetProperty(ref _visibleCodeEntry, value);
    }

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy)
            return;

        IsBusy = true;
        await _navigationService.GoBackAsync();
        IsBusy = false;
    });

    private DelegateCommand _loginCommand;
    public DelegateCommand LoginCommand => _loginCommand ??= new DelegateCommand(async () =>
    {
        // A blank or whitespace-only code is ignored without a message; otherwise the code is
        // trimmed before sending, so " 123456 " goes out as "123456".
        if (IsBusy || string.IsNullOrWhiteSpace(Code))
            return;

        IsBusy = true;
        ShowBusyCursor();
        var loginDto = await _authenticateService.Login(new LoginRequest
        {
            Email = _credentials.Key,
            Password = _credentials.Value,
            TwoFactorAuthCode = Code.Trim(),
        }, CancellationToken.None);
        HideBusyCursor();
        // A failed status and a success without a result both go to the common error handling;
        // only a non-null result continues the login.
        if (!loginDto.IsStatusOk || loginDto.Result == null)
        {
            await ProcessErrorAsync(loginDto);
        }
        else
        {
            // The remaining login steps are shared with the login screen, so this screen passes
            // itself, its navigation service and the stored credentials.
            await LoginPageViewModel.ContinueLoginAsync(this, _navigationService, _credentials.Key, _credentials.Value, loginDto.Result);
        }
        IsBusy = false;
    });

    public TwoFactorAuthPageViewModel(INavigationService navigationService, IAuthenticateService authenticateService,
        IDocumentService documentService, IStorageService storageService, IExtendedPageDialogService pageDialogService,
        IBiometricAuthenticationService biometricAuthenticationService, ISignatureService signatureService)
    {
        _navigationService = navigationService;
        _authenticateService = authenticateService;
        _documentService = documentService;
        _storageService = storageService;
        _pageDialogService = pageDialogService;
        _biometricAuthenticationService = biometricAuthenticationService;
        _signatureService = signatureService;
    }

    /// <summary>
    /// Being async void, it returns to its caller as soon as the sync first awaits.
    /// </summary>
    public override async void OnNavigatedTo(INavigationParameters parameters)
    {
        base.OnNavigatedTo(parameters);

        // "TwoFactorAuth" is checked first, so if both keys are passed the page runs in login
        // mode.
        if (parameters.TryGetValue<KeyValuePair<string, string>>("TwoFactorAuth", out var credentials))
        {
            _credentials = credentials;
        }
        else if (parameters.TryGetValue<KeyValuePair<string, string>>("SyncDocs", out var syncDocs))
        {
            VisibleCodeEntry = false;
            // The finish-login callback is optional; a missing one is skipped by the
            // null-conditional call in SyncDocsAsync.
            await SyncDocsAsync(syncDocs.Key, parameters.GetValue<Action>("SyncDocsFinishLogin"));
        }
    }

    private async Task SyncDocsAsync(string loginId, Action finishLogin)
    {
        IsBusy = true;
        ShowBusyCursor();
        var syncDto = await _documentService.SyncDocs(new DocumentAutoLinkRequest(), CancellationToken.None);
        HideBusyCursor();
        // Goes on when the sync succeeds or when the error handling does anything but log out; for
        // example DialogShown still leads home, while only LoggedOut stops here.
        if (syncDto.IsStatusOk || await ProcessErrorAsync(syncDto) != ProcessResult.LoggedOut)
        {
            // The caller's completion step runs before the navigation home.
            finishLogin?.Invoke();
            await NavigationShortcuts.GoToHomePageAsync(loginId, _storageService, _pageDialogService, _platformInfoService,
                _biometricAuthenticationService, _authenticateService, _signatureService);
        }
        IsBusy = false;
    }
}
