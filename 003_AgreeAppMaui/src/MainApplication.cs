/*
 * Builds the MAUI app for Android and supplies the platform services it resolves. CreateMauiApp
 * runs Initialize, adds the WebView PDF and entry return-command handler mappings, then passes
 * RegisterTypes to MauiProgram.CreateMauiApp. RegisterTypes binds shared service interfaces to
 * Android implementations in the Prism container. Register gives a new instance on each resolve;
 * RegisterSingleton gives one shared instance.
 */
using Android.App;
using Android.Runtime;
using AgreeApp.Logics.Infrastructure.Ioc;
using AgreeApp.Logics.Service;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.FirebaseCrashlytics;
using AgreeApp.Logics.Service.Interfaces.FirebaseRemoteConfig;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Logics.Service.Interfaces.OpenExternalAppService;
using AgreeApp.Logics.Service.Interfaces.Permission;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Logics.Service.Interfaces.YourSign;
using AgreeAppMaui.Platforms.Android;
using AgreeAppMaui.Platforms.Android.Service.Common;
using AgreeAppMaui.Platforms.Android.Service.FireBaseAnalytics;
using AgreeAppMaui.Platforms.Android.Service.FireBaseCrashlytics;
using AgreeAppMaui.Platforms.Android.Service.FirebaseRemoteConfig;
using AgreeAppMaui.Platforms.Android.Service.LoginBiometric;
using AgreeAppMaui.Platforms.Android.Service.Permission;
using AgreeAppMaui.Platforms.Android.Service.YourSign;
using AgreeAppMaui.Platforms.Android.Markup.Handlers;
using Microsoft.Maui.Hosting;
using Prism.Ioc;
using System;

namespace AgreeAppMaui
{
    [Application]
    public class MainApplication : MauiApplication
    {
        /// <summary>
        /// Android activates the application through this JNI handle constructor.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }

        protected override MauiApp CreateMauiApp()
        {
            this.Initialize();
            // Handler mappings are appended before the app is built so the controls created
            // afterwards use them.
            CustomHandler.AppendWebViewPdfSource();
            CustomHandler.AppendEntryReturnCommand();
            return MauiProgram.CreateMauiApp(this.RegisterTypes);
        }

        void Initialize()
        {
        }

        /// <summary>
        /// Singletons here keep state that callers share: MainActivity starts, stops and forwards
        /// intents to one INfcScannerService, and GetViewModelBase asks ISignaturePadService for
        /// the page it is showing.
        /// </summary>
        void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Transient: each resolve gets a fresh PlatformInfoService.
            containerRegistry.Register<IPlatformInfoService, PlatformInfoService>();
            containerRegistry.RegisterSingleton<ISignaturePadService, SignaturePadService>();
            containerRegistry.Register<IBiometricAuthenticationService, BiometricAuthenticationService>();
            containerRegistry.Register<IExtendedPageDialogService, ExtendedPageDialogService>();
            containerRegistry.Register<IAndroidSystemColorService, AndroidSystemColorService>();
            containerRegistry.Register<IRegisterNotification, RegisterNotification>();
            containerRegistry.Register<ICloseApplication, CloseApplication>();
            containerRegistry.Register<IKeyboardNotifications, AndroidKeyboardNotifications>();
            containerRegistry.Register<IEntryKeyboardNotifications, EntryKeyboardNotifications>();
            containerRegistry.Register<IEditorKeyboardNotifications, EditorKeyboardNotifications>();
            containerRegistry.Register<IAnalyticsService, AnalyticsService>();
            containerRegistry.RegisterSingleton<IFirebaseRemoteConfigService, FirebaseRemoteConfigService>();
            containerRegistry.RegisterSingleton<ICrashlyticsService, CrashlyticsService>();
            containerRegistry.RegisterSingleton<IYourSignPlatformService, YourSignPlatformService>();
            containerRegistry.Register<IPlaySoundService, PlaySoundService>();
            // Must stay a singleton, or StartListening, StopListening and HandleNewIntent in
            // MainActivity would reach different objects.
            containerRegistry.RegisterSingleton<INfcScannerService, NfcScannerService>();
            containerRegistry.Register<IAndroidExternalFilesService, AndroidExternalFilesService>();
            containerRegistry.Register<IReadMediaImagesPermission, ReadMediaImagesPermission>();
            containerRegistry.RegisterSingleton<IOpenExternalAppService, OpenExternalAppService>();
            containerRegistry.RegisterSingleton<ILegacySecureService, LegacySecureService>();
            containerRegistry.Register<IBrowserService, BrowserService>();
        }
    }
}
