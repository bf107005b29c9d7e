// Stand-in for MAUI's platform layer on a phone, which the plain net10.0 build of MAUI lacks: a
// dispatcher, named font sizes, app and device info ("Android"), preferences kept in memory, and
// a browser that prints the address it is asked to open, and the part of a list that scrolls it.
using System.Reflection;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Storage;

namespace Phone;

public static class Platform
{
    static bool _installed;

    /// <summary>Addresses the app asked the browser to open, oldest first.</summary>
    public static List<string> OpenedLinks { get; } = new();

    /// <summary>Called with each address the browser is asked to open.</summary>
    public static Action<string>? LinkOpened { get; set; }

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
