/*
 * Fetches one game's data from the app's web API and turns it into a statistics page: a score
 * header, both teams' formations on a pitch, starter and substitute lists with value totals, and a
 * timeline of events. The constructor stores the game id, colors the three flag boxes from App
 * settings and starts GetGameStats without awaiting it, so the page can appear before the data
 * does. GetGameStats shows a spinner, downloads JSON and deserializes it into a
 * cEntityGamesForStat, and fills the header. It builds the pitch, lists and timeline only when
 * both player lists and both tactic strings are present. An exception anywhere in that path stops
 * the spinner and is shown in an alert.
 */
using League_edition.Entities;
using Microsoft.Maui.Controls.Shapes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace League_edition.Views;

public partial class GameStatistic : ContentPage
{
    /// <summary>
    /// Holds the game id passed to the constructor; GetGameStats gets the id as its own argument
    /// and does not read this field.
    /// </summary>
    double _LocalGameId;

    /// <summary>
    /// The id arrives as a double and is later turned into text with double.ToString() for the
    /// query string, so a whole number such as 1234 is sent as "1234".
    /// </summary>
    public GameStatistic(double _IdGame)
    {
        // Must run before any named control such as _FlagTop is used, because the XAML-generated
        // fields for those controls are assigned inside InitializeComponent.
        InitializeComponent();

        _LocalGameId = _IdGame;

        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;

        // Not awaited: GetGameStats is async void, so the constructor returns once that method
        // reaches its first await, the one-second delay, and the rest of the loading continues
        // afterwards on the page's synchronization context.
        GetGameStats(_IdGame);
    }

    /// <summary>
    /// Does all loading and building in one pass: spinner, download, header, then pitch, line-ups
    /// and timeline. Because it is async void, a caller can neither await it nor catch its
    /// exceptions, so every failure has to be handled by the outer catch here. Nothing clears
    /// defensehome, initialleft, subleft, stackhistory or the other containers before adding to
    /// them, so each call appends a further set of grids.
    /// </summary>
    public async void GetGameStats(double _IdGame)
    {

        // Starts as an empty result so the catch block always has an object on which to record the
        // error, even when the download itself fails.
        cEntityGamesForStat _Return = new cEntityGamesForStat();

        // The loading spinner is shown and the pitch controls are hidden while the request runs.
        // They are shown again only after a successful download; on an exception the spinner
        // stops, the pitch stays hidden and the error is shown in an alert.
        ActivityIndicator2.IsVisible = true;
        ActivityIndicator2.IsRunning = true;
        CirculoMeioCampo.IsVisible = false;
        btnplayers.IsVisible = false;
        btnstat.IsVisible = false;
        _Players.IsVisible = false;
        subplayerstext.IsVisible=false;
        defensehome.IsVisible = false;
        defensehome2.IsVisible = false;


        // A fixed one-second pause comes before the request; the spinner set above stays on during
        // the pause as well as during the download.
        await Task.Delay(1000);
        try
        {

            // The HttpClient serves this one request and is disposed when the using block ends,
            // before any control is built from the result.
            using (var client = new HttpClient())
            {

                // The query string carries the game id and a credentials parameter; the id text
                // comes from double.ToString(), so a fractional id would be written with the
                // current culture's decimal separator.
                string _FinalUrl = App._AppDataUrl + "api/content/GetGameData?_GameId=" + _IdGame.ToString() + "&_Credencials=YOUR_CREDENTIALS";

                // GetStringAsync throws HttpRequestException on a non-success status code or a
                // network failure; that goes to the outer catch and its alert.
                var _Contents = await client.GetStringAsync(_FinalUrl);

                // Json.NET maps the body onto cEntityGamesForStat by property name; a body that is
                // the JSON literal null, or is empty, yields null, which the next check handles.
                cEntityGamesForStat _GamesForStat = Newtonsoft.Json.JsonConvert.DeserializeObject<cEntityGamesForStat>(_Contents);


                // On a null result the error flags are set on the fresh _Return, but no alert is
                // raised here; execution goes on and the header is filled from that otherwise
                // empty object.
                if (_GamesForStat == null)
                {
                    _Return.cErro = true;
                    _Return.cerrodesc = "Erro";
                }
                else
                {
                    _Return = _GamesForStat;
                }

            }

            // Reached only after a completed download. The pitch and button controls become
            // visible here even when the early returns below then skip the pitch, line-ups and
            // timeline.
            ActivityIndicator2.IsVisible = false;
            ActivityIndicator2.IsRunning = false;
            CirculoMeioCampo.IsVisible = true;
            btnplayers.IsVisible = true;
            btnstat.IsVisible = true;
            _Players.IsVisible = true;
            subplayerstext.IsVisible = true;
            defensehome.IsVisible = true;
            defensehome2.IsVisible = true;



            _HomeTeam.Source = _Return.team_logo_home;
            _AwayTeam.Source = _Return.team_logo_away;

            // Two values joined by a dash; the score line below uses the same pattern, so 2 home
            // goals and 1 away goal read "2-1".
            _Horario.Text = _Return.games_date + "-" + _Return.games_time;
            _NomeCasa.Text = _Return.games_namehome;
            _NomeFora.Text = _Return.games_nameqway;
            _Resultado.Text = _Return.games_goalshome + "-" + _Return.games_goalsaway;
            // Half-time score in parentheses, e.g. 1 and 0 give "(1-0)".
            _Resultadoi.Text = "(" + _Return.games_goalshomehalf + "-" + _Return.games_golsawayhalf + ")";

            // Each of these four checks ends the method quietly with only the header filled: no
            // pitch, line-up lists or timeline are built. A null player list would instead throw
            // at Count and reach the alert.
            if (_Return.homeplayers.Count == 0)
                return;
            if (_Return.awaylayers.Count == 0)
                return;
            if (_Return.hometatic == null || _Return.hometatic == "")
                return;
            if (_Return.awaytatic == null || _Return.awaytatic == "")
                return;
            // Pitch height is 110 units per digit of the tactic with its dashes removed, e.g.
            // "4-3-3" becomes "433", three digits, so 330; "4-2-3-1" gives four digits, so 440.
            var _TaticPlayers = _Return.hometatic.Replace("-", "");
            var _TaticPlayersHeight = _TaticPlayers.Length * 110;
            // The copies ending in 2 keep each team's own height. The first pair is overwritten
            // with the larger of the two below, and the copies are compared again after the pitch
            // is built.
            var _TaticPlayersHeight2 = _TaticPlayers.Length * 110;


            var _TaticPlayers1 = _Return.awaytatic.Replace("-", "");
            var _TaticPlayersHeightAway = _TaticPlayers1.Length * 110;
            var _TaticPlayersHeight2Away = _TaticPlayers1.Length * 110;


            // The labels show the tactics as received, which is why they are set before the "1-"
            // prefix is added below.
            hometatic.Text = _Return.hometatic;
            awaytatic.Text = _Return.awaytatic;



            // Puts a one-player line in front of each tactic, so "4-3-3" becomes "1-4-3-3" and
            // each team's block of pitch rows gains a single-player row at its outer end.
            _Return.hometatic = "1-" + _Return.hometatic;
            _Return.awaytatic = "1-" + _Return.awaytatic;

            // _FinalPlayers is the order in which players fill the pitch slots: home starters
            // first, then away starters reversed. _iniciaisoff collects renumbered copies of the
            // away starters before they are reversed.
            List<cEntityPlayerInGame> _FinalPlayers = new List<cEntityPlayerInGame>();

            List<cEntityPlayerInGame> _iniciaisoff = new List<cEntityPlayerInGame>();

            // Home starters, status "I", are taken in the order the server sends them, one per
            // pitch slot, filling each row from left to right.
            foreach (var _Player in _Return.homeplayers)
            {
                if (_Player.playerStatus == "I")
                {
                    _FinalPlayers.Add(_Player);

                }

            }

            // Builds the full top-to-bottom row list: home lines in order, followed by the away
            // lines reversed. Example: home "1-4-3-3" and away "1-4-4-2" give revString "2-4-4-1-"
            // and hometatic "1-4-3-3-2-4-4-1-".
            var _TaticArray = _Return.awaytatic.Split("-");

            int count = _TaticArray.Length;

            string revString = null;
            // Counts down from the last element, so the away tactic's last line comes first and
            // its prefixed single-player line comes last.
            for (int i = count; i > 0; i--)
            {
                revString = revString + _TaticArray[i - 1] + "-";
            }
            // revString ends with a dash, so splitting this string later yields an empty last
            // element; the pitch loop stops one short of the end to skip it.
            _Return.hometatic = _Return.hometatic + "-" + revString;



            // Both height variables take the larger of the two teams' heights; with home 440 and
            // away 330, both become 440.
            if (_TaticPlayersHeight > _TaticPlayersHeightAway)
            {

                _TaticPlayersHeightAway = _TaticPlayersHeight;


            }
            else
            {

                _TaticPlayersHeight = _TaticPlayersHeightAway;
            }


            // Both pitch containers start at the shared maximum; the checks after the pitch loop
            // bring each one back to its own team's height.
            defensehome.HeightRequest = _TaticPlayersHeight;
            defensehome2.HeightRequest = _TaticPlayersHeight;


            // EstadioDaLuz and EstadioDaLuz1 keep the shared maximum; nothing later in the method
            // changes their height.
            EstadioDaLuz.HeightRequest = _TaticPlayersHeightAway;
            EstadioDaLuz1.HeightRequest = _TaticPlayersHeightAway;

            int _Count = 0;

            // Away starters are copied, not moved. Each copy gets a playerid numbered from 1 in
            // list order and carries only name, number, photo and rating, which are the only
            // fields the pitch cells read.
            foreach (var _Player in _Return.awaylayers)
            {

                if (_Player.playerStatus == "I")
                {
                    _Count += 1;

                    cEntityPlayerInGame _Playerx = new cEntityPlayerInGame();

                    _Playerx.playerid = _Count;
                    _Playerx.participantName = _Player.participantName;
                    _Playerx.participantNumber = _Player.participantNumber;
                    _Playerx.playerphoto = _Player.playerphoto;
                    _Playerx.playerRating = _Player.playerRating;

                    _iniciaisoff.Add(_Playerx);

                }
            }



            // Sorting by descending playerid reverses the away starters: A, B, C numbered 1, 2, 3
            // are appended as C, B, A. This matches the reversed away lines, so the first away
            // starter lands in the final single-player row.
            foreach (var _Items in _iniciaisoff.OrderByDescending(o => o.playerid).ToList())
            {
                _FinalPlayers.Add(_Items);
            }


            // Each element is the player count of one pitch row; _Column is the next cell in the
            // current row and _CountPlayers the next index into _FinalPlayers.
            var _TaticVert = _Return.hometatic.Split("-");
            int _Column = 0;

            int _count1 = 0;

            int _CountPlayers = 0;
            // Length - 1 skips the empty element left by the trailing dash. _CountPlayers is only
            // ever incremented, so the row counts must add up to no more than the entries in
            // _FinalPlayers; otherwise the indexing below throws and the alert shows the error.
            for (int i = 0; i < _TaticVert.Length - 1; i++)
            {

                // Each pitch row is its own Grid with three fixed rows: 15 for the rating, 40 for
                // the photo and 25 for the name.
                Grid grid2 = new Grid();
                var _Row = new RowDefinition();
                _Row.Height = new GridLength(15);
                grid2.RowDefinitions.Add(_Row);


                var _Row2 = new RowDefinition();
                _Row2.Height = new GridLength(40);
                grid2.RowDefinitions.Add(_Row2);



                var _Row3 = new RowDefinition();
                _Row3.Height = new GridLength(25);
                grid2.RowDefinitions.Add(_Row3);


                _Column = 0;
                // One equal star column per player in this row, so a row of 4 splits the width
                // into quarters and a row of 1 gives its single player the full width.
                for (int _Hor = 0; _Hor < int.Parse(_TaticVert[i]); _Hor++)
                {
                    var _Colunas = new ColumnDefinition();
                    _Colunas.Width = new GridLength(1, GridUnitType.Star);
                    grid2.ColumnDefinitions.Add(_Colunas);
                }


                for (int _Hor = 0; _Hor < int.Parse(_TaticVert[i]); _Hor++)
                {

                    // Rating, photo and name go in rows 0, 1 and 2 of the player's column. The
                    // negative top margins use the shared pitch height, and the image's margin is
                    // twice that: with a height of 330 the labels are shifted up by 330 and the
                    // image by 660.
                    grid2.Add(new Label { Text = _FinalPlayers[_CountPlayers].playerRating, HorizontalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, (_TaticPlayersHeight * -1), 0, 0), FontSize = 9 }, _Column, 0);
                    grid2.Add(new Image { WidthRequest = 40, HeightRequest = 40, Margin = new Thickness(0, (_TaticPlayersHeight * 2 * -1), 0, 0), Source = _FinalPlayers[_CountPlayers].playerphoto, ZIndex = 991 }, _Column, 1);
                    grid2.Add(new Label { Text = _FinalPlayers[_CountPlayers].participantName, HorizontalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, (_TaticPlayersHeight * -1), 0, 0), FontSize = 10 }, _Column, 2);
                    _Column = _Column + 1;
                    _CountPlayers += 1;
                }


                // The test comes after the row's players have been counted, so a row goes to
                // defensehome while the running total is at most 11. Example: rows 1, 4, 3, 3
                // reach 1, 5, 8 and 11 and go to defensehome; the next row of 2 reaches 13 and
                // goes to defensehome2.
                if (_CountPlayers <= 11)
                    defensehome.Add(grid2);
                else
                    defensehome2.Add(grid2);

                _count1 = _count1 + 1;

            }

            // Uses the untouched per-team heights. When home was taller, defensehome2 is cut by
            // the difference, e.g. 440 and 330 give 440 - 110 = 330; when away was taller,
            // defensehome is cut instead; equal heights change nothing. Either way defensehome
            // ends at the home team's own height and defensehome2 at the away team's.
            if (_TaticPlayersHeight2 > _TaticPlayersHeight2Away)
            {
                var _Difference = (_TaticPlayersHeight2 - _TaticPlayersHeight2Away);
                defensehome2.HeightRequest = (_TaticPlayersHeightAway - _Difference);
            }

            if (_TaticPlayersHeight2Away > _TaticPlayersHeight2)
            {
                var _Difference = (_TaticPlayersHeight2Away - _TaticPlayersHeight2);
                defensehome.HeightRequest = (_TaticPlayersHeight - _Difference);
            }


            //Titulares


            var homeStartersGrid = new Grid();



            // Home starters list: columns of 20, star and 30 hold shirt number, name and rating;
            // the two away lists use the mirrored order.
            var homeNumberColumn = new ColumnDefinition();
            homeNumberColumn.Width = new GridLength(20);
            homeStartersGrid.ColumnDefinitions.Add(homeNumberColumn);

            var homeNameColumn = new ColumnDefinition();
            homeNameColumn.Width = new GridLength(1, GridUnitType.Star);
            homeStartersGrid.ColumnDefinitions.Add(homeNameColumn);


            var homeRatingColumn = new ColumnDefinition();
            homeRatingColumn.Width = new GridLength(30);
            homeStartersGrid.ColumnDefinitions.Add(homeRatingColumn);

            int homeStartersRow = 0;
            // Running sum of playervaluedecimal for the home starters, shown under the list; each
            // player's own row shows the text field playervalue instead.
            decimal homeStartersValue = 0;


            foreach (var _Player in _Return.homeplayers)
            {
                if (_Player.playerStatus == "I")
                {
                        // Each starter takes two grid rows: a 20-high row with number, name and
                        // rating, then a 15-high row with country and value. That is why homeStartersRow
                        // advances by 2.
                        var playerRow = new RowDefinition();
                        playerRow.Height = new GridLength(20);
                        homeStartersGrid.RowDefinitions.Add(playerRow);


                        // Shirt number goes in column 0 of the player's first row; name and rating
                        // follow in columns 1 and 2 of the same row.
                        homeStartersGrid.Add(new Label { Text = _Player.participantNumber, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 5, 0, 0), TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), FontSize = 11 }, 0, homeStartersRow);

                        homeStartersGrid.Add(new Label { Text = _Player.participantName, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.TailTruncation, Margin = new Thickness(0, 5, 0, 0), FontSize = 11, TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), Background = Color.FromArgb("#f5f5f5") }, 1, homeStartersRow);


                        homeStartersGrid.Add(new Label { Text = " (" + _Player.playerRating + ")", HorizontalOptions = LayoutOptions.End, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 5, 0, 0), TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), FontSize = 11 }, 2, homeStartersRow);

                        var detailsRow = new RowDefinition();
                        detailsRow.Height = new GridLength(15);
                        homeStartersGrid.RowDefinitions.Add(detailsRow);




                        // Only column 1 of the second row is filled: the country followed by the
                        // value text in parentheses.
                        homeStartersGrid.Add(new Label { Text = _Player.country + " (" + _Player.playervalue + ")", HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 0, 0, 0), FontSize = 10 }, 1, homeStartersRow + 1);

                        homeStartersRow = homeStartersRow + 2;

                        homeStartersValue += _Player.playervaluedecimal;
                }
            }

            initialleft.Add(homeStartersGrid);
            // The "#,#.#" format groups thousands and keeps at most one decimal, dropping the
            // decimal separator when there is none: in an English culture 1500000 gives
            // "1,500,000" and 2500.26 gives "2,500.3". A total of 0 formats as an empty string, so
            // the label then reads just "€".
            totalinitialText.Text = homeStartersValue.ToString("#,#.#") + "€";

            var awayStartersGrid = new Grid();

            // Away starters grid mirrors the home one: a 40-wide rating column on the left, the
            // name in the middle and a 20-wide number column on the right.
            var awayRatingColumn = new ColumnDefinition();
            awayRatingColumn.Width = new GridLength(40);
            awayStartersGrid.ColumnDefinitions.Add(awayRatingColumn);
            var awayNameColumn = new ColumnDefinition();
            awayNameColumn.Width = new GridLength(1, GridUnitType.Star);
            awayStartersGrid.ColumnDefinitions.Add(awayNameColumn);

            var awayNumberColumn = new ColumnDefinition();
            awayNumberColumn.Width = new GridLength(20);
            awayStartersGrid.ColumnDefinitions.Add(awayNumberColumn);


            int awayStartersRow = 0;
            decimal awayStartersValue = 0;
            // Same two-rows-per-player layout as the home starters, except that the name and the
            // detail line get a 5-unit left margin.
            foreach (var _Player in _Return.awaylayers)
            {
                if (_Player.playerStatus == "I")
                {
                        var playerRow = new RowDefinition();
                        playerRow.Height = new GridLength(20);
                        awayStartersGrid.RowDefinitions.Add(playerRow);




                        awayStartersGrid.Add(new Label { Text = " (" + _Player.playerRating + ")", HorizontalOptions = LayoutOptions.End, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 5, 0, 0), TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), Background = Color.FromArgb("#f5f5f5"), FontSize = 11 }, 0, awayStartersRow);

                        awayStartersGrid.Add(new Label { Text = _Player.participantName, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.TailTruncation, Margin = new Thickness(5, 5, 0, 0), FontSize = 11, TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), Background = Color.FromArgb("#f5f5f5") }, 1, awayStartersRow);
                        awayStartersGrid.Add(new Label { Text = _Player.participantNumber, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 5, 0, 0), TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), Background = Color.FromArgb("#f5f5f5"), FontSize = 11 }, 2, awayStartersRow);

                        var detailsRow = new RowDefinition();
                        detailsRow.Height = new GridLength(15);
                        awayStartersGrid.RowDefinitions.Add(detailsRow);




                        awayStartersGrid.Add(new Label { Text = _Player.country + " (" + _Player.playervalue + ")", HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 0, 0, 0), FontSize = 10 }, 1, awayStartersRow + 1);
                        awayStartersRow = awayStartersRow + 2;

                        awayStartersValue = awayStartersValue + _Player.playervaluedecimal;
                }
            }

            initialright.Add(awayStartersGrid);
            // Formatted like the home total, so an away total of 0 also shows only "€".
            totalinitialText1.Text = awayStartersValue.ToString("#,#.#") + "€";


            // Home substitutes use the same column layout as the home starters: number, name,
            // rating.
            var homeSubsGrid = new Grid();


            var homeSubsNumberColumn = new ColumnDefinition();
            homeSubsNumberColumn.Width = new GridLength(20);
            homeSubsGrid.ColumnDefinitions.Add(homeSubsNumberColumn);

            var homeSubsNameColumn = new ColumnDefinition();
            homeSubsNameColumn.Width = new GridLength(1, GridUnitType.Star);
            homeSubsGrid.ColumnDefinitions.Add(homeSubsNameColumn);


            var homeSubsRatingColumn = new ColumnDefinition();
            homeSubsRatingColumn.Width = new GridLength(30);
            homeSubsGrid.ColumnDefinitions.Add(homeSubsRatingColumn);




            var homeSubsRow = 0;
            decimal homeSubsValue = 0;


            foreach (var _Player in _Return.homeplayers)
            {
                // Substitutes are the players with status "SU"; a player whose status is neither
                // "I" nor "SU" appears in no list and not on the pitch.
                if (_Player.playerStatus == "SU")
                {
                        var playerRow = new RowDefinition();
                        playerRow.Height = new GridLength(20);
                        homeSubsGrid.RowDefinitions.Add(playerRow);




                        homeSubsGrid.Add(new Label { Text = _Player.participantNumber, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 5, 0, 0), TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), FontSize = 11 }, 0, homeSubsRow);
                        homeSubsGrid.Add(new Label { Text = _Player.participantName, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.TailTruncation, Margin = new Thickness(0, 5, 0, 0), FontSize = 11, TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), Background = Color.FromArgb("#f5f5f5") }, 1, homeSubsRow);


                        homeSubsGrid.Add(new Label { Text = " (" + _Player.playerRating + ")", HorizontalOptions = LayoutOptions.End, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 5, 0, 0), TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), FontSize = 11 }, 2, homeSubsRow);




                        var detailsRow = new RowDefinition();
                        detailsRow.Height = new GridLength(15);
                        homeSubsGrid.RowDefinitions.Add(detailsRow);




                        homeSubsGrid.Add(new Label { Text = _Player.country + " (" + _Player.playervalue + ")", HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 0, 0, 0), FontSize = 10 }, 1, homeSubsRow + 1);
                        homeSubsRow = homeSubsRow + 2;
                        homeSubsValue = homeSubsValue + _Player.playervaluedecimal;
                }
            }

            subleft.Add(homeSubsGrid);
            // Sum of the listed home substitutes' playervaluedecimal, formatted like the starter
            // totals.
            totalsubuseText.Text = homeSubsValue.ToString("#,#.#") + "€";

            var awaySubsGrid = new Grid();


            // Away substitutes grid: the same mirrored columns as the away starters.
            var awaySubsRatingColumn = new ColumnDefinition();
            awaySubsRatingColumn.Width = new GridLength(40);
            awaySubsGrid.ColumnDefinitions.Add(awaySubsRatingColumn);

            var awaySubsNameColumn = new ColumnDefinition();
            awaySubsNameColumn.Width = new GridLength(1, GridUnitType.Star);
            awaySubsGrid.ColumnDefinitions.Add(awaySubsNameColumn);


            var awaySubsNumberColumn = new ColumnDefinition();
            awaySubsNumberColumn.Width = new GridLength(20);
            awaySubsGrid.ColumnDefinitions.Add(awaySubsNumberColumn);


            int awaySubsRow = 0;
            decimal awaySubsValue = 0;


            foreach (var _Player in _Return.awaylayers)
            {
                if (_Player.playerStatus == "SU")
                {
                        var playerRow = new RowDefinition();
                        playerRow.Height = new GridLength(20);
                        awaySubsGrid.RowDefinitions.Add(playerRow);


                        // This rating cell has a 10-unit left margin, unlike the away starters'
                        // rating cell.
                        awaySubsGrid.Add(new Label { Text = " (" + _Player.playerRating + ")", HorizontalOptions = LayoutOptions.End, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(10, 5, 0, 0), TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), FontSize = 11 }, 0, awaySubsRow);

                        awaySubsGrid.Add(new Label { Text = _Player.participantName, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.TailTruncation, Margin = new Thickness(5, 5, 0, 0), FontSize = 11, TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), Background = Color.FromArgb("#f5f5f5") }, 1, awaySubsRow);
                        awaySubsGrid.Add(new Label { Text = _Player.participantNumber, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(0, 5, 0, 0), TextColor = Color.FromArgb("#414a84"), BackgroundColor = Color.FromArgb("#f5f5f5"), FontSize = 11 }, 2, awaySubsRow);

                        var detailsRow = new RowDefinition();
                        detailsRow.Height = new GridLength(15);
                        awaySubsGrid.RowDefinitions.Add(detailsRow);




                        awaySubsGrid.Add(new Label { Text = _Player.country + " (" + _Player.playervalue + ")", HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 0, 0, 0), FontSize = 10 }, 1, awaySubsRow + 1);



                        awaySubsRow = awaySubsRow + 2;
                        awaySubsValue = awaySubsValue + _Player.playervaluedecimal;
                }
            }

            subright.Add(awaySubsGrid);
            // Away substitutes total, with the same "#,#.#" formatting and the same empty-text
            // result for 0.
            totalsubuseText1.Text = awaySubsValue.ToString("#,#.#") + "€";



            // Timeline grid with five columns: home icon (30), home text (star), minute (30), away
            // text (star), away icon (30). Home events fill the left side and away events the
            // right, both sharing the minute column.
            var historyGrid = new Grid();

            var homeIconColumn = new ColumnDefinition();
            homeIconColumn.Width = new GridLength(30);
            historyGrid.ColumnDefinitions.Add(homeIconColumn);

            var homeEventColumn = new ColumnDefinition();
            homeEventColumn.Width = new GridLength(1, GridUnitType.Star);
            historyGrid.ColumnDefinitions.Add(homeEventColumn);


            var minuteColumn = new ColumnDefinition();
            minuteColumn.Width = new GridLength(30);
            historyGrid.ColumnDefinitions.Add(minuteColumn);


            var awayEventColumn = new ColumnDefinition();
            awayEventColumn.Width = new GridLength(1, GridUnitType.Star);
            historyGrid.ColumnDefinitions.Add(awayEventColumn);


            var awayIconColumn = new ColumnDefinition();
            awayIconColumn.Width = new GridLength(30);
            historyGrid.ColumnDefinitions.Add(awayIconColumn);


            // Adds one 30-high row per history entry before any are filled. Each entry uses at
            // most one row, because the half markers test homeaway and every action branch needs
            // homeaway to be Home or Away, so the rows are enough; entries that match nothing
            // leave empty rows at the bottom.
            foreach (var _Player in _Return.gamehistory)
            {

                var entryRow = new RowDefinition();
                entryRow.Height = new GridLength(30);
                historyGrid.RowDefinitions.Add(entryRow);


            }


            // Index of the next free timeline row; every branch that draws an entry advances it by
            // one.
            int historyRow = 0;


            // _HalfText carries over between entries. If App._AppLang matches none of the codes, a
            // half marker shows the previous marker's text, or an empty label for the first one.
            string _Description = "";
            string _HalfText = "";

            try
            {
                foreach (var _Player in _Return.gamehistory)
                {

                    // Half markers are entries whose homeaway field holds "1 Half" or "2 Half"
                    // instead of a side; the label text is picked by App._AppLang.
                    if (_Player.homeaway == "1 Half")
                    {

                        if (App._AppLang == "PT") {
                            _HalfText = "1ª Parte";
                        }
                        if (App._AppLang == "EN")
                        {
                            _HalfText = "1 Half";
                        }
                        if (App._AppLang == "ES")
                        {
                            _HalfText = "1ER TIEMPO";
                        }
                        if (App._AppLang == "FR")
                        {
                            _HalfText = "1. MI-TEMPS";
                        }
                        if (App._AppLang == "FR")
                        {
                            _HalfText = "1. MI-TEMPS";
                        }
                        if (App._AppLang == "DE")
                        {
                            _HalfText = "1. HÄLFTE";
                        }
                        if (App._AppLang == "IT")
                        {
                            _HalfText = "1 TEMPO";
                        }


                        // Five BoxViews paint every cell of the row light grey, then the marker
                        // text is laid over column 1.
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 0, historyRow);
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 1, historyRow);
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 2, historyRow);
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 3, historyRow);
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 4, historyRow);


                        historyGrid.Add(new Label { Text = _HalfText, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Gray, FontSize = 14 }, 1, historyRow);
                        historyRow = historyRow + 1;
                    }

                    // Same layout as the first-half marker, with the second-half texts.
                    if (_Player.homeaway == "2 Half")
                    {
                        if (App._AppLang == "PT")
                        {
                            _HalfText = "2ª Parte";
                        }
                        if (App._AppLang == "EN")
                        {
                            _HalfText = "2 Half";
                        }
                        if (App._AppLang == "ES")
                        {
                            _HalfText = "2º TIEMPO";
                        }
                        if (App._AppLang == "FR")
                        {
                            _HalfText = "2. MI-TEMPS";
                        }
                        if (App._AppLang == "DE")
                        {
                            _HalfText = "2. HÄLFTE";
                        }
                        if (App._AppLang == "IT")
                        {
                            _HalfText = "2 TEMPO";
                        }

                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 0, historyRow);
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 1, historyRow);
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 2, historyRow);
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 3, historyRow);
                        historyGrid.Add(new BoxView { HorizontalOptions = LayoutOptions.Start, Margin = new Thickness(0, 0, 0, 0), Color = Color.FromArgb("#F5F5F5") }, 4, historyRow);


                        historyGrid.Add(new Label { Text = _HalfText, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Gray, FontSize = 14 }, 1, historyRow);
                        historyRow = historyRow + 1;
                    }
                    // A goal description has "Goal" and every space removed, then a space is put
                    // back after the first three characters. For example, "Goal ABC def" becomes
                    // "ABCdef" and then "ABC def". A remainder shorter than three characters is kept
                    // whole, followed by the space.
                    if (_Player.action == "Goal")
                    {
                        _Player.description = _Player.description.Replace("Goal", "");
                        _Player.description = _Player.description.Replace(" ", "");


                        _Description = _Player.description.Substring(0, Math.Min(3, _Player.description.Length));
                        _Player.description = _Player.description.Remove(0, _Description.Length);
                        _Player.description = _Description + " " + _Player.description;

                        // Home events use icon column 0 and text column 1; away events use icon
                        // column 4 and text column 3; the minute goes in column 2 for both. Any
                        // other homeaway value draws nothing and uses no row.
                        if (_Player.homeaway == "Home")
                        {


                            // The Image source is given as a file name, here futgoal.png; the
                            // minute beside it is drawn in green, as for every event type.
                            historyGrid.Add(new Image { WidthRequest = 25, HeightRequest = 25, Margin = new Thickness(0, 0, 0, 0), Source = "futgoal.png", ZIndex = 991 }, 0, historyRow);
                            historyGrid.Add(new Label { Text = _Player.description, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), FontSize = 10 }, 1, historyRow);
                            historyGrid.Add(new Label { Text = _Player.minute, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Green, FontSize = 12 }, 2, historyRow);

                            historyRow = historyRow + 1;
                        }


                        if (_Player.homeaway == "Away")
                        {
                            historyGrid.Add(new Image { WidthRequest = 25, HeightRequest = 25, Margin = new Thickness(0, 0, 0, 0), Source = "futgoal.png", ZIndex = 991 }, 4, historyRow);
                            historyGrid.Add(new Label { Text = _Player.description, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), FontSize = 10 }, 3, historyRow);
                            historyGrid.Add(new Label { Text = _Player.minute, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Green, FontSize = 12 }, 2, historyRow);
                            historyRow = historyRow + 1;
                        }
                    }
                    if (_Player.action == "Yellow Card")
                    {
                        // Only the words "Yellow Card" are removed; any spaces around them stay in
                        // the text, unlike the goal case, which also strips every space.
                        _Player.description = _Player.description.Replace("Yellow Card", "");


                        if (_Player.homeaway == "Home")
                        {
                            historyGrid.Add(new Image { WidthRequest = 25, HeightRequest = 25, Margin = new Thickness(0, 0, 0, 0), Source = "cartaoamarelo.png", ZIndex = 991 }, 0, historyRow);
                            historyGrid.Add(new Label { Text = _Player.description, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), FontSize = 10 }, 1, historyRow);
                            historyGrid.Add(new Label { Text = _Player.minute, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Green, FontSize = 12 }, 2, historyRow);

                            historyRow = historyRow + 1;
                        }



                        if (_Player.homeaway == "Away")
                        {
                            historyGrid.Add(new Image { WidthRequest = 25, HeightRequest = 25, Margin = new Thickness(0, 0, 0, 0), Source = "cartaoamarelo.png", ZIndex = 991 }, 4, historyRow);
                            historyGrid.Add(new Label { Text = _Player.description, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), FontSize = 10 }, 3, historyRow);
                            historyGrid.Add(new Label { Text = _Player.minute, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Green, FontSize = 12 }, 2, historyRow);
                            historyRow = historyRow + 1;
                        }

                    }

                    if (_Player.action == "Red Card")
                    {
                        // Red cards follow the yellow-card layout, with cartaovermelho.png and the
                        // words "Red Card" removed from the description.
                        _Player.description = _Player.description.Replace("Red Card", "");


                        if (_Player.homeaway == "Home")
                        {
                            historyGrid.Add(new Image { WidthRequest = 25, HeightRequest = 25, Margin = new Thickness(0, 0, 0, 0), Source = "cartaovermelho.png", ZIndex = 991 }, 0, historyRow);
                            historyGrid.Add(new Label { Text = _Player.description, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), FontSize = 10 }, 1, historyRow);
                            historyGrid.Add(new Label { Text = _Player.minute, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Green, FontSize = 12 }, 2, historyRow);

                            historyRow = historyRow + 1;
                        }



                        if (_Player.homeaway == "Away")
                        {
                            historyGrid.Add(new Image { WidthRequest = 25, HeightRequest = 25, Margin = new Thickness(0, 0, 0, 0), Source = "cartaovermelho.png", ZIndex = 991 }, 4, historyRow);
                            historyGrid.Add(new Label { Text = _Player.description, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), FontSize = 10 }, 3, historyRow);
                            historyGrid.Add(new Label { Text = _Player.minute, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Green, FontSize = 12 }, 2, historyRow);
                            historyRow = historyRow + 1;
                        }

                    }
                    if (_Player.action == "Substitution")
                    {
                        // Only the exact text "Substitution - In" is removed; the rest of the
                        // description is shown as received.
                        _Player.description = _Player.description.Replace("Substitution - In", "");

                        if (_Player.homeaway == "Home")
                        {
                            historyGrid.Add(new Image { WidthRequest = 25, HeightRequest = 25, Margin = new Thickness(0, 0, 0, 0), Source = "substitui.png", ZIndex = 991 }, 0, historyRow);
                            historyGrid.Add(new Label { Text = _Player.description, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), FontSize = 10 }, 1, historyRow);
                            historyGrid.Add(new Label { Text = _Player.minute, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Green, FontSize = 12 }, 2, historyRow);

                            historyRow = historyRow + 1;
                        }



                        if (_Player.homeaway == "Away")
                        {
                            historyGrid.Add(new Image { WidthRequest = 25, HeightRequest = 25, Margin = new Thickness(0, 0, 0, 0), Source = "substitui.png", ZIndex = 991 }, 4, historyRow);
                            historyGrid.Add(new Label { Text = _Player.description, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), FontSize = 10 }, 3, historyRow);
                            historyGrid.Add(new Label { Text = _Player.minute, HorizontalOptions = LayoutOptions.Start, FontAttributes = FontAttributes.Bold, LineBreakMode = LineBreakMode.NoWrap, Margin = new Thickness(5, 5, 0, 0), TextColor = Colors.Green, FontSize = 12 }, 2, historyRow);
                            historyRow = historyRow + 1;
                        }

                    }

                }



                // The timeline is attached only after the loop finishes. An exception inside the
                // loop attaches the entries built so far and goes on to the outer catch, which
                // shows it, while the line-ups built above remain.
                stackhistory.Add(historyGrid);

            }
            catch (Exception)
            {
                stackhistory.Add(historyGrid);
                // A bare throw keeps the original stack trace, which ex.ToString() in the outer
                // catch then puts into the alert.
                throw;
            }
        }
        catch (Exception ex)
        {
            // The error is recorded on the local _Return, the spinner stops and the error is
            // shown, as the period statistics do.
            _Return.cErro = true;
            // Visibility is left as it was when the exception hit: a failure before the download
            // completed leaves the pitch controls hidden, while a later one leaves visible
            // whatever had been built so far.
            _Return.cerrodesc = ex.ToString();
            ActivityIndicator2.IsVisible = false;
            ActivityIndicator2.IsRunning = false;
            // The alert is awaited inside the async void method, so the method ends only after the
            // user taps OK.
            await DisplayAlert("Alert", _Return.cerrodesc, "OK");
        }
    }
}
