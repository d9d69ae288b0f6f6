/*
 * Shared base for the menu screens. It keeps the user name and the unread-notifications flag, and
 * it runs each menu action through one busy guard. The unread flag is not returned by a call:
 * RefreshAsync asks the notifications service to fetch, and the result arrives through the
 * callback subscribed in the constructor. Destroy removes that callback. Web items choose the
 * Japanese or English page from the stored language. Every command, logout included, goes through
 * NavigateOnceAsync, so only one menu action runs at a time.
 */
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.Configurations;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.Notifications;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Util;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.Notifications;
using AgreeApp.Views.ViewModel.PlanInfo;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Menus
{
    /// <summary>
    /// Behaviour shared by the menu tab and the tablet flyout menu: the menu items, the unread
    /// notifications mark and logout.
    /// </summary>
    public abstract class MenuViewModelBase : ViewModelBase
    {
        protected readonly IStorageService _storageService;
        protected readonly INavigationService _navigationService;
        protected readonly INotificationsService _notificationsService;
        /// <summary>
        /// Replaced on each refresh after the old one is cancelled, so only the latest
        /// notifications request stays active.
        /// </summary>
        private CancellationTokenSource _ctsNotifications;
        private bool _hasUnreadNotification;
        private string _userName;

        protected MenuViewModelBase(IStorageService storageService, IProfileService profileService, INavigationService navigationService, INotificationsService notificationsService,
            IEncryptionService encryptedService, ISignatureService signatureService, IAnalyticsService analyticsService)
        {
            _storageService = storageService;
            _navigationService = navigationService;
            _notificationsService = notificationsService;
            // Subscribed with a method group and removed in Destroy with the same method, so both
            // calls refer to the same handler.
            _notificationsService.SubscribeUpdateUIHasUnreadNotification(OnHasUnreadNotificationChanged);
        }

        /// <summary>
        /// Shows the unread mark beside the notifications item.
        /// </summary>
        public bool HasUnreadNotification
        {
            get => _hasUnreadNotification;
            set => SetProperty(ref _hasUnreadNotification, value);
        }

        public string UserName
        {
            get => _userName;
            set => SetProperty(ref _userName, value);
        }

        /// <summary>
        /// Each read of these properties builds a new command. They share no state apart from the
        /// IsBusy guard in NavigateOnceAsync.
        /// </summary>
        public DelegateCommand ProfileCommand => new(async () => await NavigateOnceAsync(() => _navigationService.NavigateAsync("ProfilePageViewModel")));

        public DelegateCommand GeneralSettingsCommand => new(async () => await NavigateOnceAsync(() => _navigationService.NavigateAsync("GeneralSettingsPageViewModel")));

        public DelegateCommand NotificationsCommand => new(async () => await NavigateOnceAsync(() => _navigationService.PushAsync<NotificationsPageViewModel>()));

        public DelegateCommand PlanInfoCommand => new(async () => await NavigateOnceAsync(() => _navigationService.PushAsync<PlanInforPageViewModel>()));

        /// <summary>
        /// Each web item passes its title and both language URLs; OpenWebPageAsync picks one.
        /// </summary>
        public DelegateCommand HelpCommand => new(async () => await OpenWebPageAsync(AppResources.Menu_Help, UrlConfig.AgreeHelpCenterJp, UrlConfig.AgreeHelpCenterEn));

        public DelegateCommand FeedbackCommand => new(async () => await OpenWebPageAsync(AppResources.Menu_Feedback, UrlConfig.Feedback, UrlConfig.FeedbackEn));

        public DelegateCommand TermsCommand => new(async () => await OpenWebPageAsync(AppResources.Menu_TermsOfService, UrlConfig.TermsAndConditionsJp, UrlConfig.TermsAndConditionsEn));

        public DelegateCommand PrivacyPolicyCommand => new(async () => await OpenWebPageAsync(AppResources.Menu_PrivacyPolicy, UrlConfig.PrivacyPolicy, UrlConfig.PrivacyPolicyEn));

        /// <summary>
        /// Logout goes through the same guard, so a tap on another item during logout is ignored.
        /// </summary>
        public DelegateCommand LogoutCommand => new(async () => await NavigateOnceAsync(DoLogoutAsync));

        public override async Task InitializeAsync(INavigationParameters parameters)
        {
            await base.InitializeAsync(parameters);
            // Runs after the base initialisation. This first refresh fills both the name and the
            // unread mark.
            await RefreshAsync();
        }

        /// <summary>
        /// Shown again (back from the profile, or its tab chosen again): the name may have been changed meanwhile.
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            // Only the name is reread here; the unread mark is updated by the service callback or
            // by RefreshAsync.
            UserName = MemoryStorage.Instance.UserName;
        }

        /// <summary>
        /// Reloads the user name and asks the notifications service whether anything is unread.
        /// </summary>
        protected async Task RefreshAsync()
        {
            UserName = MemoryStorage.Instance.UserName;
            // Cancels an earlier request that may still be running, so a late reply from it cannot
            // race with this one.
            _ctsNotifications?.Cancel();
            _ctsNotifications = new CancellationTokenSource();
            // The unread result does not come back from this call; it reaches
            // HasUnreadNotification through OnHasUnreadNotificationChanged.
            await _notificationsService.GetNotificationsAndRequestUpdateUiHasUnreadNotification(_ctsNotifications);
        }

        public override void Destroy()
        {
            _notificationsService.UnsubscribeUpdateUIHasUnreadNotification(OnHasUnreadNotificationChanged);
            _ctsNotifications?.Cancel();
            base.Destroy();
        }

        private void OnHasUnreadNotificationChanged(bool hasUnreadNotification) => HasUnreadNotification = hasUnreadNotification;

        private async Task OpenWebPageAsync(string title, string urlJapanese, string urlEnglish)
        {
            // Reads the stored "Language" value, or "ja" if none is stored. Only "en" selects the
            // English URL; any other value, such as "ja" or "vi", opens the Japanese page.
            var language = await _storageService.GetOrCreateAsync("Language", "ja");
            await NavigateOnceAsync(() => OpenUrl(_navigationService, language == "en" ? urlEnglish : urlJapanese, isWebview: true, title: title));
        }

        /// <summary>
        /// Ignores taps while another menu action is running.
        /// </summary>
        private async Task NavigateOnceAsync(System.Func<Task> navigate)
        {
            // IsBusy is the flag shared through ViewModelBase. The finally block clears it even if
            // the navigation throws, so the menu cannot stay locked.
            if (IsBusy)
                return;
            IsBusy = true;
            try
            {
                await navigate();
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
