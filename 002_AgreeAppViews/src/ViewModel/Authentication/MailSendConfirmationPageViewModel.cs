/*
 * Forgot-password screen with two modes, picked once in InitializeAsync. With a
 * "ForgotPasswordCreateNew" token, it takes a new password twice and changes it. Otherwise it
 * takes an e-mail address and asks the server for a reset mail. VisibleConfirmPassword is the mode
 * flag read by EnabledBottomButton and the bottom command. On success both modes push the
 * completed screen with the mode's key set to true; failures go to ProcessErrorAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.ChangePassword;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.ChangePassword;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Views.ViewModel.Bases;
using Microsoft.Maui.Controls;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Authentication;

/// <summary>
/// メール送信確認画面. Forgot password: the registered e-mail address gets a reset mail
/// ("ForgotPasswordSendMail" may carry the address to fill in). With "ForgotPasswordCreateNew"
/// (the token of the mail's link) a new password is set instead.
/// </summary>
public class MailSendConfirmationPageViewModel : ViewModelBase
{
    /// <summary>
    /// Icon file names; a masked entry offers the show icon and a revealed one offers the hide
    /// icon.
    /// </summary>
    private const string IconShowPassword = "show_password";
    private const string IconHidePassword = "hide_password";

    private readonly INavigationService _navigationService;
    private readonly IChangePasswordService _changePasswordService;
    private readonly IExtendedPageDialogService _pageDialogService;
    /// <summary>
    /// Reset token from the mail link; it is set only in new-password mode and sent with the new
    /// password.
    /// </summary>
    private string _token;

    private string _textTitle;
    public string TextTitle { get => _textTitle; set => SetProperty(ref _textTitle, value); }

    private string _textDescription;
    public string TextDescription { get => _textDescription; set => SetProperty(ref _textDescription, value); }

    /// <summary>
    /// VisibleButtonBack, EnabledRegisteredEmailEntry and EnabledConfirmPasswordEntries are fixed
    /// to true in both modes.
    /// </summary>
    public bool VisibleButtonBack => true;

    private bool _visibleInstructionSetNewPassword;
    public bool VisibleInstructionSetNewPassword { get => _visibleInstructionSetNewPassword; set => SetProperty(ref _visibleInstructionSetNewPassword, value); }

    private string _registeredEmail;
    /// <summary>
    /// Caption over the entry: the e-mail address, or the new password.
    /// </summary>
    public string RegisteredEmail { get => _registeredEmail; set => SetProperty(ref _registeredEmail, value); }

    private bool _visibleRegisteredEmail = true;
    public bool VisibleRegisteredEmail { get => _visibleRegisteredEmail; set => SetProperty(ref _visibleRegisteredEmail, value); }

    private string _mailToVerify;
    public string MailToVerify
    {
        get => _mailToVerify;
        // EnabledBottomButton is computed, so each input setter raises its change and the button
        // is re-evaluated.
        set { SetProperty(ref _mailToVerify, value); RaisePropertyChanged(nameof(EnabledBottomButton)); }
    }

    public bool EnabledRegisteredEmailEntry => true;

    private bool _visibleConfirmPassword;
    public bool VisibleConfirmPassword { get => _visibleConfirmPassword; set => SetProperty(ref _visibleConfirmPassword, value); }

    private string _newPassword;
    public string NewPassword
    {
        get => _newPassword;
        set { SetProperty(ref _newPassword, value); RaisePropertyChanged(nameof(EnabledBottomButton)); }
    }

    private string _newPasswordConfirm;
    public string NewPasswordConfirm
    {
        get => _newPasswordConfirm;
        set { SetProperty(ref _newPasswordConfirm, value); RaisePropertyChanged(nameof(EnabledBottomButton)); }
    }

    private bool _isPasswordNewPasswordEntry = true;
    public bool IsPasswordNewPasswordEntry
    {
        get => _isPasswordNewPasswordEntry;
        // Also raises the icon change, since SourceIconShowPass derives from this flag.
        set { SetProperty(ref _isPasswordNewPasswordEntry, value); RaisePropertyChanged(nameof(SourceIconShowPass)); }
    }

    private bool _isPasswordNewPasswordConfirmEntry = true;
    public bool IsPasswordNewPasswordConfirmEntry
    {
        get => _isPasswordNewPasswordConfirmEntry;
        set { SetProperty(ref _isPasswordNewPasswordConfirmEntry, value); RaisePropertyChanged(nameof(SourceIconShowConfirmPass)); }
    }

    public bool EnabledConfirmPasswordEntries => true;

    /// <summary>
    /// A string converts implicitly to a file ImageSource; a masked entry (true) gives
    /// show_password.
    /// </summary>
    public ImageSource SourceIconShowPass => IsPasswordNewPasswordEntry ? IconShowPassword : IconHidePassword;

    public ImageSource SourceIconShowConfirmPass => IsPasswordNewPasswordConfirmEntry ? IconShowPassword : IconHidePassword;

    private string _bottomButtonText;
    public string BottomButtonText { get => _bottomButtonText; set => SetProperty(ref _bottomButtonText, value); }

    /// <summary>
    /// New-password mode needs both fields non-empty, and whitespace counts as content; mail mode
    /// needs an address that is not just whitespace. For example, NewPassword " " and confirm " "
    /// enable the button.
    /// </summary>
    public bool EnabledBottomButton => VisibleConfirmPassword
        ? !string.IsNullOrEmpty(NewPassword) && !string.IsNullOrEmpty(NewPasswordConfirm)
        : !string.IsNullOrWhiteSpace(MailToVerify);

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () =>
    {
        if (IsBusy)
            return;

        IsBusy = true;
        await _navigationService.GoBackAsync();
        IsBusy = false;
    });

    private DelegateCommand _showPassCommand;
    /// <summary>
    /// Each toggle flips the masking of its own entry only.
    /// </summary>
    public DelegateCommand ShowPassCommand => _showPassCommand ??= new DelegateCommand(() => IsPasswordNewPasswordEntry = !IsPasswordNewPasswordEntry);

    private DelegateCommand _showConfirmPassCommand;
    public DelegateCommand ShowConfirmPassCommand => _showConfirmPassCommand ??= new DelegateCommand(() => IsPasswordNewPasswordConfirmEntry = !IsPasswordNewPasswordConfirmEntry);

    private DelegateCommand _bottomButtonCommand;
    public DelegateCommand BottomButtonCommand => _bottomButtonCommand ??= new DelegateCommand(async () =>
    {
        // EnabledBottomButton is checked again because the command has no CanExecute.
        if (IsBusy || !EnabledBottomButton)
            return;

        // Compared ordinally before any busy state is set, so a mismatch shows its alert and
        // leaves the screen usable.
        if (VisibleConfirmPassword && NewPassword != NewPasswordConfirm)
        {
            await _pageDialogService.DisplayAlertAsync("", AppResources.MailSendConfirmation_PasswordNotMatch, null, AppResources.CloseDialogButton);
            return;
        }

        IsBusy = true;
        ShowBusyCursor();
        DtoBase dto;
        string completedKey;
        if (VisibleConfirmPassword)
        {
            // Sends the new password together with the token kept from InitializeAsync.
            dto = await _changePasswordService.ChangeForgottenPassword(new ForgotPassChangeRequest { Password = NewPassword, Token = _token }, CancellationToken.None);
            completedKey = "ForgotPasswordCreateNew";
        }
        else
        {
            // The address is trimmed, and the request carries IsSendMail set to SendMail.
            dto = await _changePasswordService.ResetForgotPass(new ForgotPassResetRequest { Email = MailToVerify.Trim(), IsSendMail = IsSendMail.SendMail }, CancellationToken.None);
            completedKey = "ForgotPasswordSendMail";
        }
        HideBusyCursor();

        if (dto.IsStatusOk)
        {
            // The completed screen gets the same key that picked the mode, set to true, so it can
            // tell which flow finished.
            await _navigationService.PushAsync<MailSendCompletedPageViewModel>(new NavigationParameters { { completedKey, true } });
        }
        else
        {
            await ProcessErrorAsync(dto);
        }
        // Cleared after the navigation or the error handling, both of which are awaited.
        IsBusy = false;
    });

    public MailSendConfirmationPageViewModel(INavigationService navigationService, IChangePasswordService changePasswordService,
        IExtendedPageDialogService pageDialogService)
    {
        _navigationService = navigationService;
        _changePasswordService = changePasswordService;
        _pageDialogService = pageDialogService;
    }

    public override Task InitializeAsync(INavigationParameters parameters)
    {
        // The presence of this key alone picks new-password mode; the other key is read only when
        // this one is absent.
        if (parameters.TryGetValue<string>("ForgotPasswordCreateNew", out var token))
        {
            _token = token;
            TextTitle = AppResources.ChangePassword;
            VisibleInstructionSetNewPassword = true;
            RegisteredEmail = AppResources.NewPassword;
            // The e-mail entry is hidden, and its caption becomes the new-password label.
            VisibleRegisteredEmail = false;
            VisibleConfirmPassword = true;
            BottomButtonText = AppResources.Change;
        }
        else
        {
            TextTitle = AppResources.Login_ForgotPassword;
            TextDescription = AppResources.MailSendConfirmation_ForgotPasswordDescription;
            RegisteredEmail = AppResources.EmailAddress;
            // A missing parameter leaves null, so the entry starts empty and the button stays
            // disabled.
            MailToVerify = parameters.GetValue<string>("ForgotPasswordSendMail");
            BottomButtonText = AppResources.Next;
        }
        // The base initialisation runs after all the mode properties are set.
        return base.InitializeAsync(parameters);
    }
}
