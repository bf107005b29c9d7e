// Goals and more apps: GetLatestHighLights (finished fixtures with their video links, newest
// first; _League=0 gives every league, a league code only that league) and GetAllApps (the apps
// of data/apps.json).
namespace DataService;

public static partial class DataServer
{
    /// <summary>
    /// Each highlight joins a finished fixture to its league and teams and sorts by date plus
    /// kick-off time; a league code or team id absent from data makes First throw.
    /// </summary>
    static void MapGoals(WebApplication app, LeagueData data)
    {
        app.MapGet("/api/Report/GetLatestHighLights", (string? _League) => Json(HighLights(data, _League)));
        var apps = data.Read<AppEntry>("apps.json");
        app.MapGet("/api/Content/GetAllApps", () => Json(apps.Select(a => new
        {
            App_Package = a.Package, App_appname = a.Name, App_applliga = a.League, App_language = a.Language, App_logo = a.Logo,
        })));
    }

    static IEnumerable<object> HighLights(LeagueData data, string? league) =>
        data.Fixtures
            .Where(f => f.Finished && (string.IsNullOrEmpty(league) || league == "0" || f.League == league))
            .OrderByDescending(f => data.DateOf(f).Add(TimeSpan.Parse(f.Time)))
            .Select(f =>
            {
                var l = data.Leagues.First(x => x.Code == f.League);
                Team home = data.Team(f.Home), away = data.Team(f.Away);
                return new
                {
                    idgame = f.Id, liga = f.League, leagueName = l.Country + " - " + l.Name, contry_img = l.Flag,
                    _date = data.DateOf(f).ToString("dd/MM"), _time = f.Time + ":00",
                    homeTeamName = home.Name, homeTeamName_Logo = home.Logo, awayTeamName = away.Name, awayTeamName_Logo = away.Logo,
                    finalgolosmarcados = f.HomeGoals, finalgolossofridos = f.AwayGoals, Linkvideo = f.Video ?? "",
                };
            });

    class AppEntry
    {
        public string Package { get; set; } = "";
        public string Name { get; set; } = "";
        public string League { get; set; } = "";
        public string Language { get; set; } = "";
        public string Logo { get; set; } = "";
    }
}
