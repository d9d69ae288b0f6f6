// Stand-in for Android's main thread and for MAUI Essentials on the console: a dispatcher, a
// synchronization context that runs UI work on one thread and keeps it countable, an animation ticker,
// and Preferences, SecureStorage, files, device, network, app, browser, share and photo picker answered on the host.
using System.Globalization;
using System.Reflection;
using Microsoft.Maui.Animations;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Newtonsoft.Json;

namespace AgreeApp.Host;

/// <summary>Runs work on the host's UI thread (at once when already on it); timers on the thread pool.</summary>
sealed class HostDispatcher : IDispatcher, IDispatcherProvider
{
    public static int Pending;
    public bool IsDispatchRequired => !HostApp.Current.Sync.OnThread;
    public IDispatcher GetForCurrentThread() => this;
    public bool Dispatch(Action action) { if (IsDispatchRequired) HostApp.Current.Sync.Post(_ => action(), null); else action(); return true; }
    public IDispatcherTimer CreateTimer() => new HostTimer();

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Interlocked.Increment(ref Pending);
        Task.Delay(delay).ContinueWith(_ => { try { HostApp.Current.OnUi(action); } finally { Interlocked.Decrement(ref Pending); } });
        return true;
    }

    sealed class HostTimer : IDispatcherTimer
    {
        Timer _timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler Tick;
        public void Start() { Stop(); _timer = new Timer(_ => OnTick(), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan); }
        public void Stop() { _timer?.Dispose(); _timer = null; }
        void OnTick() { if (!IsRepeating) Stop(); try { Tick?.Invoke(this, EventArgs.Empty); } catch (Exception e) { HostApp.Fault(e); } }
    }
}

/// <summary>
/// The phone's main thread: one thread runs posted work from a queue, one item at a time, so app
/// code never runs on it twice at once; Send runs work there and waits. Counts posted work and
/// running async void methods (commands, handlers) so the host can tell when the app is idle, and
/// reports their exceptions instead of ending the process.
/// </summary>
sealed class HostSyncContext : SynchronizationContext
{
    readonly System.Collections.Concurrent.BlockingCollection<Action> _queue = new();
    readonly Thread _thread;
    public int Posted, AsyncVoid;
    public override void OperationStarted() => Interlocked.Increment(ref AsyncVoid);
    public override void OperationCompleted() => Interlocked.Decrement(ref AsyncVoid);
    public override SynchronizationContext CreateCopy() => this;
    public bool OnThread => Thread.CurrentThread == _thread;

    public HostSyncContext()
    {
        _thread = new Thread(() =>
        {
            SetSynchronizationContext(this);
            foreach (var work in _queue.GetConsumingEnumerable())
                try { work(); }
                catch (Exception e) { HostApp.Fault(e); }
        }) { IsBackground = true, Name = "UI" };
        _thread.Start();
    }

    public override void Post(SendOrPostCallback d, object state)
    {
        Interlocked.Increment(ref Posted);
        _queue.Add(() => { try { d(state); } finally { Interlocked.Decrement(ref Posted); } });
    }

    public override void Send(SendOrPostCallback d, object state)
    {
        if (OnThread) { d(state); return; }
        using var done = new ManualResetEventSlim();
        _queue.Add(() => { try { d(state); } finally { done.Set(); } });
        done.Wait();
    }
}

/// <summary>A JSON file of string values: the host's Preferences and SecureStorage.</summary>
sealed class FileStore
{
    readonly string _path;
    readonly Dictionary<string, string> _values;

    public FileStore(string path)
    {
        _path = path;
        _values = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new();
    }

    public string Get(string key) { lock (_values) return _values.TryGetValue(key, out var v) ? v : null; }
    public bool Has(string key) { lock (_values) return _values.ContainsKey(key); }
    public bool Remove(string key) => Change(() => _values.Remove(key));
    public void RemoveWhere(Func<string, bool> match) => Change(() => { foreach (var k in _values.Keys.Where(match).ToList()) _values.Remove(k); return true; });
    public void Set(string key, string value) => Change(() => { if (value == null) _values.Remove(key); else _values[key] = value; return true; });

    bool Change(Func<bool> change)
    {
        lock (_values)
        {
            var done = change();
            File.WriteAllText(_path, JsonConvert.SerializeObject(_values, Formatting.Indented));
            return done;
        }
    }
}

sealed class HostPreferences(FileStore store) : IPreferences
{
    static string Key(string key, string sharedName) => $"{sharedName}|{key}";
    public bool ContainsKey(string key, string sharedName = null) => store.Has(Key(key, sharedName));
    public void Remove(string key, string sharedName = null) => store.Remove(Key(key, sharedName));
    public void Clear(string sharedName = null) => store.RemoveWhere(k => k.StartsWith($"{sharedName}|"));

    public void Set<T>(string key, T value, string sharedName = null) => store.Set(Key(key, sharedName), value switch
    {
        null => null,
        DateTime d => d.ToBinary().ToString(CultureInfo.InvariantCulture),
        DateTimeOffset o => o.ToString("O", CultureInfo.InvariantCulture),
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    });

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        var v = store.Get(Key(key, sharedName));
        if (v == null) return defaultValue;
        if (typeof(T) == typeof(DateTime)) return (T)(object)DateTime.FromBinary(long.Parse(v, CultureInfo.InvariantCulture));
        if (typeof(T) == typeof(DateTimeOffset)) return (T)(object)DateTimeOffset.Parse(v, CultureInfo.InvariantCulture);
        return (T)Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
    }
}

sealed class HostSecureStorage(FileStore store) : ISecureStorage
{
    public Task<string> GetAsync(string key) => Task.FromResult(store.Get(key));
    public Task SetAsync(string key, string value) { store.Set(key, value); return Task.CompletedTask; }
    public bool Remove(string key) => store.Remove(key);
    public void RemoveAll() => store.RemoveWhere(_ => true);
}

sealed class HostFileSystem(string dataDir) : IFileSystem
{
    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(dataDir, "cache")).FullName;
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(dataDir, "files")).FullName;
    public Task<Stream> OpenAppPackageFileAsync(string filename) => Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
    public Task<bool> AppPackageFileExistsAsync(string filename) => Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));
}

sealed class HostDeviceInfo : IDeviceInfo
{
    public string Model => "Pixel 7";
    public string Manufacturer => "Google";
    public string Name => "AgreeApp host";
    public string VersionString => "14";
    public Version Version => new(14, 0);
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Physical;
}

/// <summary>A 390x844 phone screen at density 3.</summary>
sealed class HostDeviceDisplay : IDeviceDisplay
{
    public bool KeepScreenOn { get; set; }
    public DisplayInfo MainDisplayInfo => new(1170, 2532, 3, DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);
    public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged;
}

sealed class HostConnectivity : IConnectivity
{
    public IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
    public NetworkAccess NetworkAccess => NetworkAccess.Internet;
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
}

sealed class HostAppInfo(string version) : IAppInfo
{
    public string PackageName => "com.agreeapp";
    public string Name => "AgreeApp";
    public string VersionString => version;
    public Version Version => Version.Parse(version);
    public string BuildString => "1";
    public void ShowSettingsUI() => HostApp.Current?.Notice("SETTINGS");
    public AppTheme RequestedTheme => AppTheme.Light;
    public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
    public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
}

/// <summary>The browser, the launcher and the share sheet print what they would open.</summary>
sealed class HostOpeners : IBrowser, ILauncher, IShare
{
    static Task<bool> Open(object address) { HostApp.Current?.Notice($"BROWSER {address}"); return Task.FromResult(true); }
    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Open(uri);
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
    public Task<bool> OpenAsync(Uri uri) => Open(uri);
    public Task<bool> OpenAsync(OpenFileRequest request) => Open(request.File?.FullPath);
    public Task<bool> TryOpenAsync(Uri uri) => Open(uri);
    static Task Share(string what) { HostApp.Current?.Notice($"SHARE {what}"); return Task.CompletedTask; }
    public Task RequestAsync(ShareTextRequest request) => Share(request.Uri ?? request.Text);
    public Task RequestAsync(ShareFileRequest request) => Share(request.File?.FullPath);
    public Task RequestAsync(ShareMultipleFilesRequest request) => Share(string.Join(" ", request.Files.Select(f => f.FullPath)));
}

/// <summary>The photo picker opens as a dialog on the screen; `answer PATH` picks that file.</summary>
sealed class HostMediaPicker : IMediaPicker
{
    public bool IsCaptureSupported => true;
    public Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Pick("PHOTO");
    public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null) => Pick("CAMERA");
    public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Pick("VIDEO");
    public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => Pick("VIDEO CAMERA");
    public async Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) => (await Pick("PHOTO")) is { } f ? new() { f } : new();
    public async Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => (await Pick("VIDEO")) is { } f ? new() { f } : new();

    static async Task<FileResult> Pick(string kind)
    {
        var path = await HostApp.Current.Dialogs.Show(kind, "file path", null, "cancel", null);
        return path == null ? null : new FileResult(Path.GetFullPath(path));
    }
}

/// <summary>The file picker opens as a dialog on the screen too; `answer PATH` picks that file.</summary>
sealed class HostFilePicker : IFilePicker
{
    public async Task<FileResult> PickAsync(PickOptions options = null) =>
        await HostApp.Current.Dialogs.Show("FILE", "file path", null, "cancel", null) is { } path ? new FileResult(Path.GetFullPath(path)) : null;

    public async Task<IEnumerable<FileResult>> PickMultipleAsync(PickOptions options = null) =>
        await PickAsync(options) is { } file ? [file] : [];
}

/// <summary>
/// MAUI's animation manager taken one step at a time: on a phone its ticker and the code that adds
/// animations share the main thread; on the host the ticker runs on a pool thread, so adding, removing
/// and each tick hold one lock, and ticks never overlap.
/// </summary>
sealed class HostAnimationManager : IAnimationManager
{
    readonly AnimationManager _manager;
    public HostAnimationManager() => _manager = new AnimationManager(new HostTicker(this));
    public double SpeedModifier { get => _manager.SpeedModifier; set => _manager.SpeedModifier = value; }
    public bool AutoStartTicker { get => _manager.AutoStartTicker; set => _manager.AutoStartTicker = value; }
    public ITicker Ticker => _manager.Ticker;
    public void Add(Microsoft.Maui.Animations.Animation animation) { lock (this) _manager.Add(animation); }
    public void Remove(Microsoft.Maui.Animations.Animation animation) { lock (this) _manager.Remove(animation); }

    /// <summary>About 60 ticks a second, each under the manager's lock; started and stopped under it too.</summary>
    sealed class HostTicker(object gate) : Ticker
    {
        Timer _timer;
        public override bool IsRunning => _timer != null;
        public override void Start() => _timer ??= new Timer(_ => { lock (gate) if (_timer != null) Fire?.Invoke(); }, null, 0, 1000 / MaxFps);
        public override void Stop() { _timer?.Dispose(); _timer = null; }
    }
}

/// <summary>
/// The app's services, with the host's animation manager in place of MAUI's, and an effects factory
/// without platform effects (views with handlers attach their effects through it).
/// </summary>
sealed class HostServiceProvider(IServiceProvider services) : IServiceProvider
{
    static readonly Type EffectsFactory = typeof(Element).Assembly.GetType("Microsoft.Maui.Controls.Hosting.EffectsFactory");
    readonly HostAnimationManager _animations = new();
    readonly object _effects = MauiApp.CreateBuilder(false).ConfigureEffects(_ => { }).Build().Services.GetService(EffectsFactory);

    public object GetService(Type serviceType) =>
        serviceType == typeof(IAnimationManager) ? _animations : serviceType == EffectsFactory ? _effects : services.GetService(serviceType);
}

static class HostPlatform
{
    /// <summary>Installs the dispatcher and the Essentials implementations through MAUI's own hooks.</summary>
    public static void Install(HostApp host)
    {
        DispatcherProvider.SetCurrent(new HostDispatcher());
        var openers = new HostOpeners();
        Hook(typeof(Preferences), "SetDefault", new HostPreferences(new FileStore(Path.Combine(host.DataDir, "preferences.json"))));
        Hook(typeof(SecureStorage), "SetDefault", new HostSecureStorage(new FileStore(Path.Combine(host.DataDir, "securestorage.json"))));
        Hook(typeof(FileSystem), "SetCurrent", new HostFileSystem(host.DataDir));
        Hook(typeof(DeviceInfo), "SetCurrent", new HostDeviceInfo());
        Hook(typeof(DeviceDisplay), "SetCurrent", new HostDeviceDisplay());
        Hook(typeof(Connectivity), "SetCurrent", new HostConnectivity());
        Hook(typeof(AppInfo), "SetCurrent", new HostAppInfo(host.Setting("AGREE_APP_VERSION", "1.0.0")));
        Hook(typeof(Browser), "SetDefault", openers);
        Hook(typeof(Launcher), "SetDefault", openers);
        Hook(typeof(Share), "SetDefault", openers);
        Hook(typeof(MediaPicker), "SetDefault", new HostMediaPicker());
        Hook(typeof(FilePicker), "SetDefault", new HostFilePicker());
    }

    static void Hook(Type type, string method, object implementation) =>
        type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, new[] { implementation });
}
