// Stand-in for Android's MainApplication and MainActivity: boots the app as they do (platform
// services, MauiProgram.CreateMauiApp, the window) and turns console commands into what a user's
// touches, the back button, links and notification taps do on a phone.
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using AgreeApp.Logics.Enums;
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
using AgreeApp.Logics.Util;
using AgreeApp.Views.Markup.Effect;
using AgreeApp.Views.ViewModel.Bases;
using AgreeAppMaui;
using Microsoft.Extensions.DependencyInjection;
using Mopups.Interfaces;
using Newtonsoft.Json.Linq;
using Prism.Common;
using Prism.Ioc;
using Prism.Services;
using System.Reflection;

namespace AgreeApp.Host;

public sealed class HostApp
{
    public static HostApp Current { get; private set; }

    internal HostSyncContext Sync { get; } = new();
    readonly List<string> _notices = new();
    HostScreen _screen;
    Task _pending = Task.CompletedTask;

    public string DataDir { get; }
    public HostDialogs Dialogs { get; } = new();
    public MauiApp MauiApp { get; private set; }
    public Application App { get; private set; }
    public Window Window { get; private set; }
    public IServiceProvider Services => MauiApp.Services;
    public Color StatusBarColor { get; set; }
    public bool Exited { get; private set; }
    /// <summary>Exceptions the app let escape (a phone would have crashed); also written to stderr.</summary>
    public List<Exception> Faults { get; } = new();

    /// <summary>The page a user sees (top modal or popup, else the current page of the main stack).</summary>
    public Page CurrentPage => Window?.Page is { } page ? HostScreen.Shown(page) : null;

    /// <summary>The screen as last printed, and what its numbers stand for.</summary>
    public string Screen { get; private set; }
    public IReadOnlyList<HostTarget> Targets => _screen?.Targets ?? [];

    HostApp(string dataDir, IDictionary<string, string> settings)
    {
        // The app's own code (001) reads AGREE_API_ROOT from the environment too.
        foreach (var (name, value) in settings ?? new Dictionary<string, string>())
            Environment.SetEnvironmentVariable(name, value);
        DataDir = Directory.CreateDirectory(dataDir).FullName;
        // The app's own folder on a phone (Environment.SpecialFolder.LocalApplicationData) is one under the data folder.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(DataDir, "local")).FullName);
    }

    /// <summary>A setting: the environment variable (Boot's settings are put there), else the fallback.</summary>
    public string Setting(string name, string fallback = null) => Environment.GetEnvironmentVariable(name) ?? fallback;

    /// <summary>
    /// Starts the app as Android does (one app per process at a time): MAUI's dispatcher and
    /// Essentials, MauiProgram.CreateMauiApp with the host's platform services, the window (App.OnInitialized,
    /// then the first page), then waits until the first screen is shown. <paramref name="settings"/>
    /// (AGREE_* names; a null value removes one) are put into the environment first.
    /// </summary>
    public static HostApp Boot(string dataDir, IDictionary<string, string> settings = null)
    {
        var host = Current = new HostApp(dataDir, settings);
        host.OnUi(() =>
        {
            HostPlatform.Install(host);
            PageDialogHost.Show = request => host.Dialogs.Show(request.Kind == DialogKind.Alert ? "ALERT" : "SHEET", request.Title, request.Message,
                request.Cancel, request.Buttons.Take(request.Buttons.Count - (request.Cancel == null ? 0 : 1)).ToArray());
            host.MauiApp = MauiProgram.CreateMauiApp(host.RegisterTypes);
            host.App = (Application)host.Services.GetRequiredService<IApplication>();
        });
        // Window creation waits for App.OnInitialized, which may wait for a dialog (the update
        // dialog): it waits aside, while the app's continuations run on the UI thread, so the dialog can be answered.
        host._pending = Task.Factory.StartNew(() =>
        {
            SynchronizationContext.SetSynchronizationContext(host.Sync);
            Window window = null;
            try { window = (Window)((IApplication)host.App).CreateWindow(new ActivationState(new MauiContext(host.Services))); }
            catch (Exception e) { Fault(e); return; }
            host.OnUi(() =>
            {
                // A handler gives the window an animation manager (the scan screen animates).
                window.Handler = new WindowHandler();
                window.Handler.SetMauiContext(new MauiContext(new HostServiceProvider(host.Services)));
                ((IWindow)window).Created();
                ((IWindow)window).Activated();
                host.Window = window;
                // MainActivity.OnResume
                Ioc.Current.Resolve<INfcScannerService>().StartListening();
            });
        }, TaskCreationOptions.LongRunning);
        host.WaitUntilIdle();
        host.Refresh();
        return host;
    }

    /// <summary>MainApplication.RegisterTypes with the host's stand-ins: same interfaces, same lifetimes.</summary>
    void RegisterTypes(IContainerRegistry containerRegistry)
    {
        containerRegistry.Register<IPlatformInfoService, PlatformInfoService>();
        containerRegistry.RegisterSingleton<ISignaturePadService, SignaturePadService>();
        containerRegistry.Register<IBiometricAuthenticationService, BiometricAuthenticationService>();
        containerRegistry.Register<IExtendedPageDialogService, ExtendedPageDialogService>();
        containerRegistry.Register<IAndroidSystemColorService, AndroidSystemColorService>();
        containerRegistry.Register<IRegisterNotification, RegisterNotification>();
        containerRegistry.Register<ICloseApplication, CloseApplication>();
        containerRegistry.Register<IKeyboardNotifications, KeyboardNotifications>();
        containerRegistry.Register<IEntryKeyboardNotifications, EntryKeyboardNotifications>();
        containerRegistry.Register<IEditorKeyboardNotifications, EditorKeyboardNotifications>();
        containerRegistry.Register<IAnalyticsService, AnalyticsService>();
        containerRegistry.RegisterSingleton<IFirebaseRemoteConfigService, FirebaseRemoteConfigService>();
        containerRegistry.RegisterSingleton<ICrashlyticsService, CrashlyticsService>();
        containerRegistry.RegisterSingleton<IYourSignPlatformService, YourSignPlatformService>();
        containerRegistry.Register<IPlaySoundService, PlaySoundService>();
        containerRegistry.RegisterSingleton<INfcScannerService, NfcScannerService>();
        containerRegistry.Register<IAndroidExternalFilesService, AndroidExternalFilesService>();
        containerRegistry.Register<IReadMediaImagesPermission, ReadMediaImagesPermission>();
        containerRegistry.RegisterSingleton<IOpenExternalAppService, OpenExternalAppService>();
        containerRegistry.RegisterSingleton<ILegacySecureService, LegacySecureService>();
        containerRegistry.Register<IBrowserService, BrowserService>();
    }

    /// <summary>Runs one command line, waits until the app is idle and gives the screen (after any notices and errors).</summary>
    public string Execute(string line)
    {
        var parts = line.Trim().Split(' ', 2);
        var arg = parts.Length > 1 ? parts[1] : "";
        string error = null;
        OnUi(() => error = Dialogs.Open.Count > 0 && parts[0] is not ("answer" or "link" or "push" or "quit") ? "a dialog is open: answer it first" : parts[0] switch
        {
            "type" => WithTarget(arg, out var t, out var text) ?? Type(t, text),
            "tap" => WithTarget(arg, out var t, out _) ?? Tap(t),
            "select" => WithTarget(arg, out var t, out var index) ?? Select(t, index),
            "toggle" => WithTarget(arg, out var t, out _) ?? Toggle(t),
            "back" => Back(),
            "answer" => Dialogs.Answer(arg),
            "draw" => Draw(arg),
            "link" => Link(arg),
            "push" => Push(arg),
            "quit" => Exit(),
            _ => $"unknown command \"{parts[0]}\": type N text, tap N, select N i, toggle N, back, answer TEXT, draw x,y ..., link URL, push JSON, quit",
        });
        if (error != null) Notice($"! {error}");
        if (!Exited) WaitUntilIdle();
        if (_pending.IsFaulted) Fault(_pending.Exception.GetBaseException());
        if (_pending.IsCompleted) _pending = Task.CompletedTask;
        return Refresh();
    }

    /// <summary>Prints a line before the next screen: what a phone would do outside the app (browser, sound...).</summary>
    public void Notice(string text) { lock (_notices) _notices.Add(text); }

    public string Exit() { Exited = true; return null; }

    internal void AppendLog(string file, string name, object[] values) =>
        File.AppendAllText(Path.Combine(DataDir, file), $"{DateTime.Now:O}\t{name}\t{string.Join("\t", values)}\n");

    internal static void Fault(Exception e)
    {
        Current?.Faults.Add(e);
        Console.Error.WriteLine($"EXCEPTION {e}");
    }

    string Refresh()
    {
        _screen = Render();
        string notices;
        lock (_notices) { notices = string.Concat(_notices.Select(n => n + "\n")); _notices.Clear(); }
        return Screen = notices + _screen;
    }

    /// <summary>
    /// Gives the shown page and the pages holding it the phone's size (pages read their Width and Height),
    /// then measures and arranges the shown page's tree as the renderer does (IView.Measure/Arrange of each view).
    /// </summary>
    void LayOut()
    {
        for (Element e = CurrentPage; e is Page page; e = e.Parent)
            if (page.Width != Size.Width || page.Height != Size.Height)
                page.Layout(new Rect(Point.Zero, Size));
        if (CurrentPage is not ICrossPlatformLayout shown) return;
        foreach (var view in ((IVisualTreeElement)CurrentPage).GetVisualTreeDescendants().OfType<View>().Where(v => v.Handler == null).ToList())
        {
            var handler = new SizeHandler();
            handler.SetMauiContext(Window.Handler.MauiContext);
            view.Handler = handler;
        }
        shown.CrossPlatformMeasure(Size.Width, Size.Height);
        shown.CrossPlatformArrange(new Rect(Point.Zero, Size));
    }

    static readonly Size Size = new(390, 844);

    /// <summary>Lays out and reads the screen on the UI thread, as the renderer does.</summary>
    HostScreen Render()
    {
        HostScreen screen = null;
        OnUi(() => { LayOut(); screen = HostScreen.Render(Window?.Page, Dialogs.Open); });
        return screen;
    }

    /// <summary>
    /// Waits until no posted work or command is running (an open dialog waits for its answer) and
    /// the screen has not changed for 200 ms; gives up after AGREE_IDLE_MS (10 s).
    /// </summary>
    public void WaitUntilIdle()
    {
        var cap = int.Parse(Setting("AGREE_IDLE_MS", "10000"), CultureInfo.InvariantCulture);
        var clock = Stopwatch.StartNew();
        var stableSince = 0L;
        string last = null;
        while (clock.ElapsedMilliseconds < cap)
        {
            Thread.Sleep(25);
            var busy = Sync.Posted > 0 || HostDispatcher.Pending > 0 || ((Sync.AsyncVoid > 0 || !_pending.IsCompleted) && Dialogs.Open.Count == 0);
            var now = Render().ToString();
            if (busy || now != last) { last = now; stableSince = clock.ElapsedMilliseconds; }
            else if (clock.ElapsedMilliseconds - stableSince >= 200) return;
        }
    }

    /// <summary>Runs app code on the UI thread and waits for it; exceptions reported.</summary>
    internal void OnUi(Action action) => Sync.Send(_ =>
    {
        try { action(); }
        catch (Exception e) { Fault(e); }
    }, null);

    string WithTarget(string arg, out HostTarget target, out string rest)
    {
        var parts = arg.Split(' ', 2);
        rest = parts.Length > 1 ? parts[1] : "";
        target = int.TryParse(parts[0], out var n) && n >= 1 && n <= Targets.Count ? Targets[n - 1] : null;
        return target == null ? $"no element {parts[0]} on the screen" : null;
    }

    static string Type(HostTarget target, string text)
    {
        switch (target.Element)
        {
            case InputView { IsEnabled: false } or InputView { IsReadOnly: true }: return "not editable";
            case InputView input:
                // The user taps into the field, types and moves on.
                ((IView)input).IsFocused = true;
                input.Text = input.MaxLength >= 0 && text.Length > input.MaxLength ? text[..input.MaxLength] : text;
                ((IView)input).IsFocused = false;
                return null;
            case DatePicker date when DateTime.TryParse(text, CultureInfo.InvariantCulture, out var day): date.Date = day; return null;
            default: return "not a text field";
        }
    }

    string Tap(HostTarget target)
    {
        if (target.Element is VisualElement { IsEnabled: false }) return "disabled";
        switch (target.Element)
        {
            case Page tab when target.List is TabbedPage tabs: tabs.CurrentPage = tab; return null;
            case ToolbarItem item: ((IMenuItemController)item).Activate(); return null;
            case Button button: button.SendClicked(); return null;
            case ImageButton button: button.SendClicked(); return null;
            case Switch or CheckBox or RadioButton: return Toggle(target);
            case InputView or Picker or DatePicker: return null;
            case Span span: return Tapped(span.GestureRecognizers, span.Parent?.Parent as View);
        }
        if (target.List != null) return TapRow(target);
        return target.Element is View view ? Tapped(view.GestureRecognizers, view) : "nothing to tap";
    }

    /// <summary>A finger down and up on a view: its tap recognizers, and its touch effects as the platform effect calls them.</summary>
    static string Tapped(IEnumerable<IGestureRecognizer> recognizers, View view)
    {
        var taps = recognizers.OfType<TapGestureRecognizer>().ToList();
        var touches = view?.Effects.OfType<TouchEffect>().ToList() ?? [];
        foreach (var touch in touches) touch.InvokeTouchDown(view, EventArgs.Empty);
        foreach (var tap in taps)
            typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(tap, [view, null]);
        foreach (var touch in touches) { touch.InvokeTouchUpInside(view, EventArgs.Empty); touch.InvokeTouchEnded(view, EventArgs.Empty); }
        return taps.Count == 0 && touches.Count == 0 ? "nothing to tap" : null;
    }

    /// <summary>A row tap: ListView's ItemTapped and selection, CollectionView's selection, and the row view's own taps.</summary>
    static string TapRow(HostTarget row)
    {
        var view = (row.Element as ViewCell)?.View ?? row.Element as View;
        var tapped = view == null ? "nothing to tap" : Tapped(view.GestureRecognizers, view);
        switch (row.List)
        {
            case ListView list:
                if (list.IsGroupingEnabled) list.NotifyRowTapped(row.Group, row.Index, row.Element as Cell);
                else list.NotifyRowTapped(row.Index, row.Element as Cell);
                return null;
            case SelectableItemsView { SelectionMode: SelectionMode.Single } list:
                list.SelectedItem = row.Item;
                return null;
            case SelectableItemsView { SelectionMode: SelectionMode.Multiple } list:
                if (!list.SelectedItems.Remove(row.Item)) list.SelectedItems.Add(row.Item);
                return null;
            default:
                return tapped;
        }
    }

    static string Select(HostTarget target, string choice)
    {
        if (target.Element is not Picker picker) return "not a picker";
        var index = int.TryParse(choice, out var i) ? i : picker.Items.IndexOf(choice);
        if (index < 0 || index >= picker.Items.Count) return $"no choice \"{choice}\": 0..{picker.Items.Count - 1} or {string.Join(", ", picker.Items)}";
        picker.SelectedIndex = index;
        return null;
    }

    static string Toggle(HostTarget target)
    {
        switch (target.Element)
        {
            case VisualElement { IsEnabled: false }: return "disabled";
            case Switch x: x.IsToggled = !x.IsToggled; return null;
            case CheckBox x: x.IsChecked = !x.IsChecked; return null;
            case RadioButton x: x.IsChecked = true; return null;
            default: return "not a switch";
        }
    }

    /// <summary>
    /// MainActivity.OnBackPressed: an open popup takes the press (only a back-press handler hears
    /// it); otherwise the page (or its tab or flyout container) gets it. A press no page takes does
    /// what the platform does by default: pops the modal page, else goes back in the navigation stack.
    /// </summary>
    string Back()
    {
        var popups = Ioc.Current.Resolve<IPopupNavigation>();
        if (popups.PopupStack.Count > 0)
        {
            var top = popups.PopupStack.LastOrDefault();
            if (top != null && top.GetType().GetInterfaces().Any(i => i.Name == "IPopupBackPressHandler"))
                top.SendBackButtonPressed();
            return null;
        }
        var activePage = MvvmHelpers.GetCurrentPage(App.MainPage);
        if (activePage == null) return null;
        var navigationPage = activePage.Parent as NavigationPage;
        var isRoot = navigationPage == null || navigationPage.RootPage == activePage;
        bool handled;
        if (isRoot)
        {
            var activeRoot = activePage.Parent;
            if (activeRoot?.Parent is TabbedPage tabbedPage) handled = tabbedPage.SendBackButtonPressed();
            else if (activeRoot is NavigationPage) handled = activePage.SendBackButtonPressed();
            else if (activeRoot is TabbedPage tabbedPageActive) handled = tabbedPageActive.SendBackButtonPressed();
            else handled = false;
        }
        else handled = activePage.SendBackButtonPressed();
        if (handled) return null;
        if (Window.Page.Navigation.ModalStack.Count > 0 || !isRoot)
            _pending = Prism.Navigation.Xaml.Navigation.GetNavigationService(CurrentPage).GoBackAsync();
        return null;
    }

    string Draw(string arg)
    {
        var pad = Targets.Select(t => t.Element).OfType<Signature.Pad.SignaturePadView>().FirstOrDefault();
        if (pad == null) return "no signature pad on the screen";
        var points = new List<Point>();
        foreach (var pair in arg.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var xy = pair.Split(',');
            if (xy.Length != 2 || !double.TryParse(xy[0], CultureInfo.InvariantCulture, out var x) || !double.TryParse(xy[1], CultureInfo.InvariantCulture, out var y))
                return $"not a point: {pair} (write x,y)";
            points.Add(new Point(x, y));
        }
        pad.Draw(points);
        return null;
    }

    string Link(string url)
    {
        if (!Uri.TryCreate(url.Trim(), UriKind.RelativeOrAbsolute, out var uri)) return "not an address";
        App.SendOnAppLinkRequestReceived(uri);
        return null;
    }

    /// <summary>
    /// MainActivity.HandlePushNotificationTapped with the notification's extras as JSON, e.g.
    /// {"category":"Documents","version":"Version2"} or {"category":"Promotions","targetUrl":"https://..."}.
    /// </summary>
    string Push(string json)
    {
        JObject extras;
        try { extras = JObject.Parse(json); }
        catch (Exception e) { return $"not JSON: {e.Message}"; }
        if (!Enum.TryParse((string)extras["category"], out PushNotificationsCategory category)) return null;
        switch (category)
        {
            case PushNotificationsCategory.Documents:
                var version = Enum.TryParse((string)extras["version"], out NotificationVersion parsed) ? parsed : NotificationVersion.Version1;
                _pending = GetViewModelBase()?.GoToAllDocumentPageIfTokenAliveAsync(new DocumentNotificationPayload { Version = version, Status = null }) ?? _pending;
                break;
            case PushNotificationsCategory.Promotions:
                var url = (string)extras["targetUrl"];
                if (!string.IsNullOrWhiteSpace(url) && CommonUtilities.IsUrlInTrustedDomains(url))
                    _pending = GetViewModelBase()?.GoToPromotionPage(url) ?? _pending;
                break;
        }
        return null;
    }

    /// <summary>MainActivity.GetViewModelBase: the signature pad's, else the top popup's, else the current page's view model.</summary>
    ViewModelBase GetViewModelBase()
    {
        var padPage = Ioc.Current.Resolve<ISignaturePadService>().GetShowingPage();
        if (padPage != null) return padPage.BindingContext as ViewModelBase;
        if (MvvmHelpers.GetCurrentPage(App.MainPage)?.BindingContext is not ViewModelBase viewModelBase) return null;
        var popupStack = Ioc.Current.Resolve<IPopupNavigation>().PopupStack;
        if (popupStack == null || !popupStack.Any()) return viewModelBase;
        return popupStack.LastOrDefault()?.BindingContext as PopupViewModelBase;
    }
}

/// <summary>The window's platform side on the console: nothing to show, but MAUI finds its services through it.</summary>
sealed class WindowHandler() : Microsoft.Maui.Handlers.ElementHandler<Window, object>(ElementMapper)
{
    protected override object CreatePlatformElement() => new();
}
