// Stands in for the schedule and match services: GetLeagueCalendar (a season's rounds and the
// current one), GetMyGamesLeague (one round's games), GetGameData (a match's header, line-ups,
// substitutes and events by _GameId; one period's statistics by _IdGame and _Parte: 0 whole,
// 1 and 2 the halves), GetTopPlayersByDay and GetWeekTeam (the round's best players by match
// rating), all computed from the fixtures and players. Season 0 means the league's current one.
using System.Globalization;

namespace DataService;

public static partial class DataServer
{
    static void MapSchedule(WebApplication app, LeagueData data)
    {
        app.MapGet("/api/Content/GetLeagueCalendar", (string? _League, int? _Epoca) =>
        {
            var season = ScheduleArea.Season(data, _League, _Epoca);
            var games = data.Fixtures.Where(f => f.League == _League && f.Season == season).ToList();
            var seasons = data.SeasonsOf(_League)
                .Select(s => new { season = s.ToString(CultureInfo.InvariantCulture) }).ToList();
            var current = games.Where(f => !f.Finished).Select(f => f.Round).DefaultIfEmpty(games.Select(f => f.Round).DefaultIfEmpty(0).Max()).Min();
            return Json(games.GroupBy(f => f.Round).OrderBy(g => g.Key).Select(g => new
            {
                games_day = g.Key,
                games_date = data.DateOf(g.OrderBy(f => f.Day).First()).ToString("dd/MM", CultureInfo.InvariantCulture),
                seasonday = current,
                seasons,
            }));
        });

        app.MapGet("/api/Bet/GetMyGamesLeague", (int? day, string? liga, int? epoca) =>
        {
            var season = ScheduleArea.Season(data, liga, epoca);
            return Json(new
            {
                fixtures = data.Fixtures.Where(f => f.League == liga && f.Season == season && f.Round == day)
                    .OrderBy(f => f.Day).ThenBy(f => f.Time).Select(f => ScheduleArea.Game(data, f)),
            });
        });

        // One path, two query shapes: _GameId asks for the match sheet, _IdGame with _Parte for a
        // period's statistics. A game the data lacks, or a period without figures, answers null.
        app.MapGet("/api/Content/GetGameData", (int? _GameId, int? _IdGame, int? _Parte) =>
        {
            var game = data.Fixtures.FirstOrDefault(f => f.Id == (_IdGame ?? _GameId));
            if (game == null) return Json(null!);
            return _IdGame != null ? Json(ScheduleArea.Statistics(game, _Parte ?? 0)!) : Json(ScheduleArea.Sheet(data, game));
        });

        app.MapGet("/api/Content/GetTopPlayersByDay", (string? _League, int? _Day, int? _Season) =>
            Json(ScheduleArea.Rated(data, _League, _Day, _Season)
                .OrderByDescending(r => r.Rating).ThenBy(r => r.Player.Name)
                .Take(ScheduleArea.Top).Select(r => ScheduleArea.Row(data, r))));

        // The round's team in the 3-4-3 TeamOfWeek lays out: keeper, defenders, midfielders, forwards.
        app.MapGet("/api/Report/GetWeekTeam", (int? _Season, string? _League, int? _Day) =>
        {
            var rated = ScheduleArea.Rated(data, _League, _Day, _Season);
            return Json(ScheduleArea.WeekTeam.SelectMany(slot => rated.Where(r => r.Player.Position == slot.Key)
                    .OrderByDescending(r => r.Rating).ThenBy(r => r.Player.Name).Take(slot.Value))
                .Select(r => ScheduleArea.Row(data, r)));
        });
    }

    static class ScheduleArea
    {
        public const int Top = 10;
        static readonly string[] Lines = { "Goalkeeper", "Defender", "Midfielder", "Attacker" };
        public static readonly KeyValuePair<string, int>[] WeekTeam =
        {
            new("Goalkeeper", 1), new("Defender", 3), new("Midfielder", 4), new("Attacker", 3),
        };
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static int Season(LeagueData data, string? league, int? season) =>
            season is > 0 ? season.Value : data.Leagues.FirstOrDefault(l => l.Code == league)?.Season ?? 0;

        public static object Game(LeagueData data, Fixture f) => new
        {
            idgame = f.Id,
            matchday = f.Round,
            idcasa = f.Home,
            idfora = f.Away,
            homeTeamName = data.Team(f.Home).Name,
            awayTeamName = data.Team(f.Away).Name,
            homeTeamName_Logo = data.Team(f.Home).Logo,
            awayTeamName_Logo = data.Team(f.Away).Logo,
            _date = data.DateOf(f).ToString("dd/MM/yyyy", Inv),
            _time = f.Time,
            finalgolosmarcados = f.HomeGoals,
            finalgolossofridos = f.AwayGoals,
            casagolosmarcadoshalf = f.HomeGoalsHalf,
            casagolossofridoshalf = f.AwayGoalsHalf,
            games_percentprev = f.Prediction.Percent.ToString("0.00", Inv),
            prevgolosh = f.Prediction.Home.ToString(Inv),
            prevgolosa = f.Prediction.Away.ToString(Inv),
            Linkvideo = f.Video ?? "",
            LinkSumario = "g_1_" + f.Id.ToString(Inv),
            isLoadHalf1 = f.Stats.ContainsKey("1") ? 1 : 0,
            isLoadHalf2 = f.Stats.ContainsKey("2") ? 1 : 0,
        };

        /// <summary>Starters are shirt numbers 1-11, goalkeeper to attack; 12-14 sit on the bench
        /// and are "SU" once they come on.</summary>
        public static List<Player> Starters(LeagueData data, int team) => data.PlayersOf(team).Where(p => p.Number <= 11)
            .OrderBy(p => Array.IndexOf(Lines, p.Position)).ThenBy(p => p.Number).ToList();

        public static bool CameOn(Fixture f, Player p) => f.Events.Any(e => e.Type == "Substitution - In" && e.PlayerId == p.Id);

        /// <summary>The player's rating adjusted by his goals (+0.5) and cards (-0.5 yellow, -1.5 red) in the game.</summary>
        static decimal MatchRating(Fixture f, Player p) => Math.Clamp(p.Rating
            + 0.5m * f.Events.Count(e => e.PlayerId == p.Id && e.Type == "Goal")
            - 0.5m * f.Events.Count(e => e.PlayerId == p.Id && e.Type == "Yellow Card")
            - 1.5m * f.Events.Count(e => e.PlayerId == p.Id && e.Type == "Red Card"), 1m, 10m);

        static string Value(decimal value) => value.ToString("0.0", Inv) + " M€";

        public static object Sheet(LeagueData data, Fixture f)
        {
            var played = f.Finished;
            object Side(int team) => played
                ? Starters(data, team).Select(p => Player(f, p, "I"))
                    .Concat(data.PlayersOf(team).Where(p => p.Number > 11).OrderBy(p => p.Number).Select(p => Player(f, p, CameOn(f, p) ? "SU" : "S")))
                    .ToList()
                : new List<object>();
            string Formation(int team) => played
                ? string.Join("-", Lines.Skip(1).Select(l => Starters(data, team).Count(p => p.Position == l)))
                : "";
            var history = new List<object>();
            int home = 0, away = 0;
            foreach (var half in played ? new[] { 1, 2 } : new int[0])
            {
                history.Add(new { homeaway = half + " Half", action = "", description = "", minute = "" });
                foreach (var e in f.Events.Where(e => half == 1 ? e.Minute <= 45 : e.Minute > 45))
                {
                    var name = data.Players.First(p => p.Id == e.PlayerId).Name;
                    if (e.Type == "Goal") { if (e.Side == "home") home++; else away++; }
                    history.Add(new
                    {
                        homeaway = e.Side == "home" ? "Home" : "Away",
                        action = e.Type == "Substitution - In" ? "Substitution" : e.Type,
                        description = e.Type == "Goal" ? $"Goal {home}-{away} {name}" : e.Type + " " + name,
                        minute = e.Minute.ToString(Inv) + "'",
                    });
                }
            }
            return new
            {
                team_logo_home = data.Team(f.Home).Logo,
                team_logo_away = data.Team(f.Away).Logo,
                games_date = data.DateOf(f).ToString("dd/MM/yyyy", Inv),
                games_time = f.Time,
                games_namehome = data.Team(f.Home).Name,
                games_nameqway = data.Team(f.Away).Name,
                games_goalshome = played ? f.HomeGoals.ToString(Inv) : "",
                games_goalsaway = played ? f.AwayGoals.ToString(Inv) : "",
                games_goalshomehalf = played ? f.HomeGoalsHalf.ToString(Inv) : "",
                games_golsawayhalf = played ? f.AwayGoalsHalf.ToString(Inv) : "",
                homeplayers = Side(f.Home),
                awaylayers = Side(f.Away),
                hometatic = Formation(f.Home),
                awaytatic = Formation(f.Away),
                gamehistory = history,
            };
        }

        static object Player(Fixture f, Player p, string status) => new
        {
            playerid = p.Id,
            participantName = p.Name,
            participantNumber = p.Number.ToString(Inv),
            playerphoto = p.Photo,
            playerRating = MatchRating(f, p).ToString("0.0", Inv),
            playerStatus = status,
            country = p.Country,
            playervalue = Value(p.Value),
            playervaluedecimal = p.Value * PredictionsArea.Euros,
        };

        /// <summary>A period's figures: half "1" or "2", or both summed (possession averaged) for 0.</summary>
        public static object? Statistics(Fixture f, int period)
        {
            var halves = f.Stats.Where(s => period == 0 || s.Key == period.ToString(Inv)).Select(s => s.Value).ToList();
            if (halves.Count == 0) return null;
            string Sum(string side, Func<SideStats, int> figure) => halves.Sum(h => figure(h[side])).ToString(Inv);
            string Possession(string side) => Math.Round(halves.Average(h => h[side].Possession)).ToString(Inv) + "%";
            return new
            {
                _CasaPosseGeral = Possession("home"),
                _ForaPosseGeral = Possession("away"),
                _CasaAtaquesGeral = Sum("home", s => s.Attacks),
                _ForaAtaquesGeral = Sum("away", s => s.Attacks),
                _CasaAtaquesPerigososGeral = Sum("home", s => s.DangerousAttacks),
                _ForaAtaquesPerigososGeral = Sum("away", s => s.DangerousAttacks),
                _CasaRemateencuadradoGeral = Sum("home", s => s.ShotsOnTarget),
                _ForaRemateencuadradoGeral = Sum("away", s => s.ShotsOnTarget),
                _CasaTentativaDeGoloGeral = Sum("home", s => s.Shots),
                _ForaTentativaDeGoloGeral = Sum("away", s => s.Shots),
                _CasaDefesasGeral = Sum("home", s => s.Saves),
                _ForaDefesasGeral = Sum("away", s => s.Saves),
                _CartaoAmareloCasaGeral = Sum("home", s => s.Yellow),
                _CartaoAmareloForaGeral = Sum("away", s => s.Yellow),
                _CartaoVermelhoCasaGeral = Sum("home", s => s.Red),
                _CartaoVermelhoForaGeral = Sum("away", s => s.Red),
            };
        }

        public record RatedPlayer(Player Player, decimal Rating);

        /// <summary>Everyone who played in the round's finished games (starters and those who came
        /// on), with the match rating of that game.</summary>
        public static List<RatedPlayer> Rated(LeagueData data, string? league, int? round, int? season)
        {
            var year = Season(data, league, season);
            return data.Fixtures.Where(f => f.League == league && f.Season == year && f.Round == round && f.Finished)
                .SelectMany(f => new[] { f.Home, f.Away }.SelectMany(t => data.PlayersOf(t))
                    .Where(p => p.Number <= 11 || CameOn(f, p))
                    .Select(p => new RatedPlayer(p, MatchRating(f, p))))
                .ToList();
        }

        public static object Row(LeagueData data, RatedPlayer r) => new
        {
            player_id = r.Player.Id.ToString(Inv),
            player_name = r.Player.Name,
            photo_url = r.Player.Photo,
            dateOfBirth_Alpha = r.Player.BirthDate,
            nationality = r.Player.Country,
            POSITION = r.Player.Position,
            player_value = Value(r.Player.Value),
            team_name = data.Team(r.Player.TeamId).Name,
            team_logo = data.Team(r.Player.TeamId).Logo,
            player_stats = r.Rating.ToString("0.0", Inv),
        };
    }
}
