// The stand-in's data, read from data/*.json. Fixture dates are kept as day offsets from the day
// the server starts, so "today's games" and past rounds stay true whenever it runs.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DataService;

/// <summary>
/// Load reads the five lists once; the server holds the result as a singleton and passes it to
/// every Map* method, whose routes query it in memory. A missing file throws, while a file holding
/// JSON null gives an empty list. Team uses First, so an unknown id throws. SeasonsOf merges
/// fixture seasons with the league's own: fixtures of seasons 3 and 4, plus a current season of 4,
/// give 4, 3.
/// </summary>
public class LeagueData
{
    public List<League> Leagues { get; set; } = new();
    public List<Team> Teams { get; set; } = new();
    public List<Player> Players { get; set; } = new();
    public List<Fixture> Fixtures { get; set; } = new();
    public List<NewsItem> News { get; set; } = new();
    public DateTime Today { get; set; } = DateTime.Today;

    static readonly JsonSerializerOptions Options = new() { PropertyNameCaseInsensitive = true };

    public string Folder { get; set; } = "";

    static List<T> Read<T>(string folder, string name) =>
        JsonSerializer.Deserialize<List<T>>(File.ReadAllText(Path.Combine(folder, name)), Options) ?? new();

    /// <summary>Reads another data file of this folder, for an area that keeps its own data.</summary>
    public List<T> Read<T>(string name) => Read<T>(Folder, name);

    public static LeagueData Load(string folder) => new()
    {
        Folder = folder,
        Leagues = Read<League>(folder, "leagues.json"),
        Teams = Read<Team>(folder, "teams.json"),
        Players = Read<Player>(folder, "players.json"),
        Fixtures = Read<Fixture>(folder, "fixtures.json"),
        News = Read<NewsItem>(folder, "news.json"),
    };

    public DateTime DateOf(Fixture f) => Today.AddDays(f.Day);
    public Team Team(int id) => Teams.First(t => t.Id == id);
    public IEnumerable<Player> PlayersOf(int teamId) => Players.Where(p => p.TeamId == teamId);

    /// <summary>A league's seasons, newest first: its current one and any its fixtures hold.</summary>
    public IEnumerable<int> SeasonsOf(string? league) =>
        Fixtures.Where(f => f.League == league).Select(f => f.Season)
            .Concat(Leagues.Where(l => l.Code == league).Select(l => l.Season))
            .Distinct().OrderByDescending(s => s);
}

public class League
{
    public string Code { get; set; } = "";
    public string Name { get; set; } = "";
    public string Country { get; set; } = "";
    public string Flag { get; set; } = "";
    public int Season { get; set; }
}

public class Team
{
    public int Id { get; set; }
    public string League { get; set; } = "";
    public string Name { get; set; } = "";
    public string Logo { get; set; } = "";
    public string BigLogo { get; set; } = "";
    public decimal Value { get; set; }
    public string ValueDate { get; set; } = "";
    public string Description { get; set; } = "";
    public string Stadium { get; set; } = "";
}

public class Player
{
    public int Id { get; set; }
    public int TeamId { get; set; }
    public int Number { get; set; }
    public string Name { get; set; } = "";
    public string Photo { get; set; } = "";
    public string BirthDate { get; set; } = "";
    public string Country { get; set; } = "";
    public string Position { get; set; } = "";
    public decimal Value { get; set; }
    public int Goals { get; set; }
    public int Assists { get; set; }
    public decimal Rating { get; set; }
}

public class Fixture
{
    public int Id { get; set; }
    public string League { get; set; } = "";
    public int Season { get; set; }
    public int Round { get; set; }
    public int Day { get; set; }
    public string Time { get; set; } = "";
    public int Home { get; set; }
    public int Away { get; set; }
    public bool Finished { get; set; }
    public int HomeGoals { get; set; }
    public int AwayGoals { get; set; }
    public int HomeGoalsHalf { get; set; }
    public int AwayGoalsHalf { get; set; }
    public string? Video { get; set; }
    public Prediction Prediction { get; set; } = new();
    public Dictionary<string, decimal> Odds { get; set; } = new();
    public List<MatchEvent> Events { get; set; } = new();
    /// <summary>Statistics per half ("1", "2"), each with "home" and "away" figures.</summary>
    public Dictionary<string, Dictionary<string, SideStats>> Stats { get; set; } = new();
}

public class Prediction
{
    public int Home { get; set; }
    public int Away { get; set; }
    public int Percent { get; set; }
}

public class MatchEvent
{
    public int Minute { get; set; }
    public string Side { get; set; } = "";
    public int PlayerId { get; set; }
    public string Type { get; set; } = "";
}

public class SideStats
{
    public int Possession { get; set; }
    public int Shots { get; set; }
    public int ShotsOnTarget { get; set; }
    public int Attacks { get; set; }
    public int DangerousAttacks { get; set; }
    public int Saves { get; set; }
    public int Yellow { get; set; }
    public int Red { get; set; }
}

public class NewsItem
{
    public string Lang { get; set; } = "";
    public string Keywords { get; set; } = "";
    public int HoursAgo { get; set; }
    public string Title { get; set; } = "";
    public string Source { get; set; } = "";
    public string Link { get; set; } = "";
    public string? Topic { get; set; }
}
