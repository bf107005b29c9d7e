/*
 * Exercises the player pages through their view models and named controls: the players database
 * with its country, position and name filters, the league and Europe top scorers, top players by
 * rating and position, and the failure and empty-season paths. Each test calls StandIn.Start for a
 * league and language and builds a page, whose construction alone starts its view model's load. It
 * then waits on that view model's busy flag and list and compares the rows with StandIn.Data. A
 * tap is simulated by setting SelectedItem on a CollectionView and waiting until the
 * NavigationPage shows PlayerPage.
 */
using League_edition.Entities;
using League_edition.ViewModel;
using League_edition.Views;
using Xunit;

namespace League_edition.Tests;

public class PlayersTests
{
    /// <summary>
    /// Wraps the page in a NavigationPage so that selections which push a page have a stack to push
    /// onto.
    /// </summary>
    static T Open<T>(out NavigationPage nav) where T : Page, new()
    {
        var page = new T();
        nav = new NavigationPage(page);
        return page;
    }

    /// <summary>
    /// Setting SelectedItem is what opens the player page, so the helper blocks until the current
    /// page is PlayerPage.
    /// </summary>
    static void Tap(CollectionView list, object item, NavigationPage nav)
    {
        list.SelectedItem = item;
        StandIn.WaitFor(() => nav.CurrentPage is PlayerPage);
    }

    /// <summary>
    /// Gathers the text of every Label in the page's visual tree, so a check can find a value
    /// anywhere on the page.
    /// </summary>
    static string[] Labels(Page page) =>
        page.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text).ToArray();

    /// <summary>
    /// Matches on the id as text, as the list rows carry it; Single throws if no player or more
    /// than one matches.
    /// </summary>
    static DataService.Player Data(string id) => StandIn.Data.Players.Single(p => p.Id.ToString() == id);

    [Fact]
    public void Players_database_lists_the_league_narrows_by_country_position_and_name_and_opens_a_player()
    {
        StandIn.Start("SA", "EN");
        var page = Open<PlayersDatabase>(out var nav);
        var vm = (PlayersDatabaseViewModel)page.BindingContext;
        // Players with TeamId up to 6 are the ones counted as this league's players here and in
        // the tests below.
        var league = StandIn.Data.Players.Where(p => p.TeamId <= 6).ToList();
        StandIn.WaitFor(() => !vm._IsRunning && vm.ListViewPlayer.Count > 0);
        Assert.Equal(league.Count, vm.ListViewPlayer.Count);
        Assert.Equal(league.Select(p => p.Country).Distinct().Count(), vm.ListPaises.Count);

        var country = page.FindByName<Picker>("seltip");
        // FindIndex gives -1 if the name is missing, which leaves the picker with no selection
        // instead of filtering.
        country.SelectedIndex = vm.ListPaises.ToList().FindIndex(o => o.cNome == "Spain");
        StandIn.WaitFor(() => !vm._IsRunning && vm.ListViewPlayer.Count == league.Count(p => p.Country == "Spain"));
        var position = page.FindByName<Picker>("seltip1");
        position.SelectedIndex = vm.ListPosicao.ToList().FindIndex(o => o.cNome == "Midfielder");
        var expected = league.Where(p => p.Country == "Spain" && p.Position == "Midfielder").ToList();
        StandIn.WaitFor(() => !vm._IsRunning && vm.ListViewPlayer.Count == expected.Count);
        Assert.All(vm.ListViewPlayer, p => Assert.Equal(("Spain", "Midfielder"), (p.pais, p.posicao)));

        // Types the surname in lower case while the check below expects it in its original case,
        // so the search must match regardless of case.
        page.FindByName<Entry>("_Pesquisa").Text = expected[0].Name.Split(' ')[1].ToLower();
        vm.LoadCommand.Execute(null);
        StandIn.WaitFor(() => !vm._IsRunning && vm.ListViewPlayer.All(p => p.nome.Contains(expected[0].Name.Split(' ')[1])));

        var chosen = vm.ListViewPlayer[0];
        Tap(page.FindByName<CollectionView>("ListViewPlayer"), chosen, nav);
        var shown = Labels(nav.CurrentPage);
        Assert.Contains(chosen.nome, shown);
        Assert.Contains(chosen.clube, shown);
        Assert.Contains(chosen.valor, shown);
        Assert.Contains(chosen.idade, shown);
    }

    [Fact]
    public void A_failed_first_load_can_be_retried_and_a_search_asked_for_during_a_load_runs_after_it()
    {
        StandIn.Start("SA", "EN");
        // The first load runs against an address that does not answer; StandIn.Start is then
        // called again before LoadCommand so that the retry on the same view model can succeed.
        App._AppDataUrl = "http://127.0.0.1:1/";
        var page = Open<PlayersDatabase>(out _);
        var vm = (PlayersDatabaseViewModel)page.BindingContext;
        StandIn.WaitFor(() => !vm._IsRunning);
        StandIn.Start("SA", "EN");
        vm.LoadCommand.Execute(null);
        StandIn.WaitFor(() => !vm._IsRunning && vm.ListViewPlayer.Count > 0);

        var loads = 0;
        // Each Reset notification is counted as one finished load, so the wait below needs both
        // the load already running and the load asked for during it.
        vm.ListViewPlayer.CollectionChanged += (_, e) => { if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) loads++; };
        vm.LoadCommand.Execute(null);
        // The name changes while the first load is running; the second Execute must not be lost,
        // and the final rows must all match the new name.
        vm._PlayerName = "Ricci";
        vm.LoadCommand.Execute(null);
        StandIn.WaitFor(() => loads == 2 && !vm._IsRunning && vm.ListViewPlayer.Count > 0);
        Assert.All(vm.ListViewPlayer, p => Assert.Contains("Ricci", p.nome));
    }

    [Fact]
    public void Top_scorers_are_the_leagues_scorers_best_first_with_rank_goals_and_assists_and_open_a_scorer()
    {
        StandIn.Start("SA", "IT");
        var page = Open<TopScorers>(out var nav);
        var vm = (TopScorersViewModel)page.BindingContext;
        StandIn.WaitFor(() => !vm._Isbusy1);
        var list = vm.ListViewPlayer.ToList();
        Assert.NotEmpty(list);
        // position holds each row's 1-based rank as text, so the first row reads "1", the second
        // "2", and so on.
        Assert.Equal(Enumerable.Range(1, list.Count).Select(i => i.ToString()), list.Select(p => p.position));
        // Rows go by num_throw_ins descending and then by conceded descending; as the next check
        // shows, those fields hold the player's goals and assists.
        Assert.Equal(list.OrderByDescending(p => p.num_throw_ins).ThenByDescending(p => p.conceded), list);
        Assert.All(list, p =>
        {
            // Each row is traced back through playerid to the data: the player must be in the
            // league, must have scored, and must show his goals and assists.
            var d = Data(p.playerid);
            Assert.True(d.TeamId <= 6 && d.Goals > 0);
            Assert.Equal((d.Goals, d.Assists), (p.num_throw_ins, p.conceded));
        });
        var best = StandIn.Data.Players.Where(p => p.TeamId <= 6).Max(p => p.Goals);
        Assert.Equal(best, list[0].num_throw_ins);

        // The selection is cleared on the way, so the next tap opens a page again.
        var scorers = page.FindByName<CollectionView>("ListViewTopPlayer");
        Tap(scorers, list[1], nav);
        StandIn.WaitFor(() => scorers.SelectedItem == null);
        Assert.Contains(list[1].nome, Labels(nav.CurrentPage));
        Assert.Contains(list[1].clube, Labels(nav.CurrentPage));
    }

    [Fact]
    public void Europe_top_scorers_span_both_leagues()
    {
        StandIn.Start("SA", "IT");
        // Only the view model is read, so the page is never placed in a NavigationPage.
        var vm = (TopScorersEuropeVierwModel)new TopScorersEurope().BindingContext;
        StandIn.WaitFor(() => !vm._Isbusy1);
        // Maps each scorer to his team's league, and the distinct set is sorted so it can be
        // compared with PL and SA.
        var leagues = vm.ListViewPlayer.Select(p => StandIn.Data.Team(Data(p.playerid).TeamId).League).Distinct();
        Assert.Equal(new[] { "PL", "SA" }, leagues.OrderBy(l => l));
        Assert.Equal(StandIn.Data.Players.Max(p => p.Goals), vm.ListViewPlayer[0].num_throw_ins);
    }

    [Fact]
    public void Top_players_are_best_rated_of_the_season_by_position_and_open_a_player()
    {
        StandIn.Start("SA", "EN");
        var page = Open<TopPlayers>(out var nav);
        var vm = (TopPlayersViewModel)page.BindingContext;
        StandIn.WaitFor(() => vm.ListViewPlayer.Count > 0 && !vm._Isbusy1);
        // The view model starts on the 2026 season without being told.
        Assert.Equal(2026, vm._Epoca);
        var best = StandIn.Data.Players.Where(p => p.TeamId <= 6).Max(p => p.Rating);
        // Ratings arrive as text with two decimals, so the best rating is formatted the same
        // invariant way before the comparison.
        Assert.Equal(best.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture), vm.ListViewPlayer[0].player_stats);
        Assert.Equal(vm.ListViewPlayer.OrderByDescending(p => decimal.Parse(p.player_stats, System.Globalization.CultureInfo.InvariantCulture)), vm.ListViewPlayer);

        // Each button click refilters by position; the wait holds until every row carries that
        // POSITION, so rows left over from the previous filter keep it waiting.
        foreach (var (button, position) in new[] { ("btnAva", "Attacker"), ("btnDef", "Defender") })
        {
            ((IButtonController)page.FindByName<Button>(button)).SendClicked();
            StandIn.WaitFor(() => !vm._Isbusy1 && vm.ListViewPlayer.All(p => p.POSITION == position));
        }

        var chosen = vm.ListViewPlayer[0];
        Tap(page.FindByName<CollectionView>("ListViewTopPlayer"), chosen, nav);
        // The opened page is bound to the very row object that was selected.
        Assert.Same(chosen, nav.CurrentPage.BindingContext);
        Assert.Contains(chosen.player_name, Labels(nav.CurrentPage));
    }

    [Fact]
    public void A_season_without_figures_gives_an_empty_list()
    {
        StandIn.Start("SA", "EN");
        // Setting _DoLoad starts a load for the current _Epoca; after the season changes to 2019
        // it is set again, and the 2026 rows must then give way to an empty list.
        var vm = new TopPlayersViewModel { _Epoca = 2026 };
        vm._DoLoad = true;
        StandIn.WaitFor(() => !vm.IsBusy && vm.ListViewPlayer.Count > 0);
        vm._Epoca = 2019;
        vm._DoLoad = true;
        StandIn.WaitFor(() => !vm.IsBusy && vm.ListViewPlayer.Count == 0);
    }

    [Fact]
    public void An_unreachable_service_ends_the_load_with_an_empty_list()
    {
        StandIn.Start("SA", "IT");
        // With the data address unreachable, the load must still clear _Isbusy1 and leave
        // ListViewPlayer empty.
        App._AppDataUrl = "http://127.0.0.1:1/";
        var vm = (TopScorersViewModel)new TopScorers().BindingContext;
        StandIn.WaitFor(() => !vm._Isbusy1);
        Assert.Empty(vm.ListViewPlayer);
    }
}
