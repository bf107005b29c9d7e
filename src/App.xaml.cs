namespace League_edition;

public partial class App : Application
{
    #region - - - - - SPECIFIC SETTINGS - - - - -

    // Language
    public static string _AppLiga { get; set; } = "SA";
    public static string _AppLang { get; set; } = "IT";

    // Images
    public static string _AdsImage { get; set; }
    public static string _AdsLink { get; set; }

    // Logos
    public static string _AppLogo { get; set; }
    public static string _AppMainLogo { get; set; }

    // Backgrounds
    public static Color _ColorBtnSel { get; set; }
    public static Color _ColorBtnUnSel { get; set; }
    public static Color _ColorBtnSelText { get; set; }
    public static Color _ColorBtnUnSelText { get; set; }

    // Flags Background
    public static Color _ColorFlag1 { get; set; }
    public static Color _ColorFlag2 { get; set; }
    public static Color _ColorFlag3 { get; set; }

    // Ads
    public static bool _AdsSpecial { get; set; } = false;
    /// <summary>
    /// This is a plain internal field rather than a property, so it stays inside the assembly and
    /// does not default like the settings above.
    /// </summary>
    internal static int _Pub1;

    #endregion

    #region - - - - - APP SETTINGS (DEFAULT) - - - - -

    // Forecast (0 - Match result / 1 - Goals forecast / 2 - Assists forecast)
    public static int opc_previsao { get; set; } = 0;

    // Next Games (0 - Exclusive games / 1 - All the Leagues)
    public static int opc_proximosjogos { get; set; } = 0;

    // Standings (0 - Total / 1 - Home / 2 - Away / 3 - Form)
    public static int opc_classifica { get; set; } = 0;

    // Clubs (0 - Standings / 1 - Scored / 2 - Conceded / 3 - Saves)
    public static int opc_equipas { get; set; } = 0;

    // Schedule (0 - Matches / 1 - Summary Schedule)
    public static int opc_calendario { get; set; } = 0;

    // Database (0 - Home Team / 1 - Away Team / 2 - HVA)
    public static int opc_basedados { get; set; } = 0;

    // Top Scorers (0 - Goals / 1 - Assists)
    public static int opc_marcadores { get; set; } = 0;

    // Best Players (0 - Best Overall / 1 - Best Attack / 2 - Best Defence)
    public static int opc_melhores { get; set; } = 0;

    // Goals (0 - All The Rounds / 1 - Current Rounds)
    public static int opc_golos { get; set; } = 0;
    #endregion

    // Get XML
    public static int IsformActive { get; set; } = 0;

    // Ads ( true = loads again ad / false = it does not load ad again (Remains on the screen) )
    public static bool _AdsLocal { get; set; } = false;

    /* BASE PARAMETERS */
    public static int _AppHomeId { get; set; } = 0;
    public static int _AppAwayId { get; set; } = 0;
    /// <summary>
    /// Holds a whole-number offset and starts at zero, so times are not shifted until it is set.
    /// </summary>
    public static int _utctime { get; set; } = 0;

    // Services: base addresses of the data services and of the news feed
    public static string _AppDataUrl { get; set; } = "https://webservice.example/";
    public static string _AppNewsUrl { get; set; } = "https://news.google.com/";

    // Ads ID (Android)
    public static string _AppAdsId { get; set; } = "ca-app-pub-0000000000000000/0000000000";
    /// <summary>
    /// The premium banner identifier is kept apart from the regular one so the two ad slots can be
    /// set independently.
    /// </summary>
    public static string _AppAdsIdPremium { get; set; } = "ca-app-pub-0000000000000000/0000000001";

    public App()
    {
        // InitializeComponent must run first so the merged colour and style dictionaries from
        // App.xaml exist before any page that looks them up is built.
        InitializeComponent();

        // The root page is wrapped in a NavigationPage so that later pages can be pushed onto its
        // stack; assigning a bare page would leave no navigation stack to push onto.
        MainPage = new NavigationPage(new MainPage());
    }
}
