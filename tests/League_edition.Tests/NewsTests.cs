/*
 * Drives MainViewModel's news load for a league and language and checks the resulting
 * _ListNewsShow. It checks the list order, the publisher split out of the header, the weekday
 * shown in the chosen language, the single item for an empty or unreadable feed, and a reload
 * after another league is chosen. Each load goes through LoadCommand and then waits until
 * IsRefreshing is false and the list has items, because the load ends asynchronously.
 */
using League_edition.Entities;
using League_edition.ViewModel;
using Xunit;

namespace League_edition.Tests;

public class NewsTests
{
    /// <summary>
    /// The wait needs at least one item as well as an ended refresh, so even the failure cases must
    /// put one item in the list, as the tests below assert.
    /// </summary>
    static MainViewModel LoadNews(string league, string lang)
    {
        StandIn.Start(league, lang);
        // As MainPage's XAML creates it and its constructor starts it.
        var vm = new MainViewModel { _IsRunning = true };
        vm.LoadCommand.Execute(null);
        StandIn.WaitFor(() => !vm.IsRefreshing && vm._ListNewsShow.Count > 0);
        return vm;
    }

    [Fact]
    public void League_news_come_newest_first_with_publisher_cut_and_weekday_in_language()
    {
        var vm = LoadNews("SA", "IT");
        var news = vm._ListNewsShow.ToList();
        Assert.Equal(3, news.Count);
        Assert.All(news, n => Assert.False(n.HasError));
        // Compares the list's links with the same list sorted by NewsDateDateFormat descending, so
        // any pair out of order fails.
        Assert.Equal(news.OrderByDescending(n => n.NewsDateDateFormat).Select(n => n.NewsLink), news.Select(n => n.NewsLink));
        var first = news[0];
        Assert.Equal("Gazzetta Sportiva", first.NewsPublisher);
        Assert.DoesNotContain("Gazzetta Sportiva", first.NewsHeader);
        Assert.StartsWith("Aurora Milano vince il derby", first.NewsHeader);
        // The first word of NewsShow must match one of these exactly as written, including the
        // trailing dots on two of them.
        string[] italianDays = { "Lunedi", "Martedì", "Mercoledì.", "Giovedì", "Venerdì.", "Sabato", "Domenica" };
        Assert.Contains(first.NewsShow.Split(' ')[0], italianDays);
    }

    [Fact]
    public void An_empty_feed_gives_one_No_Data_item()
    {
        // The stand-in has no news in this league's feed.
        var vm = LoadNews("JP1", "EN");
        var item = Assert.Single(vm._ListNewsShow);
        Assert.True(item.HasError);
        Assert.Equal("No Data", item.HasErrorDesc);
    }

    [Fact]
    public void A_feed_that_cannot_be_read_gives_one_error_item()
    {
        StandIn.Start();
        // Adding a path segment to the data URL points the news at a feed that cannot be read; the
        // error text then only has to differ from the empty-feed text.
        App._AppNewsUrl = App._AppDataUrl + "no-such-feed/";
        var vm = new MainViewModel { _IsRunning = true };
        vm.LoadCommand.Execute(null);
        StandIn.WaitFor(() => !vm.IsRefreshing && vm._ListNewsShow.Count > 0);
        var item = Assert.Single(vm._ListNewsShow);
        Assert.True(item.HasError);
        Assert.NotEqual("No Data", item.HasErrorDesc);
    }

    [Fact]
    public void A_league_with_no_search_of_its_own_gets_the_plain_feed_after_another_leagues_search()
    {
        var vm = LoadNews("PL", "EN");
        Assert.Equal(2, vm._ListNewsShow.Count); // the premierleague search
        // The same view model is reloaded for another league, so the count shows that the earlier
        // league's search is not kept.
        StandIn.Start("FL1", "EN"); // no block covers it: the plain English feed
        vm.LoadCommand.Execute(null);
        StandIn.WaitFor(() => !vm.IsRefreshing && vm._ListNewsShow.Count > 0);
        Assert.Equal(StandIn.Data.News.Count(n => n.Lang == "en"), vm._ListNewsShow.Count);
    }
}
