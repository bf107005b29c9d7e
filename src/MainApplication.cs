/*
 * Android application class that prepares ad serving in its constructor and then builds the MAUI
 * app. It starts the mobile ads SDK, applies a global request configuration, reads the
 * limited-ad-tracking flag from the advertising ID, and passes that flag to the MauiMTAdmob
 * plugin.
 */
using System;
using Android;
using Android.App;
using Android.Gms.Ads;
using Android.Runtime;
using Plugin.MauiMTAdmob;
using System.Collections.Generic;
using Android.Content;
using static Android.Gms.Ads.RequestConfiguration;
using static Android.Gms.Ads.RequestConfiguration.Builder;
using Android.Gms.Ads.Identifier;
using static Android.Gms.Ads.Identifier.AdvertisingIdClient;

namespace League_edition;

[Application]
public class MainApplication : MauiApplication
{
     public MainApplication(IntPtr handle, JniHandleOwnership ownership)
	    : base(handle, ownership)
    {
         MobileAds.Initialize(this);

         // Every later ad request is tagged as child-directed and under the age of consent, and is
         // capped at the general content rating.
         RequestConfiguration configuration = new RequestConfiguration.Builder()
                                        .SetTestDeviceIds(new List<string> { "TEST_DEVICE_ID" })
                                        .SetMaxAdContentRating(MaxAdContentRatingGeneral)
                                        .SetTagForChildDirectedTreatment(TagForChildDirectedTreatmentTrue)
                                        .SetTagForUnderAgeOfConsent(TagForUnderAgeOfConsentTrue)
                                        .SetPublisherPrivacyPersonalizationState(PublisherPrivacyPersonalizationStateEnabled)
                                        .Build();
        MobileAds.SetRequestConfiguration(configuration);

        // Read before the plugin is initialized, because Init takes this flag as an argument.
        var isLimitedAdTrackingEnabled = AdvertisingIdInfo.IsLimitedAdTrackingEnabled(this);

        CrossMauiMTAdmob.Current.Init(this, isLimitedAdTrackingEnabled);
    }

    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
