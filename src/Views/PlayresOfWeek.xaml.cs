/*
 * Shows the best players for one matchday, league and season. The constructor adds a banner ad,
 * applies the app-wide flag colours and logo, sets the header text for App._AppLang, and then
 * starts the data load. LoadTopPlayersGames fetches a JSON list, adjusts each player's photo URL
 * and row colours, and binds the result to ListViewTopPlayer. Tapping a row or a row's stats
 * button opens a PlayerPage for that player, and the back button pops this page.
 */
using League_edition.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;


namespace League_edition.Views;

public partial class PlayresOfWeek : ContentPage
{
    public PlayresOfWeek(int _StatJornada, string _WrkLiga, int _StatEpoca)
    {
        InitializeComponent();

        Plugin.MauiMTAdmob.Controls.MTAdView _BannerAds = new Plugin.MauiMTAdmob.Controls.MTAdView();
        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
        _BannerAds.AdsId = App._AppAdsId;
        _BannerAds.HeightRequest = 50;

        StackAds.Add(_BannerAds);

        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;

        _TextForm.TextColor = App._ColorFlag1;
        _TextForm1.TextColor = App._ColorFlag1;

        ActivityIndicatorPlayer.Color = App._ColorFlag1;

        _LogoApp.Source = App._AppLogo;

        // The language checks are independent. If App._AppLang matches none of them, both header
        // labels keep the text set in the XAML.
        if (App._AppLang == "PT")
        {
            _TextForm.Text = "Jornada " + _StatJornada;
            _TextForm1.Text = "Melhores Jogadores ";
        }
        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Jornada " + _StatJornada;
            _TextForm1.Text = "Mejores Jugadores " ;
        }
        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Matchday " + _StatJornada;
            _TextForm1.Text = "Best Players";
        }
        if (App._AppLang == "FR")
        {
            _TextForm.Text = "Journ" + (char)233 + "e " + _StatJornada;
            _TextForm1.Text = "";
        }
        if (App._AppLang == "DE")
        {
            _TextForm.Text = "Spieltags " + _StatJornada;
            _TextForm1.Text = "";
        }
        if (App._AppLang == "IT")
        {
            _TextForm.Text = "Giornata " + _StatJornada;
            _TextForm1.Text = "Migliori Giocatori " ;
        }

        // The constructor does not await this async void call, so the page is shown while the
        // request is still running. Errors are handled inside the method.
        LoadTopPlayersGames(_StatJornada, _WrkLiga, _StatEpoca);
    }


    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private async void ListViewTopPlayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.Count > 0)
        {
            cEntityTopPlayers _Player= (cEntityTopPlayers)e.CurrentSelection[0];

            // Clearing the selection lets the same row be tapped again. The SelectionChanged event
            // this raises has an empty CurrentSelection, so the Count check skips it.
            ListViewTopPlayer.SelectedItem = null;

            await Navigation.PushAsync(new PlayerPage(_Player));
        }
    }

    private void Button_Clicked(object sender, EventArgs e)
    {
    }

    async void LoadTopPlayersGames(int _Day, string _Liga, int _Epoca)
    {
        
        try
        {
            
            ActivityIndicatorPlayer.IsRunning = true;
            ActivityIndicatorPlayer.IsVisible = true;

            // The spinner stays visible for a one-second pause before the request starts.
            await Task.Delay(1000);

            using HttpClient client = new HttpClient();

            // League, day and season come straight from the constructor arguments, and
            // _RequestType is always 0.
            string _Url = App._AppDataUrl + "api/Content/GetTopPlayersByDay?_League=" +  _Liga + "&_Day=" + _Day + "&_RequestType=0&_Season=" + _Epoca + "&_Credencials=YOUR_CREDENTIALS";
            var content = await client.GetStringAsync(_Url);
            List<cEntityTopPlayers> post = JsonConvert.DeserializeObject<List<cEntityTopPlayers>>(content);
            for (int a = 0; a < post.Count(); a++)
            {
                
                // The null check stops Replace from throwing for players without a photo. Replace
                // changes every occurrence of "small", so ".../small/7.png" becomes
                // ".../big/7.png".
                if (post[a].photo_url != null)
                {
                    post[a].photo_url = post[a].photo_url.Replace("small", "big");
                }

                // Odd indices get a WhiteSmoke background. Rows 0, 1 and 2 therefore get White,
                // WhiteSmoke and White, with the second colour always the other one.
                if ((a % 2) != 0)
                {
                    post[a].cBgColor = Colors.WhiteSmoke;
                    post[a].cFrColor = Colors.White;
                }
                else
                {
                    post[a].cBgColor = Colors.White;
                    post[a].cFrColor = Colors.WhiteSmoke;
                }
            }
            // The list is bound before the empty check, so an empty result still clears any
            // earlier rows.
            ListViewTopPlayer.ItemsSource = post;

            if (post.Count() == 0)
            {
                await DisplayAlert("ATENÇÃO", "Sem resultados", "OK");
                return;
            }

        }
        catch(Exception ex)
        {
            // Any network, HTTP status or JSON failure shows the full exception text, including
            // the stack trace.
            string _Msg = ex.ToString();
            await DisplayAlert("ATENÇÃO", _Msg, "OK");
            return;
        }
        finally
        {
            // The finally block also runs after either return, so the spinner is always stopped.
            ActivityIndicatorPlayer.IsRunning = false;
            ActivityIndicatorPlayer.IsVisible = false;
        }
    }

    private async void PlayerStatsButton_Clicked(object sender, EventArgs e)
    {
        var button = sender as Button;
        // The "as" cast leaves contextItem null when the CommandParameter is not a
        // cEntityTopPlayers.
        var contextItem = button.CommandParameter as cEntityTopPlayers;

        await Navigation.PushAsync(new PlayerPage(contextItem));
    }
}
