/*
 * Shows a confirmation page after an email step, picking its title and description by which key
 * the incoming navigation parameters carry. InitializeAsync sets the texts. OnNavigatedTo keeps
 * the verification credentials pair, and BackToLoginCommand passes that pair on when it calls the
 * login navigation shortcut.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AgreeApp.Views.Markup.Extension;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Authentication
{
    public class MailSendCompletedPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays at its default, with a null Value, unless the page arrives with the
        /// MailVerificationProcess key. The command checks that null to decide whether to forward
        /// the pair.
        /// </summary>
        private KeyValuePair<string, string> _loginCredentials;
        private string _textTitle;
        private string _textDescription;
        private DelegateCommand _backToLoginCommand;

        public string TextTitle
        {
            get => _textTitle;
            set => SetProperty(ref _textTitle, value);
        }

        public string TextDescription
        {
            get => _textDescription;
            set => SetProperty(ref _textDescription, value);
        }

        public MailSendCompletedPageViewModel()
        {
        }

        public override async Task InitializeAsync(INavigationParameters parameters)
        {
            await base.InitializeAsync(parameters);

            // Keys are checked in this order and the first match wins. If none is present, both
            // texts keep their current values, which are null on a fresh instance.
            if (parameters.ContainsKey("MailVerificationProcess"))
            {
                TextTitle = AppResources.MailSendCompleted_RequestSent;
                TextDescription = AppResources.MailSendCompleted_PleaseCheckYourEmail;
            }
            else if (parameters.ContainsKey("ForgotPasswordSendMail"))
            {
                TextTitle = AppResources.MailSendConfirmation_EmailSentTitle;
                TextDescription = AppResources.MailSendConfirmation_EmailSentDescription;
            }
            else if (parameters.ContainsKey("ForgotPasswordCreateNew"))
            {
                TextTitle = AppResources.MailSendConfirmation_PasswordHasBeenResetTitle;
                TextDescription = AppResources.MailSendConfirmation_PasswordHasBeenResetDescription;
            }
        }

        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (parameters.ContainsKey("MailVerificationProcess"))
                _loginCredentials = (KeyValuePair<string, string>)parameters["MailVerificationProcess"];
        }

        public DelegateCommand BackToLoginCommand => _backToLoginCommand ??= new DelegateCommand(
            async () =>
            {
                // Stops repeated taps from starting a second navigation while the first is still
                // awaited.
                if (IsBusy)
                    return;

                IsBusy = true;

                var navigationParameters = new NavigationParameters();

                // Forwards credentials only when OnNavigatedTo stored a pair, since a default pair
                // has a null Value.
                if (_loginCredentials.Value is not null)
                    navigationParameters.Add("MailVerificationProcess", _loginCredentials);

                await NavigationShortcuts.GoToLoginPageAsync(navigationParameters);

                IsBusy = false;
            });
    }
}
