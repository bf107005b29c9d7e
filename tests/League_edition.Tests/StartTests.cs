using Android.Runtime;
using League_edition.Entities;
using League_edition.ViewModel;
using League_edition.Views;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;
using Xunit;

namespace League_edition.Tests;

public class StartTests : IDisposable
{
    // xunit waits at a test's end for every async void begun under its context; LoadAdds waits on
    // an alert that only a shown window closes, so the page runs with no context, as on the phone
    // where nothing waits for it.
    // As Android starts it: MainApplication -> MauiProgram.CreateMauiApp -> App -> NavigationPage(MainPage).
    static (NavigationPage Nav, MainPage Page) Start(string league, string lang)
    {
        SynchronizationContext.SetSynchronizationContext(null);
        StandIn.Start(league, lang);
        var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        application.OnCreate();
        var app = (App)Microsoft.Maui.MauiApplication.Current!.Application!;
        var nav = (NavigationPage)app.MainPage!;
        return (nav, (MainPage)nav.CurrentPage);
    }

    static T Named<T>(MainPage page, string name) where T : Element => page.FindByName<T>(name);

    static List<cEntityBanner> Tiles(MainPage page)
    {
        var vm = (MainViewModel)page.BindingContext;
        StandIn.WaitFor(() => !vm.IsRefreshing && vm._Bannerax.Count > 0);
        return vm._Bannerax.ToList();
    }

    // A finger on a tile: the tile's ImageButton, drawn from the menu's template with the tile as its BindingContext.
    static void TapTile(MainPage page, int id)
    {
        var view = (View)Named<CollectionView>(page, "Listbanner").ItemTemplate.CreateContent();
        view.BindingContext = Tiles(page).First(t => t.cId == id);
        view.GetVisualTreeDescendants().OfType<ImageButton>().Single().SendClicked();
    }

    public void Dispose()
    {
        // The remote settings stay in App's statics; put back the defaults for the other tests.
        App._AdsSpecial = false;
        App.opc_previsao = App.opc_proximosjogos = App.opc_classifica = App.opc_equipas = App.opc_calendario = 0;
        App.opc_basedados = App.opc_marcadores = App.opc_melhores = App.opc_golos = 0;
        CrossMauiMTAdmob.Current.SetInterstitialLoaded(false);
    }

    [Theory]
    [InlineData("SA", "IT", "Serie A Calcio", "Ultime Notizie", "#009246", "#FFFFFF", "#CE2B37", "icon_it.png")]
    [InlineData("PL", "EN", "Premier League", "Latest News", "#CE1124", "#FFFFFF", "#CE1124", "efllogo.png")]
    public void The_main_page_shows_the_league_name_heading_flag_logo_and_news(string league, string lang,
        string name, string heading, string top, string mid, string bot, string logo)
    {
        var (_, page) = Start(league, lang);
        Assert.Equal(name, Named<Label>(page, "_AppName").Text);
        Assert.Equal(heading, Named<Label>(page, "_TextNews").Text);
        Assert.Equal(new[] { top, mid, bot }, new[] { "_FlagTop", "_FlagMid", "_FlagBot" }
            .Select(f => Named<VisualElement>(page, f).BackgroundColor.ToArgbHex().ToUpperInvariant()));
        Assert.Equal(logo, ((FileImageSource)Named<Image>(page, "_MainLogo").Source).File);
        var vm = (MainViewModel)page.BindingContext;
        StandIn.WaitFor(() => !vm.IsRefreshing && vm._ListNewsShow.Count > 0);
        Assert.All(vm._ListNewsShow, n => Assert.False(n.HasError));
    }

    [Theory]
    [InlineData("BL1", "DE", "This App is no longer available in your Country, Please Uninstall, Thank You")] // banned in every language
    [InlineData("FL1", "FR", "This App Version is no longer available ,Please Update, Thank You")] // version 1.0 is below the minimum: hasadds 3
    public void A_banned_app_or_blocked_version_hides_the_content_and_the_menu_and_says_why(string league, string lang, string message)
    {
        var (_, page) = Start(league, lang);
        Phone.Platform.Show((Window)Microsoft.Maui.MauiApplication.Current!.Application!.CreateWindow(null!));
        StandIn.WaitFor(() => Phone.Platform.Alerts.Count > 0);
        Assert.Equal(("ATENTION", message, "OK"), (Phone.Platform.Alerts[0].Title, Phone.Platform.Alerts[0].Message, Phone.Platform.Alerts[0].Cancel));
        Assert.False(Named<VisualElement>(page, "Mainform").IsVisible);
        Assert.False(Named<VisualElement>(page, "_Navigation").IsVisible);
        Assert.Equal(0, Named<Layout>(page, "StackAds").Count);

        // Once its button is tapped, LoadAdds goes on to the ad checks: no rule, so the banner.
        Phone.Platform.CloseAlert(false);
        StandIn.WaitFor(() => Named<Layout>(page, "StackAds").Count > 0);
        Assert.Empty(Phone.Platform.Alerts);
    }

    [Fact]
    public void Remote_settings_choose_banner_interstitials_or_the_house_ad()
    {
        // SA/IT: no rule, so the banner.
        var (_, page) = Start("SA", "IT");
        StandIn.WaitFor(() => Named<Layout>(page, "StackAds").Count > 0);
        Assert.IsType<MTAdView>(Named<Layout>(page, "StackAds")[0]);
        Assert.False(App._AdsSpecial);
        Assert.False(Named<VisualElement>(page, "StackLocalAds").IsVisible);

        // SA/EN: interstitials armed with the league's options, and the banner as well.
        (_, page) = Start("SA", "EN");
        StandIn.WaitFor(() => App._AdsSpecial && Named<Layout>(page, "StackAds").Count > 0);
        Assert.Equal((1, 1, 0), (App.opc_previsao, App.opc_calendario, App.opc_golos));

        // PL/EN: the house ad replaces the banner, and its tap opens its link.
        (_, page) = Start("PL", "EN");
        StandIn.WaitFor(() => Named<VisualElement>(page, "StackLocalAds").IsVisible);
        Assert.False(Named<VisualElement>(page, "StackAds").IsVisible);
        var ad = Named<ImageButton>(page, "localadsimage");
        Assert.Equal("ads_allapps.png", ((FileImageSource)ad.Source).File);
        ad.SendClicked();
        StandIn.WaitFor(() => Phone.Platform.OpenedLinks.LastOrDefault() == "https://apps.example/league-edition/more");

        // A house ad with no link: its tap tells the user, as a story's does, and the app goes on.
        Phone.Platform.Show((Window)Microsoft.Maui.MauiApplication.Current!.Application!.CreateWindow(null!));
        App._AdsLink = "";
        ad.SendClicked();
        StandIn.WaitFor(() => Phone.Platform.Alerts.Count > 0);
        Assert.Equal(("ATENTION", "Please verify your Internet Browser"), (Phone.Platform.Alerts[0].Title, Phone.Platform.Alerts[0].Message));
        Phone.Platform.CloseAlert(false);
    }

    [Fact]
    public void Settings_that_cannot_be_read_turn_interstitials_off_and_show_no_ad()
    {
        Start("SA", "IT");
        App._AppDataUrl += "no-such-service/";
        App._AdsSpecial = true;
        var page = new MainPage();
        StandIn.WaitFor(() => !App._AdsSpecial);
        Assert.Equal(0, Named<Layout>(page, "StackAds").Count);
        Assert.False(Named<VisualElement>(page, "StackLocalAds").IsVisible);
    }

    [Fact]
    public void Menu_tiles_are_in_the_app_language_and_each_opens_its_page()
    {
        var (nav, page) = Start("SA", "IT");
        var tiles = Tiles(page);
        Assert.Equal(new[] { "Pronostici", "Prossime Partite", "Classifiche", "Squadre" }, tiles.Take(4).Select(t => t.cText));
        var pages = new Dictionary<int, Type>
        {
            [1] = typeof(Predictions), [2] = typeof(NextGames), [3] = typeof(Classification), [4] = typeof(TeamsList),
            [5] = typeof(Jornadas), [6] = typeof(PlayersDatabase), [7] = typeof(TopScorers), [8] = typeof(TopPlayers),
            [9] = typeof(AllGoals), [10] = typeof(AllApps), [11] = typeof(PageRate), [20] = typeof(TopScorersEurope),
        };
        Assert.Equal(pages.Keys.Concat(new[] { 98, 99 }).Order(), tiles.Select(t => t.cId).Order());
        foreach (var (id, type) in pages)
        {
            TapTile(page, id);
            StandIn.WaitFor(() => nav.Navigation.NavigationStack.Count == 2);
            Assert.IsType(type, nav.CurrentPage);
            nav.PopAsync(false).Wait();
        }

        // 99 and 98 scroll the menu to items 9 and 13.
        var scrolled = new List<int>();
        Named<CollectionView>(page, "Listbanner").Handler = new Phone.Platform.ListHandler(); // as the phone gives each list shown
        Named<CollectionView>(page, "Listbanner").ScrollToRequested += (_, e) => scrolled.Add(e.Index);
        TapTile(page, 99);
        TapTile(page, 98);
        Assert.Equal(new[] { 9, 13 }, scrolled);
        Assert.Single(nav.Navigation.NavigationStack);
    }

    [Fact]
    public void With_an_interstitial_loaded_an_armed_tile_opens_its_page_after_the_ad_closes()
    {
        var (nav, page) = Start("SA", "EN");
        StandIn.WaitFor(() => App._AdsSpecial);
        CrossMauiMTAdmob.Current.SetInterstitialLoaded(true);
        TapTile(page, 9); // opc_golos 0: no ad for this tile
        StandIn.WaitFor(() => nav.CurrentPage is AllGoals);
        nav.PopAsync(false).Wait();

        TapTile(page, 1); // opc_previsao 1: the ad shows first
        Thread.Sleep(200);
        Assert.Single(nav.Navigation.NavigationStack);
        Assert.False(App._AdsSpecial);
        CrossMauiMTAdmob.Current.CloseInterstitial();
        StandIn.WaitFor(() => nav.CurrentPage is Predictions);
    }

    [Fact]
    public void Tapping_a_story_opens_its_link_and_a_story_without_link_does_nothing()
    {
        var (_, page) = Start("SA", "IT");
        var vm = (MainViewModel)page.BindingContext;
        StandIn.WaitFor(() => !vm.IsRefreshing && vm._ListNewsShow.Count > 1);
        var list = Named<CollectionView>(page, "ListNewsGrid");
        list.SelectedItem = vm._ListNewsShow[0];
        StandIn.WaitFor(() => Phone.Platform.OpenedLinks.LastOrDefault() == vm._ListNewsShow[0].NewsLink);

        var opened = Phone.Platform.OpenedLinks.Count;
        var story = vm._ListNewsShow[1];
        story.NewsLink = "";
        list.SelectedItem = story;
        Thread.Sleep(200);
        Assert.Equal(opened, Phone.Platform.OpenedLinks.Count);
    }
}
