/*
 * Adds a refresh trigger to the shared menu behaviour for the tablet flyout. When the menu-tablet
 * service delivers the message "RefreshFlyoutEvent", the view model reloads the user name and the
 * unread state. The subscription token is kept so that Destroy can unsubscribe before the base
 * class tears down its own subscription.
 */
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.MenuTablet;
using AgreeApp.Logics.Service.Interfaces.Notifications;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using Prism.Events;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Menus
{
    /// <summary>
    /// The tablet flyout menu: the menu items of MenuViewModelBase, refreshed when another screen
    /// sends "RefreshFlyoutEvent" through IMenuTabletService.
    /// </summary>
    public class MenuTabletPageViewModel : MenuViewModelBase
    {
        private readonly IMenuTabletService _menuTabletService;
        private readonly SubscriptionToken _refreshFlyoutToken;

        public MenuTabletPageViewModel(IStorageService storageService, IProfileService profileService, INavigationService navigationService, INotificationsService notificationsService,
            IEncryptionService encryptedService, ISignatureService signatureService, IAnalyticsService analyticsService, IMenuTabletService menuTabletService)
            : base(storageService, profileService, navigationService, notificationsService, encryptedService, signatureService, analyticsService)
        {
            _menuTabletService = menuTabletService;
            // Every message goes to this handler, but only the exact string "RefreshFlyoutEvent"
            // triggers a refresh; other messages are ignored.
            _refreshFlyoutToken = _menuTabletService.SubscribeUpdateUIFlyout(async message =>
            {
                if (message == "RefreshFlyoutEvent")
                    await RefreshAsync();
            });
        }

        public override void Destroy()
        {
            // Unsubscribes with the saved token so a destroyed menu no longer refreshes. The base
            // Destroy then removes the unread callback and cancels any pending notifications
            // request.
            _menuTabletService.UnsubscribeUpdateUIFlyout(_refreshFlyoutToken);
            base.Destroy();
        }
    }
}
