/*
 * Shows a list of recent match highlights downloaded as JSON, styled with the app's flag colours,
 * logo and a title in the app's language. The constructor styles the page, picks either a local ad
 * image or an MTAdView banner depending on App._AdsLocal, and then starts LoadGames. LoadGames
 * clears the list and shows a spinner. It then downloads and deserializes Fixture records and
 * rewrites each one's flag image, league name, time, date text and score text. Finally it binds
 * them to _ListaJogos. Each row's video button opens that fixture's link in a browser, and the
 * back button pops the page.
 */
using static League_edition.Entities.cEntityGames;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Plugin.MauiMTAdmob.Controls;

namespace League_edition.Views;

public partial class AllGoals : ContentPage
{
	/// <summary>
	/// Everything here reads App's static settings, so their values at construction decide the
	/// page's look, language and ad mode.
	/// </summary>
	public AllGoals()
	{
		InitializeComponent();

		// The three flag bands take App's three colours, and the title reuses the first one.
		_FlagTop.BackgroundColor = App._ColorFlag1;
		_FlagMid.BackgroundColor = App._ColorFlag2;
		_FlagBot.BackgroundColor = App._ColorFlag3;
        _TextForm.TextColor = App._ColorFlag1;
        _LogoApp.Source = App._AppLogo;

        // The title is chosen by exact match on the language code, and the codes are distinct, so
        // at most one branch runs. Any other code, including a lowercase one, leaves the title
        // from the XAML.
        if (App._AppLang == "PT")
        {
            _TextForm.Text = "Europa Golos";
        }
        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Europa Goles";
        }
        if (App._AppLang == "DE")
        {
            _TextForm.Text = "Europa Tore";
        }
        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Europe Gols";
        }
        if (App._AppLang == "FR")
        {
            _TextForm.Text = "Europe Buts";
        }
        if (App._AppLang == "IT")
        {
            _TextForm.Text = "Calcio Tutti Gol";
        }

        // Local mode hides StackAds and shows a static image instead. Otherwise a 50-unit-high
        // MTAdView using App._AppAdsId is added to StackAds.
        if (App._AdsLocal == true)
        {
            Ads_Local();
        }
        else
        {
            MTAdView adView = new MTAdView();
            adView.AdsId = App._AppAdsId;
            adView.HeightRequest = 50;
            StackAds.Add(adView);
        }
        // LoadGames is async void, so the constructor returns before any data arrives. The spinner
        // covers the wait, and failures are handled inside LoadGames.
        LoadGames();
    }

    /// <summary>
    /// Switches the ad area by hiding StackAds and showing StackLocalAds with App._AdsImage.
    /// </summary>
    private void Ads_Local()
    {
        localadsimage.Source = App._AdsImage;
        StackAds.IsVisible = false;
        StackLocalAds.IsVisible = true;
    }
    /// <summary>
    /// Pops this page off the navigation stack, returning to the page that pushed it.
    /// </summary>
    async void BackButton_Clicked(System.Object sender, System.EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private void localadsimage_Clicked(System.Object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Callers cannot await this method or see its exceptions, because every failure is caught and
    /// turned into an alert here.
    /// </summary>
    public async void LoadGames()
    {
        // Clearing the source first means an empty or failed load leaves an empty list rather than
        // the previous fixtures.
        _ListaJogos.ItemsSource = null;
        ActivityIndicator2.IsRunning = true;
        ActivityIndicator2.IsVisible = true;

        try
        {
            using (HttpClient client = new HttpClient())
            {
                // This runs before the first await, so it blocks the thread that called LoadGames
                // for one second before the request starts.
                System.Threading.Thread.Sleep(1000);
                List<Fixture> fixtures = new List<Fixture>();
                // The path is appended directly to App._AppDataUrl, so that base needs a trailing
                // slash for the address to join correctly.
                string highlightsUrl = App._AppDataUrl + "api/Report/GetLatestHighLights?_Credencials=YOUR_CREDENTIALS&_League=0";
                var json = await client.GetStringAsync(highlightsUrl);
                // With NullValueHandling.Ignore, JSON nulls are skipped and the matching
                // properties keep their default values instead of being set to null.
                fixtures = JsonConvert.DeserializeObject<List<Fixture>>(json, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                // DeserializeObject returns null when the body is the JSON literal null, so
                // Count() throws here and the catch stops the spinner and says so.
                if (fixtures.Count() == 0)
                {
                    // An empty list stops the spinner and returns, so the list stays cleared.
                    ActivityIndicator2.IsRunning = false;
                    ActivityIndicator2.IsVisible = false;
                    return;
                }

                // After the empty-list return above, this is always true.
                if (fixtures.Count() > 0)
                {
                    // Each league code is matched against a fixed set of codes. A code that
                    // matches none keeps the contry_img, leagueName and imagem it was deserialized
                    // with. For example, "PSL" gets portugalflag.png and "Primeira Liga", exactly
                    // like "PPL".
                    for (int i = 0; i < fixtures.Count(); i++)
                    {
                        if (fixtures[i].liga == ("PPL") || fixtures[i].liga == ("PSL"))
                        {
                            fixtures[i].contry_img = "portugalflag.png";
                            fixtures[i].leagueName = ("Primeira Liga");
                            // imagem copies the flag file name, so both properties name the same
                            // image.
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("PL"))
                        {
                            fixtures[i].contry_img = "englandflag.png";
                            fixtures[i].leagueName = ("Premier League");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("ELC"))
                        {
                            fixtures[i].contry_img = "englandflag.png";
                            fixtures[i].leagueName = ("Championship");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("EFL1"))
                        {
                            fixtures[i].contry_img = "englandflag.png";
                            fixtures[i].leagueName = ("League One");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("PD"))
                        {
                            fixtures[i].contry_img = "spainflag.png";
                            fixtures[i].leagueName = ("La Liga");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("PD2"))
                        {
                            fixtures[i].contry_img = "spainflag.png";
                            fixtures[i].leagueName = ("La Liga 2");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("SA"))
                        {
                            fixtures[i].contry_img = "italyflag.png";
                            fixtures[i].leagueName = ("Italy - Serie A");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("BL1"))
                        {
                            fixtures[i].contry_img = "germanyflag.png";
                            fixtures[i].leagueName = ("Bundesliga ");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        // Both BSA and BSB are shown under the same name and flag.
                        if (fixtures[i].liga == ("BSA") || fixtures[i].liga == ("BSB"))
                        {
                            fixtures[i].contry_img = "brasil_R.gif";
                            fixtures[i].leagueName = ("Brazil - Série A");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("DED"))
                        {
                            fixtures[i].contry_img = "holanda_R.gif";
                            fixtures[i].leagueName = ("Holland - Eredivisie");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("FL1"))
                        {
                            fixtures[i].contry_img = "franceflag.png";
                            fixtures[i].leagueName = ("Ligue 1 ");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("MLS"))
                        {
                            fixtures[i].contry_img = "eua.png";
                            fixtures[i].leagueName = ("MLS - EUA/CAN");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("MX1"))
                        {
                            fixtures[i].contry_img = "mexico.png";
                            fixtures[i].leagueName = ("Mexico ");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("CHI"))
                        {
                            fixtures[i].contry_img = "china.gif";
                            fixtures[i].leagueName = ("China ");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }
                        if (fixtures[i].liga == ("SAP"))
                        {
                            fixtures[i].contry_img = "saudi.gif";
                            fixtures[i].leagueName = ("S.Arabia ");
                            fixtures[i].imagem = fixtures[i].contry_img;
                        }

                        // Keeps the first five characters, so "20:45:00" becomes "20:45". A _time
                        // shorter than five characters, or a null one, throws, and the catch then
                        // reports no data for the whole list.
                        fixtures[i]._time = fixtures[i]._time.Substring(0, 5);
                        // _date gains the trimmed time after a space, so a date text D becomes "D
                        // 20:45".
                        fixtures[i]._date = fixtures[i]._date + " " + fixtures[i]._time;
                        // The score text joins the two goal counts with a dash, so 2 and 1 give
                        // "2-1".
                        fixtures[i].gameResult = fixtures[i].finalgolosmarcados.ToString() + "-" + fixtures[i].finalgolossofridos.ToString();
                    }
                }

                // The list is bound only after every fixture has been rewritten, so rows never
                // show the raw time or a missing score.
                _ListaJogos.ItemsSource = fixtures;
                ActivityIndicator2.IsRunning = false;
                ActivityIndicator2.IsVisible = false;
            }
        }
        catch (System.Exception)
        {
            // Network errors, parse errors, a null list and a short time all end here. The spinner
            // stops and an alert appears, and the list stays cleared.
            ActivityIndicator2.IsRunning = false;
            ActivityIndicator2.IsVisible = false;
            await DisplayAlert("No Data do Display, Please try later", "", "OK");
        }
    }

    private void ListNewsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }

    private async void VideoButton_Clicked(object sender, System.EventArgs e)
    {
        // The sender is the row's ImageButton, whose BindingContext is that row's Fixture. A
        // button not bound to a Fixture makes the cast throw.
        ImageButton imgbtn = (ImageButton)sender;

        Fixture fixture = (Fixture)imgbtn.BindingContext;

        // An empty, null or relative link is skipped, so the Uri is built only from an absolute
        // address.
        if (fixture.Linkvideo != "" && Uri.TryCreate(fixture.Linkvideo, UriKind.Absolute, out _))
        {
            Uri uri = new Uri(fixture.Linkvideo);

            BrowserLaunchOptions op = new BrowserLaunchOptions();
            op.LaunchMode = Microsoft.Maui.ApplicationModel.BrowserLaunchMode.External;
            op.TitleMode = Microsoft.Maui.ApplicationModel.BrowserTitleMode.Default;

            // Opens the absolute link using the platform's system-preferred browser presentation.
            await Microsoft.Maui.ApplicationModel.Browser.OpenAsync(uri, Microsoft.Maui.ApplicationModel.BrowserLaunchMode.SystemPreferred);
        }
    }
}
