// Stands in for the prediction and match statistics services: GetMyPredictionsByDate (a day's
// fixtures of a league, shifted by the caller's UTC offset, with prediction, tip, odds and video
// link), GetAllGameStats (two teams' form, averages, values in euros and finished games in a
// league) and GetStatsGame (a match's outcome shares from both teams' earlier games, and their
// meetings), all computed from the fixtures.
using System.Globalization;

namespace DataService;

public static partial class DataServer
{
    static void MapPredictions(WebApplication app, LeagueData data)
    {
        app.MapGet("/api/Bet/GetMyPredictionsByDate", (string? _GameDate, string? LeagueId, int? _Utc) =>
        {
            DateTime.TryParseExact(_GameDate, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day);
            return Json(new
            {
                fixtures = Standings.KickOffs(data, LeagueId, _Utc).Where(g => g.at.Date == day)
                    .Select(g => PredictionsArea.Prediction(data, g.f, g.at)),
            });
        });

        app.MapGet("/api/Report/GetAllGameStats", (int _Home, int _Away, string? _League) =>
            Json(PredictionsArea.TwoTeams(data, _Home, _Away, _League)));

        // A game the data lacks answers null.
        app.MapGet("/api/Report/GetStatsGame", (int _IdGame) =>
        {
            var game = data.Fixtures.FirstOrDefault(f => f.Id == _IdGame);
            return Json(game == null ? null! : PredictionsArea.Shares(data, game));
        });
    }

    static class PredictionsArea
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>A finished game of the league before the given day, or of all days.</summary>
        static List<Fixture> Played(LeagueData data, string? league, int team, DateTime before) => data.Fixtures
            .Where(f => f.League == league && f.Finished && (f.Home == team || f.Away == team) && data.DateOf(f) < before)
            .OrderByDescending(f => f.Day).ThenByDescending(f => f.Time).ToList();

        /// <summary>1 won, 0 drawn, -1 lost for the team, full time or at half time.</summary>
        static int Result(Fixture f, int team, bool half)
        {
            int home = half ? f.HomeGoalsHalf : f.HomeGoals, away = half ? f.AwayGoalsHalf : f.AwayGoals;
            return Math.Sign(f.Home == team ? home - away : away - home);
        }

        /// <summary>A fixture with its kick-off at the caller's time.</summary>
        public static object Prediction(LeagueData data, Fixture f, DateTime at)
        {
            var league = data.Leagues.First(l => l.Code == f.League);
            // A game has statistics once both teams have played before its day.
            bool stats = Played(data, f.League, f.Home, data.DateOf(f)).Any() && Played(data, f.League, f.Away, data.DateOf(f)).Any();
            var p = f.Prediction;
            decimal Odd(string key) => f.Odds.TryGetValue(key, out var o) ? o : 0;
            return new
            {
                idgame = f.Id,
                idExterno = stats ? f.Id : 0,
                liga = f.League,
                leagueName = league.Name,
                contry_img = league.Flag,
                matchday = f.Round,
                _date = at.ToString("dd-MM-yyyy", Inv),
                _time = at.ToString("HH:mm", Inv),
                casa = f.Home.ToString(Inv),
                fora = f.Away.ToString(Inv),
                idcasa = f.Home,
                idfora = f.Away,
                homeTeamName = data.Team(f.Home).Name,
                awayTeamName = data.Team(f.Away).Name,
                logohome = data.Team(f.Home).Logo,
                logoaway = data.Team(f.Away).Logo,
                prevgolosh = p.Home.ToString(Inv),
                prevgolosa = p.Away.ToString(Inv),
                games_percentprev = p.Percent.ToString("0.00", Inv),
                previsao = p.Percent == 0 ? "0" : p.Home > p.Away ? "1" : p.Home == p.Away ? "X" : "2",
                Odd1 = Odd("1"), Oddx = Odd("x"), Odd2 = Odd("2"),
                Odd1x = Odd("1x"), Odd12 = Odd("12"), Oddx2 = Odd("x2"),
                OddLess05 = Odd("less05"), OddLess15 = Odd("less15"), OddLess25 = Odd("less25"),
                OddMore05 = Odd("more05"), OddMore15 = Odd("more15"), OddMore25 = Odd("more25"),
                Linkvideo = f.Video ?? "",
                status = f.Finished ? 1 : 2,
                finalgolosmarcados = f.HomeGoals,
                finalgolossofridos = f.AwayGoals,
                gameStatus = f.Finished ? $"FT {f.HomeGoals}-{f.AwayGoals}" : at.ToString("HH:mm", Inv),
            };
        }

        static object Game(LeagueData data, Fixture f) => new
        {
            idgame = f.Id,
            matchday = f.Round,
            liga = f.League,
            _date = data.DateOf(f).ToString("dd-MM-yyyy", Inv),
            _time = f.Time,
            idcasa = f.Home,
            idfora = f.Away,
            homeTeamName = data.Team(f.Home).Name,
            awayTeamName = data.Team(f.Away).Name,
            homeTeamName_Logo = data.Team(f.Home).Logo,
            awayTeamName_Logo = data.Team(f.Away).Logo,
            casagolosmarcados = f.HomeGoals.ToString(Inv),
            casagolossofridos = f.AwayGoals,
            casagolosmarcadoshalf = f.HomeGoalsHalf,
            casagolossofridoshalf = f.AwayGoalsHalf,
            isLoadHalf1 = f.Stats.ContainsKey("1") ? 1 : 0,
            isLoadHalf2 = f.Stats.ContainsKey("2") ? 1 : 0,
            LinkSumario = f.Video ?? "",
        };

        /// <summary>The team's average of a figure over the games, goals or per-half statistics summed per game.</summary>
        static string Average(List<Fixture> games, Func<Fixture, decimal> figure, string format = "0.00") =>
            (games.Count == 0 ? 0 : games.Average(figure)).ToString(format, Inv);

        static decimal Stat(Fixture f, int team, Func<SideStats, int> figure) =>
            f.Stats.Values.Sum(h => figure(h[f.Home == team ? "home" : "away"]));

        static decimal Possession(Fixture f, int team) =>
            f.Stats.Count == 0 ? 0 : (decimal)f.Stats.Values.Average(h => h[f.Home == team ? "home" : "away"].Possession);

        static decimal Form(List<Fixture> games, int team) => games.Count == 0 ? 0
            : Math.Round(games.Sum(g => Result(g, team, false) switch { 1 => 3, 0 => 1, _ => 0 }) * 100m / (3 * games.Count));

        /// <summary>The data holds values in millions; the service answers in euros.</summary>
        internal const decimal Euros = 1_000_000m;

        /// <summary>The value in euros of the side the team fielded in its last game: the starters and
        /// those who came on, as the match sheet lists them.</summary>
        static decimal LineUpValue(LeagueData data, Fixture? last, int team) => last == null ? 0
            : ScheduleArea.Starters(data, team).Concat(data.PlayersOf(team).Where(p => ScheduleArea.CameOn(last, p))).Sum(p => p.Value) * Euros;

        public static object TwoTeams(LeagueData data, int home, int away, string? league)
        {
            var all = DateTime.MaxValue;
            var h = Played(data, league, home, all);
            var a = Played(data, league, away, all);
            var hHome = h.Where(f => f.Home == home).ToList();
            var aAway = a.Where(f => f.Away == away).ToList();
            decimal Goals(Fixture f, int team) => f.Home == team ? f.HomeGoals : f.AwayGoals;
            decimal Taken(Fixture f, int team) => f.Home == team ? f.AwayGoals : f.HomeGoals;
            return new
            {
                _ReturnLastHomeGames = hHome.Take(4).Select(f => Game(data, f)),
                _ReturnLastAwayGames = aAway.Take(4).Select(f => Game(data, f)),
                _ReturnAllHomeGames = h.Select(f => Game(data, f)),
                _ReturnAllAwayGames = a.Select(f => Game(data, f)),
                _ReturnHeadToHead = h.Where(f => f.Home == away || f.Away == away).Select(f => Game(data, f)),
                home_team_value = data.Team(home).Value * Euros,
                away_team_value = data.Team(away).Value * Euros,
                home_team_valuelast = LineUpValue(data, h.FirstOrDefault(), home),
                away_team_valuelast = LineUpValue(data, a.FirstOrDefault(), away),
                home_team_homePossesion = Average(hHome, f => Possession(f, home), "00.00"),
                away_team_homePossesion = Average(aAway, f => Possession(f, away), "00.00"),
                home_team_homePossesionTot = Average(h, f => Possession(f, home)),
                away_team_homePossesionTot = Average(a, f => Possession(f, away)),
                home_team_homegoalstenps = Average(hHome, f => Stat(f, home, s => s.Shots)),
                away_team_homegoalstenps = Average(aAway, f => Stat(f, away, s => s.Shots)),
                home_team_allgoalstenps = Average(h, f => Stat(f, home, s => s.Shots)),
                away_team_allgoalstenps = Average(a, f => Stat(f, away, s => s.Shots)),
                home_golosmarcados = Average(hHome, f => Goals(f, home)),
                away_golosmarcados = Average(aAway, f => Goals(f, away)),
                home_golossofridos = Average(hHome, f => Taken(f, home)),
                away_golossofridos = Average(aAway, f => Taken(f, away)),
                home_golosmarcadosTot = Average(h, f => Goals(f, home)),
                away_golosmarcadosTot = Average(a, f => Goals(f, away)),
                home_golossofridosTot = Average(h, f => Taken(f, home)),
                away_golossofridosTot = Average(a, f => Taken(f, away)),
                home_formTot = Form(h, home),
                away_formTot = Form(a, away),
            };
        }

        /// <summary>
        /// Outcome shares in percent from the games both teams played before this one: V the home
        /// team's wins, E the draws of either, D the away team's wins. 1 full time, 2 half time,
        /// 3 and 4 the same over home games of the home team and away games of the away team.
        /// The meetings of the two count as home team wins, draws and away team wins.
        /// </summary>
        public static object Shares(LeagueData data, Fixture game)
        {
            var day = data.DateOf(game);
            var h = Played(data, game.League, game.Home, day);
            var a = Played(data, game.League, game.Away, day);
            var hHome = h.Where(f => f.Home == game.Home).ToList();
            var aAway = a.Where(f => f.Away == game.Away).ToList();
            decimal Pct(List<Fixture> games, Func<Fixture, bool> test) =>
                games.Count == 0 ? 0 : Math.Round(games.Count(test) * 100m / games.Count);
            decimal V(List<Fixture> hg, bool half) => Pct(hg, f => Result(f, game.Home, half) == 1);
            decimal E(List<Fixture> hg, List<Fixture> ag, bool half) => Pct(hg.Union(ag).ToList(), f => Result(f, game.Home, half) == 0);
            decimal D(List<Fixture> ag, bool half) => Pct(ag, f => Result(f, game.Away, half) == 1);
            var met = h.Where(f => f.Home == game.Away || f.Away == game.Away).ToList();
            string Count(int result) => met.Count(f => Result(f, game.Home, false) == result).ToString("0.00", Inv);
            return new
            {
                idgame = game.Id,
                Analise1V = V(h, false), Analise1E = E(h, a, false), Analise1D = D(a, false),
                Analise2V = V(h, true), Analise2E = E(h, a, true), Analise2D = D(a, true),
                Analise3V = V(hHome, false), Analise3E = E(hHome, aAway, false), Analise3D = D(aAway, false),
                Analise4V = V(hHome, true), Analise4E = E(hHome, aAway, true), Analise4D = D(aAway, true),
                vitoriascasa = Count(1),
                empatescasa = Count(0),
                derrotascasa = Count(-1),
            };
        }
    }
}
