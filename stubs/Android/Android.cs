// Stand-in for the Android host that MainApplication.cs and Resource*.Designer.cs call: the
// Android application and context, the JNI handle, Google Mobile Ads' start-up calls, and MAUI's
// Android MauiApplication. There is no Android on this machine; stubs/Phone plays its part.
using System;
using System.Collections.Generic;
using Microsoft.Maui.Hosting;

namespace Android.Content
{
    public class Context
    {
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public class Application : Android.Content.Context
    {
        public virtual void OnCreate() { }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef
    }

    public static class ResourceIdManager
    {
        // Android renumbers resource ids of referenced libraries here; this app has none to renumber.
        public static void UpdateIdValues() { }
    }
}

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static RequestConfiguration? RequestConfiguration { get; private set; }

        public static void Initialize(Android.Content.Context context) { }

        public static void SetRequestConfiguration(RequestConfiguration configuration) => RequestConfiguration = configuration;
    }

    public class RequestConfiguration
    {
        public const string MaxAdContentRatingGeneral = "G";
        public const int TagForChildDirectedTreatmentTrue = 1;
        public const int TagForUnderAgeOfConsentTrue = 1;
        public const int PublisherPrivacyPersonalizationStateEnabled = 1;

        public IList<string> TestDeviceIds { get; private set; } = new List<string>();
        public string? MaxAdContentRating { get; private set; }
        public int TagForChildDirectedTreatment { get; private set; }
        public int TagForUnderAgeOfConsent { get; private set; }
        public int PublisherPrivacyPersonalizationState { get; private set; }

        public class Builder
        {
            readonly RequestConfiguration _configuration = new RequestConfiguration();

            public Builder SetTestDeviceIds(IList<string> ids) { _configuration.TestDeviceIds = ids; return this; }
            public Builder SetMaxAdContentRating(string rating) { _configuration.MaxAdContentRating = rating; return this; }
            public Builder SetTagForChildDirectedTreatment(int tag) { _configuration.TagForChildDirectedTreatment = tag; return this; }
            public Builder SetTagForUnderAgeOfConsent(int tag) { _configuration.TagForUnderAgeOfConsent = tag; return this; }
            public Builder SetPublisherPrivacyPersonalizationState(int state) { _configuration.PublisherPrivacyPersonalizationState = state; return this; }
            public RequestConfiguration Build() => _configuration;
        }
    }
}

namespace Android.Gms.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        public static class AdvertisingIdInfo
        {
            // A device here has no advertising id, so tracking is always limited.
            public static bool IsLimitedAdTrackingEnabled(Android.Content.Context context) => true;
        }
    }
}

namespace Microsoft.Maui
{
    // MAUI's Android application: Android creates it, and OnCreate builds the MAUI app through
    // CreateMauiApp(), as the real one does.
    public abstract class MauiApplication : Android.App.Application
    {
        protected MauiApplication(IntPtr handle, Android.Runtime.JniHandleOwnership ownership) { }

        public static MauiApplication? Current { get; private set; }

        public IServiceProvider? Services { get; private set; }

        public Microsoft.Maui.IApplication? Application { get; private set; }

        protected abstract MauiApp CreateMauiApp();

        public override void OnCreate()
        {
            Current = this;
            var mauiApp = CreateMauiApp();
            Services = mauiApp.Services;
            Application = (Microsoft.Maui.IApplication?)Services.GetService(typeof(Microsoft.Maui.IApplication));
            base.OnCreate();
        }
    }
}
