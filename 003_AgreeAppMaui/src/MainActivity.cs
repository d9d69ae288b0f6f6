/*
 * Hosts the MAUI app as the Android launcher activity and passes outside events into it. OnCreate
 * applies the theme, starts MAUI, adjusts orientation and autofill, asks for notification
 * permission, creates the notification channel, checks Play Services and requests an FCM token. It
 * then handles the launching intent as a push-notification tap or an https deep link. Later
 * intents reach the same single-task instance through OnNewIntent, which repeats push handling,
 * forwards NFC and media-picker events and forwards links. Push and media actions reach the UI
 * through GetViewModelBase, back presses go to popups before pages, and NFC listening follows
 * OnResume and OnPause.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Biometric;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Firebase.Crashlytics;
using Firebase.Messaging;
using Mopups.Interfaces;
using Mopups.Pages;
using Mopups.Services;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Util;
using Prism.Common;
using System;
using System.Linq;
using AgreeApp.Views.Markup.Extension;
using Microsoft.Maui.Controls;
using AgreeAppMaui.Platforms.Android;
using AgreeAppMaui.Platforms.Android.Service.Common;
using AgreeApp.Views.ViewModel.Bases;
using AgreeApp.Views.ViewModel.SignaturePad;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Service.Interfaces.YourSign;

namespace AgreeAppMaui
{
    /// <summary>
    /// SingleTask means a relaunch while the activity exists arrives in OnNewIntent instead of
    /// creating a new instance, and the listed configuration changes are handled without recreating
    /// the activity.
    /// </summary>
    [Activity(Theme = "@style/LaunchTheme", MainLauncher = true, ClearTaskOnLaunch = true, LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait, ConfigurationChanges = ConfigChanges.UiMode | ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize | ConfigChanges.FontScale, Label = "@string/app_name", Icon = "@mipmap/icon")]
    [IntentFilter(new[] { Intent.ActionView },
    AutoVerify = true,
    Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
    DataScheme = "https",
    DataHost = "app.esign.example",
    DataPaths = new[] { "/email_authenticate", "/password_change", "/sp_login", "/saml/mobileApp"})]
    public class MainActivity : MauiAppCompatActivity
    {
        // Applied in AttachBaseContext, so the system font-size setting does not scale the app's
        // text.
        private static int _defaultFontScale = 1;
        // Passed as is as the channel id in CreateNotificationChannel; internal so other code in
        // the assembly can post to the same channel.
        internal static readonly string CHANNEL_ID = "@string/default_notification_channel_id";
        internal static readonly int NOTIFICATION_ID = 100;

        public MainActivity() : base()
        {
        }

        // Lets other code reach the live activity without keeping it from being collected.
        internal static WeakReference<MainActivity> WeakReference { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Set before anything else so code run during the rest of startup can already find
            // this instance.
            WeakReference = new WeakReference<MainActivity>(this);

            // Replaces the launch theme and must come before base.OnCreate so views are built with
            // the main theme.
            SetTheme(Resource.Style.MainTheme_Light);

            base.OnCreate(savedInstanceState);

            // MAUI platform APIs such as permissions and CurrentActivity depend on this call.
            Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);

            // The window neither resizes nor pans when the soft keyboard appears.
            Window?.SetSoftInputMode(SoftInput.AdjustNothing);

            // Lifts the portrait lock from the Activity attribute on tablets only.
            if (CommonUtilities.IsTablet)
            {
                RequestedOrientation = ScreenOrientation.Unspecified;
            }

            if ((int)Build.VERSION.SdkInt >= 27 && Window != null)
            {
                // Excludes the whole view tree, this view included, from system autofill.
                Window.DecorView.ImportantForAutofill = ImportantForAutofill.NoExcludeDescendants;
            }

            RequestPermissionAndroidTarget33();

            CreateNotificationChannel();

            // The returned value is discarded; the only effect is finishing the activity when Play
            // Services has an error the user cannot resolve.
            IsPlayServicesAvailable();
            // The token is delivered asynchronously to the listener, not returned here.
            FirebaseMessaging.Instance.GetToken().AddOnCompleteListener(new FCMGetTokenCompleteListener());

            // Handles a cold start from a notification tap or link; later taps arrive through
            // OnNewIntent.
            HandlePushNotificationTapped(Intent);
            HandleDeeplinkWhenAppOpen();
        }

        private void RequestPermissionAndroidTarget33()
        {
            if ((int)Build.VERSION.SdkInt >= 33)
            {
                if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.PostNotifications) == Permission.Denied)
                {
                    // Request code 0; the answer comes back in OnRequestPermissionsResult.
                    ActivityCompat.RequestPermissions(this, new System.String[] { Android.Manifest.Permission.PostNotifications }, 0);
                }
            }
        }

        // Runs before OnCreate: copies the base context configuration, forces FontScale to 1 and
        // applies it as an override, so a system font scale of 1.3 still renders text at 1.0.
        protected override void AttachBaseContext(Context? @base)
        {
            base.AttachBaseContext(@base);

            var config = new Android.Content.Res.Configuration(@base.Resources?.Configuration);
            config.FontScale = _defaultFontScale;
            base.ApplyOverrideConfiguration(config);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Forwarded so permission requests made through MAUI APIs complete.
            Microsoft.Maui.ApplicationModel.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        bool IsPlayServicesAvailable()
        {
            // Returns false on any non-success code but shows no resolution dialog.
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                if (!GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    this.Finish();
                }

                return false;
            }

            return true;
        }

        void CreateNotificationChannel()
        {
            // Notification channels only exist from API 26.
            if ((int)Build.VERSION.SdkInt < 26)
            {
                return;
            }

            var name = "Document Update";
            // High importance lets notifications on this channel appear as heads-up alerts.
            var channel = new NotificationChannel(CHANNEL_ID, name, NotificationImportance.High);

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            notificationManager?.CreateNotificationChannel(channel);
        }

        // base.OnBackPressed is never called and exceptions are swallowed, so back presses are
        // always handled by the MAUI pages and popups below.
        public override void OnBackPressed()
        {
            try
            {
                var popupNavigation = Ioc.Current.Resolve<IPopupNavigation>();
                // Any open popup consumes the press; only a top popup implementing
                // IPopupBackPressHandler receives it.
                if (popupNavigation.PopupStack.Count > 0)
                {
                    var index = popupNavigation.PopupStack.LastOrDefault();
                    if (index != null && index is IPopupBackPressHandler backPressHandler)
                    {
                        index?.SendBackButtonPressed();
                    }
                    return;
                }
                var activePage = MvvmHelpers.GetCurrentPage(Microsoft.Maui.Controls.Application.Current?.MainPage);
                // A root page cannot pop, so the press goes to its container instead.
                var isRoot = CheckIsRoot(activePage);
                if (isRoot)
                {
                    var activeRoot = activePage?.Parent;
                    // A root page inside a navigation page that is itself a tab lets the tabbed
                    // page decide.
                    if (activeRoot?.Parent is TabbedPage tabbedPage)
                    {
                        tabbedPage?.SendBackButtonPressed();
                    }
                    else if (activeRoot is NavigationPage navigationPageActive)
                    {
                        // On tablets with the flyout open, the press goes to the tabbed page two
                        // levels above the flyout so it can close the menu first.
                        if (CommonUtilities.IsTablet)
                        {
                            var flyoutPage = navigationPageActive?.Parent as FlyoutPage;
                            if (flyoutPage != null && true == flyoutPage?.IsPresented)
                            {
                                var rootTabbedPage = flyoutPage?.Parent?.Parent as TabbedPage;
                                if (rootTabbedPage != null)
                                {
                                    rootTabbedPage?.SendBackButtonPressed();
                                    return;
                                }
                            }
                        }
                        activePage.SendBackButtonPressed();
                    }
                    else if (activeRoot is TabbedPage tabbedPageActive)
                    {
                        tabbedPageActive?.SendBackButtonPressed();
                    }
                    return;
                }
                // A non-root page gets the press itself, which normally pops it.
                activePage.SendBackButtonPressed();
            }
            catch
            {
                // ignored
            }
        }

        // True when the page is not in a NavigationPage or is that stack's root; a second page
        // pushed onto a stack gives false.
        private bool CheckIsRoot(Page activePage)
        {
            var navigationPage = activePage.Parent as NavigationPage;
            return navigationPage == null || navigationPage.RootPage == activePage;
        }

        // Handles links arriving while the activity already exists; only ACTION_VIEW intents with
        // non-blank data are forwarded.
        private void HandleDeeplinkWhenAppForeground(Intent? intent)
        {
            if (intent == null)
            {
                return;
            }

            var action = intent.Action;
            var data = intent.DataString;
            if (Intent.ActionView != action || string.IsNullOrWhiteSpace(data))
            {
                return;
            }

            // RelativeOrAbsolute means almost any string parses, so a Uri is forwarded for nearly
            // all data.
            if (Uri.TryCreate(data, UriKind.RelativeOrAbsolute, out var uri))
            {
                Microsoft.Maui.Controls.Application.Current?.SendOnAppLinkRequestReceived(uri);
            }
        }

        // Reads the launching intent's data without checking its action.
        private void HandleDeeplinkWhenAppOpen()
        {
            var data = Intent?.Data?.ToString();
            if (!string.IsNullOrWhiteSpace(data) && Uri.TryCreate(data, UriKind.RelativeOrAbsolute, out var uri))
            {
                Microsoft.Maui.Controls.Application.Current?.SendOnAppLinkRequestReceived(uri);
            }
        }

        protected override void OnNewIntent(Intent? intent)
        {
            // Push handling runs first; the NFC step only runs when the resolved service is the
            // NfcScannerService class.
            HandlePushNotificationTapped(intent);
            (Ioc.Current.Resolve<INfcScannerService>() as NfcScannerService)?.HandleNewIntent(intent);
            base.OnNewIntent(intent);
            // Deep-link handling comes last, after base.OnNewIntent.
            HandleReOpenAppFromForegroundWhenShowingGalley(intent);
            HandleDeeplinkWhenAppForeground(intent);
        }

        // Covers the user returning through the launcher (ACTION_MAIN) while a media picker
        // service is running, so the active view model can resume its media flow.
        private void HandleReOpenAppFromForegroundWhenShowingGalley(Intent intent)
        {
            if (intent is null)
            {
                return;
            }

            if(Intent.ActionMain == intent.Action && MediaPickerHelper.GetMediaServiceRunning())
            {
                var viewModelBase = GetViewModelBase();
                // Only view models that also implement IMediaForeground are notified.
                if (viewModelBase != null && viewModelBase is IMediaForeground && MediaPickerHelper.GetMediaServiceRunning())
                {
                    viewModelBase?.HandleAppForegroundOnMediaServiceRunning();
                }
            }
        }

        // Picks the view model that should act on an event: the signature pad page's when
        // SignaturePadActivity is current, otherwise the top popup's when popups are open,
        // otherwise the current page's.
        private ViewModelBase? GetViewModelBase()
        {
            Page? showingPage;
            if (Microsoft.Maui.ApplicationModel.Platform.CurrentActivity is SignaturePadActivity)
            {
                showingPage = Ioc.Current.Resolve<ISignaturePadService>().GetShowingPage();
                if (showingPage?.BindingContext is SignaturePadPageViewModel signaturePadPageViewModel)
                {
                    return signaturePadPageViewModel;
                }
                return null;
            }

            showingPage = MvvmHelpers.GetCurrentPage(Microsoft.Maui.Controls.Application.Current.MainPage);
            if (showingPage?.BindingContext is not ViewModelBase viewModelBase)
            {
                return null;
            }

            // Reads the popup stack from MopupService.Instance, not from the container as
            // OnBackPressed does.
            var popupStack = MopupService.Instance.PopupStack;
            if (popupStack == null || popupStack?.Any() != true)
            {
                return viewModelBase;
            }

            if (popupStack?.LastOrDefault()?.BindingContext is PopupViewModelBase popupViewModelBase)
            {
                return popupViewModelBase;
            }

            // Null when the top popup's binding context is not a PopupViewModelBase, so the event
            // is dropped.
            return null;
        }

        // Reads the category first as a string extra and, failing that, as any extras value
        // converted with ToString, so payloads stored as non-string values are also handled.
        private void HandlePushNotificationTapped(Intent? intent)
        {
            if (intent != null)
            {
                var categoryString = intent.GetStringExtra("category");
                if (!string.IsNullOrWhiteSpace(categoryString))
                {
                    // The text must match a PushNotificationsCategory name, for example
                    // "Documents" or "Promotions"; anything else is ignored.
                    if (Enum.TryParse(categoryString, out PushNotificationsCategory category))
                    {
                        switch (category)
                        {
                            case PushNotificationsCategory.Documents:
                            {
                                // A missing or unrecognised version falls back to Version1.
                                var notificationVersion = Enum.TryParse(intent.GetStringExtra("version"), out NotificationVersion versionParsing)
                                    ? versionParsing
                                    : NotificationVersion.Version1;
                                var notificationPayload = new DocumentNotificationPayload() { Version = notificationVersion, Status = null };
                                // Status is null because the tap carries only the version.
                                GoToAllDocsPageIfTokenAlive(notificationPayload);
                                break;
                            }

                            case PushNotificationsCategory.Promotions:
                            {
                                var url = intent.GetStringExtra("targetUrl");
                                // Promotion links open only for non-blank URLs that
                                // CommonUtilities.IsUrlInTrustedDomains accepts.
                                if (!string.IsNullOrWhiteSpace(url) && CommonUtilities.IsUrlInTrustedDomains(url))
                                {
                                    GoToPromotionPage(url);
                                }
                                break;
                            }
                        }
                    }
                }
                else if (intent.Extras?.ContainsKey("category") == true)
                {
                    if (Enum.TryParse(intent.Extras?.Get("category").ToString(), out PushNotificationsCategory category))
                    {
                        switch (category)
                        {
                            case PushNotificationsCategory.Documents:
                            {
                                // As above, a missing or unrecognised version falls back to
                                // Version1.
                                var notificationVersion = Enum.TryParse(intent.Extras?.Get("version")?.ToString(), out NotificationVersion versionParsing)
                                    ? versionParsing
                                    : NotificationVersion.Version1;
                                var notificationPayload = new DocumentNotificationPayload() { Version = notificationVersion, Status = null };
                                GoToAllDocsPageIfTokenAlive(notificationPayload);
                                break;
                            }
                            case PushNotificationsCategory.Promotions:
                            {
                                var url = intent.Extras?.Get("targetUrl").ToString();
                                if (!string.IsNullOrWhiteSpace(url) && CommonUtilities.IsUrlInTrustedDomains(url))
                                {
                                    GoToPromotionPage(url);
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        // Does nothing when no suitable view model is showing.
        private void GoToAllDocsPageIfTokenAlive(DocumentNotificationPayload notificationPayload)
        {
            var viewModelBase = GetViewModelBase();
            if(viewModelBase == null)
            {
                return;
            }

            // The task is not awaited, so navigation continues after this returns and its
            // exceptions are not observed here.
            viewModelBase.GoToAllDocumentPageIfTokenAliveAsync(notificationPayload).ConfigureAwait(false);
        }

        private void GoToPromotionPage(string targetUrl)
        {
            var viewModelBase = GetViewModelBase();
            if (viewModelBase == null)
            {
                return;
            }

            // Started without awaiting, like the document navigation above.
            viewModelBase.GoToPromotionPage(targetUrl).ConfigureAwait(false);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // NFC is listened for only while the activity is in the foreground; the service is a
            // singleton, so OnPause stops the same instance.
            Ioc.Current.Resolve<INfcScannerService>().StartListening();
        }

        protected override void OnPause()
        {
            base.OnPause();
            Ioc.Current.Resolve<INfcScannerService>().StopListening();
        }
    }
}
