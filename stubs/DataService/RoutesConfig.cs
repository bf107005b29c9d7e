// The remote app settings the main page asks for (Api/Dados/getips): per league and language,
// from data/config.json, whether the app is banned, whether the asked version is blocked
// (hasadds 3), whether interstitials are on (hasadds 1, with the opc_* options) and which local
// house ad, if any, replaces the banner. A league/language with no rule gets none of these.
namespace DataService;

public static partial class DataServer
{
    public class ConfigRule
    {
        public string League { get; set; } = "";
        public string Lang { get; set; } = "*";
        public bool Banned { get; set; }
        public string? MinVersion { get; set; }
        public bool Interstitials { get; set; }
        public Dictionary<string, int> Options { get; set; } = new();
        public LocalAd? LocalAd { get; set; }
    }

    public class LocalAd
    {
        public string Image { get; set; } = "";
        public string Link { get; set; } = "";
    }

    static readonly string[] OptionNames = { "opc_previsao", "opc_proximosjogos", "opc_classifica", "opc_equipas",
        "opc_calendario", "opc_basedados", "opc_marcadores", "opc_melhores", "opc_golos" };

    static void MapConfig(WebApplication app, LeagueData data)
    {
        var rules = data.Read<ConfigRule>("config.json");
        app.MapGet("/Api/Dados/getips", (string? _App, string? _Lang, string? _Version) =>
        {
            var rule = rules.FirstOrDefault(r => r.League == _App && (r.Lang == "*" || r.Lang == _Lang)) ?? new ConfigRule();
            var blocked = rule.MinVersion != null
                && (!Version.TryParse(_Version, out var asked) || asked < Version.Parse(rule.MinVersion));
            var answer = new Dictionary<string, object?>
            {
                ["isBannned"] = rule.Banned ? 1 : 0,
                ["hasadds"] = blocked ? 3 : rule.Interstitials ? 1 : 0,
                ["haslocalads"] = rule.LocalAd != null ? 1 : 0,
                ["adsimage"] = rule.LocalAd?.Image,
                ["adslink"] = rule.LocalAd?.Link,
            };
            foreach (var name in OptionNames)
                answer[name] = rule.Options.GetValueOrDefault(name);
            return Json(answer);
        });
    }
}
