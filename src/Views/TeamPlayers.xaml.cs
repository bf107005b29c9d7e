/*
 * Shows one team's players. The constructor sets the title, adds a 50-unit-high banner ad and
 * applies the app-wide flag colours and logo. It then passes the team id to the view model and
 * sets IsRefreshing to true. Tapping a player copies its fields into a cEntityTopPlayers and
 * pushes PlayerPage.
 */
using League_edition.ViewModel;
using System;
using Microsoft.Maui.Controls;
using League_edition;

namespace League_edition.Views;

public partial class TeamPlayers : ContentPage
{
    public TeamPlayers(int _TeamId,string _TeamName)
    {
        this.InitializeComponent();

        this.Title = _TeamName;


        Plugin.MauiMTAdmob.Controls.MTAdView ad = new Plugin.MauiMTAdmob.Controls.MTAdView();
        // This setting is made on the plugin's shared instance, so it applies beyond this page's
        // ad.
        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.UserPersonalizedAds = true;

        ad.AdsId = App._AppAdsId;

        ad.HeightRequest = 50;

        StackAds.Add(ad);

        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;
        _LogoApp.Source = App._AppLogo;

        // The binding context is read after InitializeComponent, so a view model created by the
        // XAML is available here; if it is missing or of another type, the team id is never passed
        // on.
        TeamPlayersViewModel ViewModel = this.BindingContext as TeamPlayersViewModel;

        if (ViewModel != null)
        {
            ViewModel._Club = _TeamId;

            ViewModel.IsRefreshing = true;

        }

    }

    private void _MainLogo_Clicked(object sender, EventArgs e)
    {

    }

    private async void _MainLogo_Clicked_1(object sender, EventArgs e)
    {
        // The logo closes a modally shown page, while the back button below pops the normal
        // navigation stack.
        await Navigation.PopModalAsync();
    }

    private async void ListViewPlayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.Count > 0)
        {

            // Only the first selected item is used, and any item that is not a cEntityPlayer makes
            // this cast throw.
            Entities.cEntityPlayer jogador = (Entities.cEntityPlayer)e.CurrentSelection[0];

            Entities.cEntityTopPlayers player = new Entities.cEntityTopPlayers();

            player.photo_url = jogador.imagem;
            player.player_name = jogador.nome;
            player.dateOfBirth_Alpha = jogador.idade;
            player.nationality = jogador.pais;
            player.POSITION = jogador.posicao;
            player.player_value = jogador.valor;
            player.team_logo = jogador.imagemclube;
            player.team_name = jogador.clube;
            player.player_id = jogador.playerid;

            await Navigation.PushAsync(new PlayerPage(player));
            // Cleared so that the same player can be tapped again after coming back.
            ListViewPlayer.SelectedItem = null;

        }
    }

    private void ToolbarItem_Clicked(object sender, EventArgs e)
    {

    }

    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
