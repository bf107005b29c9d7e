// Stand-in for the Plugin.MauiMTAdmob ad plug-in (not served here). It answers as an unpaid device
// on which no ad ever loads: no banner loads and no interstitial is ready. Only a test's own call
// (SetInterstitialLoaded, CloseInterstitial) may change that.
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Plugin.MauiMTAdmob
{
    // Stands in for the package's UseMauiMTAdmob, which registers the ad view's handler; MTAdView
    // here is a plain ContentView, so the builder is handed on as it is.
    public static class MauiMTAdmobExtensions
    {
        public static MauiAppBuilder UseMauiMTAdmob(this MauiAppBuilder builder) => builder;
    }

    public static class CrossMauiMTAdmob
    {
        public static MauiMTAdmob Current { get; } = new MauiMTAdmob();
    }

    public class MauiMTAdmob
    {
        bool _interstitialLoaded;

        public bool UserPersonalizedAds { get; set; }

        public event EventHandler? OnInterstitialClosed;
        public event EventHandler<Extra.MTEventArgs>? OnInterstitialFailedToLoad;

        public void Init(object context, bool limitedAdTracking) { }

        // No ad network is reachable, so a request never loads an interstitial.
        public void LoadInterstitial(string adsId) { }

        public bool IsInterstitialLoaded() => _interstitialLoaded;

        // The interstitial stays on the screen until the user closes it (CloseInterstitial).
        public void ShowInterstitial() { }

        // Test hooks: a test may say that an interstitial is ready, and close the one shown.
        public void SetInterstitialLoaded(bool loaded) => _interstitialLoaded = loaded;

        public void CloseInterstitial()
        {
            _interstitialLoaded = false;
            OnInterstitialClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Plugin.MauiMTAdmob.Extra
{
    public class MTEventArgs : EventArgs
    {
    }
}

namespace Plugin.MauiMTAdmob.Controls
{
    // A banner slot: it holds its ad unit id and never loads an ad.
    public class MTAdView : ContentView
    {
        public string? AdsId { get; set; }

        public event EventHandler? AdsLoaded;
        public event EventHandler<Extra.MTEventArgs>? AdsFailedToLoad;
    }
}
