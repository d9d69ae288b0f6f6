/*
 * Changes the logged-in user's password. DoneCommand guards against empty fields and double taps,
 * then ChangePasswordAsync runs the checks and the server calls in order. It compares the current
 * password with the one kept in secure storage under the login Id, then checks that both new
 * entries match. It gets a reset token without sending mail and uses that token to set the new
 * password. Only after both calls succeed does it overwrite the stored password and go back. The
 * three show/hide toggles each flip one masking flag, and each flag's setter also refreshes the
 * icon bound to it.
 */
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Infrastructure.Network.Base;
using AgreeApp.Logics.Service.Interfaces.ChangePassword;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Menus;

/// <summary>
/// パスワード変更: the current password must be the one this login used and the new one must be
/// typed twice alike. The change asks /sp/password/reset for a token with this session, then sets
/// the password with /sp/password/change; the saved password follows it for the next auto-login.
/// </summary>
public class ChangePasswordPageViewModel : ViewModelBase
{
    /// <summary>
    /// Icon file names; each is turned into an ImageSource through the implicit string conversion
    /// in the icon properties.
    /// </summary>
    private const string IconShowPassword = "show_password";
    private const string IconHidePassword = "hide_password";

    private readonly INavigationService _navigationService;
    private readonly IChangePasswordService _changePasswordService;
    private readonly IStorageService _storageService;
    private readonly IExtendedPageDialogService _pageDialogService;

    public ChangePasswordPageViewModel(INavigationService navigationService, IChangePasswordService changePasswordService,
        IStorageService storageService, IExtendedPageDialogService pageDialogService)
    {
        _navigationService = navigationService;
        _changePasswordService = changePasswordService;
        _storageService = storageService;
        _pageDialogService = pageDialogService;
    }

    private string _currentPassword;
    public string CurrentPassword { get => _currentPassword; set => SetProperty(ref _currentPassword, value); }

    private string _newPassword;
    public string NewPassword { get => _newPassword; set => SetProperty(ref _newPassword, value); }

    private string _newPasswordConfirm;
    public string NewPasswordConfirm { get => _newPasswordConfirm; set => SetProperty(ref _newPasswordConfirm, value); }

    /// <summary>
    /// True means the entry is masked. The setter also raises the icon property, because that
    /// property is computed and would not refresh on its own.
    /// </summary>
    private bool _isPasswordCurrentPasswordEntry = true;
    public bool IsPasswordCurrentPasswordEntry
    {
        get => _isPasswordCurrentPasswordEntry;
        set { SetProperty(ref _isPasswordCurrentPasswordEntry, value); RaisePropertyChanged(nameof(SourceIconShowCurrentPass)); }
    }

    private bool _isPasswordNewPasswordEntry = true;
    public bool IsPasswordNewPasswordEntry
    {
        get => _isPasswordNewPasswordEntry;
        set { SetProperty(ref _isPasswordNewPasswordEntry, value); RaisePropertyChanged(nameof(SourceIconShowPass)); }
    }

    private bool _isPasswordNewPasswordConfirmEntry = true;
    public bool IsPasswordNewPasswordConfirmEntry
    {
        get => _isPasswordNewPasswordConfirmEntry;
        set { SetProperty(ref _isPasswordNewPasswordConfirmEntry, value); RaisePropertyChanged(nameof(SourceIconShowConfirmPass)); }
    }

    /// <summary>
    /// While the text is masked the "show" icon appears, because tapping it reveals the text.
    /// </summary>
    public ImageSource SourceIconShowCurrentPass => IsPasswordCurrentPasswordEntry ? IconShowPassword : IconHidePassword;

    public ImageSource SourceIconShowPass => IsPasswordNewPasswordEntry ? IconShowPassword : IconHidePassword;

    public ImageSource SourceIconShowConfirmPass => IsPasswordNewPasswordConfirmEntry ? IconShowPassword : IconHidePassword;

    /// <summary>
    /// True while the change is being sent: the button and the entries are disabled.
    /// </summary>
    private bool _isDone;
    /// <summary>
    /// The setter raises EnabledEntry as well, because that property is just the inverse of this
    /// flag.
    /// </summary>
    public bool IsDone
    {
        get => _isDone;
        set { SetProperty(ref _isDone, value); RaisePropertyChanged(nameof(EnabledEntry)); }
    }

    public bool EnabledEntry => !IsDone;

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () =>
    {
        // Back is ignored while the change is running, so the page cannot be left between the
        // reset call and the change call.
        if (IsDone)
            return;

        await _navigationService.GoBackAsync();
    });

    private DelegateCommand _showCurrentPassCommand;
    public DelegateCommand ShowCurrentPassCommand => _showCurrentPassCommand ??= new DelegateCommand(() => IsPasswordCurrentPasswordEntry = !IsPasswordCurrentPasswordEntry);

    private DelegateCommand _showPassCommand;
    public DelegateCommand ShowPassCommand => _showPassCommand ??= new DelegateCommand(() => IsPasswordNewPasswordEntry = !IsPasswordNewPasswordEntry);

    private DelegateCommand _showConfirmPassCommand;
    public DelegateCommand ShowConfirmPassCommand => _showConfirmPassCommand ??= new DelegateCommand(() => IsPasswordNewPasswordConfirmEntry = !IsPasswordNewPasswordConfirmEntry);

    private DelegateCommand _doneCommand;
    public DelegateCommand DoneCommand => _doneCommand ??= new DelegateCommand(async () =>
    {
        // An empty current or new password makes the tap do nothing, with no message. The confirm
        // field is checked later, inside ChangePasswordAsync.
        if (IsDone || string.IsNullOrEmpty(CurrentPassword) || string.IsNullOrEmpty(NewPassword))
            return;

        // ChangePasswordAsync returns early after showing its own dialog on each failure, so
        // IsDone is cleared on every path that returns normally.
        IsDone = true;
        await ChangePasswordAsync();
        IsDone = false;
    });

    private async Task ChangePasswordAsync()
    {
        // The login Id is used both as the secure-storage key for the saved password and as the
        // Email in the reset request.
        var loginId = RequestBase.CurrentLoginId;
        var savedPassword = await _storageService.GetSecureAsync<string>(loginId);
        // The local check runs only when a password is stored. If nothing is stored, any current
        // password passes. For example, stored "a1" with typed "a2" shows the incorrect-password
        // alert.
        if (savedPassword != null && savedPassword != CurrentPassword)
        {
            await _pageDialogService.DisplayAlertAsync("", AppResources.ChangePassword_CurrentPasswordIncorrect, null, AppResources.CloseDialogButton);
            return;
        }
        // For example, "Pass1" with confirm "pass1" fails, because the comparison is ordinal and
        // case-sensitive.
        if (NewPassword != NewPasswordConfirm)
        {
            await _pageDialogService.DisplayAlertAsync("", AppResources.MailSendConfirmation_PasswordNotMatch, null, AppResources.CloseDialogButton);
            return;
        }

        // NotSendMail asks only for a token tied to this session, with no reset mail, so the user
        // stays in the app.
        var resetDto = await _changePasswordService.ResetForgotPass(new ForgotPassResetLoginRequest { Email = loginId, IsSendMail = IsSendMail.NotSendMail }, CancellationToken.None);
        if (!resetDto.IsStatusOk)
        {
            await ProcessErrorAsync(resetDto);
            return;
        }

        // The change call depends on the token from the reset step. If the reset reply has no
        // Result, a null token is sent.
        var changeDto = await _changePasswordService.ChangeForgottenPassword(new ForgotPassChangeRequest { Password = NewPassword, Token = resetDto.Result?.Token }, CancellationToken.None);
        if (!changeDto.IsStatusOk)
        {
            await ProcessErrorAsync(changeDto);
            return;
        }

        // Written only after the server accepted the change, so the next auto-login uses the new
        // password and not the old one.
        await _storageService.SetSecureAsync(loginId, NewPassword);
        await _pageDialogService.DisplayAlertAsync("", AppResources.ChangePassword_Completed, null, AppResources.CloseDialogButton);
        // Goes back only after the completion dialog is closed.
        await _navigationService.GoBackAsync();
    }
}
