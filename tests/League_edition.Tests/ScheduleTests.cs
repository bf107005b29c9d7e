/*
 * Tests the schedule pages: Jornadas with its round chips and games, GameStatistic for one match,
 * PlayresOfWeek and TeamOfWeek for a round, and ScheduleGames. Controls are reached by name
 * through reflection on the page's fields, public or not. Each test calls StandIn.Start for Serie
 * A in Italian, builds a page, waits on its CollectionView items or label texts, and compares them
 * with StandIn.Data. Taps are made by setting SelectedItem or calling SendClicked. Pushed pages
 * are then read from the NavigationPage's CurrentPage or, for TeamOfWeek, from its modal stack.
 */
using System.Reflection;
using League_edition.Entities;
using League_edition.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Xunit;
using static League_edition.Entities.cEntityGames;

namespace League_edition.Tests;

public class ScheduleTests
{
    // A control the page names (x:Name, or a field of the page built in code).
    static T Named<T>(Page page, string name) where T : class =>
        (T)page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)!.GetValue(page)!;

    /// <summary>
    /// A null ItemsSource counts as an empty list, so waits can poll before the page has bound
    /// anything.
    /// </summary>
    static List<T> Items<T>(Page page, string list) => ((IEnumerable<T>?)Named<CollectionView>(page, list).ItemsSource ?? new List<T>()).ToList();

    static string[] Texts(Layout layout) => layout.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text).ToArray();

    /// <summary>Jornadas as the menu opens it, once its calendar and the current round's games are in.</summary>
    static (Jornadas page, NavigationPage nav) OpenSchedule()
    {
        StandIn.Start("SA", "IT");
        // Built for App._AppLiga; the tests expect the league set by StandIn.Start, SA, since they
        // compare with SA fixtures.
        var page = new Jornadas(App._AppLiga);
        var nav = new NavigationPage(page);
        // The longer wait limit covers loading both the calendar and the current round's games
        // before the page stops being busy.
        StandIn.WaitFor(() => Items<Fixture>(page, "ListViewGames1").Count > 0 && !page.IsBusy, 15000);
        return (page, nav);
    }

    static List<Fixture> PickRound(Jornadas page, int round)
    {
        // Single fails if the calendar lacks the round or lists it twice.
        var chip = Items<cEntityLeagueCalendar>(page, "Listbanner").Single(c => c.games_day == round);
        Named<CollectionView>(page, "Listbanner").SelectedItem = chip;
        // All is also true for an empty list, so the !IsBusy part keeps the wait from ending
        // before the round's games are in.
        StandIn.WaitFor(() => Items<Fixture>(page, "ListViewGames1").All(f => f.matchday == round) && !page.IsBusy, 10000);
        return Items<Fixture>(page, "ListViewGames1");
    }

    [Fact]
    public void Schedule_shows_the_current_round_then_another_rounds_games_with_scores_and_a_finished_game_opens_its_sheet()
    {
        var (page, nav) = OpenSchedule();
        var data = StandIn.Data;
        var calendar = Items<cEntityLeagueCalendar>(page, "Listbanner");
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, calendar.Select(c => c.games_day));
        // Only the current round's chip, round 4, has a white background.
        Assert.Equal(new[] { 4 }, calendar.Where(c => c.bgcolor == Colors.White).Select(c => c.games_day));
        Assert.Equal("Giornata(4)", Named<Label>(page, "_TextForm").Text);
        // The chip template is built by hand and bound to round 4 to check its two labels: the
        // round number and its first game's date as dd/MM.
        var chip = (View)Named<CollectionView>(page, "Listbanner").ItemTemplate.CreateContent();
        chip.BindingContext = calendar[3];
        Assert.Equal(new[] { "4", data.DateOf(data.Fixtures.First(f => f.League == "SA" && f.Round == 4)).ToString("dd/MM") },
            chip.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text));
        var today = Items<Fixture>(page, "ListViewGames1");
        Assert.Equal(data.Fixtures.Where(f => f.League == "SA" && f.Round == 4).Select(f => f.Id), today.Select(g => g.idgame));
        // Each row's colours are only required to differ, not to match set values.
        Assert.All(today, g => Assert.NotEqual(g.cBgColor, g.cFrColor));

        var games = PickRound(page, 2);
        var expected = data.Fixtures.Where(f => f.League == "SA" && f.Round == 2).ToList();
        // Rows must match the data's fixtures for the round in the same order, by id, home team
        // name and final goals.
        Assert.Equal(expected.Select(f => (f.Id, data.Team(f.Home).Name, f.HomeGoals, f.AwayGoals)),
            games.Select(g => (g.idgame, g.homeTeamName, g.finalgolosmarcados, g.finalgolossofridos)));
        Assert.Equal(data.DateOf(expected[0]).ToString("dd/MM"), games[0]._date);
        // games_percentprev is the prediction's percentage with a percent sign added.
        Assert.Equal(expected[0].Prediction.Percent + "%", games[0].games_percentprev);

        // The second wait checks that the sheet filled in that fixture's home team, because the
        // page can be current before its data arrives.
        Named<CollectionView>(page, "ListViewGames1").SelectedItem = games[1];
        StandIn.WaitFor(() => nav.CurrentPage is GameStatistic);
        StandIn.WaitFor(() => Named<Label>(nav.CurrentPage, "_NomeCasa").Text == data.Team(expected[1].Home).Name);
    }

    [Fact]
    public void A_finished_games_sheet_has_header_lineups_by_formation_substitutes_with_values_events_and_period_figures()
    {
        StandIn.Start("SA", "IT");
        var data = StandIn.Data;
        var f = data.Fixtures.First(x => x.Id == 1);
        // Built from a fixture id alone, with no NavigationPage; a non-empty totalsubuseText1 is
        // taken as the end of its load.
        var page = new GameStatistic(f.Id);
        StandIn.WaitFor(() => Named<Label>(page, "totalsubuseText1").Text != "", 5000);

        Assert.Equal(data.Team(f.Home).Name, Named<Label>(page, "_NomeCasa").Text);
        Assert.Equal(data.Team(f.Away).Name, Named<Label>(page, "_NomeFora").Text);
        Assert.Equal($"{f.HomeGoals}-{f.AwayGoals}", Named<Label>(page, "_Resultado").Text);
        Assert.Equal($"({f.HomeGoalsHalf}-{f.AwayGoalsHalf})", Named<Label>(page, "_Resultadoi").Text);
        // This fixture's home formation must read 4-4-2.
        Assert.Equal("4-4-2", Named<Label>(page, "hometatic").Text);

        // On the pitch: home rows keeper to attack, then the away rows attack to keeper.
        string[] Rows(string half) => Named<StackLayout>(page, half).Children.OfType<Grid>()
            .Select(g => string.Join(",", g.Children.OfType<Label>().Where(l => Grid.GetRow(l) == 2).Select(l => l.Text))).ToArray();
        // A Number of 11 or below counts as a starter, and each line lists its players by
        // ascending number.
        string Line(int team, string position) => string.Join(",", data.PlayersOf(team).Where(p => p.Number <= 11 && p.Position == position).OrderBy(p => p.Number).Select(p => p.Name));
        string[] home = { Line(f.Home, "Goalkeeper"), Line(f.Home, "Defender"), Line(f.Home, "Midfielder"), Line(f.Home, "Attacker") };
        string[] away = { Line(f.Away, "Attacker"), Line(f.Away, "Midfielder"), Line(f.Away, "Defender"), Line(f.Away, "Goalkeeper") };
        Assert.Equal(home, Rows("defensehome"));
        // Away rows are also reversed left to right, so their names read in descending number
        // order.
        Assert.Equal(away.Select(r => string.Join(",", r.Split(',').Reverse())), Rows("defensehome2"));

        var starters = data.PlayersOf(f.Home).Where(p => p.Number <= 11).ToList();
        // Values are held in millions, so the sum is scaled by 1,000,000 and grouped in the
        // current culture: 2.5 and 3 give 5,500,000€ where the comma is the group separator.
        Assert.Equal((starters.Sum(p => p.Value) * 1_000_000m).ToString("#,#.#") + "€", Named<Label>(page, "totalinitialText").Text);
        // Only the substitute who came on is listed, with his value as the total.
        var sub = data.Players.Single(p => p.TeamId == f.Home && f.Events.Any(e => e.PlayerId == p.Id && e.Type == "Substitution - In"));
        var subs = Texts(Named<StackLayout>(page, "subleft"));
        Assert.Equal(new[] { sub.Number.ToString(), sub.Name }, subs.Take(2));
        Assert.Equal(4, subs.Length);
        Assert.Equal((sub.Value * 1_000_000m).ToString("#,#.#") + "€", Named<Label>(page, "totalsubuseText").Text);

        var events = Texts(Named<StackLayout>(page, "stackhistory"));
        // Spaces are removed from the scorer's name to match the event line.
        var scorer = data.Players.Single(p => p.Id == f.Events[0].PlayerId).Name.Replace(" ", "");
        // The history opens with the first half's header, then the running score with the scorer,
        // then the minute with an apostrophe.
        Assert.Equal(new[] { "1 TEMPO", "0-1 " + scorer, f.Events[0].Minute + "'" }, events.Take(3));
        Assert.Contains("2 TEMPO", events);

        // Clicks a figures button and waits for home possession, averaged over the chosen halves
        // and rounded, and away attacks, summed over them; a null half means both halves. For
        // example, 45 and 48 average 46.5, which Math.Round turns into 46 because it rounds halves
        // to the even number.
        void Figures(string button, string? half)
        {
            Named<Button>(page, button).SendClicked();
            var stats = f.Stats.Where(s => half == null || s.Key == half).Select(s => s.Value).ToList();
            var possession = Math.Round(stats.Average(s => s["home"].Possession)) + "%";
            var attacks = stats.Sum(s => s["away"].Attacks).ToString();
            StandIn.WaitFor(() => Named<Label>(page, "casaposse").Text == possession && Named<Label>(page, "ForaTotAtaque").Text == attacks);
        }
        Figures("btnstat", null);
        Figures("btnparte1", "1");
        Figures("btnparte2", "2");
        // btngame after the two halves checks that the whole-game figures come back.
        Figures("btngame", null);
    }

    [Fact]
    public void A_sheet_that_cannot_be_loaded_stops_the_spinner_and_says_so()
    {
        StandIn.Start("SA", "IT");
        // With the data address unreachable, the sheet's load fails.
        App._AppDataUrl = "http://127.0.0.1:1/";
        var page = new GameStatistic(1);
        // Showing the page in a window lets its alert reach Phone.Platform.Alerts.
        Phone.Platform.Show(new Window(page));
        StandIn.WaitFor(() => Phone.Platform.Alerts.Count > 0);
        // Both values are read before the alert closes, so the checks see the state while the
        // alert is open.
        var (title, running) = (Phone.Platform.Alerts[0].Title, Named<ActivityIndicator>(page, "ActivityIndicator2").IsRunning);
        Phone.Platform.CloseAlert(false);
        Assert.Equal("Alert", title);
        Assert.False(running);
    }

    [Fact]
    public void A_game_without_lineups_shows_the_header_alone()
    {
        StandIn.Start("SA", "IT");
        // An unfinished fixture has no lineup, so only the header labels get filled.
        var f = StandIn.Data.Fixtures.First(x => !x.Finished);
        var page = new GameStatistic(f.Id);
        StandIn.WaitFor(() => Named<Label>(page, "_NomeCasa").Text == StandIn.Data.Team(f.Home).Name);
        Assert.Equal("-", Named<Label>(page, "_Resultado").Text);
        // hometatic stays null, not empty, when there is no lineup.
        Assert.Null(Named<Label>(page, "hometatic").Text);
        Assert.Empty(Named<StackLayout>(page, "defensehome").Children.OfType<Grid>());
        Assert.Empty(Named<StackLayout>(page, "initialleft").Children);
        Assert.Empty(Named<StackLayout>(page, "stackhistory").Children);
    }

    [Fact]
    public void Players_and_team_of_a_played_round_list_its_best_rated_and_an_unplayed_round_has_none()
    {
        var (page, nav) = OpenSchedule();
        var data = StandIn.Data;
        PickRound(page, 3);
        // The home and away team names of every round 3 fixture; each listed player and the keeper
        // must belong to one of them.
        var teams = data.Fixtures.Where(f => f.League == "SA" && f.Round == 3).SelectMany(f => new[] { f.Home, f.Away })
            .Select(t => data.Team(t).Name).ToList();

        Named<Button>(page, "btnplayers").SendClicked();
        StandIn.WaitFor(() => nav.CurrentPage is PlayresOfWeek);
        var best = nav.CurrentPage;
        StandIn.WaitFor(() => Items<cEntityTopPlayers>(best, "ListViewTopPlayer").Count > 0);
        var players = Items<cEntityTopPlayers>(best, "ListViewTopPlayer");
        Assert.Equal("Giornata 3", Named<Label>(best, "_TextForm").Text);
        Assert.All(players, p => Assert.Contains(p.team_name, teams));
        // Ratings are text, parsed in the invariant culture, and must already be in descending
        // order.
        Assert.Equal(players.Select(p => decimal.Parse(p.player_stats, System.Globalization.CultureInfo.InvariantCulture)).OrderByDescending(r => r),
            players.Select(p => decimal.Parse(p.player_stats, System.Globalization.CultureInfo.InvariantCulture)));
        // The first two rows are White and then WhiteSmoke.
        Assert.Equal(new[] { Colors.White, Colors.WhiteSmoke }, players.Take(2).Select(p => p.cBgColor));
        // The row template is built by hand and bound to the second player; its only button must
        // open PlayerPage bound to that player.
        var row = (View)Named<CollectionView>(best, "ListViewTopPlayer").ItemTemplate.CreateContent();
        row.BindingContext = players[1];
        row.GetVisualTreeDescendants().OfType<Button>().Single().SendClicked();
        StandIn.WaitFor(() => nav.CurrentPage is PlayerPage p && p.BindingContext == players[1]);

        Named<Button>(page, "btnequipaj").SendClicked();
        // TeamOfWeek is shown modally, so it is found on the modal stack and not as CurrentPage.
        StandIn.WaitFor(() => nav.Navigation.ModalStack.LastOrDefault() is TeamOfWeek);
        var team = nav.Navigation.ModalStack.Last();
        StandIn.WaitFor(() => !string.IsNullOrEmpty(Named<Label>(team, "AvcLeftName").Text), 5000);
        Assert.Equal("Squadra Giornata 3", Named<Label>(team, "_TextForm").Text);
        // Finds the player shown in a name label and club label pair by matching both, and returns
        // his position.
        string Position((string name, string club) slot) => data.Players.Single(p => p.Name == Named<Label>(team, slot.name).Text
            && data.Team(p.TeamId).Name == Named<Label>(team, slot.club).Text).Position;
        Assert.Equal(new[] { "Goalkeeper", "Defender", "Midfielder", "Attacker" },
            new[] { ("KeeperName", "KeeperTeam"), ("DefLeftName", "DefLeftTeam"), ("MedLeftName", "MedLefTeam"), ("AvcLeftName", "AvcLefTeam") }.Select(Position));
        Assert.Contains(Named<Label>(team, "KeeperTeam").Text, teams);

        // Its "no results" alert waits for a window that this page is not in: nothing must wait for the page's load.
        SynchronizationContext.SetSynchronizationContext(null);
        // Round 5 is unplayed; ItemsSource being set marks the end of the load, and the list must
        // then be empty.
        var unplayed = new PlayresOfWeek(5, "SA", 2026);
        StandIn.WaitFor(() => Named<CollectionView>(unplayed, "ListViewTopPlayer").ItemsSource != null);
        Assert.Empty(Items<cEntityTopPlayers>(unplayed, "ListViewTopPlayer"));
    }

    [Fact]
    public void ScheduleGames_lists_the_first_round_and_opens_the_players_of_the_week()
    {
        StandIn.Start("SA", "IT");
        // ScheduleGames opens on round 1 without a round being picked.
        var page = new ScheduleGames();
        var nav = new NavigationPage(page);
        StandIn.WaitFor(() => Items<Fixture>(page, "ListViewGames1").Count > 0 && Items<cEntityLeagueCalendar>(page, "Listbanner").Count > 0);
        Assert.All(Items<Fixture>(page, "ListViewGames1"), g => Assert.Equal(1, g.matchday));
        // Each row's predicted score reads home-away, and its text colour differs from its background.
        var predicted = StandIn.Data.Fixtures.ToDictionary(f => f.Id, f => f.Prediction);
        // The predictions are keyed by fixture id, so each row finds its own prediction.
        Assert.All(Items<Fixture>(page, "ListViewGames1"), g => Assert.Equal($"{predicted[g.idgame].Home}-{predicted[g.idgame].Away}", g.gameResult));
        Assert.All(Items<Fixture>(page, "ListViewGames1"), g => Assert.NotEqual(g.cBgColor, g.cFrColor));
        // The season picker's SelectedItem is the string "2026".
        Assert.Equal("2026", Named<Picker>(page, "epocas").SelectedItem);

        Named<Button>(page, "btnplayers").SendClicked();
        StandIn.WaitFor(() => nav.CurrentPage is PlayersWeek);
        // The week page shows the round number as text.
        Assert.Equal("1", Named<Label>(nav.CurrentPage, "_GamesDay").Text);
    }
}
