// The news feed as RSS, under the paths the app builds: rss, rss/search?q= and
// rss/headlines/section/topic/{topic}; hl picks the language.
using System.Globalization;
using System.Security;
using System.Text;

namespace DataService;

public static partial class DataServer
{
    /// <summary>
    /// Rss matches items on the language before any hyphen in hl (default en), and needs every
    /// query word in keywords or lowercased title; pubDate is HoursAgo back from request time.
    /// </summary>
    static void MapNews(WebApplication app, LeagueData data)
    {
        app.MapGet("/rss", (string? hl) => Rss(data, hl, null, null));
        app.MapGet("/rss/search", (string? q, string? hl) => Rss(data, hl, q, null));
        app.MapGet("/rss/headlines/section/topic/{topic}", (string topic, string? hl) => Rss(data, hl, null, topic));
    }

    static IResult Rss(LeagueData data, string? hl, string? query, string? topic)
    {
        var lang = (hl ?? "en").Split('-')[0].ToLowerInvariant();
        var words = (query ?? "").ToLowerInvariant().Split(new[] { ' ', '+' }, StringSplitOptions.RemoveEmptyEntries);
        var items = data.News.Where(n => n.Lang == lang
            && (topic == null || string.Equals(n.Topic, topic, StringComparison.OrdinalIgnoreCase))
            && words.All(w => n.Keywords.Contains(w) || n.Title.ToLowerInvariant().Contains(w)));
        var now = DateTime.UtcNow;
        var xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?><rss version=\"2.0\"><channel><title>News</title>");
        foreach (var n in items)
            xml.Append("<item><title>").Append(SecurityElement.Escape(n.Title))
               .Append("</title><link>").Append(SecurityElement.Escape(n.Link))
               .Append("</link><pubDate>").Append(now.AddHours(-n.HoursAgo).ToString("R", CultureInfo.InvariantCulture))
               .Append("</pubDate><source>").Append(SecurityElement.Escape(n.Source)).Append("</source></item>");
        xml.Append("</channel></rss>");
        return Results.Content(xml.ToString(), "application/rss+xml", Encoding.UTF8);
    }
}
