/*
 * Shows a list of apps fetched as JSON from the app's data service, inside a page themed with
 * colours, logo and language settings read from static App fields. The constructor chooses between
 * a local ad image and an AdMob banner, sets the title text by language code, applies the flag
 * colours and logo, then starts the data load without awaiting it. DoLoadData binds the
 * deserialized records to ListNewsGrid. Selecting an item opens a store page in the external
 * browser and then clears the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using League_edition.Entities;
using System.Net.Http;
using Microsoft.Maui.Devices;
using Microsoft.Maui.ApplicationModel;
using System.Globalization;

namespace League_edition.Views
{
    public partial class AllApps : ContentPage
    {
        public AllApps()
        {
            InitializeComponent();

            // When App._AdsLocal is true, Ads_Local shows the local image strip and hides
            // StackAds; otherwise a 50-unit-high ad view with App._AppAdsId is added to StackAds.
            if (App._AdsLocal) 
            {
                Ads_Local();
            }
            else
            {
                Plugin.MauiMTAdmob.Controls.MTAdView ad = new Plugin.MauiMTAdmob.Controls.MTAdView
                {
                    AdsId = App._AppAdsId,
                    HeightRequest = 50
                };

                StackAds.Add(ad);
            }

            // These are separate ifs rather than else-if; any code other than EN, PT, BR, ES, FR
            // or DE leaves _TextForm.Text unchanged. PT and BR share the same text.
            if (App._AppLang == "EN")
            {
                _TextForm.Text = "All Our Apps";
            }
            if (App._AppLang == "PT" || App._AppLang == "BR")
            {
                _TextForm.Text = "Todas as nossas APPS";
            }
            if (App._AppLang == "ES")
            {
                _TextForm.Text = "Todas nuestras aplicaciones";
            }
            if (App._AppLang == "FR")
            {
                _TextForm.Text = "Toutes nos applications";
            }
            if (App._AppLang == "DE")
            {
                _TextForm.Text = "Alle unsere Apps";
            }

            _FlagTop.BackgroundColor = App._ColorFlag1;
            _FlagMid.BackgroundColor = App._ColorFlag2;
            _FlagBot.BackgroundColor = App._ColorFlag3;

            _TextForm.TextColor = App._ColorFlag1;
            _LogoApp.Source = App._AppMainLogo;

            // DoLoadData is async void, so the constructor returns before the list arrives; load
            // errors are caught and shown inside that method.
            DoLoadData();
        }

        async void BackButton_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private void Ads_Local()
        {
            localadsimage.Source = App._AdsImage;
            StackAds.IsVisible = false;

            StackLocalAds.IsVisible = true;

        }

        private void localadsimage_Clicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Fires only for a new selection. The selection is cleared after the link opens, so the
        /// same app can be tapped again; clearing raises this with an empty selection, skipped.
        /// </summary>
        async void ListNewsGrid_SelectionChanged(System.Object sender, Microsoft.Maui.Controls.SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection.Count() > 0)
            {
                cEntityAppSettings _Fields = (cEntityAppSettings)e.CurrentSelection[0];

                string storeLink = string.Empty;
                // The current region name is lower-cased, e.g. "US" becomes "us", and forms the
                // country segment of the iOS store link.
                string country = RegionInfo.CurrentRegion.Name.ToLower();

                if (Microsoft.Maui.Controls.Device.RuntimePlatform == "Android")
                {
                    // The Android link is built from the selected item's App_Package, e.g. a
                    // package "x.y" is appended after "id=".
                    storeLink = "https://play.google.com/store/apps/details?id=" + _Fields.App_Package;
                }
                else if (Microsoft.Maui.Controls.Device.RuntimePlatform == "iOS")
                {
                    storeLink = "https://itunes.apple.com/" + country + "/app/contractor-action-solution/id1039202852?mt=8";
                }

                await Microsoft.Maui.ApplicationModel.Browser.OpenAsync(storeLink, BrowserLaunchMode.External);
                ListNewsGrid.SelectedItem = null;
            }
        }

        private async void DoLoadData()
        {
            try
            {
                // IsBusy and the activity indicator are reset on each of the three exits: a null
                // result, a successful bind, and an exception.
                this.IsBusy = true;

                ActivityIndicator1.IsRunning = true;
                ActivityIndicator1.IsVisible = true;

                using (var client = new HttpClient())
                {
                    string FullLinkCall = App._AppDataUrl + "api/Content/GetAllApps?" + "_Credencials=YOUR_CREDENTIALS";

                    string _AllApps = await client.GetStringAsync(FullLinkCall);

                    // NullValueHandling.Ignore leaves properties at their defaults where the JSON
                    // holds null. A body of "null" yields a null list, handled below; "[]" yields
                    // an empty list that is bound and shows no rows.
                    var _LOfRecords = JsonConvert.DeserializeObject<List<cEntityAppSettings>>(_AllApps, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });

                    if (_LOfRecords == null)
                    {
                        // The activity indicator is stopped as well as IsBusy.
                        this.IsBusy = false;
                        ActivityIndicator1.IsRunning = false;
                        ActivityIndicator1.IsVisible = false;
                        await DisplayAlert("No Data do Display, Please try later", "", "OK");
                        return;
                    }

                    this.IsBusy = false;
                    ActivityIndicator1.IsRunning = false;
                    ActivityIndicator1.IsVisible = false;

                    // The list is bound only after the indicator is hidden.
                    ListNewsGrid.ItemsSource = _LOfRecords;
                }
            }
            catch (Exception exception)
            {
                // The full exception text, including the stack trace, is shown to the user in the
                // alert.
                string exit = exception.ToString();
                this.IsBusy = false;
                ActivityIndicator1.IsRunning = false;
                ActivityIndicator1.IsVisible = false;
                await DisplayAlert("Alert", exit, "OK");
            }
        }
    }
}
