// Stand-in for the app's outside data services and news feed (they can't be had here): an
// ASP.NET Core server bound to 127.0.0.1. Each answer is computed from the data files in data/
// and the request's query; credentials in the query are not checked.
using System.Reflection;
using System.Text.Json;

namespace DataService;

public static partial class DataServer
{
    public static async Task Main(string[] args)
    {
        var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
        var app = Start(url);
        Console.WriteLine($"Data stand-in listening on {url}");
        await app.WaitForShutdownAsync();
    }

    /// <summary>Starts the server on the given loopback address; port 0 takes a free one.</summary>
    public static WebApplication Start(string url = "http://127.0.0.1:0")
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls(url);
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
        var data = LeagueData.Load(Path.Combine(AppContext.BaseDirectory, "data"));
        builder.Services.AddSingleton(data);
        var app = builder.Build();
        // Each area of the app adds its paths in a Map* method of its own Routes*.cs file.
        foreach (var map in typeof(DataServer).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Where(m => m.Name.StartsWith("Map")))
            map.Invoke(null, new object[] { app, data });
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }

    /// <summary>The base address the server listens on, e.g. http://127.0.0.1:41234/.</summary>
    public static string BaseAddress(this WebApplication app) => app.Urls.First().TrimEnd('/') + "/";

    static IResult Json(object value) => Results.Json(value, new JsonSerializerOptions { PropertyNamingPolicy = null });
}
