// Stands in for the players services: ListPlayers (the player database, filtered as the query
// asks), GetLeagueSeasons, GetTopScorers (one league, or every league for _League=0) and
// GetTopPlayers (best rated of a season, by position), computed from data/players.json.
using System.Globalization;

namespace DataService;

public static partial class DataServer
{
    /// <summary>
    /// Each list starts from PlayersArea.OfLeague, which keeps players whose team is in the league,
    /// and shapes each player through Row or an inline object. ListPlayers builds its country and
    /// position lists before filtering, so they cover the whole league; GetTopScorers ranks by
    /// goals, assists, then name, numbering the first 20 from 1. GetTopPlayers is empty unless the
    /// asked season is the league's current one; an unknown position code keeps every position.
    /// </summary>
    static void MapPlayers(WebApplication app, LeagueData data)
    {
        app.MapGet("/api/Content/ListPlayers", (int? _Entidade, string? _Position, string? _Country, string? _PlayerName, string? _Ligue) =>
        {
            var league = PlayersArea.OfLeague(data, _Ligue).ToList();
            var countries = league.Select(p => p.Country).Distinct().OrderBy(c => c).ToList();
            var positions = league.Select(p => p.Position).Distinct().OrderBy(c => c).ToList();
            return Json(league
                .Where(p => (_Entidade ?? 0) == 0 || p.TeamId == _Entidade)
                .Where(p => string.IsNullOrEmpty(_Position) || p.Position.Equals(_Position, StringComparison.OrdinalIgnoreCase))
                .Where(p => string.IsNullOrEmpty(_Country) || p.Country.Equals(_Country, StringComparison.OrdinalIgnoreCase))
                .Where(p => string.IsNullOrEmpty(_PlayerName) || p.Name.Contains(_PlayerName, StringComparison.OrdinalIgnoreCase))
                .OrderBy(p => p.TeamId).ThenBy(p => p.Number)
                .Select(p => PlayersArea.Row(data, p, null, countries, positions)));
        });

        // The players' figures are those of their league's current season; fixtures may add others.
        app.MapGet("/api/Content/GetLeagueSeasons", (string? _League) =>
            Json(data.SeasonsOf(_League)
                .Select(s => new { season = s.ToString(CultureInfo.InvariantCulture) })));

        app.MapGet("/api/Content/GetTopScorers", (string? _League) =>
            Json(PlayersArea.OfLeague(data, _League == "0" ? null : _League ?? "")
                .Where(p => p.Goals > 0)
                .OrderByDescending(p => p.Goals).ThenByDescending(p => p.Assists).ThenBy(p => p.Name)
                .Take(PlayersArea.Top)
                .Select((p, i) => PlayersArea.Row(data, p, (i + 1).ToString(CultureInfo.InvariantCulture), null, null))));

        app.MapGet("/api/Content/GetTopPlayers", (string? _League, int? _Season, string? _Position) =>
        {
            var current = data.Leagues.Any(l => l.Code == _League && l.Season == _Season);
            PlayersArea.Codes.TryGetValue(_Position ?? "", out var position);
            return Json(PlayersArea.OfLeague(data, _League)
                .Where(p => current && (position == null || p.Position == position))
                .OrderByDescending(p => p.Rating).ThenBy(p => p.Name)
                .Take(PlayersArea.Top)
                .Select(p => new
                {
                    photo_url = p.Photo,
                    player_name = p.Name,
                    dateOfBirth_Alpha = p.BirthDate,
                    nationality = p.Country,
                    POSITION = p.Position,
                    player_value = PlayersArea.Value(p.Value),
                    team_logo = data.Team(p.TeamId).Logo,
                    team_name = data.Team(p.TeamId).Name,
                    player_id = p.Id.ToString(CultureInfo.InvariantCulture),
                    player_stats = p.Rating.ToString("0.00", CultureInfo.InvariantCulture),
                }));
        });
    }

    static class PlayersArea
    {
        public const int Top = 20;

        /// <summary>The position codes TopPlayers sends; "" (all) has none.</summary>
        public static readonly Dictionary<string, string> Codes = new()
        {
            ["GK"] = "Goalkeeper", ["DE"] = "Defender", ["ME"] = "Midfielder", ["AT"] = "Attacker",
        };

        /// <summary>The players of a league's teams; a null league means every league.</summary>
        public static IEnumerable<Player> OfLeague(LeagueData data, string? league) =>
            data.Players.Where(p => league == null || data.Team(p.TeamId).League == league);

        public static string Value(decimal value) => value.ToString("0.0", CultureInfo.InvariantCulture) + " M€";

        public static object Row(LeagueData data, Player p, string? rank, List<string>? countries, List<string>? positions)
        {
            var team = data.Team(p.TeamId);
            var born = DateTime.Parse(p.BirthDate, CultureInfo.InvariantCulture);
            var age = data.Today.Year - born.Year - (data.Today < born.AddYears(data.Today.Year - born.Year) ? 1 : 0);
            return new
            {
                playerid = p.Id.ToString(CultureInfo.InvariantCulture),
                nome = p.Name,
                imagem = p.Photo,
                idade = age.ToString(CultureInfo.InvariantCulture),
                pais = p.Country,
                posicao = p.Position,
                valor = Value(p.Value),
                clube = team.Name,
                imagemclube = team.Logo,
                position = rank,
                num_throw_ins = p.Goals,
                conceded = p.Assists,
                listapaises = countries,
                listaposicao = positions,
            };
        }
    }
}
