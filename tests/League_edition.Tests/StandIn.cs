// Starts the data stand-in once, in-process on a free loopback port, points the App settings at
// it and installs the phone's platform services. Tests run one at a time: App's settings are static.
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace League_edition.Tests;

public static class StandIn
{
    static WebApplication? _server;

    public static DataService.LeagueData Data => (DataService.LeagueData)_server!.Services.GetService(typeof(DataService.LeagueData))!;

    /// <summary>Starts the stand-in if needed and sets the league and language.</summary>
    public static void Start(string league = "SA", string lang = "IT")
    {
        // xunit waits for every async void started under its context, and a page's alert completes
        // only when a shown window's alert is closed: the app's work runs without that context, as on the phone.
        SynchronizationContext.SetSynchronizationContext(null);
        if (_server == null)
        {
            Phone.Platform.Install();
            _server = DataService.DataServer.Start();
        }
        App._AppDataUrl = DataService.DataServer.BaseAddress(_server);
        App._AppNewsUrl = App._AppDataUrl;
        App._AppLiga = league;
        App._AppLang = lang;
    }

    /// <summary>Waits until the condition holds, as the screen would after a load.</summary>
    public static void WaitFor(Func<bool> condition, int milliseconds = 5000)
    {
        var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (!condition())
        {
            if (DateTime.UtcNow > end) throw new TimeoutException("condition not met in time");
            Thread.Sleep(20);
        }
    }
}
