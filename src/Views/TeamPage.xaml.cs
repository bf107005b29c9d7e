/*
 * Builds a team's detail page from the team entity it is given: logo, name and player value in the
 * header, a banner ad, three flag colours and button labels in the app language. The constructor
 * also passes the team id to the page's view model when the binding context is a
 * TeamPageViewModel. Event handlers open a fixture's highlight video in the browser, or navigate
 * to the squad list or a match's statistics. When a video or summary is missing, they show an
 * alert in the app language.
 */
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;
using League_edition.ViewModel;
using League_edition.Entities;

namespace League_edition.Views;

public partial class TeamPage : ContentPage
{
    /// <summary>
    /// Replaced by the constructor's argument so that the players button can later use the team's
    /// id and name.
    /// </summary>
    cEntityTeams _WrkData = new cEntityTeams();

    public TeamPage(cEntityTeams _Data)
	{
		InitializeComponent();
        homeKeeper.Source = _Data.team_big_logo;
        _TeamName.Text = _Data.team_name;
        // English wording by default; of the languages below, only IT replaces this text.
        _TeamValue.Text = $"Players value {_Data.team_value}";
        _WrkData = _Data;


        var _banner = new MTAdView();
        _banner.AdsId = App._AppAdsId;
        // This is set on the shared plugin instance, so it affects every ad in the app and not
        // just this banner.
        CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
        _banner.HeightRequest = 50;

        StackAds.Add(_banner);

        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;

        // Languages without a case, such as EN, keep the button texts set in the XAML.
        switch (App._AppLang)
        {
            case "ES":
                {
                    btnallgames.Text = "Todos";
                    btnhomegames.Text = "En Casa";
                    btnawaygames.Text = "Fuera";
                    btnplayers.Text = "Jugadores";
                    break;
                }
            case "IT":
                {
                    btnallgames.Text = "Totale";
                    btnhomegames.Text = "Casa";
                    btnawaygames.Text = "Fuori";
                    btnplayers.Text = "Giocatori";
                    _TeamValue.Text = $"Valore dei Giocatori {_Data.team_value}";
                    break;
                }
            case "PT":
                {
                    btnallgames.Text = "Todos";
                    btnhomegames.Text = "Casa";
                    btnawaygames.Text = "Fora";
                    btnplayers.Text = "Jogadores";
                    break;
                }
            case "DE":
                {
                    btnallgames.Text = "Gesamt";
                    btnhomegames.Text = "Heim";
                    btnawaygames.Text = "Auswarts";
                    btnplayers.Text = "Spieler";
                    break;
                }
            case "FR":
                {
                    btnallgames.Text = "Global";
                    btnhomegames.Text = "Domicile";
                    btnawaygames.Text = "Extérior";
                    btnplayers.Text = "Joueurs";
                    break;
                }
        }

        // If the binding context is not a TeamPageViewModel, vm is null and none of these values
        // reach the view model.
        var vm = this.BindingContext as TeamPageViewModel;
        if (vm != null)
        {
            // Passes this team's id, with _Epoca 0, _Isbusy1 true and _Action 1.
            vm._Club = _Data.team_id;
            vm._Epoca = 0;
            vm._Isbusy1 = true;
            vm._Action = 1;
        }

    }

    private async void VideoButton_Clicked(object sender, EventArgs e)
    {
        var imageButton = (ImageButton)sender;
        cEntityGames.Fixture _Data = (cEntityGames.Fixture)imageButton.BindingContext;

        // Empty and "X" both mean the fixture has no highlight video; a null link or one that is not
        // an absolute URI is treated the same way.
        if (_Data.Linkvideo != "" && _Data.Linkvideo != "X" && Uri.TryCreate(_Data.Linkvideo, UriKind.Absolute, out _))
        {
            var _link = new Uri(_Data.Linkvideo);

            await Browser.OpenAsync(_link, BrowserLaunchMode.SystemPreferred);
        }
        else
        {
            // For any other language, such as IT, DE or FR, no alert is shown and the tap has no
            // visible effect.
            switch (App._AppLang)
            {
                case "PT":
                case "BR":
                    await DisplayAlert("ATENÇÃO", "Sem Video Disponivel", "OK");
                    break;
                case "EN":
                    await DisplayAlert("ATENTION", "No HighLights Available", "OK");
                    break;
                case "ES":
                    await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK");
                    break;
                default:
                    break;
            }
        }
    }
    private async void btnplayers_Clicked(object sender, EventArgs e)
    {
        // Uses the id and name kept from the constructor rather than the tapped control's data.
        await Navigation.PushAsync(new TeamPlayers(_WrkData.team_id,_WrkData.team_name));
    }

    private async void ListViewClubGames_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Clearing SelectedItem below raises this event again with an empty selection, and this
        // check makes that second call do nothing.
        if (e.CurrentSelection.Count > 0)
        {
            var _Games = (cEntityGames.Fixture)e.CurrentSelection[0];
            // Both half flags at 0 mean the match has no summary yet, so the page shows an alert
            // instead of navigating.
            if (_Games.isLoadHalf1 == 0 && _Games.isLoadHalf2 == 0)
            {
                switch (App._AppLang)
                {
                    case "PT":
                    case "BR":
                        await DisplayAlert("ATENÇÃO", "Sem Ficha de jogo Disponivel", "OK");
                        break;
                    case "EN":
                        await DisplayAlert("ATENTION", "No summary available for now", "OK");
                        break;
                    case "ES":
                        await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK");
                        break;
                    default:
                        break;
                }
                // Cleared so that the same match can be tapped again.
                ListViewClubGames.SelectedItem = null;
            }
            else
            {
                string _frmLink = _Games.LinkSumario;
                if (_frmLink.Contains("g_1_"))
                {
                    _frmLink = _frmLink.Replace("g_1_", "");
                }
                // Cleared before navigating so that the same match can be selected again after
                // returning.
                ListViewClubGames.SelectedItem = null;
                // The statistics page receives only the game id.
                await Navigation.PushAsync(new GameStatistic(_Games.idgame));

            }

        }
    }

    /// <summary>
    /// Removes this page from the navigation stack, returning to the page that pushed it.
    /// </summary>
    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
