/*
 * Shows one league's standings table, localized through App._AppLang and tinted with the App flag
 * and button colors, with an ad banner above it. The constructor stores the league and two team
 * ids, builds the UI and then calls DoLoad. DoLoad and the All, Home and Away buttons share one
 * pattern: they highlight a tab and write an action string, the league and, for DoLoad only, the
 * team ids into the ClassificationViewModel in BindingContext. They then set its IsRefreshing to
 * true. The Games button and row taps leave the standings through navigation.
 */
using System;
using League_edition.Entities;
using Microsoft.Maui.Controls;

namespace League_edition.Views;

public partial class Classification : ContentPage
{
    /// <summary>
    /// League key from the constructor, reused by every filter button and by the Games navigation.
    /// </summary>
    string _LocalLiga;

    /// <summary>
    /// Passed to the view model only in DoLoad; the filter buttons never reassign _Team1 or _Team2.
    /// </summary>
    int _LocalTeam1;

    int _LocalTeam2;

    public Classification(string _Liga, int _Team1, int _Team2)
    {
        InitializeComponent();

        _LocalLiga = _Liga;
        _LocalTeam1 = _Team1;
        _LocalTeam2 = _Team2;

        #region[ads]

        var _AdView = new Plugin.MauiMTAdmob.Controls.MTAdView();
        _AdView.AdsId = App._AppAdsId;
        // This is set on the plugin's CrossMauiMTAdmob.Current object, not on _AdView.
        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
        _AdView.HeightRequest = 50;

        StackAds.Add(_AdView);

        #endregion

        #region[colors and images]

        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;

        _TextForm.TextColor = App._ColorFlag1;

        _LogoApp.Source = App._AppLogo;

        #endregion

        #region[texts]

        // These are independent checks, not else-if, so a language code that matches none leaves
        // the XAML text unchanged.
        if (App._AppLang == "PT")
        {
            _TextForm.Text = "Classificação";
        }
        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Clasificación";
        }
        if (App._AppLang == "DE")
        {
            _TextForm.Text = "Tabelle";
        }
        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Standings";
        }
        if (App._AppLang == "FR")
        {
            _TextForm.Text = "Classement";
        }
        if (App._AppLang == "IT")
        {
            _TextForm.Text = "Classifiche";
        }

        // The PT block sets only the four buttons, so in Portuguese the grid column headers keep
        // their XAML text.
        if (App._AppLang == "PT")
        {
            _BtnAll.Text = "Tudo";
            _BtnHome.Text = "Casa";
            _BtnAway.Text = "Fora";
            _BtnGames.Text = "Jogos";
        }
        if (App._AppLang == "EN")
        {
            _BtnAll.Text = "All";
            _BtnHome.Text = "Home";
            _BtnAway.Text = "Away";
            _BtnGames.Text = "Games";
            _GridTeam.Text = "Teams";
            _GridGames.Text = "G";
            _GridWins.Text = "W";
            _GridDraw.Text = "D";
            _GridLoose.Text = "L";
            _GridGoals.Text = "Gols";
        }
        if (App._AppLang == "ES")
        {
            _BtnAll.Text = "Todos";
            _BtnHome.Text = "En Casa";
            _BtnAway.Text = "Fuera";
            _BtnGames.Text = "Partidos";
            _GridTeam.Text = "Equipos";
            _GridGames.Text = "J";
            _GridWins.Text = "G";
            _GridDraw.Text = "E";
            _GridLoose.Text = "P";
            _GridGoals.Text = "Goles";
        }
        if (App._AppLang == "FR")
        {
            _BtnAll.Text = "Global";
            _BtnHome.Text = "Domicile";
            _BtnAway.Text = "Extérior";
            _BtnGames.Text = "Journée";
            _GridTeam.Text = "Équipes";
            _GridGames.Text = "MJ";
            _GridWins.Text = "V";
            _GridDraw.Text = "N";
            _GridLoose.Text = "D";
            _GridGoals.Text = "Buts";
        }
        if (App._AppLang == "DE")
        {
            _BtnAll.Text = "Gesamt";
            _BtnHome.Text = "Heim";
            _BtnAway.Text = "Auswärts";
            _BtnGames.Text = "Begegnungen";
            _GridTeam.Text = "Verein";
            _GridGames.Text = "AB";
            _GridWins.Text = "S";
            _GridDraw.Text = "U";
            _GridLoose.Text = "N";
            _GridGoals.Text = "Tore";
        }
        if (App._AppLang == "IT")
        {
            _BtnAll.Text = "Totale";
            _BtnHome.Text = "Casa";
            _BtnAway.Text = "Fuori";
            _BtnGames.Text = "Calendario";
            _GridTeam.Text = "Squadra";
            _GridGames.Text = "PG";
            _GridWins.Text = "V";
            _GridDraw.Text = "N";
            _GridLoose.Text = "P";
            _GridGoals.Text = "R";
        }
        #endregion

        // Starts with All highlighted to match the "TOTAL" action that DoLoad sends.
        _BtnAll.Background = App._ColorBtnSel;
        _BtnHome.Background = App._ColorBtnUnSel;
        _BtnAway.Background = App._ColorBtnUnSel;
        _BtnGames.Background = App._ColorBtnUnSel;
        _BtnAll.TextColor = App._ColorBtnSelText;
        _BtnHome.TextColor = App._ColorBtnUnSelText;
        _BtnAway.TextColor = App._ColorBtnUnSelText;
        _BtnGames.TextColor = App._ColorBtnUnSelText;
        #region --[ Taking care of different screen ]--
        // Width divided by density gives device-independent units, for example 1080 pixels at
        // density 3 gives a width request of 360.
        var _DisplayInfo = Microsoft.Maui.Devices.DeviceDisplay.MainDisplayInfo;
        var _LocalDisplayDensity = _DisplayInfo.Density;
        var _LocalDisplayWidth = _DisplayInfo.Width;
        var _LocalWidthInUnits = _LocalDisplayWidth / _LocalDisplayDensity;
        ListViewGames.WidthRequest = (_LocalDisplayWidth / _LocalDisplayDensity);
        GClassifica.WidthRequest = _LocalWidthInUnits;
        // ListViewGames gets the same value that was already assigned two lines earlier.
        ListViewGames.WidthRequest = _LocalWidthInUnits;
        #endregion

        _Boxclassifica.Color = App._ColorFlag1;

        // Runs last so the UI is set up before the view model is touched; if BindingContext is not
        // a ClassificationViewModel by now, nothing is written.
        DoLoad();
    }

    /// <summary>
    /// Marked async but has no await, so it runs to completion synchronously inside the
    /// constructor.
    /// </summary>
    private async void DoLoad()
    {
        var _LocalViewModel = (BindingContext as ViewModel.ClassificationViewModel);
        if(_LocalViewModel != null) 
        { 
            // The action, league and team ids are all written before IsRefreshing is set to true,
            // so they are already in place when the flag changes.
            _LocalViewModel._Action = "TOTAL";
            _LocalViewModel._Liga = _LocalLiga;
            _LocalViewModel._Team1 = _LocalTeam1;
            _LocalViewModel._Team2 = _LocalTeam2;

            _LocalViewModel.IsRefreshing = true;
        }
    }

    /// <summary>
    /// Highlights All and sends "TOTAL" with the league; unlike DoLoad it leaves the view model's
    /// team ids as they were.
    /// </summary>
    private void _BtnAll_Clicked(object sender, EventArgs e)
    {
        _BtnAll.Background = App._ColorBtnSel;
        _BtnHome.Background = App._ColorBtnUnSel;
        _BtnAway.Background = App._ColorBtnUnSel;
        _BtnGames.Background = App._ColorBtnUnSel;
        _BtnAll.TextColor = App._ColorBtnSelText;
        _BtnHome.TextColor = App._ColorBtnUnSelText;
        _BtnAway.TextColor = App._ColorBtnUnSelText;
        _BtnGames.TextColor = App._ColorBtnUnSelText;
        var _LocalViewModel = (BindingContext as ViewModel.ClassificationViewModel);
        if (_LocalViewModel != null)
        {
            _LocalViewModel._Action = "TOTAL";
            _LocalViewModel._Liga = _LocalLiga;

            _LocalViewModel.IsRefreshing = true;
        }
    }

    /// <summary>
    /// Same pattern as All, but with Home highlighted and the action "HOME".
    /// </summary>
    private void _BtnHome_Clicked(object sender, EventArgs e)
    {
        _BtnAll.Background = App._ColorBtnUnSel;
        _BtnHome.Background = App._ColorBtnSel;
        _BtnAway.Background = App._ColorBtnUnSel;
        _BtnGames.Background = App._ColorBtnUnSel;
        _BtnAll.TextColor = App._ColorBtnUnSelText;
        _BtnHome.TextColor = App._ColorBtnSelText;
        _BtnAway.TextColor = App._ColorBtnUnSelText;
        _BtnGames.TextColor = App._ColorBtnUnSelText;

        var _LocalViewModel = (BindingContext as ViewModel.ClassificationViewModel);
        if (_LocalViewModel != null)
        {
            _LocalViewModel._Action = "HOME";
            _LocalViewModel._Liga = _LocalLiga;

            _LocalViewModel.IsRefreshing = true;
        }
    }

    /// <summary>
    /// Same pattern again, with Away highlighted and the action "AWAY".
    /// </summary>
    private void _BtnAway_Clicked(object sender, EventArgs e)
    {
        _BtnAll.Background = App._ColorBtnUnSel;
        _BtnHome.Background = App._ColorBtnUnSel;
        _BtnAway.Background = App._ColorBtnSel;
        _BtnGames.Background = App._ColorBtnUnSel;
        _BtnAll.TextColor = App._ColorBtnUnSelText;
        _BtnHome.TextColor = App._ColorBtnUnSelText;
        _BtnAway.TextColor = App._ColorBtnSelText;
        _BtnGames.TextColor = App._ColorBtnUnSelText;

        var _LocalViewModel = (BindingContext as ViewModel.ClassificationViewModel);
        if (_LocalViewModel != null)
        {
            _LocalViewModel._Action = "AWAY";
            _LocalViewModel._Liga = _LocalLiga;

            _LocalViewModel.IsRefreshing = true;
        }
    }

    /// <summary>
    /// Does not recolor the tabs; it opens Jornadas for the stored league and leaves this page on
    /// the navigation stack.
    /// </summary>
    private async void _BtnGames_Clicked(object sender, EventArgs e)
    {
        await Navigation.PushAsync(new Jornadas(_LocalLiga));
    }

    private async void btnAva_Clicked(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Returns to the previous page on the navigation stack.
    /// </summary>
    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }

    private void ListViewPlayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }

    private async void ListViewGames_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Clearing SelectedItem below raises this event again with an empty selection; this guard
        // makes that second call do nothing.
        if (e.CurrentSelection.Count > 0)
        {
            // The cast assumes every item in ListViewGames is a Tables and throws for any other
            // type.
            var selectedItem = (Tables)e.CurrentSelection[0];
            // Builds a cEntityTeams from the row's team id, name and crestUrl; crestUrl goes into
            // team_big_logo, and no other fields are set.
            var _LocalTable = new cEntityTeams();
            _LocalTable.team_id = selectedItem.team.id;
            _LocalTable.team_name = selectedItem.team.name;
            _LocalTable.team_big_logo = selectedItem.team.crestUrl;
            await Navigation.PushAsync(new TeamPage(_LocalTable));
            // The selection is cleared after the push is awaited, so the same row can be tapped
            // again when the user comes back.
            ListViewGames.SelectedItem = null;
        }
    }
}
