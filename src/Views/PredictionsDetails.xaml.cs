/*
 * Shows the details of one fixture passed to the constructor: it copies the match's ids, logos and
 * names into fields, fills the header, odds buttons and captions, and starts the bound
 * ViewStatAViewModel loading statistics for both clubs. Four tab buttons switch between the panels
 * EcrUm, EcrDois, EcrTres and EcrQuatro by toggling visibility and swapping the selected and
 * unselected colors from App. The Predictions tab runs LoadChartsCommand the first time it opens,
 * guarded by _IsLoadStat. The Home/Away buttons set two flags on the view model before
 * SelectGamesCommand runs. Other buttons and the game lists push the Classification, TeamPage and
 * GameStatistic pages, using the fields captured in the constructor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Maui.Core;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;


namespace League_edition.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PredictionsDetails : ContentPage
{
	// The match's game id, league, team ids, logos and names, and whether its statistics loaded.
	int _PubGameId;
	string _LocalLiga;
	int _Team1;
	int _Team2;
	string _LogoHome;
	string _LogoAway;
	string _Team1Name;
	string _Team2Name;
	/// <summary>
	/// Starts at 0 and is set to 1 only after LoadChartsCommand has been issued. Nothing resets it,
	/// so coming back to the Predictions tab does not reload the charts. If no view model is bound,
	/// it stays 0 and every visit tries again.
	/// </summary>
	int _IsLoadStat = 0;

	/// <summary>
	/// Everything here runs synchronously on construction; the only asynchronous work is whatever
	/// LoadCommand starts on the view model.
	/// </summary>
	public PredictionsDetails(Entities.cEntityGames.Fixture _Data)
	{
		// Must run first, because the controls named in the XAML, and any BindingContext the XAML
		// declares, exist only once it has run; every later line uses them.
		InitializeComponent();

        _PubGameId = _Data.idgame;
        _LocalLiga = _Data.liga;    
        // casa and fora hold the team ids as strings. int.Parse throws if either one is not a
        // whole number, so the page cannot be built for such a fixture. The same strings are
        // parsed again below for the view model.
        _Team1 = int.Parse(_Data.casa);
        _Team2 = int.Parse(_Data.fora);

        ActivityIndicator2.BackgroundColor = Colors.White;
        ActivityIndicator2.Color = App._ColorFlag1;

        // The as cast yields null when the BindingContext is not a ViewStatAViewModel. The whole
        // statistics load is then skipped, and the page still shows the fixture data set further
        // down.
        var viewModel = BindingContext as ViewModel.ViewStatAViewModel;
        if (viewModel != null)
        {
            viewModel._Liga = _Data.liga;
            viewModel._Club = int.Parse(_Data.casa);
            viewModel._Club2 = int.Parse(_Data.fora);
            // _HomeAway and _IsRunning are assigned together with the league and clubs before
            // LoadCommand is executed. This means the command starts with every value this page
            // provides already in place.
            viewModel._HomeAway = 1;
            viewModel._IsRunning = true;
            viewModel.LoadCommand.Execute(null);
        }

        //Flag
        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;

        _TextForm.TextColor = App._ColorFlag1;
        _LogoApp.Source = App._AppMainLogo;

        // Each language is a separate exact, case-sensitive comparison, with no else branch. A
        // code outside these seven (PT, BR, EN, ES, FR, DE, IT) leaves the title with whatever
        // text the XAML gives it.
        if (App._AppLang == "PT" || App._AppLang == "BR")
        {
            _TextForm.Text = "Prógnosticos & Estatisticas";
        }

        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Predictions & Statistics";
        }


        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Predicciones & Stats ";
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
            _TextForm.Text = "Statistiche";
        }



        imgcountry.Source = _Data.contry_img;
        nomeLiga.Text = _Data.leagueName;
        // Date and time are joined with a single space into one label, in the form the fixture
        // already holds them.
        datajogo.Text = _Data._date + " " + _Data._time;
        nometeam1.Text = _Data.homeTeamName;
        HomeTeamName.Text = _Data.homeTeamName;

        imgteam1.Source = _Data.logohome;
        imgteam1a.Source = _Data.logohome;
        imgteam2.Source = _Data.logoaway;
        imgteam2a.Source = _Data.logoaway;
        // The logos and names are kept in fields because AllGamesBtn_Clicked and
        // AllGamesBtn1_Clicked build TeamPage entities from them after the constructor has
        // finished.
        _LogoHome = _Data.logohome;
        _LogoAway = _Data.logoaway;
        _Team1Name = _Data.homeTeamName;
        _Team2Name = _Data.awayTeamName;




        nometeam2.Text = _Data.awayTeamName;
        goloscasa.Text = _Data.casagolosmarcadosAlfa;
        golosfora.Text = _Data.casagolossofridosAlfa;
        gamestat.Text = _Data.gameStatus;
        AwayTeamName.Text = _Data.awayTeamName;
        _Prognostico1.Text = _Data.previsaoAlfa;
        // textodd is shown after a fixed prefix, so a value of 1.85 reads "Odd 1.85".
        _Prognostico2.Text = "Odd " + _Data.textodd;

        //Previsao

        btnstat.BackgroundColor = App._ColorBtnSel;
        // The starting highlight is the same state btnstat_Clicked produces: Statistics is
        // selected and the other tabs are not. btnclassifica1 is set separately below.
        btnodds.BackgroundColor = App._ColorBtnUnSel;
        btnjogos.BackgroundColor = App._ColorBtnUnSel;
        btnclassifica.BackgroundColor = App._ColorBtnUnSel;
        btnstat.TextColor = App._ColorBtnSelText;
        btnodds.TextColor = App._ColorBtnUnSelText;
        btnjogos.TextColor = App._ColorBtnUnSelText;
        btnclassifica.TextColor = App._ColorBtnUnSelText;


        // Last 4o

        HomeGamesBtn.Background = App._ColorBtnSel;
        // In each Last Four panel the Home button starts selected, to match HomeGamesBtn_Clicked
        // and HomeGamesBtn1_Clicked. The All buttons navigate to TeamPage and never become
        // selected, so they only ever get the unselected colors.
        AwayGamesBtn.Background = App._ColorBtnUnSel;
        AllGamesBtn.Background = App._ColorBtnUnSel;
        HomeGamesBtn.TextColor = App._ColorBtnSelText;
        AwayGamesBtn.TextColor = App._ColorBtnUnSelText;
        AllGamesBtn.TextColor = App._ColorBtnUnSelText;

        HomeGamesBtn1.Background = App._ColorBtnSel;
        AwayGamesBtn1.Background = App._ColorBtnUnSel;
        AllGamesBtn1.Background = App._ColorBtnUnSel;
        HomeGamesBtn1.TextColor = App._ColorBtnSelText;
        AwayGamesBtn1.TextColor = App._ColorBtnUnSelText;
        AllGamesBtn1.TextColor = App._ColorBtnUnSelText;

        // classification

        btnclassifica1.Background = App._ColorBtnUnSel;
        // btnclassifica1 is the tab that btnclassifica1_Clicked uses to show EcrQuatro. Its label
        // becomes the word for odds in the translated blocks below.
        btnclassifica1.TextColor = App._ColorBtnUnSelText;



         // A 50-unit-high ad banner is built from App._AppAdsId and appended to StackAds.
         // UserPersonalizedAds is set on the plugin's shared CrossMauiMTAdmob.Current instance, so
         // it applies beyond this banner.
         var _MyMTAdView = new MTAdView();
        _MyMTAdView.AdsId = App._AppAdsId;
        CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
        _MyMTAdView.HeightRequest = 50;
        StackAds.Add(_MyMTAdView);


        // Each odds button shows its market code followed by the fixture's odd. For example, an
        // Odd1 of 2.1 gives " 1 - 2.1". The leading space and the " - " separator are part of
        // every label.
        _BtHomeWin.Text = " 1 - " +_Data.Odd1.ToString();
        _BtDraw.Text = " X - " + _Data.Oddx.ToString();
        _BtAwayWin.Text = " 2 - " + _Data.Odd2.ToString();
        _BtHomeOrDraw.Text = " 1X - " + _Data.Odd1x.ToString();
        _BtAwayOrDraw.Text = " X2 - " + _Data.Oddx2.ToString();
        _BtHomeOrAway.Text = " 12 - " +_Data.Odd12.ToString();
        _BtGoalsMore5.Text = " +0.5 - " + _Data.OddMore05.ToString();
        _BtGoalsMore15.Text = " +1.5 - " +_Data.OddMore15.ToString();
        _BtGoalsMore25.Text = " +2.5 - " + _Data.OddMore25.ToString();
        _BtGoalsLess5.Text = " -0.5 - " + _Data.OddLess05.ToString();
        _BtGoalsLess15.Text = " -1.5 - " + _Data.OddLess15.ToString();
        _BtGoalsLess25.Text = " -2.5 - " + _Data.OddLess25.ToString();
  



        // There is no block for PT or BR. In those languages, and for any unknown code, the tab,
        // panel and statistic captions keep the text the XAML gives them.
        if (App._AppLang == "EN")
        {
            btnstat.Text = "Statistics";
            btnodds.Text = "Predictions";
            btnclassifica1.Text = "Odds";
            btnjogos.Text = "Matchs";
            btnclassifica.Text = "Table";

            HomeGamesBtn.Text = "Home";
            AwayGamesBtn.Text = "Away";
            AllGamesBtn.Text = "All";

            HomeGamesBtn1.Text = "Away";
            AwayGamesBtn1.Text = "Home";
            AllGamesBtn1.Text = "All";

            _Last4GamesTxt.Text = "Last Four Games Home/Away";
            _Last4GamesTxt1.Text = "Last Four Games";
            _Last4GamesTxt2.Text = "Classification All Games";
            _Last4GamesTxt3.Text = "Classification Home/Away";
            _Last4GamesTxt4.Text = "Form";
            _Last4GamesTxt5.Text = "Form Home/Away";



            _Prognostico.Text = "Prediction";
            _Playertotval.Text = "Team Value";
            _Playertotvallast.Text = "Last Game Player Value";

            _FormaCasafora.Text = "Form";
            _PosseCasafora.Text = "Ball Possession Average";
            _TentativaCasafora.Text = "Goal Atemps Average";
            _MediaGolosCasafora.Text = "Goals Scored Average";
            _MediaGolosSofridosCasafora.Text = "Goals Conceded Average";


            _FormaCasafora1.Text = "Form";
            _PosseCasafora1.Text = "Ball Possession Average";
            _TentativaCasafora1.Text = "Goal Atemps Average";
            _MediaGolosCasafora1.Text = "Goals Scored Average";
            _MediaGolosSofridosCasafora1.Text = "Goals Conceded Average";
        }

        if (App._AppLang == "ES")
        {
            btnstat.Text = "Estadísticas";
            btnodds.Text = "Predicciones";
            btnclassifica1.Text = "Cuotas";
            btnjogos.Text = "Partidos";
            btnclassifica.Text = "Clasificación";

            HomeGamesBtn.Text = "En Casa";
            AwayGamesBtn.Text = "Fuera";
            AllGamesBtn.Text = "Todos";

            HomeGamesBtn1.Text = "Fuera";
            AwayGamesBtn1.Text = "En Casa";
            AllGamesBtn1.Text = "Todos";

            _Last4GamesTxt.Text = "Últimos cuatro partidos En Casa/Fuera";
            _Last4GamesTxt1.Text = "Últimos cuatro partidos";
            _Last4GamesTxt2.Text = "Clasificación todos partidos";
            _Last4GamesTxt3.Text = "Clasificación En Casa/Fuera";
            _Last4GamesTxt4.Text = "Forma";
            _Last4GamesTxt5.Text = "Forma En Casa/Fuera";



            _Prognostico.Text = "Predicción";
            _Playertotval.Text = "Valor del equipo";
            _Playertotvallast.Text = "Valor de los jugadores del último juego";

            _FormaCasafora.Text = "Forma";
            _PosseCasafora.Text = "Promedio de posesión de balón";
            _TentativaCasafora.Text = "Promedio de intentos de gol";
            _MediaGolosCasafora.Text = "Promedio de goles marcados";
            _MediaGolosSofridosCasafora.Text = "Promedio de goles encajados";


            _FormaCasafora1.Text = "Forma";
            _PosseCasafora1.Text = "Promedio de posesión de balón";
            _TentativaCasafora1.Text = "Promedio de intentos de gol";
            _MediaGolosCasafora1.Text = "Promedio de goles marcados";
            _MediaGolosSofridosCasafora1.Text = "Promedio de goles encajados";
        }

        if (App._AppLang == "FR")
        {
            btnstat.Text = "Stats";
            btnodds.Text = "Pronostics";
            btnclassifica1.Text = "Cotes";
            btnjogos.Text = "Matchs";
            btnclassifica.Text = "Classements";

            HomeGamesBtn.Text = "Domicile";
            AwayGamesBtn.Text = "Extériur";
            AllGamesBtn.Text = "Global";

            HomeGamesBtn1.Text = "Extériur";
            AwayGamesBtn1.Text = "Domicile";
            AllGamesBtn1.Text = "Global";

            _Last4GamesTxt.Text = "Quatre derniers matchs Domicile/Extérieur";
            _Last4GamesTxt1.Text = "Quatre derniers matchs";
            _Last4GamesTxt2.Text = "Classement Tous les jeux";
            _Last4GamesTxt3.Text = "Classement Domicile/Extérieur";
            _Last4GamesTxt4.Text = "Forme";
            _Last4GamesTxt5.Text = "Forme Domicile/Extérieur";


            _Prognostico.Text = "Prédiction";
            _Playertotval.Text = "Valeur de l'équipe";
            _Playertotvallast.Text = "Valeur du dernier joueur";

            _FormaCasafora.Text = "Forme";
            _PosseCasafora.Text = "Moyenne de possession de balle";
            _TentativaCasafora.Text = "Moyenne des tentatives de but";
            _MediaGolosCasafora.Text = "Moyenne des buts marqués";
            _MediaGolosSofridosCasafora.Text = "Buts encaissés Moyenne";


            _FormaCasafora1.Text = "Forme";
            _PosseCasafora1.Text = "Moyenne de possession de balle";
            _TentativaCasafora1.Text = "Moyenne des tentatives de but";
            _MediaGolosCasafora1.Text = "Moyenne des buts marqués";
            _MediaGolosSofridosCasafora1.Text = "Buts attribués Moyenne";
        }

        // In this block and the IT block the statements are ordered differently from EN, ES and
        // FR, but every line sets a different control, so the order has no effect.
        if (App._AppLang == "DE")
        {
            _Playertotval.Text = "Teamwert";
            _Playertotvallast.Text = "Teamwert des letzten Spiels";

            btnstat.Text = "Statistiken";
            btnodds.Text = "Prognose";
            btnclassifica1.Text = "Quoten";
            btnjogos.Text = "Fußballspiel";
            btnclassifica.Text = "Tabelle";

            HomeGamesBtn.Text = "Heim";
            AwayGamesBtn.Text = "Auswärts";
            AllGamesBtn.Text = "Gesamt";

            HomeGamesBtn1.Text = "Auswärts";
            AwayGamesBtn1.Text = "Heim";
            AllGamesBtn1.Text = "Gesamt";

            _Last4GamesTxt.Text = "Die letzten vier Heim-/Auswärtsspiele";
            _Last4GamesTxt1.Text = "Die letzten vier Spiele";
            _Last4GamesTxt2.Text = "Tabelle aller Spiele";
            _Last4GamesTxt3.Text = "Tabelle aller Heim/Auswärts";
            _Last4GamesTxt4.Text = "Form";
            _Last4GamesTxt5.Text = "Form Heim/Auswärts";


            _Prognostico.Text = "Prognose";

            _FormaCasafora.Text = "Form";
            _PosseCasafora.Text = "Durchschnittlicher Ballbesitz";
            _TentativaCasafora.Text = "Durchschnittliche Zielversuche";
            _MediaGolosCasafora.Text = "Durchschnittlich erzielte Tore";
            _MediaGolosSofridosCasafora.Text = "Durchschnittlich kassierte Tore";


            _FormaCasafora1.Text = "Form";
            _PosseCasafora1.Text = "Durchschnittlicher Ballbesitz";
            _TentativaCasafora1.Text = "Durchschnittliche Zielversuche";
            _MediaGolosCasafora1.Text = "Durchschnittlich erzielte Tore";
            _MediaGolosSofridosCasafora1.Text = "Durchschnittlich kassierte Tore";
        }



        if (App._AppLang == "IT")
        {
            btnstat.Text = "Statistiche";
            btnodds.Text = "Pronostici";
            btnclassifica1.Text = "Quote";
            btnjogos.Text = "Partita";
            btnclassifica.Text = "Classifiche";

            HomeGamesBtn.Text = "Casa";
            AwayGamesBtn.Text = "Fuori";
            AllGamesBtn.Text = "Generale";

            HomeGamesBtn1.Text = "Fuori";
            AwayGamesBtn1.Text = "Casa";
            AllGamesBtn1.Text = "Generale";

            _Last4GamesTxt.Text = "Ultime Quattro Partita Casa/Fuori";
            _Last4GamesTxt1.Text = "Ultime Quattro Partita";
            _Last4GamesTxt2.Text = "Classifiche Tutte Games";
            _Last4GamesTxt3.Text = "Classifiche Casa/Fuori";
            _Last4GamesTxt4.Text = "Forma";
            _Last4GamesTxt5.Text = "Forma Casa/Fuori";


            _Prognostico.Text = "Pronostici";

            _Playertotval.Text = "Valore Della Squadra";
            _Playertotvallast.Text = "Valore del giocatore dell'ultima partita";

            _FormaCasafora.Text = "Forma";
            _PosseCasafora.Text = "Possesso Palla Medio";
            _TentativaCasafora.Text = "Tiri Medio";
            _MediaGolosCasafora.Text = "Media gol segnati";
            _MediaGolosSofridosCasafora.Text = "Gol medi consentiti";

            _FormaCasafora1.Text = "Forma";
            _PosseCasafora1.Text = "Possesso Palla Medio";
            _TentativaCasafora1.Text = "Tiri Medio";
            _MediaGolosCasafora1.Text = "Media gol segnati";
            _MediaGolosSofridosCasafora1.Text = "Gol medi consentiti";
        }


    }

    /// <summary>
    /// PopAsync removes this page and returns to the one that pushed it. Because the handler is
    /// async void, an exception from the navigation is not returned to any caller.
    /// </summary>
    private async void BackButton_Clicked(object sender, EventArgs e)
	{
        await Navigation.PopAsync();
    }

    /// <summary>
    /// Shows EcrDois and marks btnodds as the only selected tab. Repeated assignments to the same
    /// control below simply leave the last value in place.
    /// </summary>
    private void btnodds_Clicked(object sender, EventArgs e)
    {

        EcrUm.IsVisible = false;
        EcrTres.IsVisible = false;
        EcrQuatro.IsVisible = false;
        EcrDois.IsVisible = true;
        EcrQuatro.IsVisible = false;

        btnstat.Background = App._ColorBtnUnSel;
        btnodds.Background = App._ColorBtnSel;
        btnjogos.Background = App._ColorBtnUnSel;
        btnclassifica.Background = App._ColorBtnUnSel;
        btnclassifica1.Background = App._ColorBtnUnSel;
        btnclassifica1.Background = App._ColorBtnUnSel;
        btnclassifica1.TextColor = App._ColorBtnUnSelText;

        btnstat.TextColor = App._ColorBtnUnSelText;
        btnodds.TextColor = App._ColorBtnSelText;
        btnjogos.TextColor = App._ColorBtnUnSelText;
        btnclassifica.TextColor = App._ColorBtnUnSelText;
        btnclassifica1.TextColor = App._ColorBtnUnSelText;

        //add predictios
        if (_IsLoadStat == 0)
        {
            // _IdGame is set just before LoadChartsCommand is executed, so the command starts with
            // this match's id. The flag changes only inside the null check, so the load is counted
            // only when the command actually ran.
            var viewModel = BindingContext as ViewModel.ViewStatAViewModel;
            if (viewModel != null)
            {
                viewModel._IdGame = _PubGameId;
                viewModel.LoadChartsCommand.Execute(null);
                _IsLoadStat = 1;
            }
        }
       

    }

    /// <summary>
    /// Returns to EcrUm without reloading. The statistics started by LoadCommand in the constructor
    /// stay as they are.
    /// </summary>
    private void btnstat_Clicked(object sender, EventArgs e)
    {
        EcrDois.IsVisible = false;
        EcrTres.IsVisible = false;
        EcrQuatro.IsVisible = false;
        EcrUm.IsVisible = true;

        btnstat.Background = App._ColorBtnSel;
        btnodds.Background = App._ColorBtnUnSel;
        btnjogos.Background = App._ColorBtnUnSel;
        btnclassifica.Background = App._ColorBtnUnSel;
        btnclassifica1.Background = App._ColorBtnUnSel;


        btnstat.TextColor = App._ColorBtnSelText;
        btnodds.TextColor = App._ColorBtnUnSelText;
        btnjogos.TextColor = App._ColorBtnUnSelText;
        btnclassifica.TextColor = App._ColorBtnUnSelText;
        btnclassifica1.TextColor = App._ColorBtnUnSelText;
    }

    /// <summary>
    /// Opens the league table for this league with both team ids. The panels and tab colors on this
    /// page are left unchanged, so btnclassifica never shows as selected.
    /// </summary>
    private async void btnclassifica_Clicked(object sender, EventArgs e)
    {
        // Table
        await Navigation.PushAsync(new Views.Classification(_LocalLiga, _Team1, _Team2));
    }

    /// <summary>
    /// Shows EcrTres and starts ActivityIndicator3 before the colors change and before any await,
    /// so the spinner is visible right away.
    /// </summary>
    private async void btnjogos_Clicked(object sender, EventArgs e)
    {
        EcrDois.IsVisible = false;
        EcrUm.IsVisible = false;
        EcrQuatro.IsVisible = false;
        EcrTres.IsVisible = true;
        ActivityIndicator3.IsVisible=true;
        ActivityIndicator3.IsRunning = true;


        // The Matches screen and its tab highlight change at once; the spinner stops only after a
        // one-second pause.

        
        btnstat.Background = App._ColorBtnUnSel;
        btnodds.Background = App._ColorBtnUnSel;
        btnjogos.Background = App._ColorBtnSel;
        btnclassifica.Background = App._ColorBtnUnSel;
        btnclassifica1.TextColor = App._ColorBtnUnSelText;
        btnclassifica1.Background = App._ColorBtnUnSel;


        btnstat.TextColor = App._ColorBtnUnSelText;
        btnodds.TextColor = App._ColorBtnUnSelText;
        btnjogos.TextColor = App._ColorBtnSelText;
        btnclassifica.TextColor = App._ColorBtnUnSelText;

        // The pause is a fixed one second and does not wait for any data. If another tab is tapped
        // during the wait, this handler still resumes and hides the spinner.
        await Task.Delay(1000);
        ActivityIndicator3.IsVisible = false;
        ActivityIndicator3.IsRunning = false;
    }

    /// <summary>
    /// Opens TeamPage for the home team. team_value is copied from the _TeamHomeValue label at tap
    /// time, so if the label has not been filled yet, TeamPage gets whatever text the label holds
    /// then.
    /// </summary>
    private async void AllGamesBtn_Clicked(object sender, EventArgs e)
    {
        Entities.cEntityTeams cEntityTeams = new Entities.cEntityTeams();
        cEntityTeams.team_id = _Team1;
        cEntityTeams.team_value = _TeamHomeValue.Text;
        cEntityTeams.team_big_logo = _LogoHome;
        cEntityTeams.team_name = _Team1Name;

        await Navigation.PushAsync(new Views.TeamPage(cEntityTeams));
    }

    /// <summary>
    /// The away-team twin of AllGamesBtn_Clicked: it uses _Team2, _LogoAway, _Team2Name and the
    /// _TeamAwayValue label.
    /// </summary>
    private async void AllGamesBtn1_Clicked(object sender, EventArgs e)
    {
        Entities.cEntityTeams cEntityTeams = new Entities.cEntityTeams();
        cEntityTeams.team_id = _Team2;
        cEntityTeams.team_value = _TeamAwayValue.Text;
        cEntityTeams.team_big_logo = _LogoAway;
        cEntityTeams.team_name = _Team2Name;

        await Navigation.PushAsync(new Views.TeamPage(cEntityTeams));
    }

    /// <summary>
    /// In the first panel _IsHomeAway stays 1 for both buttons. Only _IsGameHomeAway differs: 2
    /// here and 1 in HomeGamesBtn_Clicked. Both values are set before SelectGamesCommand runs because the
    /// command reads them.
    /// </summary>
    private void AwayGamesBtn_Clicked(object sender, EventArgs e)
    {
        // Only the Home and Away buttons of this panel are recolored. AllGamesBtn keeps its
        // unselected colors because it navigates instead of filtering.
        HomeGamesBtn.Background = App._ColorBtnUnSel;
        HomeGamesBtn.TextColor = App._ColorBtnUnSelText;
        AwayGamesBtn.Background = App._ColorBtnSel;
        AwayGamesBtn.TextColor = App._ColorBtnSelText;
        var viewModel = BindingContext as ViewModel.ViewStatAViewModel;
        if (viewModel != null)
        {
            viewModel._IsHomeAway = 1;
            viewModel._IsGameHomeAway = 2;
            viewModel.SelectGamesCommand.Execute(null);
        }
    }

    /// <summary>
    /// Restores the panel's starting state. The view-model call is skipped when no
    /// ViewStatAViewModel is bound, but the colors still change.
    /// </summary>
    private void HomeGamesBtn_Clicked(object sender, EventArgs e)
    {
        HomeGamesBtn.Background = App._ColorBtnSel;
        HomeGamesBtn.TextColor = App._ColorBtnSelText;
        AwayGamesBtn.Background = App._ColorBtnUnSel;
        AwayGamesBtn.TextColor = App._ColorBtnUnSelText;

        var viewModel = BindingContext as ViewModel.ViewStatAViewModel;
        if (viewModel != null)
        {
            viewModel._IsHomeAway = 1;
            viewModel._IsGameHomeAway = 1;
            viewModel.SelectGamesCommand.Execute(null);
        }
    }

    /// <summary>
    /// The second panel reverses the first. Its Home button sends _IsGameHomeAway 2 and its Away
    /// button sends 1, while _IsHomeAway is 2 for both. The labels of every language swap Home and
    /// Away on this panel to follow that reversal.
    /// </summary>
    private void HomeGamesBtn1_Clicked(object sender, EventArgs e)
    {
        HomeGamesBtn1.Background = App._ColorBtnSel;
        HomeGamesBtn1.TextColor = App._ColorBtnSelText;
        AwayGamesBtn1.Background = App._ColorBtnUnSel;
        AwayGamesBtn1.TextColor = App._ColorBtnUnSelText;

        var viewModel = BindingContext as ViewModel.ViewStatAViewModel;
        if (viewModel != null)
        {
            viewModel._IsHomeAway = 2;
            viewModel._IsGameHomeAway = 2;
            viewModel.SelectGamesCommand.Execute(null);
        }
    }

    /// <summary>
    /// The recoloring mirrors HomeGamesBtn1_Clicked. Only the two filter buttons of the second
    /// panel change, and AllGamesBtn1 is left as it is.
    /// </summary>
    private void AwayGamesBtn1_Clicked(object sender, EventArgs e)
    {
        HomeGamesBtn1.Background = App._ColorBtnUnSel;
        HomeGamesBtn1.TextColor = App._ColorBtnUnSelText;
        AwayGamesBtn1.Background = App._ColorBtnSel;
        AwayGamesBtn1.TextColor = App._ColorBtnSelText;

        var viewModel = BindingContext as ViewModel.ViewStatAViewModel;
        if (viewModel != null)
        {
            viewModel._IsHomeAway = 2;
            viewModel._IsGameHomeAway = 1;
            viewModel.SelectGamesCommand.Execute(null);
        }
    }

    /// <summary>
    /// One handler serves both game lists, and it works out which list was tapped from sender.
    /// Because it is async void, the alerts and navigation run after the selection event has
    /// already returned.
    /// </summary>
    private async void ListViewGames_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Count() is the LINQ extension over CurrentSelection. It is 0 when the handler is raised
        // again by clearing SelectedItem, and nothing is done in that case.
        if (e.CurrentSelection.Count() > 0)
        {
            // Only the first selected item is used. With single selection, that is the tapped
            // match.
            Entities.cEntityGames.Fixture _Datasend = e.CurrentSelection[0] as Entities.cEntityGames.Fixture;
            // When both half flags are 0 there is no match sheet to open. The alert exists only
            // for PT, BR, EN and ES, so in other languages the tap shows nothing. The selection is
            // cleared on this path too, so the same match can be tapped again.
            if (_Datasend.isLoadHalf1 == 0 && _Datasend.isLoadHalf2 == 0)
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

                ((CollectionView)sender).SelectedItem = null;

            }
            else
            {
                // Replace removes every occurrence of "g_1_" from LinkSumario, so "g_1_ab12"
                // becomes "ab12". When the marker is absent, the link stays as it is.
                string _URl = _Datasend.LinkSumario;
                if (_URl.Contains("g_1_"))
                {
                    _URl = _URl.Replace("g_1_", "");
                }
               
                // Setting SelectedItem to null raises SelectionChanged again with an empty
                // selection, and the Count check above ignores it. Clearing it, in whichever of the
                // two lists was tapped, also lets the same match be picked again after coming back.
                ((CollectionView)sender).SelectedItem = null;

                // GameStatistic is opened with the tapped match's idgame, which is not necessarily
                // the match this page shows, since the lists hold other fixtures.
                await Navigation.PushAsync(new Views.GameStatistic(_Datasend.idgame));
            }

        }
    }

    /// <summary>
    /// Shows EcrQuatro and marks btnclassifica1 as the only selected tab. Unlike btnclassifica, it
    /// stays on this page. It is declared async but awaits nothing, so it runs to completion
    /// synchronously.
    /// </summary>
    private async void btnclassifica1_Clicked(object sender, EventArgs e)
    {
        EcrDois.IsVisible = false;
        EcrUm.IsVisible = false;
        EcrTres.IsVisible = false;
        EcrQuatro.IsVisible = true;

        btnstat.Background = App._ColorBtnUnSel;
        btnodds.Background = App._ColorBtnUnSel;
        btnjogos.Background = App._ColorBtnUnSel;
        btnclassifica.Background = App._ColorBtnUnSel;
        btnclassifica1.Background = App._ColorBtnSel;

        btnclassifica1.TextColor = App._ColorBtnSelText;
        btnstat.TextColor = App._ColorBtnUnSelText;
        btnodds.TextColor = App._ColorBtnUnSelText;
        btnjogos.TextColor = App._ColorBtnUnSelText;
        btnclassifica.TextColor = App._ColorBtnUnSelText;
    }
}
