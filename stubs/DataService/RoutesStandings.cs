// Stands in for the next games, standings and teams services: GetMyNextGamesByDate (a league's
// games from a date on, shifted by the caller's UTC offset, each with the fields
// GetMyPredictionsByDate sends), GetLeagueTable (total / home / away table
// with each team's form, from the finished fixtures), ListLigueTeams and GetAllTeamGames(Home|Away)
// (a club's games of a season), all computed from data/*.json.
using System.Globalization;
using System.Text.Json;

namespace DataService;

public static partial class DataServer
{
    static void MapStandings(WebApplication app, LeagueData data)
    {
        app.MapGet("/api/Content/GetMyNextGamesByDate", (string? _GameDate, string? LeagueId, int? _Utc) =>
        {
            var league = data.Leagues.FirstOrDefault(l => l.Code == LeagueId);
            if (league == null || !DateTime.TryParseExact(_GameDate, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
                return Results.NotFound();
            var games = Standings.KickOffs(data, league.Code, _Utc).Where(g => g.at.Date >= day)
                .Select(g => Standings.Game(data, g.f, g.at)).ToList();
            // The service answers a date with no games from it on with one fixture that carries the error.
            if (games.Count == 0)
                games.Add(new { HasError = true, ErrorDescription = "No games from " + _GameDate });
            return Json(new { fixtures = games });
        });

        app.MapGet("/api/Content/GetLeagueTable", (string? LeagueId, string? _Type) =>
        {
            var league = data.Leagues.FirstOrDefault(l => l.Code == LeagueId);
            if (league == null) return Results.NotFound();
            var home = _Type != "AWAY";
            var away = _Type != "HOME";
            var played = data.Fixtures.Where(f => f.League == league.Code && f.Season == league.Season && f.Finished)
                .OrderBy(f => Standings.KickOff(data, f)).ToList();
            var rows = data.Teams.Where(t => t.League == league.Code).Select(t =>
            {
                // Each game from the team's side: goals for, goals against.
                var games = played.Where(f => (home && f.Home == t.Id) || (away && f.Away == t.Id))
                    .Select(f => f.Home == t.Id ? (gf: f.HomeGoals, ga: f.AwayGoals) : (gf: f.AwayGoals, ga: f.HomeGoals)).ToList();
                var form = games.TakeLast(6).Select(g => g.gf > g.ga ? "W" : g.gf == g.ga ? "D" : "L").ToList();
                return new
                {
                    team = new { id = t.Id, name = t.Name, crestUrl = t.Logo },
                    playedGames = games.Count,
                    won = games.Count(g => g.gf > g.ga),
                    draw = games.Count(g => g.gf == g.ga),
                    lost = games.Count(g => g.gf < g.ga),
                    points = games.Sum(g => g.gf > g.ga ? 3 : g.gf == g.ga ? 1 : 0),
                    goalsFor = games.Sum(g => g.gf),
                    goalsAgainst = games.Sum(g => g.ga),
                    form,
                };
            }).OrderByDescending(r => r.points).ThenByDescending(r => r.goalsFor - r.goalsAgainst)
              .ThenByDescending(r => r.goalsFor).ThenBy(r => r.team.name).ToList();
            return Json(rows.Select((r, i) => new
            {
                position = i + 1, r.team, r.playedGames, r.won, r.draw, r.lost, r.points, r.goalsFor, r.goalsAgainst,
                result_1 = r.form.ElementAtOrDefault(0), result_2 = r.form.ElementAtOrDefault(1), result_3 = r.form.ElementAtOrDefault(2),
                result_4 = r.form.ElementAtOrDefault(3), result_5 = r.form.ElementAtOrDefault(4), result_6 = r.form.ElementAtOrDefault(5),
            }));
        });

        app.MapGet("/api/Content/ListLigueTeams", (string? _Entidade) =>
            Json(data.Teams.Where(t => t.League == _Entidade).Select(t => new
            {
                team_id = t.Id,
                team_name = t.Name,
                team_big_logo = t.BigLogo,
                team_descri = t.Description,
                team_stadium = t.Stadium,
                team_value = t.Value.ToString("0.00", CultureInfo.InvariantCulture) + " M€",
                team_value_date = t.ValueDate,
            })));

        app.MapGet("/api/Bet/GetAllTeamGames", (int _ClubHome, int? _Season) => Standings.TeamGames(data, _ClubHome, _Season, true, true));
        app.MapGet("/api/Bet/GetAllTeamGamesHome", (int _ClubHome, int? _Season) => Standings.TeamGames(data, _ClubHome, _Season, true, false));
        app.MapGet("/api/Bet/GetAllTeamGamesAway", (int _ClubHome, int? _Season) => Standings.TeamGames(data, _ClubHome, _Season, false, true));
    }

    static class Standings
    {
        public static DateTime KickOff(LeagueData data, Fixture f) =>
            data.DateOf(f).Add(TimeSpan.Parse(f.Time, CultureInfo.InvariantCulture));

        /// <summary>A league's fixtures with their kick-off in the caller's time (UTC offset in hours), in
        /// kick-off order: the predictions and the next games agree on each game's day and time.</summary>
        public static IEnumerable<(Fixture f, DateTime at)> KickOffs(LeagueData data, string? league, int? utc) =>
            data.Fixtures.Where(f => f.League == league).Select(f => (f, at: KickOff(data, f).AddHours(utc ?? 0))).OrderBy(g => g.at);

        /// <summary>
        /// A fixture with every field GetMyPredictionsByDate sends (PredictionsDetails reads them), and
        /// over them the form the next games list reads; status 1 finished, 2 not started.
        /// </summary>
        public static object Game(LeagueData data, Fixture f, DateTime at)
        {
            var game = JsonSerializer.SerializeToNode(PredictionsArea.Prediction(data, f, at))!.AsObject();
            foreach (var field in JsonSerializer.SerializeToNode(new
            {
                _date = at.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                homeTeamName_Logo = data.Team(f.Home).Logo,
                awayTeamName_Logo = data.Team(f.Away).Logo,
                games_percentprev = f.Prediction.Percent.ToString(CultureInfo.InvariantCulture),
                // The match sheet exists per half once a game is played.
                isLoadHalf1 = f.Stats.ContainsKey("1") && f.Finished ? 1 : 0,
                isLoadHalf2 = f.Stats.ContainsKey("2") && f.Finished ? 1 : 0,
            })!.AsObject())
                game[field.Key] = field.Value?.DeepClone();
            return game;
        }

        /// <summary>A club's games of a season (0: the league's current one), oldest first.</summary>
        public static IResult TeamGames(LeagueData data, int club, int? season, bool home, bool away)
        {
            var team = data.Teams.FirstOrDefault(t => t.Id == club);
            if (team == null) return Json(new List<object>());
            var year = season is null or 0 ? data.Leagues.First(l => l.Code == team.League).Season : season.Value;
            return Json(data.Fixtures
                .Where(f => f.Season == year && ((home && f.Home == club) || (away && f.Away == club)))
                .OrderBy(f => KickOff(data, f))
                .Select(f => new
                {
                    idgame = f.Id, idcasa = f.Home, idfora = f.Away, status = f.Finished ? 1 : 2,
                    _date = data.DateOf(f).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                    homeTeamName = data.Team(f.Home).Name, homeTeamName_Logo = data.Team(f.Home).Logo,
                    awayTeamName = data.Team(f.Away).Name, awayTeamName_Logo = data.Team(f.Away).Logo,
                    casagolosmarcados = f.HomeGoals.ToString(CultureInfo.InvariantCulture),
                    foragolosmarcados = f.AwayGoals,
                    casagolosmarcadoshalf = f.HomeGoalsHalf,
                    foragolosmarcadoshalf = f.AwayGoalsHalf,
                    resultado = f.Finished ? f.HomeGoals + " - " + f.AwayGoals : f.Time,
                    Linkvideo = f.Video ?? "X",
                    LinkSumario = "g_1_" + f.Id,
                    // Statistics exist per half once a game is played.
                    isLoadHalf1 = f.Stats.ContainsKey("1") && f.Finished ? 1 : 0,
                    isLoadHalf2 = f.Stats.ContainsKey("2") && f.Finished ? 1 : 0,
                }));
        }
    }
}
