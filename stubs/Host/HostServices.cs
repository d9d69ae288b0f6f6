// Stand-ins for the Android platform services that MainApplication.RegisterTypes registers
// (003 Platforms/Android/Service/**): each does on the console host what the Android one does on a phone.
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Service.Interfaces.FireBaseAnalytics;
using AgreeApp.Logics.Service.Interfaces.FirebaseCrashlytics;
using AgreeApp.Logics.Service.Interfaces.FirebaseRemoteConfig;
using AgreeApp.Logics.Service.Interfaces.LoginBiometric;
using AgreeApp.Logics.Service.Interfaces.OpenExternalAppService;
using AgreeApp.Logics.Service.Interfaces.Permission;
using AgreeApp.Logics.Service.Interfaces.SignaturePad;
using AgreeApp.Views.Markup.Extension;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Prism.Common;
using Prism.Navigation;
using Navigation = Prism.Navigation.Xaml.Navigation;

namespace AgreeApp.Host;

/// <summary>An Android 14 phone (API 34) without cut-outs; the OS language is the host's.</summary>
public class PlatformInfoService : IPlatformInfoService
{
    public const int SdkInt = 34;
    public double TopInset => 0;
    public Thickness GetSafeAreaInset() => new(0);
    public Thickness GetAndroidInsets() => new(0);
    public void AndroidSetClipChildren(VisualElement view, bool clip) { }
    /// <summary>The console draws no pixels: a blank PNG of the view's size.</summary>
    public ImageSource RenderIImage(View view)
    {
        var canvas = new Signature.Pad.SignaturePadView();
        canvas.Layout(new Rect(0, 0, Math.Max(view.Width, view.WidthRequest), Math.Max(view.Height, view.HeightRequest)));
        return ImageSource.FromStream(() => canvas.GetImageStreamAsync().Result);
    }
    public string AdjsutOrentionImage(string base64Source) => base64Source;
    public string AdjsutOrentionImageWithExtensionFile(string base64Source) => base64Source;
    public string GetLanguageOSCurrent() => System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
    public bool CheckSystemVersioniOS(int major, int minor) => false;
    public bool CheckAndroidBuildVersion(int SdkApiLevel) => SdkInt >= SdkApiLevel;
    /// <summary>The photo library is the host's picker dialog (`answer PATH`).</summary>
    public Task<FileResult> PickPhotoAsync() => MediaPicker.Default.PickPhotoAsync();
    public Task<Stream> OpenReadCustomAsync(FileResult fileResult) => Task.FromResult<Stream>(File.OpenRead(fileResult.FullPath));
    public double GetBottomNavigationBarHeight() => 48;

    /// <summary>No image decoder on the host: the picture goes on as it is.</summary>
    public Task<Stream> ResizeImagePlatformWithRatio(Stream stream, string fileName, double maxSize = 512000)
    {
        if (stream.CanSeek) stream.Position = 0;
        return Task.FromResult(stream);
    }
}

/// <summary>Biometrics from AGREE_BIOMETRIC (none|face|finger); the prompt is a dialog on the screen.</summary>
public class BiometricAuthenticationService : IBiometricAuthenticationService
{
    static string Kind => HostApp.Current.Setting("AGREE_BIOMETRIC", "none");
    public bool IsSupported() => Kind != "none";
    public bool IsAvailable() => Kind != "none";
    public BiometricType GetBiometricType() => Kind switch { "face" => BiometricType.FaceId, "finger" => BiometricType.TouchId, _ => BiometricType.None };

    public async Task<BiometricAuthenticationResult> Authenticate(string androidTitle, string androidDescription, string touchIdDescription, string cancel)
    {
        if (!IsAvailable()) return BiometricAuthenticationResult.NotEnrolled;
        var answer = await HostApp.Current.Dialogs.Show(new HostDialog { Kind = "BIOMETRIC", Title = androidTitle, Message = androidDescription, Cancel = cancel, Buttons = ["match", "mismatch"] });
        return answer == "match" ? BiometricAuthenticationResult.OK : answer == "mismatch" ? BiometricAuthenticationResult.AuthenticationFailed : BiometricAuthenticationResult.Cancel;
    }
}

public class ExtendedPageDialogService : IExtendedPageDialogService
{
    public async Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton) =>
        await HostApp.Current.Dialogs.Show("ALERT", title, message, cancelButton, acceptButton) is { } answer && answer == acceptButton;

    public Task<string> DisplayPromptAsync(string title, string message, string accept = "OK", string cancel = "Cancel", bool isPassword = false,
        string placeholder = null, int maxLength = -1, Keyboard keyboard = null, string initialValue = "") =>
        HostApp.Current.Dialogs.Show(new HostDialog { Kind = "PROMPT", Title = title, Message = message, InitialValue = initialValue, Placeholder = placeholder, Cancel = cancel, Buttons = [accept], FreeText = true });
}

public class AndroidSystemColorService : IAndroidSystemColorService
{
    public void SetStatusBar(Color color) => HostApp.Current.StatusBarColor = color;
    public void SetBackground() { }
}

/// <summary>As on Android: permission granted, registration does nothing.</summary>
public class RegisterNotification : IRegisterNotification
{
    void IRegisterNotification.RegisterNotification() { }
    public bool GetPermissionNotification() => true;
}

public class CloseApplication : ICloseApplication
{
    public void ExitApp() => HostApp.Current.Exit();
}

/// <summary>The console has no soft keyboard, so neither event fires.</summary>
public class KeyboardNotifications : IKeyboardNotifications
{
    public event EventHandler<KeyboardShownEventArgs> KeyboardShowing;
    public event EventHandler KeyboardHiding;
    public void StartListening() { }
    public void StopListening() { }
    public double BaseKeyboardHeightiOS => 0;
    public bool UseController { get; set; }
}

public class EntryKeyboardNotifications : KeyboardNotifications, IEntryKeyboardNotifications { }

public class EditorKeyboardNotifications : KeyboardNotifications, IEditorKeyboardNotifications { }

/// <summary>Analytics events are appended to analytics.log in the data folder.</summary>
public class AnalyticsService : IAnalyticsService
{
    static void Log(string name, params object[] values) => HostApp.Current.AppendLog("analytics.log", name, values);
    public void LogScreenView(string pageName) => Log(FireBaseConstants.ScreenViewEvent, pageName);
    public void LogUserAction(string screenName, string uiName) => Log(FireBaseConstants.UserActionEvent, screenName, uiName);
    public void LogCreateSeal(string method) => Log(FireBaseConstants.CreateSealEvent, method);
    public void LogDeleteSeal(int deletedCount) => Log(FireBaseConstants.DeleteSealEvent, deletedCount);
    public void LogLogin(string method) => Log(FireBaseConstants.LoginEvent, method);
    public void LogShare(string contentType, string itemId) => Log(FireBaseConstants.ShareEvent, contentType, itemId);
    public void SetUserProperty(string propertyName, string value) => Log("user_property", propertyName, value);
}

/// <summary>Crash reports are appended to crashlytics.log in the data folder while collection is on.</summary>
public class CrashlyticsService : ICrashlyticsService
{
    bool _enabled = true;
    readonly Dictionary<string, string> _keys = new();
    void Log(string name, params object[] values) { if (_enabled) HostApp.Current.AppendLog("crashlytics.log", name, values); }
    public void SetCrashlyticsCollectionEnabled(bool enabled) => _enabled = enabled;
    public void SetUserId(string identifier) => _keys["user_id"] = identifier;
    public void SetCustomKey(string key, string value) => _keys[key] = value;
    public void Log(string message) => Log("log", message);
    public void RecordException(Exception exception) => RecordExceptionWithCustomKeys(exception, new Dictionary<string, string>());
    public void RecordExceptionWithCustomKeys(Exception exception, IDictionary<string, string> customKeysAndValues) =>
        Log("exception", exception.ToString().ReplaceLineEndings(" | "), JsonConvert.SerializeObject(_keys.Concat(customKeysAndValues)));
    public void SendReport() => Log("send_report");
}

/// <summary>
/// Remote Config values from the JSON object in the file named by AGREE_REMOTE_CONFIG; like
/// Firebase, a value may be a JSON text, e.g. "server_release_info".
/// </summary>
public class FirebaseRemoteConfigService : IFirebaseRemoteConfigService
{
    JObject _values = new();

    public Task<bool> FetchAndActivateAsync()
    {
        var file = HostApp.Current.Setting("AGREE_REMOTE_CONFIG");
        if (string.IsNullOrEmpty(file) || !File.Exists(file)) return Task.FromResult(false);
        _values = JObject.Parse(File.ReadAllText(file));
        return Task.FromResult(true);
    }

    public Task<TInput> GetAsync<TInput>(string key)
    {
        var value = _values[key];
        if (value == null || value.Type == JTokenType.Null) return Task.FromResult<TInput>(default);
        if (value.Type == JTokenType.String && typeof(TInput) != typeof(string)) value = JToken.Parse((string)value);
        return Task.FromResult(value.ToObject<TInput>());
    }
}

public class PlaySoundService : IPlaySoundService
{
    public void PlayNfcScanOK() => HostApp.Current.Notice("SOUND OK.mp3");
    public void PlayNfcScanNG() => HostApp.Current.Notice("SOUND NG.mp3");
}

/// <summary>Public folders are folders under data/external; files keep Android's " (n)" naming.</summary>
public class AndroidExternalFilesService : IAndroidExternalFilesService
{
    static string Folder(AndroidExternalDirectories directory) =>
        Directory.CreateDirectory(Path.Combine(HostApp.Current.DataDir, "external", directory.ToString().Replace("Directory", ""))).FullName;

    public Task<PermissionStatus?> RequestExternalStoragePermissionAsync() => Task.FromResult<PermissionStatus?>(PermissionStatus.Granted);

    public void OpenExternalDirectory(AndroidExternalDirectories androidExternalDirectories = AndroidExternalDirectories.DirectoryDownloads) =>
        HostApp.Current.Notice($"OPEN FOLDER {Folder(androidExternalDirectories)}");

    public bool CopyFilesToExternalDirectoryAsync(AndroidExternalDirectories androidExternalDirectories = AndroidExternalDirectories.DirectoryDownloads, params string[] fromPaths)
    {
        var folder = Folder(androidExternalDirectories);
        var copied = fromPaths.Select(from =>
        {
            var name = Path.GetFileNameWithoutExtension(from);
            var destination = Path.Combine(folder, Path.GetFileName(from));
            for (var n = 1; File.Exists(destination); n++)
                destination = Path.Combine(folder, $"{name} ({n}){Path.GetExtension(from)}");
            try { File.Copy(from, destination); return true; }
            catch (Exception) { return false; }
        });
        return copied.ToList().All(ok => ok);
    }
}

/// <summary>On API 33+ reading images needs no storage permission, so it is granted.</summary>
public class ReadMediaImagesPermission : IReadMediaImagesPermission
{
    public Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
    public Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
    public Task<PermissionStatus> CheckAndRequestPermissionAsync() => Task.FromResult(PermissionStatus.Granted);
}

/// <summary>No other apps are installed on the host, so the store page opens.</summary>
public class OpenExternalAppService : IOpenExternalAppService
{
    public bool OpenExternalAppOrStore(string appId, string scheme = null)
    {
        HostApp.Current.Notice($"BROWSER market://details?id={appId}");
        return true;
    }
}

/// <summary>A fresh host has no data of the old Xamarin key store to move.</summary>
public class LegacySecureService : ILegacySecureService
{
    public Task MigrateDataSecure() => Task.CompletedTask;
    public Task MigrateDataSecureNotUseDefineKey(List<string> keysNotDefine = null, bool isRemoveAllKeys = false) => Task.CompletedTask;
}

public class BrowserService : IBrowserService
{
    public Task<bool> OpenSystemPreferredAsync(Uri uri)
    {
        HostApp.Current.Notice($"BROWSER {uri}");
        return Task.FromResult(true);
    }
}

/// <summary>
/// Android shows the pad in its own activity over the app; here it is a modal NavigationPage with
/// the pad's page. Closing leaves the pad and as many pages under it as asked, handing back the parameters.
/// </summary>
public class SignaturePadService : ISignaturePadService, ISignaturePadCloseableService
{
    Page _page;

    public async Task Open(NavigationParameters parameters)
    {
        var result = await Navigation.GetNavigationService(HostApp.Current.CurrentPage).NavigateAsync("NavigationPage/SignaturePadPageViewModel", parameters);
        if (result.Exception != null) throw result.Exception;
        _page = HostApp.Current.CurrentPage;
        // The pad's view model closes through this service, as the Android activity's does.
        foreach (var field in _page.BindingContext?.GetType().GetFields().Where(f => f.FieldType == typeof(ISignaturePadCloseableService)) ?? [])
            field.SetValue(_page.BindingContext, this);
    }

    public Page GetShowingPage() => IsSignaturePadAlive() ? _page : null;
    public bool IsSignaturePadAlive() => _page?.Parent is Page pad && Application.Current?.Windows[0].Page?.Navigation.ModalStack.Contains(pad) == true;

    public async Task Close(NavigationParameters parameters, int countBackPage = 1)
    {
        var page = GetShowingPage();
        if (page == null) return;
        _page = null;
        for (var i = 1; i < countBackPage; i++)
        {
            var under = NavigationShortcuts.GetCurrentPageOfMainStack();
            if (under?.Parent is not NavigationPage navigationPage || navigationPage.RootPage == under) break;
            navigationPage.Navigation.RemovePage(under);
            MvvmHelpers.DestroyPage(under);
        }
        await Navigation.GetNavigationService(page).GoBackAsync(parameters);
    }
}
