/*
 * Menu page view model that adds nothing beyond MenuViewModelBase: its constructor takes the
 * storage, profile, navigation, notifications, encryption, signature and analytics services by
 * injection and passes them to the base constructor unchanged and in that order.
 */
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.Notifications;
using AgreeApp.Logics.Service.Interfaces.Profile;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Menus
{
    public class MenuPageViewModel : MenuViewModelBase
    {
        public MenuPageViewModel(IStorageService storageService, IProfileService profileService, INavigationService navigationService, INotificationsService notificationsService, 
            IEncryptionService encryptedService, ISignatureService signatureService, IAnalyticsService analyticsService) : base(storageService, profileService, navigationService, notificationsService, encryptedService, signatureService, analyticsService)
        {
        }
    }
}
