/*
 * Checks the Predictions page and its PredictionsDetails page for a Serie A day in Italian. On the
 * list page it covers the matches with time, teams, predicted result and odd, the tip and
 * odds-format pickers, and changes of date. It also checks that details open only for matches with
 * statistics, and covers the details page's charts, game lists and navigation buttons. Open builds
 * the page in a NavigationPage and waits for its first load, and PickDate sets the DatePicker and
 * waits for the refresh to end. Picker changes are read back straight from _ListGames, so the
 * tests expect a tip or odds format to be applied without a reload.
 */
using League_edition.ViewModel;
using League_edition.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Xunit;
using static League_edition.Entities.cEntityGames;

namespace League_edition.Tests;

public class PredictionsTests
{
    /// <summary>
    /// Raises the named button's Clicked event through IButtonController, so the page's click
    /// handler runs.
    /// </summary>
    static void Tap(Page page, string name) => ((IButtonController)page.FindByName<Button>(name)).SendClicked();

    /// <summary>The Predictions page as menu tile 1 opens it, after its first load.</summary>
    static (Predictions page, PredictionsViewModel vm, NavigationPage nav) Open()
    {
        StandIn.Start("SA", "IT");
        var page = new Predictions();
        var nav = new NavigationPage(page);
        var vm = (PredictionsViewModel)page.BindingContext;
        // The wait needs a non-empty list, so Open only works when today has matches in the data.
        StandIn.WaitFor(() => !vm.IsRefreshing && vm._ListGames.Count > 0);
        return (page, vm, nav);
    }

    static void PickDate(Predictions page, PredictionsViewModel vm, int days)
    {
        // Setting Date starts the reload, and the wait only checks IsRefreshing, so a day without
        // matches also returns.
        page.FindByName<DatePicker>("calendario").Date = DateTime.Today.AddDays(days);
        StandIn.WaitFor(() => !vm.IsRefreshing);
    }

    [Fact]
    public void A_day_lists_its_matches_with_league_time_teams_prediction_and_odds_and_a_day_without_is_empty()
    {
        var (page, vm, _) = Open();
        var rows = vm._ListGames.ToList();
        Assert.Equal(new[] { "15:00", "18:00", "20:45" }, rows.Select(r => r._time));
        var first = rows[0];
        Assert.Equal(("Serie A", "italyflag.png"), (first.leagueName, first.contry_img));
        Assert.Equal(("Napoli Vesuvio", "Aurora Milano"), (first.homeTeamName, first.awayTeamName));
        // Values are compared as the strings the row exposes: predicted home goals, predicted away
        // goals, the tip and the decimal odd.
        Assert.Equal(("2", "2", "X", "3.61"), (first.casagolosmarcadosAlfa, first.casagolossofridosAlfa, first.previsaoAlfa, first.textodd));

        PickDate(page, vm, 1);
        Assert.Empty(vm._ListGames);
    }

    [Fact]
    public void The_tip_keeps_the_games_it_covers_and_quotes_its_odd_in_the_chosen_format()
    {
        var (page, vm, _) = Open();
        var tip = page.FindByName<Picker>("seltip");
        var odds = page.FindByName<Picker>("selodds");

        tip.SelectedIndex = 1; // Home Win
        var row = Assert.Single(vm._ListGames);
        Assert.Equal(("Roma Tiberina", "1", "3.63"), (row.homeTeamName, row.previsaoAlfa, row.textodd));
        // Format 1 is American odds: the decimal 3.63 gives (3.63 - 1) × 100 = 263, shown with a
        // plus because the odd is 2 or more.
        odds.SelectedIndex = 1;
        Assert.Equal("+263", row.textodd);
        odds.SelectedIndex = 2;
        // Format 2 is fractional: 3.63 - 1 = 2.63, written as 263/100.
        Assert.Equal("263/100", row.textodd);

        tip.SelectedIndex = 4; // Home or Draw: the 1 and the two X games, at the 1X odd
        odds.SelectedIndex = 1;
        Assert.Equal(new[] { "1X", "1X", "1X" }, vm._ListGames.Select(r => r.previsaoAlfa));
        // Odds below 2 turn negative in American form, -100 / (d - 1): for example 1.61 gives
        // -164, and 1.01 gives -10000.
        Assert.Equal(new[] { "-10000", "-164", "-385" }, vm._ListGames.Select(r => r.textodd));

        // A new day with a tip set puts the tip back to All Tips and lists that day.
        PickDate(page, vm, 7);
        Assert.Equal(0, tip.SelectedIndex);
        Assert.Equal(3, vm._ListGames.Count);
        // Row dates are text in dd-MM-yyyy, so the expected date is formatted the same way.
        Assert.All(vm._ListGames, r => Assert.Equal(DateTime.Today.AddDays(7).ToString("dd-MM-yyyy"), r._date));
        Assert.Equal(new[] { "1", "1", "1" }, vm._ListGames.Select(r => r.previsaoAlfa));
    }

    [Fact]
    public void A_match_without_statistics_stays_and_another_opens_its_details()
    {
        var (page, vm, nav) = Open();
        var list = page.FindByName<CollectionView>("ListViewtodaygames");

        PickDate(page, vm, -21); // the first round: no earlier games, so no statistics
        // An idExterno of 0 marks a row without statistics; selecting such a row must leave the
        // root page current.
        Assert.All(vm._ListGames, r => Assert.Equal(0, r.idExterno));
        list.SelectedItem = vm._ListGames[0];
        Assert.Same(page, nav.CurrentPage);

        PickDate(page, vm, -7);
        list.SelectedItem = vm._ListGames[0];
        StandIn.WaitFor(() => nav.CurrentPage is PredictionsDetails);
        // A week before today the first row has statistics, so the selection pushes
        // PredictionsDetails showing the home team's name.
        Assert.Equal("Aurora Milano", nav.CurrentPage.FindByName<Label>("nometeam1").Text);
    }

    [Fact]
    public async Task Details_show_form_averages_games_odds_and_statistics_and_open_table_team_and_game()
    {
        var (page, vm, nav) = Open();
        Fixture game = vm._ListGames[0]; // Napoli Vesuvio (3) - Aurora Milano (1)
        // The details page is built straight from the Fixture and pushed, without a selection, so
        // its view model can be read at once.
        var details = new PredictionsDetails(game);
        await nav.PushAsync(details);
        var stats = (ViewStatAViewModel)details.BindingContext;
        StandIn.WaitFor(() => !stats.IsBusy && stats.ListViewGames.Count > 0);

        Assert.Equal(("Napoli Vesuvio", "Aurora Milano"), (details.FindByName<Label>("nometeam1").Text, details.FindByName<Label>("nometeam2").Text));
        // StartsWith leaves the rest of the label's text unchecked.
        Assert.StartsWith("584", details.FindByName<Label>("_TeamHomeValue").Text);
        Assert.Equal(("2-1", "47%", "49%"), (stats.HomeL1, stats.HomePossesion1, stats.AwayPossesion1));
        Assert.Equal(Colors.Green, stats.BoxHomeL1BackgroundColor);
        Assert.Equal(3, stats.ListViewGames.Count);       // Napoli's home games
        Assert.Equal(2, stats.ListViewGamesAway.Count);   // Aurora's away games
        // The expected text joins a decimal to a string, so it takes the current culture's number
        // format, just as the button text must.
        Assert.Equal(" 1 - " + 1.46m, details.FindByName<Button>("_BtHomeWin").Text);

        Tap(details, "btnodds");
        Assert.True(details.FindByName<VisualElement>("EcrDois").IsVisible);
        StandIn.WaitFor(() => stats.Chart5 != null);
        // The chart values are read only once Chart5 exists; Chart1 holds home, draw and away
        // shares of 33, 0 and 33.
        Assert.Equal(new[] { 33f, 0f, 33f }, stats.Chart1.Entries.Select(e => e.Value));
        // Each chart view shows its chart's entries: the outcome shares under the tip, then all
        // games at half time and the meetings, then home and away games full and half time.
        string Shown(string view) => string.Join(", ", details.FindByName<Microcharts.Maui.ChartView>(view).Chart!.Entries.Select(e => e.Label + " " + e.ValueLabel));
        // The percentages follow from small game counts: 1 of 3 games reads 33, 2 of 3 reads 67
        // and 1 of 2 reads 50.
        Assert.Equal(new[] { "Casa 33, Empate 0, Fora 33", "Casa 0, Empate 33, Fora 33", "Casa 0, Empate 0, Fora 0", "Casa 50, Empate 0, Fora 0", "Casa 0, Empate 67, Fora 0" },
            new[] { "_Chart1", "_Chart2", "_Chart5", "_Chart3", "_Chart4" }.Select(Shown));

        Tap(details, "btnjogos");
        Assert.True(details.FindByName<VisualElement>("EcrTres").IsVisible);
        // AwayGamesBtn switches the first panel from Napoli's home games to its away games, of
        // which there is one.
        Tap(details, "AwayGamesBtn");
        Assert.Equal("Firenze Viola", Assert.Single(stats.ListViewGames).awayTeamName);
        Tap(details, "AwayGamesBtn1");
        Assert.Equal(2, stats.ListViewGamesAway.Count);  // Aurora's home games

        // Each button pushes a page, and popping after each one keeps the details page on top for
        // the next button.
        Tap(details, "btnclassifica");
        StandIn.WaitFor(() => nav.CurrentPage is Classification);
        await nav.PopAsync();
        Tap(details, "AllGamesBtn");
        StandIn.WaitFor(() => nav.CurrentPage is TeamPage);
        await nav.PopAsync();
        details.FindByName<CollectionView>("ListViewGames").SelectedItem = stats.ListViewGames[0];
        StandIn.WaitFor(() => nav.CurrentPage is GameStatistic);

        // Back on the list, a pull to refresh after a tip is picked keeps only that tip's games.
        await nav.PopToRootAsync();
        page.FindByName<Picker>("seltip").SelectedIndex = 1; // Home Win
        vm.LoadCommand.Execute(null);
        StandIn.WaitFor(() => !vm.IsRefreshing);
        Assert.Equal("Roma Tiberina", Assert.Single(vm._ListGames).homeTeamName);
    }

    [Theory]
    [InlineData("FR", "Domicile")]
    [InlineData("DE", "Heim")]
    public void The_second_panels_home_button_lists_the_away_teams_home_games(string lang, string home)
    {
        var (_, vm, _) = Open();
        Fixture game = vm._ListGames[0]; // Aurora Milano away
        // The language changes after the list has loaded but before the details page is built, so
        // only the details page's texts follow it.
        App._AppLang = lang;
        var details = new PredictionsDetails(game);
        var stats = (ViewStatAViewModel)details.BindingContext;
        StandIn.WaitFor(() => !stats.IsBusy && stats.ListViewGamesAway.Count > 0);

        Tap(details, new[] { "HomeGamesBtn1", "AwayGamesBtn1" }.Single(b => details.FindByName<Button>(b).Text == home));
        Assert.NotEmpty(stats.ListViewGamesAway);
        // fora holds the away team's id as text, and every listed game must have that id as
        // idcasa.
        Assert.All(stats.ListViewGamesAway, g => Assert.Equal(int.Parse(game.fora), g.idcasa));
    }
}
