/*
 * Code-behind for a player-database page: the constructor themes and localizes its controls from
 * App-wide settings, adds a banner ad and sets the view model's _DoRun flag. The country and
 * position pickers then write their chosen option into the PlayersDatabaseViewModel, raising
 * _DoRun again each time. A toolbar tap shows or hides the search panel. Picking a player copies
 * its data into a cEntityTopPlayers, pushes a PlayerPage and then clears the list's selection.
 */
using League_edition.Entities;
using Plugin.MauiMTAdmob.Controls;
using Plugin.MauiMTAdmob;
using League_edition.ViewModel;
using Microsoft.Maui.Controls;

namespace League_edition.Views;

public partial class PlayersDatabase : ContentPage
{

	public PlayersDatabase()
	{
		InitializeComponent();

        // Banner View
        MTAdView adbanner = new MTAdView();
        // Personalized ads are enabled globally before the banner is created; the banner takes its
        // ad unit id from App and a fixed height of 50.
        CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
        adbanner.AdsId = App._AppAdsId;
        adbanner.HeightRequest = 50;
        StackAds.Add(adbanner);

        // Colours and the logo come from static App settings, so this page follows the app-wide
        // flag and button theme.
        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;

        _TextForm.TextColor = App._ColorFlag1;
        _TextForm1.TextColor = App._ColorFlag1;
        _LogoApp.Source = App._AppLogo;
        btnpesquisa.BackgroundColor = App._ColorBtnSel;
        btnpesquisa.TextColor = App._ColorBtnSelText;

        // Each language code is checked by a separate if, so a code matching none of them leaves
        // the text set in the XAML.
        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Jugadores";
            _TextForm1.Text = "Base de Datos";
            _Pesquisa.Placeholder = "Indique nombre de jogador";
            _TextPos.Text = "Posición";
            _TextPais.Text = "Nacionalidad";
            btnpesquisa.Text = "Encontrar";
        }
        if (App._AppLang == "FR")
        {
            _TextForm.Text = "Base de données";
            _TextForm1.Text = "des joueurs";
            _Pesquisa.Placeholder = "Nom du joueur";
            _TextPos.Text = "Posición";
            _TextPais.Text = "Région";
            btnpesquisa.Text = "Montrer";
        }
        if (App._AppLang == "DE")
        {
            _TextForm.Text = "Spieler";
            _TextForm1.Text = "Datenbank";
            _Pesquisa.Placeholder = "Spielername";
            _TextPos.Text = "Position";
            _TextPais.Text = "Land";
            btnpesquisa.Text = "Anzeigen";
        }
        if (App._AppLang == "PT")
        {
            _TextForm.Text = "Jogadores";
            _TextForm1.Text = "Base Dados";
            _Pesquisa.Placeholder = "Indique nome de jogador";
            _TextPos.Text = "Posição";
            _TextPais.Text = "Pais";
            btnpesquisa.Text = "Pesquisar";
        }
        if (App._AppLang == "BR")
        {
            _TextForm.Text = "Jogadores";
            _TextForm1.Text = "Banco de Dados";
            _Pesquisa.Placeholder = "Indique nome de jogador";
            _TextPos.Text = "Posição";
            _TextPais.Text = "Pais";
            btnpesquisa.Text = "Pesquisar";
        }
        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Players";
            _TextForm1.Text = "Database";
            _Pesquisa.Placeholder = "Player name";
            _TextPos.Text = "Position";
            _TextPais.Text = "Country";
            btnpesquisa.Text = "Search";
        }
        if (App._AppLang == "IT")
        {
            _TextForm.Text = "Giocatori";
            _TextForm1.Text = "Banca dati";
            _Pesquisa.Placeholder = "Inserisci il nome del giocatore";
            _TextPos.Text = "Ruolo";
            _TextPais.Text = "Nazionalitá";
            btnpesquisa.Text = "Search";
        }


        // The as-cast gives null when the BindingContext is not a PlayersDatabaseViewModel, and
        // then no flag is set.
        var bind = BindingContext as PlayersDatabaseViewModel;
        if (bind != null)
        {
            bind._DoRun = true;
        }
    }

    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private void ToolbarItem_Clicked(object sender, EventArgs e)
    {
        // Each toolbar tap flips the search panel between shown and hidden.
        if (DadosPesquisa.IsVisible != true)
        {
            DadosPesquisa.IsVisible = true;
        }
        else
        {
            DadosPesquisa.IsVisible = false;
        }

    }

    private async void ListViewPlayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Setting SelectedItem to null below raises this event again with an empty selection; this
        // check turns that second call into a no-op.
        if (e.CurrentSelection.Count > 0)
        {
            // The cast assumes every list item is a cEntityPlayer; an item of any other type would
            // throw here.
            cEntityPlayer ClubPlayerSel = (cEntityPlayer)e.CurrentSelection[0];

            // PlayerPage takes a cEntityTopPlayers, so each player field is copied across one by
            // one, for example idade into dateOfBirth_Alpha.
            cEntityTopPlayers ClubSelObj = new cEntityTopPlayers();
            ClubSelObj.photo_url = ClubPlayerSel.imagem;
            ClubSelObj.player_name = ClubPlayerSel.nome;
            ClubSelObj.dateOfBirth_Alpha = ClubPlayerSel.idade;
            ClubSelObj.nationality = ClubPlayerSel.pais;
            ClubSelObj.POSITION = ClubPlayerSel.posicao;
            ClubSelObj.player_value = ClubPlayerSel.valor;
            ClubSelObj.team_logo = ClubPlayerSel.imagemclube;
            ClubSelObj.team_name = ClubPlayerSel.clube;
            ClubSelObj.player_id = ClubPlayerSel.playerid;

            // The selection is cleared only after the push completes, so tapping the same player
            // later raises a fresh selection change.
            await Navigation.PushAsync(new PlayerPage(ClubSelObj));
            // Clear selection
            ListViewPlayer.SelectedItem = null;
        }
    }

    private void epovas_SelectedIndexChanged(object sender, EventArgs e)
    {

    }

    private void ClearSearchButton_Clicked(object sender, EventArgs e)
    {
        // Only the entry text is emptied; the view model's filters are left as they are.
        _Pesquisa.Text = "";
    }

    private void seltip_SelectedIndexChanged(object sender, EventArgs e)
    {
        // SelectedItem is null when nothing is picked, and the cast then yields null, which the
        // check below skips.
        var listSelCountry = (cEntityOptions)seltip.SelectedItem;
        if (listSelCountry != null)
        {
            var bind = BindingContext as PlayersDatabaseViewModel;
            if (bind != null)
            {
                // The option's cNome becomes the country filter, and _DoRun is raised together
                // with it.
                bind._Pais = listSelCountry.cNome;
                bind._DoRun = true;
            }
        }

    }

    private void seltip1_SelectedIndexChanged(object sender, EventArgs e)
    {
        var listSelPos = (cEntityOptions)seltip1.SelectedItem;
        if (listSelPos != null)
        {
            var bind = BindingContext as PlayersDatabaseViewModel;
            if (bind != null)
            {
                // Same pattern as the country picker: cNome becomes the position filter and _DoRun
                // is raised.
                bind._Posicao = listSelPos.cNome;
                bind._DoRun = true;
            }
        }
    }
}
