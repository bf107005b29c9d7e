/*
 * Builds a page that adds a banner ad, colors its three flag strips and title from app-wide
 * settings, and picks the title text by language code.
 */
using Plugin.MauiMTAdmob.Controls;

using Plugin.MauiMTAdmob;



namespace League_edition.Views;



public partial class TopScorersEurope : ContentPage

{

    public TopScorersEurope()
    {
        InitializeComponent();

        MTAdView ads = new MTAdView();

        // This is a plugin-wide setting, not a property of this banner, and it is set before the
        // banner is added.
        CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
        ads.AdsId = App._AppAdsId;
        ads.HeightRequest = 50;
        StackAds.Add(ads);

        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;

        // An unknown language code matches no branch and leaves the title text unchanged; BR and
        // PT get different texts.
        if (App._AppLang == "PT") {
            _TextForm.Text = "Melhores Marcadores";
        }
        else if (App._AppLang == "ES") {
            _TextForm.Text = "Lista de Goleadores Euro";
        }
        else if (App._AppLang == "EN") {
            _TextForm.Text = "Top Scorers";
        }
        else if (App._AppLang == "FR") {
            _TextForm.Text = "Classement des Buteurs";
        }
        else if (App._AppLang == "DE") {
            _TextForm.Text = "Torschützenliste Euro";
        } 
        else if (App._AppLang == "BR") {
            _TextForm.Text = "Artilharia";
        }
        else if (App._AppLang == "IT") {
            _TextForm.Text = "Marcatori Euro";
        }
            _TextForm.TextColor = App._ColorFlag1;

        _LogoApp.Source = App._AppLogo;

        // The as-cast yields null when BindingContext is unset or another type, so the busy flag
        // is set only for this view model.
        var vm = BindingContext as ViewModel.TopScorersEuropeVierwModel;
        if (vm != null)
        {
            vm._Isbusy1 = true;
        }
    }



    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

}
