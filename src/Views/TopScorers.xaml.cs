/*
 * Sets up a page that lists top-scoring players. The constructor adds a banner ad, applies the
 * app-wide flag colours and logo, picks a title from the app language code, and marks the bound
 * view model busy. Selecting a player copies its row into a cEntityTopPlayers record, opens a
 * PlayerPage for it and then clears the selection.
 */
using League_edition.ViewModel;
using League_edition.Entities;
using Microsoft.Maui.Controls;
using Microcharts;
using SkiaSharp;

namespace League_edition.Views;

public partial class TopScorers : ContentPage
{
    public TopScorers()
    {
        InitializeComponent();

        Plugin.MauiMTAdmob.Controls.MTAdView ada = new Plugin.MauiMTAdmob.Controls.MTAdView();

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.UserPersonalizedAds = true;

        ada.AdsId = App._AppAdsId;
        ada.HeightRequest = 50;
        StackAds.Add(ada);

        this._FlagTop.BackgroundColor = App._ColorFlag1;
        this._FlagMid.BackgroundColor = App._ColorFlag2;
        this._FlagBot.BackgroundColor = App._ColorFlag3;

        // Language codes other than the seven listed leave the title text as the XAML set it.
        if (App._AppLang == "PT")
        {
            this._TextForm.Text = "Melhores Marcadores";
        }
        else if (App._AppLang == "ES")
        {
            this._TextForm.Text = "Lista de Goleadores";
        }
        else if (App._AppLang == "EN")
        {
            this._TextForm.Text = "Top Scorers";
        }
        else if (App._AppLang == "FR")
        {
            this._TextForm.Text = "Classement des Buteurs";
        }
        else if (App._AppLang == "DE")
        {
            this._TextForm.Text = "Torschützenliste";
        }
        else if (App._AppLang == "BR")
        {
            this._TextForm.Text = "Artilharia";
        }
        else if (App._AppLang == "IT")
        {
            this._TextForm.Text = "Marcatori";
        }

        this._TextForm.TextColor = App._ColorFlag1;
        this._LogoApp.Source = App._AppLogo;

        // The cast uses as, and the null check below skips the busy flag when the binding context
        // is unset or of another type.
        TopScorersViewModel viewModel = this.BindingContext as TopScorersViewModel;

        if(viewModel!=null){
            viewModel._Isbusy1=true;
        }
    }


    private async void BackButton_Clicked(System.Object sender, System.EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private async void ListViewPlayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Clearing SelectedItem after navigation raises this event again with an empty selection,
        // and this check makes that call do nothing.
        if (e.CurrentSelection.Count > 0)
        {
            cEntityPlayer current= (cEntityPlayer) e.CurrentSelection[0];

            // Each field of the selected row is copied into the record type that the PlayerPage
            // constructor takes.
            cEntityTopPlayers entityPlayer = new cEntityTopPlayers{photo_url=current.imagem,player_name=current.nome,
            dateOfBirth_Alpha=current.idade,nationality=current.pais,POSITION=current.posicao,player_value=current.valor,
            team_logo=current.imagemclube,team_name=current.clube};

            await Navigation.PushAsync(new PlayerPage(entityPlayer));
            ListViewTopPlayer.SelectedItem = null;
        }
    }



    private void Button_Clicked_1(System.Object sender, System.EventArgs e)
    {
        
    }
}
