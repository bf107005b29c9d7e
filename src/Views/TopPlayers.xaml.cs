/*
 * Shows a ranking of players for the current league, with a season picker, five position filter
 * buttons and a banner ad, and opens a player's page when a row is tapped. The constructor styles
 * and translates the page and starts LoadEpocas without awaiting it. LoadEpocas fetches the
 * league's seasons, fills the picker, selects the first one and passes that season to the bound
 * TopPlayersViewModel. Later season choices and position buttons hand their values to the same
 * view model through its _Epoca, _Position, _DoLoad and _Isbusy1 members. The _Inicio field makes
 * sure picker events are ignored until LoadEpocas has chosen the first season.
 */
using Plugin.MauiMTAdmob;
using System;
using System.Collections.Generic;
using System.Net.Http;
using League_edition.Entities;
using League_edition.ViewModel;
using Newtonsoft.Json;
using Microsoft.Maui.Controls;
using Plugin.MauiMTAdmob.Controls;
using Microsoft.Maui.Controls.Shapes;
using CommunityToolkit.Mvvm.Messaging;
namespace League_edition.Views;
using CommunityToolkit.Maui;
using System.Linq;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TopPlayers : ContentPage
{
    /// <summary>
    /// Season currently chosen, parsed from the picker's text; it is only set by LoadEpocas and
    /// epocas_SelectedIndexChanged.
    /// </summary>
    int _StatEpoca;
    /// <summary>
    /// Stays 1 while LoadEpocas fills and preselects the picker, so the change events raised by
    /// that filling are ignored; LoadEpocas sets it to 0 only after a season is selected.
    /// </summary>
    int _Inicio = 1;
    public TopPlayers()
	{
		InitializeComponent();
		MTAdView mtAdView = new MTAdView();
		// Set on the shared plugin instance before the banner is added to StackAds.
		CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
		mtAdView.AdsId = App._AppAdsId;

		mtAdView.HeightRequest = 50;
		StackAds.Add(mtAdView);

		_FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;
        _TextForm.TextColor = App._ColorFlag1;
        _LogoApp.Source= App._AppLogo;
		ActivityIndicatorPlayer.Color = App._ColorFlag1;
		// Each language code gets its own title; any other code leaves the title defined in the
		// XAML.
		if (App._AppLang == "PT")
		{
			_TextForm.Text = "Classificação Jogadores";
		}
		if (App._AppLang == "ES")
		{
			_TextForm.Text = "Classificacion Jugadores";
		}
		if (App._AppLang == "EN")
		{
			_TextForm.Text = "Players Classification";
		}
		if (App._AppLang == "FR")
		{
			_TextForm.Text = "Classement des Joueurs";
		}
		if (App._AppLang == "DE")
		{
			_TextForm.Text = "Spielerklassifizierung";
		}
		if (App._AppLang == "IT")
		{
			_TextForm.Text = "Classificazione Dei Giocatori";
		}
		// Called without await, so the constructor returns before the seasons arrive; the spinner
		// shows the wait.
		LoadEpocas();
    }
    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }


    private async void ListViewPlayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.Count > 0)
        {
            // The cast assumes the list's items are cEntityTopPlayers.
            cEntityTopPlayers Player=(cEntityTopPlayers) e.CurrentSelection[0];
            await Navigation.PushAsync(new PlayerPage(Player));


            // Clearing the selection lets the same player be tapped again; it also raises this
            // handler again with an empty selection, which the Count check ignores.
            ListViewTopPlayer.SelectedItem = null;
        }
    }

    private void epocas_SelectedIndexChanged(object sender, EventArgs e)
    {
		// Skips events raised while LoadEpocas clears, refills and preselects the picker, so that
		// setup does not set _DoLoad.
		if (_Inicio == 0)
		{
			if (epocas.SelectedItem != null)
			{
				// The item is the text of a season number, so parsing restores it, e.g. text "24"
				// gives 24.
				_StatEpoca = Int32.Parse(epocas.SelectedItem.ToString());
                // Hides the season panel once a season is picked; ToolbarItem_Clicked shows it
                // again.
                epocasstarck.IsVisible = false;
                TopPlayersViewModel viewModel = this.BindingContext as TopPlayersViewModel;
                if (viewModel != null)
                {
                    // _Epoca is set before _DoLoad, so the season is already in place when the
                    // flag is raised.
                    viewModel._Epoca = _StatEpoca;
                    viewModel._DoLoad = true;
                }
            }
		}
		
    }

    private void Listbanner_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }

    private void btnAll_Clicked(object sender, EventArgs e)
    {

        btnAll.Background = App._ColorBtnSel;
        btnGol.Background = App._ColorBtnUnSel;
        btnDef.Background = App._ColorBtnUnSel;
        btnMed.Background = App._ColorBtnUnSel;
        btnAva.Background = App._ColorBtnUnSel;

        btnAll.TextColor = App._ColorBtnSelText;
        btnGol.TextColor = App._ColorBtnUnSelText;
        btnDef.TextColor = App._ColorBtnUnSelText;
        btnMed.TextColor = App._ColorBtnUnSelText;
        btnAva.TextColor = App._ColorBtnUnSelText;

        // An empty code means no position filter; the other buttons pass "GK", "DE", "ME" or "AT".
        doLoadPosition("");


    }

    /// <summary>
    /// Stores the position on the view model and then sets _Isbusy1. Without a TopPlayersViewModel
    /// as BindingContext it does nothing beyond the button colors the caller already set.
    /// </summary>
    private void doLoadPosition(string _Position)
    {
        TopPlayersViewModel viewModel = this.BindingContext as TopPlayersViewModel;
        if (viewModel != null)
        {
            viewModel._Position= _Position;
            viewModel._Isbusy1 = true;

        }
    }

    /// <summary>
    /// Shows or hides the season picker panel each time the toolbar item is clicked.
    /// </summary>
    private void ToolbarItem_Clicked(object sender, EventArgs e)
    {
        if (epocasstarck.IsVisible == false)
        {

            epocasstarck.IsVisible = true;
        }
        else
        {

            epocasstarck.IsVisible = false;
        }
    }

    /// <summary>
    /// Asks the data service for the seasons of App._AppLiga, then fills the picker and selects its
    /// first entry. It localizes the position buttons, marks "All" as selected and passes the first
    /// season to the view model. Any error is shown as an alert with the full exception text, and
    /// the finally block stops the spinner in every case.
    /// </summary>
    private async void LoadEpocas()
    {
        try
        {

            IsBusy = true;
            ActivityIndicatorPlayer.IsRunning = true;
            string _SelctedLeague = App._AppLiga;

            using (HttpClient client = new HttpClient())
            {
                // The league is placed into the query string as it is, with no escaping.
                string _URI = App._AppDataUrl + "api/Content/GetLeagueSeasons?_League=" + _SelctedLeague + "&_Credencials=YOUR_CREDENTIALS";
                var content = await client.GetStringAsync(_URI);
                var _Seasons = JsonConvert.DeserializeObject<List<cEntityAvalilableSeasons>>(content);

                // Cleared before refilling so that repeated loads do not stack up duplicate
                // seasons.
                epocas.Items.Clear();
                for (int i = 0; i < _Seasons.Count(); i++)
                {
                    epocas.Items.Add(_Seasons[i].season.ToString());
                }
                // With no seasons the method returns before _Inicio is set to 0, so picker events
                // stay ignored and the view model gets no season; finally still stops the spinner.
                if (_Seasons.Count() == 0)
                {
                    await DisplayAlert("ATENÇÃO", "Sem epocas", "OK");
                    return;
                }
                // The picker event raised here is ignored because _Inicio is still 1; the season
                // goes to the view model at the end of this method.
                epocas.SelectedIndex = 0;
                _StatEpoca = Int32.Parse(_Seasons[0].season.ToString());

                // From here on, a season chosen by the user reaches the view model through
                // epocas_SelectedIndexChanged.
                _Inicio = 0;
                // Button labels for language codes without a branch here keep their XAML text.
                if (App._AppLang == "PT")
                {
                    btnAll.Text = "Geral";
                    btnGol.Text = "Guarda Redes";
                    btnDef.Text = "Defesas";
                    btnMed.Text = "Médios";
                    btnAva.Text = "Avançados";
                }
                if (App._AppLang == "EN")
                {
                    btnAll.Text = "All";
                    btnGol.Text = "Goal Keeper";
                    btnDef.Text = "Defense";
                    btnMed.Text = "Midfield";
                    btnAva.Text = "Attack";
                }
                if (App._AppLang == "ES")
                {
                    btnAll.Text = "Todos";
                    btnGol.Text = "Portero";
                    btnDef.Text = "Defensa";
                    btnMed.Text = "Medio Campo";
                    btnAva.Text = "Delantero";
                }
                if (App._AppLang == "FR")
                {
                    btnAll.Text = "Tout";
                    btnGol.Text = "Gardien de but";
                    btnDef.Text = "Défenseur";
                    btnMed.Text = "Milieu";
                    btnAva.Text = "Avant-centre";
                }
                if (App._AppLang == "DE")
                {
                    btnAll.Text = "Alle";
                    btnGol.Text = "Torwart";
                    btnDef.Text = "Verteidiger";
                    btnMed.Text = "Mittelfeld";
                    btnAva.Text = "Mittelstürmer";
                }
                if (App._AppLang == "IT")
                {
                    btnAll.Text = "All";
                    btnGol.Text = "Goal Keeper";
                    btnDef.Text = "Defense";
                    btnMed.Text = "Midfield";
                    btnAva.Text = "Attack";
                }


                // Puts the filter buttons in their starting state, with "All" selected, to match
                // the empty position the view model starts from.
                btnAll.Background = App._ColorBtnSel;
                btnGol.Background = App._ColorBtnUnSel;
                btnDef.Background = App._ColorBtnUnSel;
                btnMed.Background = App._ColorBtnUnSel;
                btnAva.Background = App._ColorBtnUnSel;
                btnAll.TextColor = App._ColorBtnSelText;
                btnGol.TextColor = App._ColorBtnUnSelText;
                btnDef.TextColor = App._ColorBtnUnSelText;
                btnMed.TextColor = App._ColorBtnUnSelText;
                btnAva.TextColor = App._ColorBtnUnSelText;
                TopPlayersViewModel viewModel = this.BindingContext as TopPlayersViewModel;
                if (viewModel != null)
                {
                    viewModel._Epoca = _StatEpoca;
                    // Unlike a later season choice, the first load sets _Isbusy1 and not _DoLoad.
                    viewModel._Isbusy1 = true;

                }
            }
        }
        catch (Exception ex)
        {
            await DisplayAlert("ATENÇÃO", ex.ToString(), "OK");
        }
        finally
        {
            IsBusy = false;
            ActivityIndicatorPlayer.IsRunning = false;
        }
    }

    /// <summary>
    /// Each position button paints itself as selected and the other four as unselected, then passes
    /// its position code to doLoadPosition.
    /// </summary>
    private void btnGol_Clicked(object sender, EventArgs e)
    {
        btnAll.Background = App._ColorBtnUnSel;
        btnGol.Background = App._ColorBtnSel;
        btnDef.Background = App._ColorBtnUnSel;
        btnMed.Background = App._ColorBtnUnSel;
        btnAva.Background = App._ColorBtnUnSel;


        btnAll.TextColor = App._ColorBtnUnSelText;
        btnGol.TextColor = App._ColorBtnSelText;
        btnDef.TextColor = App._ColorBtnUnSelText;
        btnMed.TextColor = App._ColorBtnUnSelText;
        btnAva.TextColor = App._ColorBtnUnSelText;
        doLoadPosition("GK");
    }

    private void btnDef_Clicked(object sender, EventArgs e)
    {
        btnAll.Background = App._ColorBtnUnSel;
        btnGol.Background = App._ColorBtnUnSel;
        btnDef.Background = App._ColorBtnSel;
        btnMed.Background = App._ColorBtnUnSel;
        btnAva.Background = App._ColorBtnUnSel;
        btnAll.TextColor = App._ColorBtnUnSelText;
        btnGol.TextColor = App._ColorBtnUnSelText;
        btnDef.TextColor = App._ColorBtnSelText;
        btnMed.TextColor = App._ColorBtnUnSelText;
        btnAva.TextColor = App._ColorBtnUnSelText;
        doLoadPosition("DE");

    }

    private void btnMed_Clicked(object sender, EventArgs e)
    {
        btnAll.Background = App._ColorBtnUnSel;
        btnGol.Background = App._ColorBtnUnSel;
        btnDef.Background = App._ColorBtnUnSel;
        btnMed.Background = App._ColorBtnSel;
        btnAva.Background = App._ColorBtnUnSel;
        btnAll.TextColor = App._ColorBtnUnSelText;
        btnGol.TextColor = App._ColorBtnUnSelText;
        btnDef.TextColor = App._ColorBtnUnSelText;
        btnMed.TextColor = App._ColorBtnSelText;
        btnAva.TextColor = App._ColorBtnUnSelText;
        doLoadPosition("ME");
    }

    private void btnAva_Clicked(object sender, EventArgs e)
    {
        btnAll.Background = App._ColorBtnUnSel;
        btnGol.Background = App._ColorBtnUnSel;
        btnDef.Background = App._ColorBtnUnSel;
        btnMed.Background = App._ColorBtnUnSel;
        btnAva.Background = App._ColorBtnSel;
        btnAll.TextColor = App._ColorBtnUnSelText;
        btnGol.TextColor = App._ColorBtnUnSelText;
        btnDef.TextColor = App._ColorBtnUnSelText;
        btnMed.TextColor = App._ColorBtnUnSelText;
        btnAva.TextColor = App._ColorBtnSelText;
        doLoadPosition("AT");
    }
}
