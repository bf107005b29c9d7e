using League_edition.Entities;
using League_edition.ViewModel;
using League_edition.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;
using static League_edition.Entities.cEntityGames;

namespace League_edition.Tests;

public class StandingsTests
{
    /// <summary>
    /// Finds the button by its x:Name and raises its click the way a finger would, with no rendered
    /// view needed.
    /// </summary>
    static void Tap(Page page, string name) => ((IButtonController)page.FindByName<Button>(name)).SendClicked();

    static (NextGames page, NextGamesViewmodel vm) NextGames()
    {
        var page = new NextGames();
        var vm = (NextGamesViewmodel)page.BindingContext;
        // The list is read only after the view model has cleared _IsFirstRun.
        StandIn.WaitFor(() => !vm._IsFirstRun);
        return (page, vm);
    }

    /// <summary>Taps the button of a game's row, the row drawn from the list's template.</summary>
    static void TapRow(Page page, Fixture game, string text)
    {
        // Single throws unless the page holds exactly one CollectionView; CreateContent makes a
        // fresh row outside the page, and binding it to the game makes its buttons act on that
        // game.
        var row = (View)page.GetVisualTreeDescendants().OfType<CollectionView>().Single().ItemTemplate.CreateContent();
        row.BindingContext = game;
        ((IButtonController)row.GetVisualTreeDescendants().OfType<Button>().Single(b => b.Text == text)).SendClicked();
    }

    [Fact]
    public void Next_games_list_the_league_games_from_today_on_and_open_a_games_odds_and_stats_and_its_sheet()
    {
        StandIn.Start("SA", "IT");
        var (page, vm) = NextGames();
        // Without the NavigationPage the row taps would have no navigation stack to push onto.
        var nav = new NavigationPage(page);
        var games = vm._ListGames;
        Assert.Equal(new[] { "Napoli Vesuvio", "Roma Tiberina", "Genova Lanterna", "Aurora Milano", "Napoli Vesuvio", "Torino Granata" }, games.Select(g => g.homeTeamName));
        Assert.Equal("Aurora Milano", games[0].awayTeamName);
        // The first round is today and the second a week later; _date begins with the dd-MM-yyyy
        // date followed by a space.
        Assert.All(games.Take(3), g => Assert.StartsWith(DateTime.Today.ToString("dd-MM-yyyy") + " ", g._date));
        Assert.All(games.Skip(3), g => Assert.StartsWith(DateTime.Today.AddDays(7).ToString("dd-MM-yyyy") + " ", g._date));
        Assert.Equal(new[] { "Giornata  4", "Giornata  5" }, games.Select(g => g.resultado).Distinct());
        // Each textresult is a value, a dash and the prediction percent.
        Assert.Equal(new[] { "22 - 41%", "10 - 53%", "11 - 67%" }, games.Take(3).Select(g => g.textresult));
        Assert.Equal(("2", "1"), (games[0].finalgolosmarcadosalfa, games[0].finalgolossofridosalfa)); // played at 15:00
        // Only today's played game has a score; the others show dashes and no bet.
        Assert.All(games.Skip(1), g => Assert.Equal(("-", "-", ""), (g.finalgolosmarcadosalfa, g.finalgolossofridosalfa, g.gameBet)));

        // games[4] is Napoli Vesuvio's second home game, the one in the later round.
        TapRow(page, games[4], "Statistiche/Quote");
        StandIn.WaitFor(() => nav.CurrentPage is PredictionsDetails);
        Assert.Equal("Napoli Vesuvio", nav.CurrentPage.FindByName<Label>("nometeam1").Text);
        Assert.Equal(" 1 - " + StandIn.Data.Fixtures.Single(f => f.Id == games[4].idgame).Odds["1"], nav.CurrentPage.FindByName<Button>("_BtHomeWin").Text);
        // Going back to the list makes the row taps below start from it.
        nav.PopAsync().Wait();

        // A game still to play has no sheet; today's played one opens it.
        TapRow(page, games[1], "Riassunto");
        // No push happened, so the list is still the current page.
        Assert.Same(page, nav.CurrentPage);
        TapRow(page, games[0], "Riassunto");
        StandIn.WaitFor(() => nav.CurrentPage is GameStatistic);
    }

    [Fact]
    public void Next_games_show_the_error_item_when_the_service_fails_kick_offs_in_the_phones_time_and_nothing_after_the_last_game()
    {
        StandIn.Start("XX", "EN");
        var failed = Assert.Single(NextGames().vm._ListGames);
        Assert.Equal("Something went wrong !!!", failed.homeTeamName);

        // Nine hours ahead, today's kick-offs fall on tomorrow.
        StandIn.Start("SA", "EN");
        // Nine hours ahead, the 15:00 kick-off becomes 15 + 9 = 24, which is 00:00 the next day.
        // In English the date starts as yyyy-MM-dd.
        App._utctime = 9;
        try { var first = NextGames().vm._ListGames[0]; Assert.Equal((DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), "00:00"), (first._date[..10], first._time)); }
        finally { App._utctime = 0; }

        // With the stand-in's today eight days back, its last round was yesterday.
        StandIn.Data.Today = DateTime.Today.AddDays(-8);
        // The finally block restores Today so the later tests see the usual rounds.
        try { Assert.Empty(NextGames().vm._ListGames); }
        finally { StandIn.Data.Today = DateTime.Today; }
    }

    [Fact]
    public void Next_games_show_a_prediction_below_ten_percent_and_a_repeated_refresh_lists_each_game_once()
    {
        StandIn.Start("SA", "IT");
        // This is today's SA game with home team 2, which is row 1 of the list.
        var fixture = StandIn.Data.Fixtures.Single(f => f.League == "SA" && StandIn.Data.DateOf(f) == StandIn.Data.Today && f.Home == 2);
        var percent = fixture.Prediction.Percent;
        // A one-digit percent checks that the text reads "10 - 7%" with no padding.
        fixture.Prediction.Percent = 7;
        try
        {
            var (page, vm) = NextGames();
            Assert.Equal(6, vm._ListGames.Count);
            Assert.Equal("10 - 7%", vm._ListGames[1].textresult);

            vm.LoadCommand.Execute(null);
            // Two refreshes back to back must not add the games twice.
            vm.LoadCommand.Execute(null);
            StandIn.WaitFor(() => !vm.IsRefreshing);
            // The pause lets a late second load land, so a doubled list (12) would be caught.
            Thread.Sleep(300);
            Assert.Equal(6, vm._ListGames.Count);
            // Keeps the page, and so its bindings to the view model, alive until the checks are
            // done.
            GC.KeepAlive(page);
        }
        finally { fixture.Prediction.Percent = percent; }
    }

    [Fact]
    public void Standings_are_ordered_by_points_for_total_home_and_away_mark_the_games_teams_and_open_a_team()
    {
        StandIn.Start("SA", "EN");
        var page = new Classification("SA", 3, 1);
        var nav = new NavigationPage(page);
        var vm = (ClassificationViewModel)page.BindingContext;
        // Waits until the refresh is over and all six rows are in, then copies them so later
        // filters don't change the snapshot.
        List<Tables> Table() { StandIn.WaitFor(() => !vm.IsRefreshing && vm.ListViewPlayer.Count == 6); return vm.ListViewPlayer.ToList(); }

        var total = Table();
        Assert.Equal(new[] { 6, 5, 3, 4, 2, 1 }, total.Select(t => t.team.id));
        Assert.Equal(new[] { 7, 6, 6, 4, 3, 3 }, total.Select(t => t.points));
        var genova = total[0];
        // Genova (id 6): 3 played = 2 won + 1 drawn + 0 lost, giving 2 × 3 + 1 = 7 points.
        Assert.Equal((3, 2, 1, 0, 8, 3), (genova.playedGames, genova.won, genova.draw, genova.lost, genova.goalsFor, genova.goalsAgainst));
        // Only three games have been played, so the fourth form letter is null.
        Assert.Equal(("W", "D", "W", null), (genova.result_1, genova.result_2, genova.result_3, genova.result_4));
        Assert.Equal(Colors.Orange, genova.cBgColorGame2);
        // Order() sorts the ids, so the check doesn't depend on table order.
        Assert.Equal(new[] { 1, 3 }, total.Where(t => t.cBgColor == Colors.LightYellow).Select(t => t.team.id).Order());

        Tap(page, "_BtnHome");
        Assert.Equal(new[] { 5, 3, 6, 2, 1, 4 }, Table().Select(t => t.team.id));
        Tap(page, "_BtnAway");
        var away = Table();
        Assert.Equal(new[] { 6, 4, 5, 1, 3, 2 }, away.Select(t => t.team.id));
        // Every away row's games played must equal its wins, draws and losses added up.
        Assert.All(away, t => Assert.Equal(t.playedGames, t.won + t.draw + t.lost));

        // away[1] is team 4, and selecting its row opens that team.
        page.FindByName<CollectionView>("ListViewGames").SelectedItem = away[1];
        StandIn.WaitFor(() => nav.CurrentPage is TeamPage);
        Assert.Equal("Torino Granata", nav.CurrentPage.FindByName<Label>("_TeamName").Text);
        nav.PopAsync().Wait();
        // The games button opens the rounds page.
        Tap(page, "_BtnGames");
        StandIn.WaitFor(() => nav.CurrentPage is Jornadas);
    }

    [Fact]
    public void Teams_list_the_league_clubs_and_a_club_shows_its_games_all_home_away_and_its_players()
    {
        StandIn.Start("SA", "EN");
        var list = new TeamsList();
        var nav = new NavigationPage(list);
        var clubs = list.FindByName<CollectionView>("ListViewPlayer");
        // The clubs are read only once the list has an ItemsSource.
        StandIn.WaitFor(() => clubs.ItemsSource != null);
        var teams = ((IEnumerable<cEntityTeams>)clubs.ItemsSource).ToList();
        Assert.Equal(6, teams.Count);
        Assert.Equal(("Aurora Milano", "team1_big.png", "372.59 M€"), (teams[0].team_name, teams[0].team_big_logo, teams[0].team_value));
        Assert.Equal("Value of players on 2026-12-01", teams[0].team_descri);
        // A card built from the template for teams[1] must show that club's stadium.
        var card = (View)clubs.ItemTemplate.CreateContent();
        card.BindingContext = teams[1];
        Assert.Contains("Stadio del Tevere", card.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text));

        clubs.SelectedItem = teams[0];
        StandIn.WaitFor(() => nav.CurrentPage is TeamPage);
        var page = (TeamPage)nav.CurrentPage;
        var vm = (TeamPageViewModel)page.BindingContext;
        // Waits until the view model is no longer busy and the list has games, then copies it.
        List<Fixture> Games() { StandIn.WaitFor(() => !vm._Isbusy1 && vm.ListViewClubGames.Count > 0); return vm.ListViewClubGames.ToList(); }

        var all = Games();
        Assert.Equal(5, all.Count);
        // Aurora lost 0-3 at home, lost 3-2 away, won 3-0 at home, lost 2-1 away today; the one to come has no letter.
        Assert.Equal(new[] { "L", "L", "W", "L", null }, all.Select(g => g.textodd));
        // A 0-3 home loss shows the score, the bracketed result and a red home colour.
        Assert.Equal(("0 - 3", "(0-3)", Colors.Red), (all[0].gameResult, all[0].textresult, all[0].corcasa));
        // On this page the date is only dd/MM.
        Assert.Equal(DateTime.Today.ToString("dd/MM"), all[3]._date);
        Tap(page, "btnawaygames");
        Assert.Equal(new[] { 4, 10 }, Games().Select(g => g.idgame));
        Tap(page, "btnhomegames");
        // With the home filter on, every game has club 1 as idcasa.
        Assert.All(Games(), g => Assert.Equal(1, g.idcasa));
        // Two filters tapped in quick succession: the list holds the last one's games, once each.
        Tap(page, "btnawaygames");
        Tap(page, "btnhomegames");
        // The pause lets the first filter's load finish too, so if it lands late, the duplicate or
        // wrong games show up.
        Thread.Sleep(300);
        Assert.Equal(all.Where(g => g.idcasa == 1).Select(g => g.idgame), Games().Select(g => g.idgame));

        // A game still to play has no statistics; a played one opens them.
        var games = page.FindByName<CollectionView>("ListViewClubGames");
        // Off the test's context: the alert it awaits waits for a window that this page is not in, and xunit would wait for it.
        Task.Run(() => games.SelectedItem = vm.ListViewClubGames[2]).Wait();
        // With the home filter on, the list holds three home games (0-3, 3-0 and the one to come),
        // so [2] is the unplayed game, and the page must stay put.
        Thread.Sleep(200);
        Assert.IsType<TeamPage>(nav.CurrentPage);
        // [0] is the played 0-3 game, so its statistics open.
        games.SelectedItem = vm.ListViewClubGames[0];
        StandIn.WaitFor(() => nav.CurrentPage is GameStatistic);
        nav.PopAsync().Wait();

        Tap(page, "btnplayers");
        StandIn.WaitFor(() => nav.CurrentPage is TeamPlayers);
        var squad = (TeamPlayersViewModel)nav.CurrentPage.BindingContext;
        StandIn.WaitFor(() => !squad.IsRefreshing && squad.ListViewPlayer.Count > 0);
        // The squad has fourteen players, all from the chosen club.
        Assert.Equal(14, squad.ListViewPlayer.Count);
        Assert.All(squad.ListViewPlayer, p => Assert.Equal("Aurora Milano", p.clube));
        nav.CurrentPage.FindByName<CollectionView>("ListViewPlayer").SelectedItem = squad.ListViewPlayer[0];
        StandIn.WaitFor(() => nav.CurrentPage is PlayerPage);
    }

    [Fact]
    public void A_team_and_a_player_opened_and_left_open_again_on_the_same_tap()
    {
        StandIn.Start("SA", "EN");
        var nav = new NavigationPage(new TeamsList());
        // Setting SelectedItem to the value it already holds raises no selection change, so the
        // second tap opens the page again only if the first selection was cleared.
        void TapTwice(string list, object item, Type opens)
        {
            var rows = nav.CurrentPage.FindByName<CollectionView>(list);
            for (int i = 0; i < 2; i++)
            {
                // Returns to the list before the second tap only.
                if (i == 1) nav.PopAsync().Wait();
                rows.SelectedItem = item;
                StandIn.WaitFor(() => opens.IsInstanceOfType(nav.CurrentPage));
            }
        }
        var clubs = nav.CurrentPage.FindByName<CollectionView>("ListViewPlayer");
        StandIn.WaitFor(() => clubs.ItemsSource != null);
        // Opens the first club twice.
        TapTwice("ListViewPlayer", ((IEnumerable<cEntityTeams>)clubs.ItemsSource).First(), typeof(TeamPage));

        Tap(nav.CurrentPage, "btnplayers");
        StandIn.WaitFor(() => nav.CurrentPage is TeamPlayers);
        var squad = (TeamPlayersViewModel)nav.CurrentPage.BindingContext;
        StandIn.WaitFor(() => !squad.IsRefreshing && squad.ListViewPlayer.Count > 0);
        // Then opens the club's first player twice.
        TapTwice("ListViewPlayer", squad.ListViewPlayer[0], typeof(PlayerPage));
    }

    [Fact]
    public void A_games_video_link_that_is_null_or_not_an_address_says_there_are_no_highlights()
    {
        StandIn.Start("SA", "EN");
        // Builds the team page directly for club 1, with no list in front of it.
        var page = new TeamPage(new cEntityTeams { team_id = 1, team_name = "Aurora Milano" });
        var vm = (TeamPageViewModel)page.BindingContext;
        StandIn.WaitFor(() => !vm._Isbusy1 && vm.ListViewClubGames.Count > 0);
        // The page must be in a shown window for its alert to appear and be closed.
        Phone.Platform.Show(new Window(page));
        // Counts the opened links first, so the final check sees only links opened in the loop.
        var opened = Phone.Platform.OpenedLinks.Count;
        // Neither null nor a relative path is a full address.
        foreach (var link in new[] { null, "highlights/1" })
        {
            var row = (View)page.FindByName<CollectionView>("ListViewClubGames").ItemTemplate.CreateContent();
            row.BindingContext = vm.ListViewClubGames[0];
            // The link is set after binding, and the image button reads it when clicked.
            vm.ListViewClubGames[0].Linkvideo = link;
            row.GetVisualTreeDescendants().OfType<ImageButton>().Single().SendClicked();
            StandIn.WaitFor(() => Phone.Platform.Alerts.Count > 0);
            Assert.Equal("No HighLights Available", Phone.Platform.Alerts[0].Message);
            // Closing the alert lets the next round's alert be Alerts[0].
            Phone.Platform.CloseAlert(false);
        }
        // No link was opened for either value.
        Assert.Equal(opened, Phone.Platform.OpenedLinks.Count);
    }
}
