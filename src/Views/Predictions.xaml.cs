/*
 * Page that turns the user's choice of date, league, tip filter and odds format into parameters on
 * the PredictionsViewModel held in BindingContext, then sets its _Isbusy1 flag. The constructor
 * selects the first item of each picker and today's date, builds either a local image banner or an
 * AdMob banner, applies the app colours, logo and a title for the current language, and ends with
 * LoadGames. LoadGames sets _Start, and the date and picker handlers act only after that. Tapping
 * a fixture or its buttons opens a details page, opens a video link, or shows an alert when the
 * fixture has no statistics.
 */
using League_edition.Entities;
using League_edition.ViewModel;
using static League_edition.Entities.cEntityGames;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Graphics;
using System;

namespace League_edition.Views;

public partial class Predictions : ContentPage
{
    /// <summary>
    /// Stays false until LoadGames finds a PredictionsViewModel, so setting the pickers and the
    /// date in the constructor does not send any change handler's parameters.
    /// </summary>
    bool _Start = false;
    public Predictions()
	{
		InitializeComponent();

        // These selections must be in place before LoadGames reads SelectedItem, and index 0 needs
        // each picker to hold at least one item.
        seltip.SelectedIndex = 0;
        selleague.SelectedIndex = 0;
        selodds.SelectedIndex = 0;

        calendario.Date = DateTime.Now;

        // App._AdsLocal chooses between the local image banner and an AdMob view added to
        // StackAds.
        if (App._AdsLocal == true)
        {
            Ads_Local();
        }
        else
        {
            Plugin.MauiMTAdmob.Controls.MTAdView ads = new Plugin.MauiMTAdmob.Controls.MTAdView();
            ads.AdsId = App._AppAdsId;

            Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.UserPersonalizedAds = true;

            ads.HeightRequest = 50;

            StackAds.Add(ads);
        }

        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;



        _TextForm.TextColor = App._ColorFlag1;

        _LogoApp.Source = App._AppMainLogo;


        // Only these language codes change the title; any other value leaves _TextForm.Text as it
        // is.
        if (App._AppLang == "PT" || App._AppLang == "BR")
        {
            _TextForm.Text = "Prógnosticos";

        }

        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Predictions";

        }
        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Predicciones";

        }
        if (App._AppLang == "FR")
        {
            _TextForm.Text = "Pronostics";

        }
        if (App._AppLang == "DE")
        {
            _TextForm.Text = "Prognose";

        }
        if (App._AppLang == "IT")
        {
            _TextForm.Text = "Pronostici";

        }

        // If BindingContext is not a PredictionsViewModel here, nothing is sent and _Start stays
        // false, which also keeps the date and picker handlers idle.
        LoadGames();

    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        Plugin.MauiMTAdmob.Controls.MTAdView ads = new Plugin.MauiMTAdmob.Controls.MTAdView();

        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.UserPersonalizedAds = true;

        ads.AdsId = App._AppAdsId;

        ads.HeightRequest = 50;

        // Clearing first keeps a single banner in StackAds each time the page appears, replacing
        // any banner added earlier.
        StackAds.Clear();
        StackAds.Add(ads);
    }


    /// <summary>
    /// Sends all four filters with _LoadDataFromDb set to 1, while the picker handler sends 0. The
    /// date is written as a two-digit day, two-digit month and four-digit year joined by hyphens,
    /// and it is null if no date is set.
    /// </summary>
    void LoadGames()
    {
        PredictionsViewModel? vm = this.BindingContext as PredictionsViewModel;

        if (vm != null)
        {
            //Loading ALL
            vm._DataGame = calendario.Date?.ToString("dd-MM-yyyy");
            vm._League = (string)selleague.SelectedItem;
            vm._Tips = (string)seltip.SelectedItem;
            vm._OddFormat = (string)selodds.SelectedItem;
            vm._LoadDataFromDb = 1;
          
            vm._Isbusy1 = true;
            _Start = true;

        }
    }

    /// <summary>
    /// Records 1 in App._Pub1 and reloads with the current selections; the failure handler below
    /// does the same but records 0.
    /// </summary>
    private void myAds_AdsClosed(object sender, EventArgs e)
    {
        App._Pub1 = 1;
        IsBusy = false;

        LoadGames();
    }


    private void myAds_AdsShowBanner(object sender, EventArgs e)
    {

    }

    private void myAds_AdsFailedToLoad(object sender, EventArgs e)
    {

        App._Pub1 = 0;
        IsBusy = false;

        LoadGames();
    }

   /// <summary>
   /// When a tip other than the first is selected, only the date is stored and the tip picker is
   /// reset to index 0, and the method returns without setting _Isbusy1. Only with the first tip
   /// already selected does this handler set _Isbusy1 itself.
   /// </summary>
   private void calendario_DateSelected(object sender, DateChangedEventArgs e)
    {
        if (_Start == true)
        {
            PredictionsViewModel? vm = this.BindingContext as PredictionsViewModel;
            if (vm != null)
            {
                if (seltip.SelectedIndex > 0)
                {
                    vm._DataGame = calendario.Date?.ToString("dd-MM-yyyy");
                    seltip.SelectedIndex = 0;

                    return;
                }

                vm._DataGame = calendario.Date?.ToString("dd-MM-yyyy");
                vm._Isbusy1 = true;

            }

        }

    }


    private void _ComboEscolha_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (_Start == true)
        {
            PredictionsViewModel? vm = this.BindingContext as PredictionsViewModel;

            if (vm != null)
            {
                // The tip goes to _TipParam here, whereas LoadGames writes it to _Tips.
                vm._TipParam = (string)seltip.SelectedItem;
                vm._OddFormat = (string)selodds.SelectedItem;
                // Unlike LoadGames, this sends only the tip and odds format and leaves the date and
                // league as they were.
                vm._LoadDataFromDb = 0;
                vm.IsFromCombo = true;

                vm._Isbusy1 = true;

            }
        }
    }

    async void ListaApostas_SelectionChanged(System.Object sender, Microsoft.Maui.Controls.SelectionChangedEventArgs e)
    {

        if (e.CurrentSelection.Count > 0)
        {
            // Every selected item is expected to be a Fixture; the cast throws otherwise.
            var item = (Fixture)e.CurrentSelection[0];


            // An idExterno of 0 or a previsao of "0" means no statistics. Only PT, BR, EN and ES
            // get an alert; with any other language the selection is still cleared and nothing
            // opens.
            if (item.idExterno == 0 || item.previsao == "0")
            {

                if (App._AppLang == "PT" || App._AppLang == "BR")
                {
                    await this.DisplayAlert("ATENÇÃO", "Sem Estatisticas Disponiveis por agora", "OK");
                }
                if (App._AppLang == "EN")
                {
                    await this.DisplayAlert("ATENTION", "No Statistics Available for now", "OK");
                }
                if (App._AppLang == "ES")
                {
                    await this.DisplayAlert("ATENCIÓN", "No hay informacion disponible", "OK");
                }

                // Cleared so that the same match can be tapped again.
                ListViewtodaygames.SelectedItem = null;
                return;
            }

            await Navigation.PushAsync(new Views.PredictionsDetails(item));
            ListViewtodaygames.SelectedItem = null;

        }


    }

    async void VideoButton_Clicked(System.Object sender, System.EventArgs e)
    {
        // The button's CommandParameter must be the Fixture of its row.
        ImageButton btn = (ImageButton)sender;
        Fixture sel = (Fixture)btn.CommandParameter;

        string linkvideos = sel.Linkvideo;

        // A null, empty or relative link is skipped, so no Uri is built from it.
        if (linkvideos != null && linkvideos != "" && Uri.TryCreate(linkvideos, UriKind.Absolute, out _))
        {
            Uri uri = new Uri(linkvideos);
            await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }

    }

    async void PredictionsButton_Clicked(System.Object sender, System.EventArgs e)
    {
        Button btn = (Button)sender;
        Fixture sel = (Fixture)btn.CommandParameter;


        // Same no-statistics rule as the list selection, but there is no selection to clear here.
        if (sel.idExterno == 0 || sel.previsao == "0")
        {

            if (App._AppLang == "PT" || App._AppLang == "BR")
            {
                await this.DisplayAlert("ATENÇÃO", "Sem Estatisticas Disponiveis por agora", "OK");
            }
            if (App._AppLang == "EN")
            {
                await this.DisplayAlert("ATENTION", "No Statistics Available for now", "OK");
            }
            if (App._AppLang == "ES")
            {
                await this.DisplayAlert("ATENCIÓN", "No hay informacion disponible", "OK");
            }

            return;
        }

        await Navigation.PushAsync(new Views.PredictionsDetails(sel));
    }

    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private void ToolbarItem_Clicked(object sender, EventArgs e)
    {

        // Toggles the stactopt panel between shown and hidden.
        if (stactopt.IsVisible == false)
        {
            stactopt.IsVisible = true;
        }
        else
        {
            stactopt.IsVisible = false;
        }
    }

    private async void localadsimage_Clicked(object sender, EventArgs e)
    {
        // App._AdsLink must hold an absolute URI, since the Uri constructor throws on anything
        // else.
        Uri uri = new Uri(App._AdsLink);
        await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
    }
    /// <summary>
    /// Hides the AdMob area and shows the local banner with App._AdsImage.
    /// </summary>
    void Ads_Local()
    {
        localadsimage.Source = App._AdsImage;
        StackAds.IsVisible = false;
        StackLocalAds.IsVisible = true;

    }
}
