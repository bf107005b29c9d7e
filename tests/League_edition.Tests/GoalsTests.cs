/*
 * Tests the highlights, more-apps, rate and news pages by driving their controls as a finger
 * would, then checks what the lists hold and which links Phone.Platform's browser records. Each
 * test calls StandIn.Start before it builds a page. It then waits with StandIn.WaitFor for the
 * page's load to fill a list or change a control before reading ItemsSource. Link checks first
 * count Phone.Platform.OpenedLinks, because that list is static and still holds links opened by
 * earlier tests.
 */
using League_edition.Entities;
using League_edition.Views;
using Microsoft.Maui.Controls;
using Xunit;
using static League_edition.Entities.cEntityGames;

namespace League_edition.Tests;

public class GoalsTests
{
    // A row of the list as its ItemTemplate draws it for the item, and the control of type T in it.
    static T InRow<T>(CollectionView list, object item) where T : Element
    {
        // A fresh row is built on each call rather than taken from the one the list shows, so a
        // click on it acts only through that item's bindings. First throws if the row holds no
        // control of type T.
        var row = (View)list.ItemTemplate.CreateContent();
        row.BindingContext = item;
        return row.GetVisualTreeDescendants().OfType<T>().First();
    }

    static List<Fixture> LoadGoals(out AllGoals page)
    {
        StandIn.Start("SA", "IT");
        page = new AllGoals();
        var list = page.FindByName<CollectionView>("_ListaJogos");
        // The list is filled by the page's load after construction, so ItemsSource is read only
        // once it is no longer null.
        StandIn.WaitFor(() => list.ItemsSource != null);
        return ((IEnumerable<Fixture>)list.ItemsSource).ToList();
    }

    [Fact]
    public void Goals_show_the_highlights_of_both_leagues_newest_first_with_league_flag_date_teams_and_result()
    {
        var goals = LoadGoals(out _);
        var finished = StandIn.Data.Fixtures.Where(f => f.Finished).ToList();
        Assert.Equal(finished.Count, goals.Count);
        Assert.Equal(new[] { "Italy - Serie A", "Premier League" }, goals.Select(g => g.leagueName).Distinct().OrderBy(n => n));
        Assert.All(goals.Where(g => g.liga == "SA"), g => Assert.Equal("italyflag.png", g.contry_img));
        Assert.All(goals.Where(g => g.liga == "PL"), g => Assert.Equal("englandflag.png", g.contry_img));

        var first = goals[0];
        // The expected first row is the finished fixture on the latest Day with the latest Time.
        // For example, two games on that day at 15:00 and 18:00 put the 18:00 one first.
        var f = finished.Where(x => x.Day == finished.Max(y => y.Day)).OrderBy(x => x.Time).Last();
        Assert.Equal(f.Id, first.idgame);
        // The date field is the fixture's day written as dd/MM, then a space, then its Time.
        Assert.Equal(StandIn.Data.DateOf(f).ToString("dd/MM") + " " + f.Time, first._date);
        Assert.Equal(StandIn.Data.Team(f.Home).Name, first.homeTeamName);
        Assert.Equal(StandIn.Data.Team(f.Away).Name, first.awayTeamName);
        Assert.Equal(f.HomeGoals + "-" + f.AwayGoals, first.gameResult);
    }

    [Fact]
    public void The_video_button_opens_the_highlight_link_and_does_nothing_without_one()
    {
        var goals = LoadGoals(out var page);
        var list = page.FindByName<CollectionView>("_ListaJogos");
        var opened = Phone.Platform.OpenedLinks.Count;

        InRow<ImageButton>(list, goals[1]).SendClicked();
        StandIn.WaitFor(() => Phone.Platform.OpenedLinks.Count == opened + 1);
        Assert.Equal(goals[1].Linkvideo, Phone.Platform.OpenedLinks.Last());

        // After an empty link is clicked, the count must still be exactly one above the starting
        // count.
        goals[2].Linkvideo = "";
        InRow<ImageButton>(list, goals[2]).SendClicked();
        // No event marks that nothing was opened, so a fixed pause gives the click time to act
        // before the count is checked.
        Thread.Sleep(200);
        Assert.Equal(opened + 1, Phone.Platform.OpenedLinks.Count);
    }

    [Fact]
    public void A_video_link_that_is_null_or_not_an_address_opens_nothing()
    {
        var goals = LoadGoals(out var page);
        var list = page.FindByName<CollectionView>("_ListaJogos");
        var opened = Phone.Platform.OpenedLinks.Count;
        goals[0].Linkvideo = null;
        // A relative path is not an absolute address, so, like null, it must open nothing.
        goals[1].Linkvideo = "highlights/" + goals[1].idgame;
        InRow<ImageButton>(list, goals[0]).SendClicked();
        InRow<ImageButton>(list, goals[1]).SendClicked();
        Thread.Sleep(200);
        Assert.Equal(opened, Phone.Platform.OpenedLinks.Count);
    }

    [Fact]
    public void Goals_from_a_service_that_drops_the_connection_leave_the_list_empty_stop_the_spinner_and_say_so()
    {
        StandIn.Start();
        // A listener on a free port (port 0) accepts one connection and closes it at once,
        // standing in for a service that drops the connection.
        var service = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        service.Start();
        App._AppDataUrl = "http://127.0.0.1:" + ((System.Net.IPEndPoint)service.LocalEndpoint).Port + "/";
        var page = new AllGoals();
        // Show gives the page its platform part; without it the page's alert would not reach
        // Phone.Platform.Alerts.
        Phone.Platform.Show(new Window(page));
        service.AcceptSocket().Close();
        service.Stop();
        StandIn.WaitFor(() => Phone.Platform.Alerts.Count > 0);
        Assert.Equal("No Data do Display, Please try later", Phone.Platform.Alerts[0].Title);
        // Alerts is static, so the alert is closed here with its cancel button; otherwise later
        // tests would still find it open.
        Phone.Platform.CloseAlert(false);
        Assert.Null(page.FindByName<CollectionView>("_ListaJogos").ItemsSource);
        Assert.False(page.FindByName<ActivityIndicator>("ActivityIndicator2").IsRunning);

        // With no finished game there are no highlights, and the spinner stops as well.
        StandIn.Start();
        var finished = StandIn.Data.Fixtures.Where(f => f.Finished).ToList();
        finished.ForEach(f => f.Finished = false);
        try
        {
            var spinner = new AllGoals().FindByName<ActivityIndicator>("ActivityIndicator2");
            StandIn.WaitFor(() => !spinner.IsRunning);
        }
        finally { finished.ForEach(f => f.Finished = true); }
    }

    [Fact]
    public void More_apps_lists_the_apps_and_a_tap_opens_its_store_page()
    {
        StandIn.Start("SA", "EN");
        var page = new AllApps();
        var list = page.FindByName<CollectionView>("ListNewsGrid");
        StandIn.WaitFor(() => list.ItemsSource != null);
        var apps = ((IEnumerable<cEntityAppSettings>)list.ItemsSource).ToList();
        Assert.Equal(3, apps.Count);
        Assert.Equal(apps[1].App_appname, InRow<Label>(list, apps[1]).Text);

        list.SelectedItem = apps[1];
        // Selecting an app is expected to open the Play Store details address built from that
        // app's App_Package.
        StandIn.WaitFor(() => Phone.Platform.OpenedLinks.LastOrDefault() == "https://play.google.com/store/apps/details?id=" + apps[1].App_Package);
    }

    [Fact]
    public void Rate_opens_from_the_menu_and_its_button_opens_this_apps_store_page()
    {
        StandIn.Start("SA", "PT");
        var main = new MainPage();
        var nav = new NavigationPage(main);
        var menu = main.FindByName<CollectionView>("Listbanner");
        // The tile with cId 11 is the menu entry this test treats as Rate, so the test waits until
        // the menu holds it.
        StandIn.WaitFor(() => ((IEnumerable<cEntityBanner>)menu.ItemsSource).Any(b => b.cId == 11));
        var tile = ((IEnumerable<cEntityBanner>)menu.ItemsSource).First(b => b.cId == 11);
        // Clicking the tile's image button is expected to push PageRate onto the NavigationPage
        // wrapped around main.
        InRow<ImageButton>(menu, tile).SendClicked();
        StandIn.WaitFor(() => nav.CurrentPage is PageRate);

        var rate = (PageRate)nav.CurrentPage;
        var button = rate.FindByName<Button>("_BtRate");
        Assert.Equal(tile.cText, button.Text);
        button.SendClicked();
        // The rate button opens the store page of this app's own package name, as reported by
        // AppInfo.Current.
        StandIn.WaitFor(() => Phone.Platform.OpenedLinks.LastOrDefault() == "https://play.google.com/store/apps/details?id=" + Microsoft.Maui.ApplicationModel.AppInfo.Current.PackageName);
    }

    [Fact]
    public void The_pages_no_menu_opens_build_and_open()
    {
        StandIn.Start("SA", "EN");
        var news = new AllNews();
        var nav = new NavigationPage(news);
        var list = news.FindByName<CollectionView>("ListNewsGrid");
        // The test waits until the list holds news and the view model has stopped refreshing, so
        // the story read next comes from a finished load.
        StandIn.WaitFor(() => list.ItemsSource is System.Collections.IEnumerable items && items.Cast<cEntityNews>().Any() && !((ViewModel.MainViewModel)news.BindingContext).IsRefreshing);
        var story = ((IEnumerable<cEntityNews>)list.ItemsSource).First();
        Assert.False(story.HasError);
        list.SelectedItem = story;
        StandIn.WaitFor(() => Phone.Platform.OpenedLinks.LastOrDefault() == story.NewsLink);

        // Wait blocks until the push completes, so CurrentPage is the new NewsShow when its
        // WebView source is read.
        nav.PushAsync(new NewsShow(story.NewsLink)).Wait();
        Assert.Equal(story.NewsLink, ((UrlWebViewSource)nav.CurrentPage.FindByName<WebView>("navegador").Source).Url);
        nav.PushAsync(new AllStats()).Wait();
        Assert.IsType<AllStats>(nav.CurrentPage);
    }
}
