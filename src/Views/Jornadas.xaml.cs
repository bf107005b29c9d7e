/*
 * Page that shows one league's matchday calendar and the fixtures of a chosen matchday. The
 * constructor picks labels by league code and App._AppLang, applies the app colors, starts a
 * banner ad and then starts LoadCalendar. LoadCalendar fetches the calendar for a league and
 * season. On the first run it fills the season picker, then highlights and scrolls to the current
 * matchday and hands off to LoadGames. LoadGames fetches and formats that day's fixtures for the
 * list. The fields _StatEpoca, _StatJornada and _WrkInicio carry state between these steps.
 * Selection handlers update them and reload, and the navigation buttons pass them to other pages.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using League_edition.Views;
using League_edition.Entities;
using static League_edition.Entities.cEntityGames;
using static League_edition.Entities.cEntityLeagueRanking;
using static League_edition.Entities.cEntityWeekTop;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Extra;
using Plugin.MauiMTAdmob.Controls;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;


namespace League_edition.Views;

public partial class Jornadas : ContentPage
{
    /// <summary>
    /// League code given to the constructor; it chooses the captions and is passed to LoadGames and
    /// PlayresOfWeek, while the calendar request uses App._AppLiga instead.
    /// </summary>
    string _WrkLiga;
    /// <summary>
    /// Selected season. It is 0 for the first calendar request, then set from the first season
    /// returned, and later from the picker.
    /// </summary>
    int _StatEpoca;
    /// <summary>
    /// Current matchday, set from list selection and from the first loaded fixture; it is passed to
    /// the players and team pages.
    /// </summary>
    int _StatJornada = 01;
    /// <summary>
    /// Stays 0 until an ad loads or one retry has been made, and is never reset, so a failed load
    /// triggers at most one retry per page instance.
    /// </summary>
    private int _AdsCount;
    /// <summary>
    /// Caption word prefixed to the day number in the title, e.g. "Jornadas" and day 5 give
    /// "Jornadas(5)".
    /// </summary>
    string _TextJornada;
    /// <summary>
    /// True until the first calendar load finishes. While true, LoadCalendar fills the season
    /// picker and epocas_SelectedIndexChanged ignores changes.
    /// </summary>
    private bool _WrkInicio = true;



    public Jornadas(string _Liga)
	{
        InitializeComponent();

        this._WrkLiga = _Liga;

        // League codes not matched here leave _TextForm unchanged and _TextJornada null.
        if (_WrkLiga == "PL")
        {
            _TextForm.Text = "MatchDays";
            _TextJornada = "MatchDays";
        }

        else
        if (_WrkLiga == "PPL")
        {
            _TextForm.Text = "Jornadas";
            _TextJornada = "Jornadas";
        }

        else
        if (_WrkLiga == "ELC")
        {
            _TextForm.Text = "MatchDays";
            _TextJornada = "MatchDays";
        }
        else
        if (_WrkLiga == "BSA")
        {
            _TextForm.Text = "Rodadas";
            _TextJornada = "Rodadas";
        }
        else
        if (_WrkLiga == "PD")
        {
            _TextForm.Text = "Jornadas ";
            _TextJornada = "Jornadas";
        }
        else
        if (_WrkLiga == "PSL")
        {
            _TextForm.Text = "Jornadas";
            _TextJornada = "Jornadas";
        }
        else
        if (_WrkLiga == "SAP")
        {
            _TextForm.Text = "MatchDays";
            _TextJornada = "MatchDays";
        }
        else
        if (_WrkLiga == "SA")
        {
            _TextForm.Text = "Italy - Serie A";
            _TextJornada = "Jornadas";
        }

        // These separate checks run after the chain and override it, so their order matters: FL1
        // with FR first gets "MatchDays" and then "Journée".
        if (_WrkLiga == "PD" && App._AppLang == "ES")
        {
            _TextForm.Text = "Jornadas";
            _TextJornada = "Jornadas";
        }

        if (_WrkLiga == "PD2" && App._AppLang == "ES")
        {
            _TextForm.Text = "Jornadas";
            _TextJornada = "Jornadas";
        }


        if (_WrkLiga == "BSB")
        {
            _TextForm.Text = "Brasil - Serie B";
            _TextJornada = "Rodadas";
        }

        if (_WrkLiga == "MX1" && App._AppLang == "ES")
        {
            _TextForm.Text = "Jornadas";
            _TextJornada = "Jornadas";
        }

        if (_WrkLiga == "MLS")
        {
            _TextForm.Text = "MatchDays";
            _TextJornada = "MatchDays";
        }

        if (_WrkLiga == "FL1")
        {
            _TextForm.Text = "MatchDays";
            _TextJornada = "MatchDays";
        }

        if (_WrkLiga == "FL1" && App._AppLang == "FR")
        {
            _TextForm.Text = "Journée";
            _TextJornada = "Journée";
        }

        if (_WrkLiga == "EFL1")
        {
            _TextForm.Text = "MatchDays";
            _TextJornada = "Jornadas";
        }



        // For BL1 in English the page Title is set, not _TextForm.
        if (_WrkLiga == "BL1" && App._AppLang == "EN")
        {
            Title = "MatchDays";
            _TextJornada = "MatchDays";
        }

        if (_WrkLiga == "BL1" && App._AppLang == "DE")
        {
            _TextForm.Text = "Spieltags";
            _TextJornada = "Spieltags";
        }

        if (_WrkLiga == "SA" && App._AppLang == "IT")
        {
            _TextForm.Text = "Giornata";
            _TextJornada = "Giornata";
        }

        // Languages not listed below keep the existing button and label texts.
        if (App._AppLang == "ES")
        {
            btngames.Text = "Partidos";
            btnplayers.Text = "Mejores Jugadores";
            _labelhistory.Text = "Información Histórica";
            btnequipaj.Text = "Equipo de la Jornada";
        }

        if (App._AppLang == "PT")
        {
            btngames.Text = "Jogos";
            btnplayers.Text = "Melhores Jogadores";
            _labelhistory.Text = "Dados Historicos";
            btnequipaj.Text = "Equipa da Jornada";
        }

        if (App._AppLang == "EN")
        {
            btngames.Text = "Games";
            btnplayers.Text = "Matchday Players";
            _labelhistory.Text = "Historical Data";
            btnequipaj.Text = "Matchday Team";
        }

        if (App._AppLang == "FR")
        {
            btngames.Text = "Matches";
            btnplayers.Text = "Joueurs journée";
            _labelhistory.Text = "Données historiques";
            btnequipaj.Text = "Équipe du jour de match";
        }

        if (App._AppLang == "DE")
        {
            btngames.Text = "Spiele";
            btnplayers.Text = "Spieltagsspieler";
            _labelhistory.Text = "Historische Daten";
            btnequipaj.Text = "Spieltagsmannschaft";
        }

        if (App._AppLang == "IT")
        {
            btngames.Text = "Calcio Giochi";
            btnplayers.Text = "Giocatori della giornata";
            _labelhistory.Text = "Dati storici";
            btnequipaj.Text = "Squadra della giornata";
        }




        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;

        btngames.Background = App._ColorBtnSel;
        btnplayers.Background = App._ColorBtnUnSel;
        btnequipaj.Background = App._ColorBtnUnSel;




        _LogoApp.Source = App._AppLogo;

        _TextForm.TextColor = App._ColorFlag1;

        ActivityIndicator2.Color = App._ColorFlag1;



        // LoadCalendar is async void, so the constructor returns before any data arrives.
        Ads_Begin();

        LoadCalendar();

    }

    /// <summary>
    /// Each call builds a new banner and clears StackAds first, so the stack holds only the newest
    /// banner. It is called from the constructor, OnAppearing and the failure retry.
    /// </summary>
    void Ads_Begin()
	{
        MTAdView MauiAds_Banner = new MTAdView()
        {
            AdsId = App._AppAdsId,
            HeightRequest = 50,
        };

        // This is set on the shared plugin instance, not on this banner alone.
        CrossMauiMTAdmob.Current.UserPersonalizedAds = true;

        MauiAds_Banner.AdsFailedToLoad += Ads_AdsFailedToLoad;

        MauiAds_Banner.AdsLoaded += Ads_AdsLoaded;

        StackAds.Clear();

        StackAds.Add(MauiAds_Banner);

        return;
    }

    private void Ads_AdsLoaded(object sender, EventArgs e)
    {
        _AdsCount = 1;
        return;
    }

    /// <summary>
    /// Retries only while _AdsCount is 0. Setting it to 1 before calling Ads_Begin means a second
    /// failure does not retry again.
    /// </summary>
    private void Ads_AdsFailedToLoad(object sender, MTEventArgs e)
    {


        if (_AdsCount == 0)
        {
            _AdsCount = 1;
            Ads_Begin();
        }

    }

    /// <summary>
    /// Every appearance replaces the banner with a freshly built one.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();
        Ads_Begin();

    }

    /// <summary>
    /// Switches between the season picker panel and the matchday list, keeping exactly one of them
    /// visible.
    /// </summary>
    void ToolbarItem_Clicked(object sender, EventArgs e)
    {

        if (epocasstarck.IsVisible == false)
        {
            epocasstarck.IsVisible = true;
            jornadasstarck.IsVisible = false;
        }
        else
        {
            epocasstarck.IsVisible = false;
            jornadasstarck.IsVisible = true;
        }




    }

    /// <summary>
    /// Exceptions are caught and shown as an alert. On success the busy indicator stays on until
    /// LoadGames resets it in its finally block.
    /// </summary>
    private async void LoadCalendar()
    {
        try
        {
            ListViewGames1.IsVisible = false;

            IsBusy = true;
            // Activity Indicator

            ActivityIndicator2.IsVisible = true;
            ActivityIndicator2.IsRunning = true;

            await Task.Delay(1000);






            var wrkliga = App._AppLiga;

            using (var client = new HttpClient())
            {
                // string con parametros
                string stringurl = App._AppDataUrl + "api/Content/GetLeagueCalendar?_League=" + wrkliga.ToString() + "&_Epoca=" + _StatEpoca + "&_Credencials=YOUR_API_CREDENTIALS";

                // GetStringAsync throws on a non-success status, which lands in the catch below.
                var httpResponse = await client.GetStringAsync(stringurl);




                // Ignore leaves properties at their defaults when the JSON has nulls. An empty
                // list makes posts[0] throw further down, which also ends in the catch.
                var posts = JsonConvert.DeserializeObject<List<cEntityLeagueCalendar>>(httpResponse,


                            new JsonSerializerSettings()
                            {
                                NullValueHandling = NullValueHandling.Ignore
                            });

                // Any SelectedIndexChanged raised while the picker is filled is ignored, because
                // _WrkInicio only becomes false after this block.
                if (_WrkInicio == true)
                {
                    // carregar as epocas
                    epocas.Items.Clear();

                    _WrkInicio = true;
                    for (int i = 0; i < posts[0].seasons.Count(); i++)
                    {
                        epocas.Items.Add(posts[0].seasons[i].season.ToString());
                    }
                       epocas.SelectedIndex = 0;
                    
                    // The first season listed becomes the active one; a non-numeric value throws
                    // FormatException, which is caught below.
                    _StatEpoca = int.Parse(posts[0].seasons[0].season.ToString());

                }
                _WrkInicio = false;



                // marcar jornada activa 

                var actualDay = posts[0].seasonday;


                // actualDay is the current matchday taken from the first entry. The entry with
                // that games_day gets White and every other entry gets WhiteSmoke.
                foreach (var post in posts)
                {

                    if (post.games_day == actualDay)
                    {
                        post.bgcolor = Colors.White;
                    }
                    else
                    {
                        post.bgcolor = Colors.WhiteSmoke; ;
                    }




                }


                var sortedList = new ObservableCollection<cEntityLeagueCalendar>();

                foreach (var post in posts)
                {
                    sortedList.Add(post);
                }


                Listbanner.ItemsSource = sortedList;

                // Scrol code

                var wrklastday = new cEntityLeagueCalendar();




                // actualDay is used as a list index, so it is clamped when it equals the count: 38
                // entries with day 38 gives index 37.
                if (actualDay == sortedList.Count())
                {
                    actualDay = (sortedList.Count()) - 1;

                }
                wrklastday = posts[actualDay];

                await Task.Delay(1000);


                // Scrolls to index actualDay, waits a second, then scrolls to the entry before it.
                Listbanner.ScrollTo(actualDay, position: ScrollToPosition.MakeVisible, animate: true);
                await Task.Delay(1000);
                Listbanner.ScrollTo(actualDay - 1, position: ScrollToPosition.MakeVisible, animate: true);


                if (posts.Count() == 0)
                {
                    await DisplayAlert("ATENÇÃO", "Sem epocas", "OK");
                }

                ListViewGames1.IsVisible = true;

                // The day loaded here is posts[0].seasonday, not the clamped index used for
                // scrolling.
                _TextForm.Text = _TextJornada + "(" + posts[0].seasonday + ")";
                LoadGames(posts[0].seasonday, _WrkLiga, _StatEpoca);

            }







        }
        catch (Exception ex)
        {
            // Shows the full exception text, then restores the indicator and list because
            // LoadGames will not run.
            await DisplayAlert("ATENÇÃO", ex.ToString(), "OK");

            IsBusy = false;
            ActivityIndicator2.IsRunning = false;
            ActivityIndicator2.IsVisible = false;
            ListViewGames1.IsVisible = true;
        }

    }


    /// <summary>
    /// Records the tapped matchday, updates the title and reloads fixtures for it. The league comes
    /// from App._AppLiga.
    /// </summary>
    private void Listbanner_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.Count > 0)
        {
            var selectedDay = e.CurrentSelection[0] as cEntityLeagueCalendar;
            var cValue = selectedDay.games_day;
            _StatJornada = cValue;
            var wrkliga = App._AppLiga;

            _TextForm.Text = _TextJornada + "(" + cValue.ToString() + ")";

            LoadGames(cValue, wrkliga, _StatEpoca);


        }
    }

    /// <summary>
    /// This method is async void and is not awaited by its callers, so two calls can overlap.
    /// Whichever finishes last sets ItemsSource.
    /// </summary>
    private async void LoadGames(int _Day, string _Liga, int _Epoca)
    {
        try
        {
            ListViewGames1.IsVisible = false;

            IsBusy = true;
            // Activity Indicator

            ActivityIndicator2.IsVisible = true;
            ActivityIndicator2.IsRunning = true;

            await Task.Delay(1000);



            using (var client = new HttpClient())
            {
                // string con parametros
                string stringurl = App._AppDataUrl + "api/Bet/GetMyGamesLeague?day=" + _Day + "&liga=" + _Liga + "&epoca=" + _Epoca;

                var httpResponse = await client.GetStringAsync(stringurl);

                // The response object holds the day's fixtures list.
                var cjogosdia = JsonConvert.DeserializeObject<cEntityGames.cjogosdia>(httpResponse);

                for (int i = 0; i < cjogosdia.fixtures.Count(); i++)
                {
                    // Only ".00" is replaced, so "45.00" becomes "45%" while "45.50" is unchanged.
                    cjogosdia.fixtures[i].games_percentprev = cjogosdia.fixtures[i].games_percentprev.Replace(".00", "%");
                    // Keeps the first five characters, e.g. a time "18:30:00" becomes "18:30". A
                    // shorter string throws and is caught below.
                    cjogosdia.fixtures[i]._date = cjogosdia.fixtures[i]._date.Substring(0, 5);
                    cjogosdia.fixtures[i]._time = cjogosdia.fixtures[i]._time.Substring(0, 5);

                    if (cjogosdia.fixtures[i].prevgolosh == "0") { cjogosdia.fixtures[i].prevgolosh = ""; }


                    // The home value "0" was blanked above, so home "0" and away "1" give "1", and
                    // "2" and "1" give "21".
                    cjogosdia.fixtures[i].gameResult = cjogosdia.fixtures[i].prevgolosh + cjogosdia.fixtures[i].prevgolosa;

                    cjogosdia.fixtures[i].textresult = "(" + cjogosdia.fixtures[i].casagolossofridoshalf.ToString() + ")";


                    // Linn View

                    if (cjogosdia.fixtures[i].Linkvideo == null || cjogosdia.fixtures[i].Linkvideo == "")
                    {
                        // A null link is normalised to "" so the comparison in VideoButton_Clicked
                        // works, and no thumbnail is shown.
                        cjogosdia.fixtures[i].Linkvideo = "";
                        cjogosdia.fixtures[i].Linkfotovideo = "";


                    }
                    else
                    {
                        cjogosdia.fixtures[i].Linkfotovideo = "imagem_youtube.png";
                    }

                    // Rows alternate colors: odd indexes get a WhiteSmoke row with a White button,
                    // even indexes the reverse.
                    if ((i % 2) != 0)
                    {
                        cjogosdia.fixtures[i].cBgColor = Colors.WhiteSmoke;
                        cjogosdia.fixtures[i].cFrColor = Colors.Black;
                        cjogosdia.fixtures[i].cBgBtnColor = Colors.White;
                    }
                    else
                    {
                        cjogosdia.fixtures[i].cBgColor = Colors.White;
                        cjogosdia.fixtures[i].cFrColor = Colors.Black;
                        cjogosdia.fixtures[i].cBgBtnColor = Colors.WhiteSmoke;

                    }


                    // Colors.

                    cjogosdia.fixtures[i].cFrBtnColor = App._ColorFlag1;






                }





                ListViewGames1.ItemsSource = cjogosdia.fixtures;

                // Takes the matchday of the loaded fixtures, so btngames and btnplayers use the
                // day actually displayed.
                if (cjogosdia.fixtures.Count() > 0)
                {
                    _StatJornada = cjogosdia.fixtures[0].matchday;
                }

                if (cjogosdia.fixtures.Count() == 0)
                {
                    await DisplayAlert("ATENÇÃO", "Sem resultados", "OK");
                }
            }







        }
        catch (Exception ex)
        {
            await DisplayAlert("ATENÇÃO", ex.ToString(), "OK");
        }
        finally
        {

            // Runs on both success and failure, so the indicator never stays on after a load.
            IsBusy = false;
            ActivityIndicator2.IsRunning = false;
            ActivityIndicator2.IsVisible = false;
            ListViewGames1.IsVisible = true;
        }

    }

    /// <summary>
    /// Ignored during the first load. Otherwise it parses the season, starts LoadCalendar without
    /// awaiting it, and immediately loads day 1. LoadCalendar later loads posts[0].seasonday, so
    /// the fixtures shown depend on which request finishes last.
    /// </summary>
    private void epocas_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (_WrkInicio == false)
        {
            if (epocas.SelectedItem != null)
            {
                _StatEpoca = int.Parse(epocas.SelectedItem.ToString());

                LoadCalendar();

                var _Liga = App._AppLiga;

                LoadGames(1, _Liga.ToString(), _StatEpoca);

                jornadasstarck.IsVisible = true;
                epocasstarck.IsVisible = false;

             
            }
        }
            
        }
    /// <summary>
    /// The button's BindingContext is the fixture row it belongs to.
    /// </summary>
    private async void VideoButton_Clicked(object sender, EventArgs e)
    {
        var wrkbtn = sender as ImageButton;

        var selectedFixtureItem = wrkbtn.BindingContext as Fixture;



        if (selectedFixtureItem.Linkvideo != "")
        {

            Uri uri = new Uri(selectedFixtureItem.Linkvideo);

            await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }
        else
        {
            // Only PT, BR, EN and ES get a message; other languages see no alert.
            if (App._AppLang == "PT" || App._AppLang == "BR")
            {
                await DisplayAlert("ATENÇÃO", "Sem Video Disponivel", "OK");
            }

            if (App._AppLang == "EN")
            {
                await DisplayAlert("ATENTION", "No HighLights Available", "OK");
            }

            if (App._AppLang == "ES")
            {
                await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK");
            }




        }

    }

    private async void ListViewGames1_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.Count > 0)
        {
            var selectedFixtureItem = e.CurrentSelection[0] as cEntityGames.Fixture;




            // Both half flags at 0 means there is no game sheet yet, so an alert is shown instead
            // of navigating.
            if (selectedFixtureItem.isLoadHalf1 == 0 && selectedFixtureItem.isLoadHalf2 == 0)
            {

                if (App._AppLang == "PT" || App._AppLang == "BR")
                {
                    await DisplayAlert("ATENÇÃO", "Sem Ficha de jogo Disponivel", "OK");
                }

                if (App._AppLang == "EN")
                {
                    await DisplayAlert("ATENTION", "No summary available for now", "OK");
                }

                if (App._AppLang == "ES")
                {
                    await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK");
                }
               





            }
            else
            {

                string wrkURL = selectedFixtureItem.LinkSumario;
                if (wrkURL.Contains("g_1_"))
                {
                    wrkURL = wrkURL.Replace("g_1_", "");
                }

                // Clearing the selection lets the same fixture be tapped again after returning.
                // The SelectionChanged it raises has an empty selection and is skipped by the
                // Count check.
                ListViewGames1.SelectedItem = null;

              // GameStatistic is opened by the fixture's idgame.
              await Navigation.PushAsync(new GameStatistic(selectedFixtureItem.idgame));


            }
           



        }
    }




    /// <summary>
    /// Marks the games tab as selected and reloads the fixtures of the current matchday and season.
    /// </summary>
    private void btngames_Clicked(object sender, EventArgs e)
    {

        // Reset Colors 

        btngames.Background = App._ColorBtnSel;
        btngames.TextColor = App._ColorBtnSelText;

        btnplayers.Background = App._ColorBtnUnSel;
        btnplayers.TextColor = App._ColorBtnUnSelText;

        var wrkJornada = _StatJornada;
        var wrkLiga = _WrkLiga;


        // The value goes through short and back to int, e.g. 12 stays 12.
        var wrkJornada1 = short.Parse(wrkJornada.ToString());




        LoadGames(wrkJornada1, wrkLiga, _StatEpoca);
    }

    private void btnplayers_Clicked(object sender, EventArgs e)
    {
        var wrkJornada = _StatJornada;
        var wrkLiga = _WrkLiga;

        var wrkJornada1 = short.Parse(wrkJornada.ToString());


        // Not awaited; the page receives the matchday, league code and season.
        Navigation.PushAsync(new PlayresOfWeek(_StatJornada, wrkLiga, _StatEpoca));


    }

    private void btnequipaj_Clicked(object sender, EventArgs e)
    {
        // Opened modally, with the season passed before the matchday.
        Navigation.PushModalAsync(new TeamOfWeek(_StatEpoca, _StatJornada));


    }

    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
