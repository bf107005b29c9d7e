/*
 * Shows the teams of the current league in a list with a banner ad and app-level colours, logo and
 * language. The constructor styles the page, picks the title and starts LoadTeams without waiting
 * for it. LoadTeams fetches JSON from the data service, binds the parsed teams to the list and
 * adds a localized value line to each team. Selecting a row or pressing a team button opens
 * TeamPage for that team. The logo pops a modal page and the back button pops the navigation
 * stack.
 */
using Microsoft.Maui.Controls;
using Newtonsoft.Json;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;
using Plugin.MauiMTAdmob.Extra;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace League_edition.Views;

public partial class TeamsList : ContentPage
{


    public TeamsList()
    {
        InitializeComponent();


        
   
        // The banner is built in code and placed in StackAds. OnAppearing swaps in a new one each
        // time the page shows.
        MTAdView _MTAdView = new MTAdView();
        _MTAdView.AdsId = App._AppAdsId;

        CrossMauiMTAdmob.Current.UserPersonalizedAds = true;

        _MTAdView.HeightRequest = 50;

        _MTAdView.AdsFailedToLoad += Ads_AdsFailedToLoad;

        StackAds.Add(_MTAdView);


        // The three flag strips and the title colour come from App settings rather than from the
        // XAML.
        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;
        _TextForm.TextColor = App._ColorFlag1;




        // Carregar logo

       _LogoApp.Source = App._AppLogo;

        
        // Carregar Idioma


        if (App._AppLang == "PT")
        {
            // A language code other than the six checked here leaves the title text unchanged.
            _TextForm.Text = "Equipas";
        }
        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Equipos";
        }
        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Teams";
        }
        if (App._AppLang == "FR")
        {
            _TextForm.Text = "Équipes";
        }
        if (App._AppLang == "DE")
        {
            _TextForm.Text = "Mannschaften";
        }
        if (App._AppLang == "IT")
        {
            _TextForm.Text = "Squadre";
        }


        // LoadTeams is async void, so the constructor returns before the request finishes and the
        // list fills in later.
        LoadTeams(App._AppLiga);
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
     
        MTAdView _MTAdView = new MTAdView();
        _MTAdView.AdsId = App._AppAdsId;


        _MTAdView.HeightRequest = 50;

        _MTAdView.AdsFailedToLoad += Ads_AdsFailedToLoad;

        // Clearing first leaves only the new banner in StackAds. On first display this replaces
        // the banner the constructor added.
        StackAds.Clear();
        StackAds.Add(_MTAdView);
    }

    private void Ads_AdsFailedToLoad(object sender, MTEventArgs e)
    {

    }

    private async void LoadTeams(string _Liga)
    {
        // The finally block hides the indicator again whether the load succeeds or fails.
        IsBusy = true;
        ActivityIndicatorPlayer.IsVisible = true;
        ActivityIndicatorPlayer.IsRunning = true;

        {
            try
            {

                string _URL;


                // _Liga is appended without encoding, so it must already be URL-safe.
                _URL = App._AppDataUrl + "api/Content/ListLigueTeams?_Entidade=" +
                 _Liga + "&_Credencials=YOUR_API_CREDENTIALS";


                using (var client = new HttpClient())
                {
                    var response = await client.GetStringAsync(_URL);

                    // With NullValueHandling.Ignore, JSON nulls leave those properties at their
                    // default values.
                    List<Entities.cEntityTeams> posts = JsonConvert.DeserializeObject<List<Entities.cEntityTeams>>(response,
                         new JsonSerializerSettings
                         {
                             NullValueHandling = NullValueHandling.Ignore,
                         });


                    ListViewPlayer.ItemsSource = posts;


                    // For an empty list the alert shows and the loop below does nothing.
                    if (posts.Count() == 0)
                    {
                        await DisplayAlert("ATENÇÃO", "Sem resultados", "OK");
                    }

                    // team_descri is set after ItemsSource is assigned, so the text reaches the
                    // list only if cEntityTeams raises change notification for it; setting it
                    // before the ItemsSource assignment would avoid depending on that.
                    for (int p = 0; p < posts.Count(); p++)
                    {

                        // PT and BR share one text. Any other language, including FR, DE and IT,
                        // leaves team_descri as received. For example, EN with a date of 5/1 gives
                        // "Value of players on 5/1".
                        if (App._AppLang == "PT" || App._AppLang == "BR") { posts[p].team_descri = "Valor jogadores em " + posts[p].team_value_date; }
                        if (App._AppLang == "EN") { posts[p].team_descri = "Value of players on " + posts[p].team_value_date; }
                        if (App._AppLang == "ES") { posts[p].team_descri = "Valor  en " + posts[p].team_value_date; }



                    }



                }

            }
            catch (Exception e)
            {
                // Network errors, HTTP error statuses from GetStringAsync and parse failures all
                // land here, and the full exception text is shown.
                await DisplayAlert("ATENÇÃO", e.ToString(), "OK");

                IsBusy = false;
                ActivityIndicatorPlayer.IsRunning = false;
                ActivityIndicatorPlayer.IsVisible = false;
            }
            finally
            {
                IsBusy = false;
                ActivityIndicatorPlayer.IsVisible = false;
            }
        }
    }

    private async void ListViewPlayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Assumes a single item is selected; clearing the selection below raises this again with
        // an empty CurrentSelection, which is skipped.
        if (e.CurrentSelection.Count == 0) return;
        Entities.cEntityTeams _Team = (Entities.cEntityTeams)e.CurrentSelection[0];

        // Cleared so that the same team can be tapped again after coming back.
        ListViewPlayer.SelectedItem = null;
        await Navigation.PushAsync(new TeamPage(_Team));
    }

    private async void TeamButton_Clicked(object sender, EventArgs e)
    {
        Button _Button = (Button)sender;

        // The cast requires the button's BindingContext to be a cEntityTeams, as it is when the
        // button sits inside a list item.
        Entities.cEntityTeams _Team = (Entities.cEntityTeams)_Button.BindingContext;


        await Navigation.PushAsync(new TeamPage(_Team));
    }

    private async void _MainLogo_Clicked_1(object sender, EventArgs e)
    {
        // PopModalAsync only closes a page that was shown modally. BackButton uses PopAsync for
        // the normal stack instead.
        await Navigation.PopModalAsync();
    }

    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();

    }
}
