/*
 * Shows one league's fixtures for a chosen round and season, with a banner ad, a round strip, a
 * season picker and buttons that switch to other views. The constructor sets the page title and
 * button labels from the league and language codes, then starts the calendar and round-1 game
 * loads. Each load fetches JSON over HTTP and binds the result to a list. The round strip, season
 * picker, day picker and Games button all call LoadGames again. The fields _StatEpoca,
 * _StatJornada and _WrkInicio carry the current season, round and first-load state between these
 * handlers.
 */
using Newtonsoft.Json;
using Plugin.MauiMTAdmob;
using League_edition.Entities;

namespace League_edition.Views;

public partial class ScheduleGames : ContentPage
{
    /// <summary>
    /// Season sent to every endpoint. It stays 0 until the first calendar response sets it, and 0
    /// is what the first calendar request sends.
    /// </summary>
    int _StatEpoca;
    /// <summary>
    /// League code copied once when the page is built, so a later change to App._AppLiga does not
    /// reach the handlers that read this field.
    /// </summary>
    string _WrkLiga = App._AppLiga;
    /// <summary>
    /// Round used by the Games and Players buttons. It is 1 until a round is tapped in the strip.
    /// </summary>
    int _StatJornada = 1;
    /// <summary>
    /// True until the first LoadCalendar finishes its work. While it is true,
    /// epocas_SelectedIndexChanged ignores the picker's own SelectedIndex assignment, so filling
    /// the picker does not start a second calendar load.
    /// </summary>
    bool _WrkInicio = true;

    public ScheduleGames()
    {
        InitializeComponent();

        var bannerView = new Plugin.MauiMTAdmob.Controls.MTAdView
        {
            AdsId = App._AppAdsId,
            HeightRequest = 50
        };
        CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
        StackAds.Add(bannerView);
        var displayInfo = DeviceDisplay.MainDisplayInfo;
        var width = displayInfo.Width;
        var density = displayInfo.Density;
        // Pixels are converted to device-independent units so the header fits the screen width,
        // e.g. 1080 px at density 2.625 gives about 411.4.
        var displayWidth = width / density;
        cabecalho3.WidthRequest = displayWidth;

        //Titulo da Página   
        if (_WrkLiga == "PL")
        {
            this.Title = "MatchDays - Premier League";
        }
        else if (_WrkLiga == "PPL")
        {
            this.Title = "Jornadas - Liga Betclic";
        }
        else if (_WrkLiga == "ELC")
        {
            this.Title = "MatchDays - Championship";
        }
        else if (_WrkLiga == "BSA")
        {
            this.Title = "Rodadas - Serie A";
        }
        else if (_WrkLiga == "PD")
        {
            this.Title = "Jornadas - La Liga";
        }
        else if (_WrkLiga == "PSL")
        {
            this.Title = "Jornadas - Liga 2";
        }
        else if (_WrkLiga == "SAP")
        {
            this.Title = "MatchDays - Pro League";
        }
        else if (_WrkLiga == "SA")
        {
            this.Title = "Italy - Serie A";
        }
        // These checks run after the chain above and do not use else, so a later match overrides
        // an earlier title. A code that matches nothing keeps the page's default title.
        if (_WrkLiga == "PD" && App._AppLang == "ES")
        {
            this.Title = "Jornadas - La Liga";
        }
        if (_WrkLiga == "PD2" && App._AppLang == "ES")
        {
            this.Title = "Jornadas - La Liga 2";
        }
        
        if (_WrkLiga == "BSB")
        {
            this.Title = "Brasil - Serie B";
        }
        if (_WrkLiga == "MX1" && App._AppLang == "ES")
        {
            this.Title = "Jornadas - Liga MX";
        }
        if (_WrkLiga == "MLS")
        {
            this.Title = "MatchDays - MLS ";
        }
        if (_WrkLiga == "FL1")
        {
            this.Title = "MatchDays - Ligue 1 ";
        }
        // Runs after the plain FL1 check, so French users get this title instead of "MatchDays -
        // Ligue 1 ".
        if (_WrkLiga == "FL1" && App._AppLang == "FR")
        {
            this.Title = "Journée - Ligue 1 ";
        }
        if (_WrkLiga == "EFL1")
        {
            this.Title = "MatchDays - League One ";

        }
        if (_WrkLiga == "BL1" && App._AppLang == "EN")
        {
            this.Title = "MatchDays - Bundesliga ";
        }
        if (_WrkLiga == "BL1" && App._AppLang == "DE")
        {
            this.Title = "Spieltags - Bundesliga ";
        }

        // A language code other than these five leaves the button and label texts unchanged.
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
        // Neither load is awaited, so both requests run at the same time. The games load passes
        // season 0 explicitly instead of waiting for the calendar to pick a season.
        LoadCalendar();
        LoadGames(1, _WrkLiga, 0);

    }
    /// <summary>
    /// Fetches one round's fixtures and reshapes each one in place for display before binding. Any
    /// failure, including a bad response or a short date string, ends in the catch, which shows the
    /// exception text.
    /// </summary>
    private async void LoadGames(int _Day, string _Liga, int _Epoca)
    {
        try
        {
            IsBusy = true;
            ActivityIndicator2.IsRunning = true;
            using HttpClient httpClient = new HttpClient();
            var jsonData = await httpClient.GetStringAsync($"{App._AppDataUrl}api/Bet/GetMyGamesLeague?day={_Day.ToString()}&liga={_Liga}&epoca={_Epoca}");
            var _ListGames = JsonConvert.DeserializeObject<cEntityGames.cjogosdia>(jsonData);
            // Every fixture is rewritten before ItemsSource is set, so the list never shows raw
            // server values.
            for (int i = 0; i < (_ListGames.fixtures.Count()); i++)
            {
                // Only a literal ".00" is replaced, so "45.00" becomes "45%" while "45.50" stays
                // as it is.
                _ListGames.fixtures[i].games_percentprev = _ListGames.fixtures[i].games_percentprev.Replace(".00", "%");
                // Keeps the first five characters, e.g. "14:30:00" becomes "14:30". A value
                // shorter than five characters throws and is handled by the catch.
                _ListGames.fixtures[i]._date = _ListGames.fixtures[i]._date.Substring(0, 5); //Altera formato data
                _ListGames.fixtures[i]._time = _ListGames.fixtures[i]._time.Substring(0, 5); //Altera formato hora
                // The predicted goals are joined as a score, with "-" between them, so "2" and "1"
                // give "2-1".
                _ListGames.fixtures[i].gameResult = _ListGames.fixtures[i].prevgolosh + "-" + _ListGames.fixtures[i].prevgolosa;
                // Wraps the value in parentheses, e.g. "1" becomes "(1)".
                _ListGames.fixtures[i].textresult = "(" + _ListGames.fixtures[i].casagolossofridoshalf + ")";
                //Opção REsumo
                if (_ListGames.fixtures[i].Linkvideo == null || _ListGames.fixtures[i].Linkvideo == "")
                {
                    // Null is normalised to "" because VideoButton_Clicked compares the link only
                    // against "". An empty image name hides the video icon.
                    _ListGames.fixtures[i].Linkvideo = "";
                    _ListGames.fixtures[i].Linkfotovideo = "";
                }
                else
                {
                    _ListGames.fixtures[i].Linkfotovideo = "imagem_youtube.png";
                }
                //Zebra Estilo 
                if (i % 2 != 0)
                {
                    // Odd rows get WhiteSmoke and even rows White, so index 0 is white and index 1
                    // is grey.
                    _ListGames.fixtures[i].cBgColor = Colors.WhiteSmoke;
                    _ListGames.fixtures[i].cFrColor = Colors.Black;
                }
                else
                {
                    _ListGames.fixtures[i].cBgColor = Colors.White;
                    _ListGames.fixtures[i].cFrColor = Colors.Black;
                }
            }

            ListViewGames1.ItemsSource = _ListGames.fixtures;
            if (_ListGames.fixtures.Count() == 0)
            {
                // The empty list is bound before the alert, so the previous round's games are
                // cleared.
                await DisplayAlert("ATENÇÃO", "Sem resultados", "OK");
            }
        }
        catch (Exception ex)
        {
            await DisplayAlert("ATENÇÃO", ex.ToString(), "OK");
        }
        finally
        {
            // The spinner is shared with LoadCalendar. Whichever load finishes first stops it,
            // even if the other is still running.
            IsBusy = false;
            ActivityIndicator2.IsRunning = false;
        }
    }
    /// <summary>
    /// Loads the round list for the current league and season. On the first call it also fills the
    /// season picker and adopts the first season.
    /// </summary>
    private async void LoadCalendar()
    {
        try
        {
            IsBusy = true;
            ActivityIndicator2.IsRunning = true;
            string _LigaAct = App._AppLiga;
            
            using HttpClient httpClient = new HttpClient();
            // Sends the current _StatEpoca, which is 0 on the first call and the picked season
            // afterwards.
            var jsonData = await httpClient.GetStringAsync($"{App._AppDataUrl}api/Content/GetLeagueCalendar?_League={_LigaAct}&_Epoca={_StatEpoca.ToString()}&_Credencials=YOUR_API_CREDENTIALS");
            var _Calendar = JsonConvert.DeserializeObject<List<cEntityLeagueCalendar>>(jsonData);
            if (_WrkInicio==true && _Calendar.Count() > 0)
            {
                epocas.Items.Clear();
               
                _WrkInicio = true;

                // The season list is read only from the first calendar entry; an empty response
                // skips this block and gets the "Sem epocas" alert below.
                for (int i = 0; i < (_Calendar[0].seasons).Count(); i++)
                {
                    epocas.Items.Add(_Calendar[0].seasons[i].season.ToString());
                }
                // This assignment raises epocas_SelectedIndexChanged, but _WrkInicio is still true
                // here, so that handler does nothing.
                epocas.SelectedIndex = 0; 
                // From here on, later requests use the first season listed rather than 0.
                _StatEpoca = int.Parse(_Calendar[0].seasons[0].season.ToString());
            }
            // Cleared only after a successful response. If the first request throws, _WrkInicio
            // stays true and season picks keep being ignored.
            _WrkInicio = false;
            Listbanner.ItemsSource = _Calendar;
            if (_Calendar.Count() == 0)
            {
                await DisplayAlert("ATENÇÃO", "Sem epocas", "OK");
            }
        }
        catch (Exception ex)
        {
            await DisplayAlert("ATENÇÃO", ex.ToString(), "OK");
        }
        finally
        {
            IsBusy = false;
            ActivityIndicator2.IsRunning = false;
        }
    }
    /// <summary>
    /// Tapping a round loads its games and remembers the round, so the Players and Games buttons
    /// reuse it. Clearing the selection raises this event with an empty list, which the Count check
    /// skips.
    /// </summary>
    private void Listbanner_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.Count > 0)
        {
            cEntityLeagueCalendar currentSelection = (cEntityLeagueCalendar)e.CurrentSelection[0];
            int _WrkDia;
            _WrkDia = currentSelection.games_day;
            _StatJornada = _WrkDia;
            string _Liga;
            _Liga = App._AppLiga;
            LoadGames(_WrkDia, _Liga, _StatEpoca);

            // Marks the Games button as active, the same styling that btngames_Clicked applies.
            btngames.BackgroundColor = Colors.DeepSkyBlue;
            btngames.TextColor = Colors.White;
            btnplayers.BackgroundColor = Colors.WhiteSmoke;
            btnplayers.TextColor = Colors.Blue;
        }
    }

    private async void btnequipaj_Clicked(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Swaps between the season panel and the round panel, so exactly one of the two is visible
    /// after each tap.
    /// </summary>
    private void ToolbarItem_Clicked(object sender, EventArgs e)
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
    /// Handles user season changes only after the first calendar load. It refreshes the round strip
    /// and shows round 1 of the new season.
    /// </summary>
    private void epocas_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (_WrkInicio == false)
        {
            if (epocas.SelectedItem != null)
            {
                // Set before LoadCalendar because that request reads _StatEpoca. Since _WrkInicio
                // is false, the picker itself is not rebuilt.
                _StatEpoca = int.Parse(epocas.SelectedItem.ToString());
                LoadCalendar();
                string _Liga;
                _Liga = App._AppLiga;
                LoadGames(1, _Liga, _StatEpoca);
                // Returns the view to the round panel once a season is chosen.
                jornadasstarck.IsVisible = true;
                epocasstarck.IsVisible = false;
            }
        }
    }

    private async void VideoButton_Clicked(object sender, EventArgs e)
    {

        ImageButton Bt = (ImageButton)sender;
        // The tapped button's BindingContext is the fixture row it sits in.
        cEntityGames.Fixture _LinhaActual = (cEntityGames.Fixture)Bt.BindingContext;
        // Relies on LoadGames having turned a null link into "".
        if (_LinhaActual.Linkvideo != "")
        {
            Uri uri = new Uri(_LinhaActual.Linkvideo);
            var options = new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.External,
                TitleMode = BrowserTitleMode.Default
            };
            await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }
        else
        {
            // Only PT, BR, EN and ES get a message. Other language codes show nothing.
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
            cEntityGames.Fixture currentSelection = (cEntityGames.Fixture)e.CurrentSelection[0];
            // A fixture with both half flags at 0 has no match sheet, so only the alert is shown.
            if (currentSelection.isLoadHalf1 == 0 && currentSelection.isLoadHalf2 == 0)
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
                string _LinkSumario;
                _LinkSumario = currentSelection.LinkSumario;

                if (_LinkSumario.Contains("g_1_"))
                {
                    // Replace removes every occurrence of "g_1_" from the link text.
                    _LinkSumario = _LinkSumario.Replace("g_1_", "");
                }
            }
        }
    }
    //Jogadores da Jornada
    private void btnplayers_Clicked(object sender, EventArgs e)
    {
        int a = _StatJornada;
        btngames.BackgroundColor = Colors.WhiteSmoke;
        btnplayers.BackgroundColor = Colors.DeepSkyBlue;

        btngames.TextColor = Colors.DarkBlue;
        btnplayers.TextColor = Colors.White;
        Int16.Parse(a.ToString());
        // Opens the players view for the remembered round, league and season.
        Navigation.PushAsync(new PlayersWeek(_StatJornada, _WrkLiga, _StatEpoca));


    }
    /// <summary>
    /// Fetches the top players for one round and season. It swaps "small" for "big" in each photo
    /// link, and entries with no photo are skipped.
    /// </summary>
    private async void LoadTopPlayersGames(int _Day, string _Liga, int _Epoca)
    {
        try
        {
            IsBusy = true;
            ActivityIndicator2.IsRunning = true;
            using HttpClient httpClient = new HttpClient();
            var jsonData = await httpClient.GetStringAsync($"{App._AppDataUrl}api/Content/GetTopPlayersByDay?_League={_Liga}&_Day={_Day}&_RequestType=0&_Season={_Epoca}&_Credencials=YOUR_API_CREDENTIALS");
            var _ListPlayers = JsonConvert.DeserializeObject<List<cEntityTopPlayers>>(jsonData);
            for (int i = 0; i < _ListPlayers.Count(); i++)
            {
                if (_ListPlayers[i].photo_url != null)
                {
                    // Every occurrence of "small" in the link is replaced, not only the first.
                    _ListPlayers[i].photo_url = _ListPlayers[i].photo_url.Replace("small", "big");
                }
            }

            if (_ListPlayers.Count() == 0)
            {
                await DisplayAlert("ATENÇÃO", "Sem resultados", "OK");
            }
        }
        catch (Exception ex)
        {
            await DisplayAlert("ATENÇÃO", ex.ToString(), "OK");
        }
        finally
        {
            IsBusy = false;
            ActivityIndicator2.IsRunning = false;
        }
    }
   //Jogos  da Jornada 
    private void btngames_Clicked(object sender, EventArgs e)
    {
        // Reloads the round last chosen in the strip, which is round 1 if none has been tapped. A
        // value above 32767 would make Int16.Parse throw.
        int a = _StatJornada;
        btngames.BackgroundColor = Colors.DeepSkyBlue;
        btngames.TextColor = Colors.White;
        btnplayers.BackgroundColor = Colors.WhiteSmoke;
        btnplayers.TextColor = Colors.Blue;
        int x;
        x = Int16.Parse(a.ToString());
        LoadGames(x, _WrkLiga, _StatEpoca);
    }
    private async void ListViewTopPlayer_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.CurrentSelection.Count > 0)
        {
            cEntityTopPlayers currentSelection = (cEntityTopPlayers)e.CurrentSelection[0];
            // Opens the detail page with the tapped player's entity.
            await Navigation.PushAsync(new PlayerPage(currentSelection));

        }
    }

    private void Menu1_Activated(object sender, EventArgs e)
    {

    }

    private void comboday_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The picker's item is parsed as a round number. A null selection, such as after the items
        // are cleared, loads nothing.
        Object day = ((Picker)sender).SelectedItem;
        if (day != null)
        {
            // The chosen season is passed, as the round strip and Games button do with
            // _StatEpoca.
            var x = Int16.Parse(day.ToString());
            btngames.BackgroundColor = Colors.DeepSkyBlue;
            btngames.TextColor = Colors.White;
            btnplayers.BackgroundColor = Colors.WhiteSmoke;
            btnplayers.TextColor = Colors.DarkBlue;
            LoadGames(x, _WrkLiga, _StatEpoca);
        }
    }
}
