// Stand-in for MAUI's platform layer on a phone, which the plain net10.0 build of MAUI lacks: a
// dispatcher, named font sizes, app and device info ("Android"), preferences kept in memory, and
// a browser that prints the address it is asked to open, the part of a list that scrolls it, and
// the window's and pages' platform part, which shows the app's alerts until their button is tapped.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Storage;

namespace Phone;

public static class Platform
{
    static bool _installed;

    /// <summary>Addresses the app asked the browser to open, oldest first.</summary>
    public static List<string> OpenedLinks { get; } = new();

    /// <summary>Called with each address the browser is asked to open.</summary>
    public static Action<string>? LinkOpened { get; set; }

    /// <summary>The alerts on the screen, the newest last: each stays until one of its buttons is tapped.</summary>
    public static List<AlertArguments> Alerts { get; } = new();

    public static void Install()
    {
        if (_installed) return;
        _installed = true;
        DispatcherProvider.SetCurrent(new PhoneDispatcherProvider());
        DependencyService.RegisterSingleton<IFontNamedSizeService>(new PhoneFontSizes());
        SetInternal(typeof(AppInfo), "SetCurrent", new PhoneAppInfo());
        SetInternal(typeof(DeviceInfo), "SetCurrent", new PhoneDeviceInfo());
        SetInternal(typeof(Preferences), "SetDefault", new PhonePreferences());
        SetInternal(typeof(Browser), "SetDefault", new PhoneBrowser());
    }

    /// <summary>Shows the window as a phone does: the window, the pages of its navigation and each
    /// modal page get their platform part. MAUI then hands a shown page's alerts to the window,
    /// whose services hold the dialog that the screen shows (MAUI's key for it).</summary>
    public static void Show(Window window)
    {
        var services = new ServiceCollection()
            .AddKeyedSingleton("Microsoft.Maui.Controls.DisplayAlert", (Func<Page, AlertArguments, Task<bool>>)OpenAlert)
            .BuildServiceProvider();
        var context = new MauiContext(services);
        window.Handler = new PhoneWindowHandler(context);
        window.ModalPushing += (_, e) => Attach(e.Modal, context);
        Attach(window.Page!, context);
    }

    /// <summary>Taps an alert's button: true for its accept button, false for its cancel button.</summary>
    public static void CloseAlert(bool accept)
    {
        AlertArguments alert;
        lock (Alerts)
        {
            alert = Alerts[^1];
            Alerts.RemoveAt(Alerts.Count - 1);
        }
        alert.SetResult(accept);
    }

    static Task<bool> OpenAlert(Page page, AlertArguments alert)
    {
        lock (Alerts) Alerts.Add(alert);
        return alert.Result.Task;
    }

    static void Attach(Page page, IMauiContext context)
    {
        if (page.Handler == null)
            page.Handler = page is NavigationPage ? new PhoneNavigationHandler(context) : new PhonePageHandler(context);
        if (page is TabbedPage tabs)
            foreach (var child in tabs.Children) Attach(child, context);
    }

    class PhoneWindowHandler : ElementHandler<Window, object>
    {
        public PhoneWindowHandler(IMauiContext context) : base(new PropertyMapper<Window, PhoneWindowHandler>()) => SetMauiContext(context);
        protected override object CreatePlatformElement() => new();
    }

    class PhonePageHandler : ViewHandler<Page, object>
    {
        public PhonePageHandler(IMauiContext context) : base(new PropertyMapper<Page, PhonePageHandler>()) => SetMauiContext(context);
        protected override object CreatePlatformView() => new();
    }

    /// <summary>Shows the pages of each navigation request, then tells the NavigationPage that it is
    /// done, which raises the pages' navigation events.</summary>
    class PhoneNavigationHandler : ViewHandler<NavigationPage, object>
    {
        public PhoneNavigationHandler(IMauiContext context) : base(new PropertyMapper<NavigationPage, PhoneNavigationHandler>(),
            new CommandMapper<NavigationPage, PhoneNavigationHandler> { [nameof(IStackNavigation.RequestNavigation)] = Navigate }) => SetMauiContext(context);
        protected override object CreatePlatformView() => new();

        static void Navigate(PhoneNavigationHandler handler, NavigationPage page, object? request)
        {
            var stack = ((NavigationRequest)request!).NavigationStack;
            foreach (var shown in stack.OfType<Page>()) Attach(shown, handler.MauiContext!);
            ((IStackNavigation)page).NavigationFinished(stack);
        }
    }

    static void SetInternal(Type type, string method, object value) =>
        type.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, new[] { value });

    class PhoneDispatcherProvider : IDispatcherProvider
    {
        readonly PhoneDispatcher _dispatcher = new();
        public IDispatcher? GetForCurrentThread() => _dispatcher;
    }

    /// <summary>Runs work at once on the calling thread; delayed work and timers use thread-pool timers.</summary>
    class PhoneDispatcher : IDispatcher
    {
        public bool IsDispatchRequired => false;

        public bool Dispatch(Action action)
        {
            action();
            return true;
        }

        public bool DispatchDelayed(TimeSpan delay, Action action)
        {
            Task.Delay(delay).ContinueWith(_ => action());
            return true;
        }

        public IDispatcherTimer CreateTimer() => new PhoneTimer();
    }

    class PhoneTimer : IDispatcherTimer
    {
        Timer? _timer;
        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => _timer != null;
        public event EventHandler? Tick;

        public void Start()
        {
            Stop();
            _timer = new Timer(_ =>
            {
                if (!IsRepeating) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }, null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }
    }

    /// <summary>Android's font sizes, in device-independent units.</summary>
    class PhoneFontSizes : IFontNamedSizeService
    {
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10,
            NamedSize.Small => 14,
            NamedSize.Medium => 17,
            NamedSize.Large => 22,
            NamedSize.Body => 16,
            NamedSize.Caption => 12,
            NamedSize.Title => 24,
            NamedSize.Subtitle => 16,
            _ => 14,
        };
    }

    class PhoneAppInfo : IAppInfo
    {
        public string PackageName => "com.league_edition.app";
        public string Name => "League_edition";
        public string VersionString => "1.0";
        public Version Version => new(1, 0);
        public string BuildString => "1";
        public void ShowSettingsUI() { }
        public AppTheme RequestedTheme => AppTheme.Light;
        public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
        public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
    }

    class PhoneDeviceInfo : IDeviceInfo
    {
        public string Model => "Phone";
        public string Manufacturer => "Stand-in";
        public string Name => "Phone";
        public string VersionString => "14";
        public Version Version => new(14, 0);
        public DevicePlatform Platform => DevicePlatform.Android;
        public DeviceIdiom Idiom => DeviceIdiom.Phone;
        public DeviceType DeviceType => DeviceType.Virtual;
    }

    class PhonePreferences : IPreferences
    {
        readonly Dictionary<string, object?> _values = new();
        static string Key(string key, string? sharedName) => (sharedName ?? "") + "/" + key;
        public bool ContainsKey(string key, string? sharedName = null) => _values.ContainsKey(Key(key, sharedName));
        public void Remove(string key, string? sharedName = null) => _values.Remove(Key(key, sharedName));
        public void Clear(string? sharedName = null)
        {
            foreach (var k in _values.Keys.Where(k => k.StartsWith((sharedName ?? "") + "/")).ToList())
                _values.Remove(k);
        }
        public void Set<T>(string key, T value, string? sharedName = null) => _values[Key(key, sharedName)] = value;
        public T Get<T>(string key, T defaultValue, string? sharedName = null) =>
            _values.TryGetValue(Key(key, sharedName), out var v) && v is T t ? t : defaultValue;
    }

    /// <summary>The platform's part of a list: MAUI's ItemsView.ScrollTo only scrolls a list that
    /// has one, and on a phone every list shown has.</summary>
    public class ListHandler : Microsoft.Maui.Handlers.ViewHandler<ItemsView, object>
    {
        public ListHandler() : base(new PropertyMapper<ItemsView, ListHandler>()) { }
        protected override object CreatePlatformView() => new();
    }

    class PhoneBrowser : IBrowser
    {
        public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            var link = uri.ToString();
            OpenedLinks.Add(link);
            LinkOpened?.Invoke(link);
            return Task.FromResult(true);
        }
    }
}
