/*
 * Builds localized menu tiles and loads a news feed for the league in App._AppLiga, exposing both
 * through bindable collections and change-notifying properties. LoadCommand runs ListLastNews,
 * which does nothing until isGoRun has set _IsRunning; the method clears that flag on entry and
 * sets it again once the download and parse either succeed or throw. Feed parameters come from
 * App._AppLiga, App._AppLang and _Theme, the RSS XML becomes cEntityNews entries with a localized
 * weekday sorted newest first, and the result is copied into _ListNewsShow. Errors inside the
 * download and parse become entries with HasError set.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using League_edition.Entities;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Text;
using System.Xml;
using System.Windows.Input;
using Microsoft.Maui.Dispatching;

namespace League_edition.ViewModel
{

    [ObservableObject]
    internal partial class MainViewModel
    {
        

         bool _isbusy1;
         /// <summary>
         /// Like every wrapper property in this class, the setter raises PropertyChanged on each
         /// assignment, even when the new value equals the old one.
         /// </summary>
         public bool _Isbusy1
        {
            set
            {
                _isbusy1 = value;
                this.RaisePropertyChanged(nameof(_Isbusy1));
            }
            get { return _isbusy1; }
        }


         bool isrefreshing;
         /// <summary>
         /// Set true just before the feed request is prepared and false once the finally block has
         /// refilled _ListNewsShow; in between, the collection still holds the previous run's
         /// entries.
         /// </summary>
         public bool IsRefreshing
        {
            set
            {
                isrefreshing = value;
                this.RaisePropertyChanged(nameof(IsRefreshing));
            }
            get { return isrefreshing; }
        }

     /// <summary>
     /// The collection instance is created once and only its contents change: ListLastNews clears
     /// it and re-adds the sorted news, or the error entries, on every completed run.
     /// </summary>
     public ObservableCollection<cEntityNews> _ListNewsShow { get; set; } = new ObservableCollection<cEntityNews>();

         string _titulo;
         /// <summary>
         /// The constructor sets this to China; no other member of this class writes it.
         /// </summary>
         public string _Titulo
        {
            set
            {
                _titulo = value;
                this.RaisePropertyChanged(nameof(_Titulo));
            }
            get { return _titulo; }
        }

         string _theme;
         /// <summary>
         /// An empty string selects league search or the plain feed; any other value is inserted as
         /// a path segment of the topic URL and suppresses the search term.
         /// </summary>
         public string _Theme
        {
            set
            {
                _theme = value;
                this.RaisePropertyChanged(nameof(_Theme));
            }
            get { return _theme; }
        }

         string _find;
         /// <summary>
         /// Recomputed on each ListLastNews run: reset to empty, filled by the league blocks, and
         /// cleared again when a theme is set. A non-empty value becomes the q parameter of the
         /// search URL.
         /// </summary>
         public string _Find
        {
            set
            {
                _find = value;
                this.RaisePropertyChanged(nameof(_Find));
            }
            get { return _find; }
        }

         /// <summary>
         /// Full tile list, 14 entries after each ListLastNews run, in the order the Add calls
         /// give.
         /// </summary>
         public ObservableCollection<cEntityBanner> _Bannerax { get; set; } = new ObservableCollection<cEntityBanner>();
         /// <summary>
         /// Seven-tile subset that holds the same cEntityBanner objects as _Bannerax, not copies.
         /// </summary>
         public ObservableCollection<cEntityBanner> _Banneraxf { get; set; } = new ObservableCollection<cEntityBanner>();

         bool _isrunning;
         /// <summary>
         /// Re-entry gate for ListLastNews: false blocks the method, true lets the next call
         /// through. isGoRun and the end of a completed download set it true; entering ListLastNews
         /// sets it false.
         /// </summary>
         public bool _IsRunning
        {
            set
            {
                _isrunning = value;
                this.RaisePropertyChanged(nameof(_IsRunning));
            }
            get { return _isrunning; }
        }


         bool isconnecting;
         public bool IsConnecting
        {
            set
            {
                isconnecting = value;
                this.RaisePropertyChanged(nameof(IsConnecting));
            }
            get { return isconnecting; }
        }
        /// <summary>
        /// Starting with _IsRunning false means LoadCommand does nothing until isGoRun is called;
        /// the empty _Theme makes the first feed a league search or plain feed.
        /// </summary>
        public MainViewModel()
        {
            _Theme = "";
            _Titulo = "China";
            _IsRunning = false;
            IsRefreshing = false; 
            // The command has no can-execute check, so the _IsRunning test inside ListLastNews is
            // what stops overlapping runs.
            LoadCommand = new Command(ListLastNews);

        }
        public ICommand LoadCommand { get; private set; }
        /// <summary>
        /// PropertyChanged is the event that the ObservableObject attribute generates for this
        /// partial class; the null check skips raising when no handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Opens the gate for one ListLastNews run; call it before executing LoadCommand the first
        /// time.
        /// </summary>
        public void isGoRun()
        {
            _IsRunning = true;
            
        }

        /// <summary>
        /// Declared async void, so the command cannot await it and gets control back at the first
        /// await, the HTTP request. Code before the try block, such as CultureInfo creation, is not
        /// covered by the catch below.
        /// </summary>
        public async void ListLastNews()
        {
            // Returns without any effect when the gate is closed, including while an earlier run
            // is still waiting on the network.
            if (!_IsRunning) return;

            // Closing the gate before the first await keeps a second LoadCommand execution from
            // starting a parallel download and interleaving writes to the same collections.
            _IsRunning = false;

            // Clearing first makes every run rebuild the tiles instead of appending a second set.
            _Bannerax.Clear();
            _Banneraxf.Clear();
            // Captions assigned here are the fallback for any App._AppLang value that no language
            // block below matches exactly; cId values stay the same in every language.
            cEntityBanner i1 = new cEntityBanner();
            i1.cId = 1;
            i1.cImage = "bolacristalbranco.png";
            i1.cText = "Predictions";
            cEntityBanner i2 = new cEntityBanner();
            i2.cId = 2;
            i2.cImage = "estadiobranco.png";
            i2.cText = "Next Games";
            cEntityBanner i3 = new cEntityBanner();
            i3.cId = 3;
            i3.cImage = "classificabranco.png";
            i3.cText = "Classification";
            cEntityBanner i4 = new cEntityBanner();
            i4.cId = 4;
            i4.cImage = "equipasbranco.png";
            i4.cText = "Teams";
            cEntityBanner i5 = new cEntityBanner();
            // The two More tiles, i5 and i7, share image and caption and differ only in cId, 99
            // versus 98.
            i5.cId = 99;
            i5.cImage = "pontosbranco.png";
            i5.cText = "More";
            cEntityBanner i7 = new cEntityBanner();
            i7.cId = 98;
            i7.cImage = "pontosbranco.png";
            i7.cText = "More";

            cEntityBanner i6 = new cEntityBanner();
            i6.cId = 5;
            i6.cImage = "calendariobranco.png";
            i6.cText = "Schedle";
            cEntityBanner i8 = new cEntityBanner();
            i8.cId = 6;
            i8.cImage = "jogadorbranco.png";
            i8.cText = "Database";
            cEntityBanner i9 = new cEntityBanner();
            i9.cId = 7;
            i9.cImage = "topscorer.png";
            i9.cText = "Top Scorers";
            cEntityBanner i10 = new cEntityBanner();
            i10.cId = 8;
            i10.cImage = "bestplayer.png";
            i10.cText = "Top Players";

            cEntityBanner i11 = new cEntityBanner();
            // This Portuguese caption stays for FR, DE and any unmatched language, because only
            // the ES, PT, EN and IT blocks replace i11's text.
            i11.cId = 20;
            i11.cImage = "topscorer.png";
            i11.cText = "todos os golos de 10 ligas";

            cEntityBanner i12 = new cEntityBanner();
            i12.cId = 9;
            i12.cImage = "golo.png";
            i12.cText = "Europe Latest Goals";
            
            cEntityBanner i13 = new cEntityBanner();
            i13.cId = 10;
            i13.cImage = "googleplay.png";
            i13.cText = "All Our Apps";
            cEntityBanner i14 = new cEntityBanner();
            i14.cId = 11;
            i14.cImage = "about.png";
            i14.cText = "About";
            cEntityBanner i31 = new cEntityBanner();
            i31.cId = 14;
            i31.cImage = "ligas.png";
            i31.cText = "Other Leagues";
        
            // The language blocks are independent ifs compared with ==, an ordinal, case-sensitive
            // test, so lowercase es matches none of them and the defaults above stay.
            if (App._AppLang == "ES")
            {
                i1.cText = "Predicciones";
                i2.cText = "Próximos partidos"; 
                i3.cText = "Clasificación"; 
                i4.cText = "Equipos"; 
                i6.cText = "Calendario";
                i8.cText = "Base de datos de jugadores";
                i9.cText = "Mejores goleadores";
                i10.cText = "Clasificación jugadores"; 
                i12.cText = "Europa ultimos Goles"; 
                i13.cText = "Todas Apps ";
                i14.cText = "Califique App"; 
                i5.cText = "More";
                i11.cText = "Todos Los Goles De 10 Ligas";
            }
            if (App._AppLang == "PT")
            {
                i1.cText = "Prógnosticos";
                i2.cText = "Próximos jogos"; 
                i3.cText = "Classificação"; 
                i4.cText = "Clubes"; 
                i6.cText = "Calendario";
                i8.cText = "Base de dados jogadores";
                i9.cText = "Melhores Marcadores";
                i10.cText = "Classificação Jogadores"; 
                i12.cText = "Europa Ultimos Golos"; 
                i13.cText = "Todas Apps";
                i14.cText = "Avalie esta APP"; 
                i5.cText = "More";
                i11.cText = "Todos Os Golos De 10 Ligas";
            }
            if (App._AppLang == "EN")
            {
                i1.cText = "Predictions";
                i2.cText = "Next Games"; 
                i3.cText = "Standings"; 
                i4.cText = "Teams"; 
                i6.cText = "Schedule";
                i8.cText = "Palyers Database";
                i9.cText = "Top Scorers";
                i10.cText = "Best Players"; 
                i12.cText = "Europe Latest Goals"; 
                i13.cText = "All Apps";
                i14.cText = "Rate this APP"; 
                i5.cText = "More";
                i11.cText = "All Goals From 10 Leagues";
            }
            if (App._AppLang == "FR")
            {
                i1.cText = "Pronostics"; 
                i2.cText = "Matchs à venir"; 
                i3.cText = "Classements";  
                i4.cText = "Équipes"; 
                i6.cText = "Calendrier";
                i8.cText = "Base données joueurs";
                i9.cText = "Top Buteurs"; 
                i10.cText = "Meilleurs joueurs"; 
                i12.cText = "Nouvelles"; 
                i13.cText = "Toutes nos APPS";
                i14.cText = "évaluer app"; 
                i5.cText = "More";
            }
            if (App._AppLang == "DE")
            {
                i1.cText = "Prognose";
                i2.cText = "Nächster Spieltag";
                i3.cText = "Tabelle"; 
                i4.cText = "Mannschaften"; 
                i6.cText = "Spiltags";
                i8.cText = "Spielerdatenbank";
                i9.cText = "Torschützenliste";
                i10.cText = "Top Spieler"; 
                i12.cText = "Nachricht"; 
                i13.cText = "Alle unsere Apps";
                i14.cText = "Bewerten Sie diese Anwendung"; 
                i5.cText = "More";
            }
            // Only this block rewrites i7; in every other language it keeps the More caption it
            // was created with.
            if (App._AppLang == "IT")
            {
                i1.cText = "Pronostici";
                i2.cText = "Prossime Partite"; 
                i3.cText = "Classifiche"; 
                i4.cText = "Squadre"; 
                i6.cText = "Calendario";
                i8.cText = "Banca Dati dei Giocatori";
                i9.cText = "Marcatori";
                i10.cText = "Migliori Giocatori"; 
                i12.cText = "Calcio Tutti Gol"; 
                i11.cText = "Marcatori Europa";
                i13.cText = "All Apps";
                i14.cText = "Rate this APP"; 
                i5.cText = "More";
                i7.cText = "More";
            }

            // Display order differs from creation order: i7 comes after i10, and i12 before i11.
            _Bannerax.Add(i1);
            _Bannerax.Add(i2);
            _Bannerax.Add(i3);
            _Bannerax.Add(i4);
            _Bannerax.Add(i5);
            _Bannerax.Add(i6);
            _Bannerax.Add(i8);
            _Bannerax.Add(i9);
            _Bannerax.Add(i10);
            _Bannerax.Add(i7);
            _Bannerax.Add(i12);
            _Bannerax.Add(i11);
            _Bannerax.Add(i13);
            _Bannerax.Add(i14);
            // Because these are the same objects already added to _Bannerax, the two collections
            // always show identical captions for shared tiles.
            _Banneraxf.Add(i6);
            _Banneraxf.Add(i8);
            _Banneraxf.Add(i9);
            _Banneraxf.Add(i10);
            _Banneraxf.Add(i12);
            _Banneraxf.Add(i13);
            _Banneraxf.Add(i14);

            IsRefreshing = true;
            // DateTime.Parse and DateTime.ToString below use the current culture, so this decides
            // how pubDate is read and how the NewsShow date is written. Only EN and ES change it;
            // PT, BR, FR, DE, IT and any other code get pt-BR.
            var culture = new CultureInfo("pt-BR");
            if (App._AppLang == "EN") culture = new CultureInfo("en-US");
            if (App._AppLang == "ES") culture = new CultureInfo("es-ES");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            // _ListNews collects this run's entries and is copied into _ListNewsShow only in the
            // finally block, so _ListNewsShow is not touched while the feed is downloaded and
            // parsed.
            List<cEntityNews> _ListNews = new List<cEntityNews>();
            string url = null ;
            string received_response = null;
            string culturet = null;
            // The league blocks run in order, and a later match overwrites culturet and _Find. For
            // example, PD with ES and an empty theme first gets la liga, then es-ES parameters,
            // and finally _Find becomes EASPORTS. A league no block matches leaves culturet null,
            // and null concatenates as an empty string, and _Find empty, so the plain feed is fetched.
            _Find = "";
            // Each empty-theme block sets both the query parameters and the search term. Example:
            // App._AppLiga BSA gives culturet hl=pt-BR&gl=BR&ceid=PT:PT-150 and _Find brasileirao.
            if (App._AppLiga == "BSA" && _Theme == "")
            {
                culturet = "hl=pt-BR&gl=BR&ceid=PT:PT-150"; _Find = "brasileirao";
            }

            if (App._AppLiga == "PPL" && _Theme == "")
            {
                culturet = "hl=pt-BR&gl=PT&ceid=PT:PT-150"; _Find = "LIGAPORTUGAL";
            }
            if (App._AppLiga == "PSL" && _Theme == "")
            {
                culturet = "hl=pt-BR&gl=PT&ceid=PT:PT-150"; _Find = "LIGA2";
            }
            if (App._AppLiga == "BSB" && _Theme == "")
            {
                culturet = "hl=pt-BR&gl=BR&ceid=PT:PT-150"; _Find = "brasileiraoserieb";
            }
            if (App._AppLiga == "CHI" && _Theme == "")
            {
                culturet = "hl=en-US&gl=CH&ceid=EN:us-150"; _Find = "chinese superleague";
            }
            if (App._AppLiga == "MLS" && _Theme == "")
            {
                culturet = "hl=en-US&gl=US&ceid=EN:us-150"; _Find = "mls";
            }
            if (App._AppLiga == "PL" && _Theme == "")
            {
                culturet = "hl=en-US&gl=EN&ceid=EN:us-150"; _Find = "premierleague";
            }
            if (App._AppLiga == "ELC" && _Theme == "")
            {
                culturet = "hl=en-US&gl=EN&ceid=EN:us-150"; _Find = "efl championship";
            }
            if (App._AppLiga == "EFL1" && _Theme == "")
            {
                culturet = "hl=en-US&gl=EN&ceid=EN:us-150"; _Find = "league one efl";
            }
            if (App._AppLiga == "PD" && _Theme == "")
            {
                culturet = "hl=en-US&gl=EN&ceid=EN:us-150"; _Find = "la liga";
            }
            if (App._AppLiga == "MX1" && _Theme == "")
            {
                culturet = "hl=es-ES&gl=MX&ceid=MX:es-150"; _Find = "ligaMX";
            }
            if (App._AppLiga == "SAP" && _Theme == "")
            {
                culturet = "hl=en-US&gl=SA&ceid=SA:en-150"; _Find = "saudi proleague";
            }

            if (App._AppLiga == "SA" && _Theme == "")
            { culturet = "hl=en-US&gl=IT&ceid=IT:EN-150"; _Find = "seriea calcio"; }

            if (App._AppLiga == "JP1" && _Theme == "")
            {
                culturet = "hl=jp-JP&gl=EN&ceid=JP:en-150"; _Find = "Japan J League";
            }
            if (App._AppLiga == "PD2" && _Theme == "")
            {
                culturet = "hl=en-US&gl=EN&ceid=EN:us-150"; _Find = "LALIGA HYPERMOTION";
            }
            // From here some blocks test the language instead of the theme, so they also fire when
            // a theme is set; for example PD2 with ES switches culturet to Spanish parameters in
            // both modes.
            if (App._AppLiga == "PD2" && App._AppLang == "ES")
            {
                culturet = "hl=es-ES&gl=ES&ceid=ES:es-150"; _Find = "LALIGA HYPERMOTION";
            }
            if (App._AppLiga == "PD" && App._AppLang == "ES")
            {
                culturet = "hl=es-ES&gl=ES&ceid=ES:es-150"; _Find = "la liga";
            }
            // BL1 only gets parameters and a search term for EN or DE; for any other language with
            // an empty theme no block matches and the plain feed is fetched.
            if (App._AppLiga == "BL1" && App._AppLang == "EN")
            {
                culturet = "hl=en-US&gl=ES&ceid=EN:us-150"; _Find = "bundesliga";
            }
            if (App._AppLiga == "BL1" && App._AppLang == "DE")
            {
                culturet = "hl=de-DE&gl=ES&ceid=DE:de-150"; _Find = "bundesliga";
            }

            if (App._AppLiga == "FL1" && App._AppLang == "FR")
            {
                culturet = "hl=fr-FR&gl=FR&ceid=FR:fr-150"; _Find = "ligue 1";
            }

            // With a theme set, these blocks choose the culturet that is appended after the
            // question mark of the topic URL built below.
            if (App._AppLiga == "BSA" && _Theme != "")
            {
                culturet = "hl=pt-BR&gl=BR&ceid=PT:PT-150";
            }

            if (App._AppLiga == "PPL" && _Theme != "")
            {
                culturet = "hl=pt-PT&gl=PT&ceid=PT:PT-150";
            }
            if (App._AppLiga == "PSL" && _Theme != "")
            {
                culturet = "hl=pt-PT&gl=PT&ceid=PT:PT-150";
            }
            if (App._AppLiga == "BSB" && _Theme != "")
            {
                culturet = "hl=pt-BR&gl=BR&ceid=PT:PT-150";
            }
            if (App._AppLiga == "CHI" && _Theme != "")
            {
                culturet = "hl=en-US&gl=CH&ceid=CH:ch-150"; _Find = "chinese superleague";
            }
            if (App._AppLiga == "MLS" && _Theme != "")
            {
                culturet = "hl=en-US&gl=US&ceid=EN:us-150"; _Find = "mls";
            }
            if (App._AppLiga == "PL" && _Theme != "")
            {
                culturet = "hl=en-US&gl=EN&ceid=EN:us-150";
            }
            if (App._AppLiga == "PD" && _Theme != "")
            {
                culturet = "hl=en-US&gl=ES&ceid=ES:us-150";
            }
            if (App._AppLiga == "PD" && App._AppLang == "ES")
            {
                culturet = "hl=es-ES&gl=ES&ceid=ES:es-150"; _Find = "EASPORTS";
            }
            if (App._AppLiga == "ELC" && _Theme != "")
            {
                culturet = "hl=en-US&gl=EN&ceid=EN:us-150"; _Find = "football";
            }
            if (App._AppLiga == "MX1" && _Theme != "")
            {
                culturet = "hl=es-ES&gl=MX&ceid=MX:es-150";
            }
            if (App._AppLiga == "SAP" && _Theme != "")
            {
                culturet = "hl=en-US&gl=SA&ceid=SA:en-150"; _Find = "saudiproleague";
            }

            if (App._AppLiga == "SA" && _Theme != "")
            { culturet = "hl=en-US&gl=IT&ceid=IT:EN-150";
            }
            if (App._AppLiga == "BL1" && _Theme != ""  )
            {
                culturet = "hl=en-US&gl=US&ceid=GE:en-150";
            }
            if (App._AppLiga == "FL1" && _Theme != "" && App._AppLang == "FR")
            {
                culturet = "hl=fr-FR&gl=FR&ceid=FR:fr-150";
            }
            // Italian readers of SA keep _Find seriea calcio from the earlier SA block but get
            // Italian parameters, giving App._AppNewsUrl followed by rss/search?q=seriea
            // calcio&hl=it-IT&gl=IT&ceid=IT:it-150.
            if (App._AppLiga == "SA" && _Theme == "" && App._AppLang == "IT" )
            {
                culturet = "hl=it-IT&gl=IT&ceid=IT:it-150";
            }
            if (App._AppLiga == "BL1" && App._AppLang == "DE" && _Theme != "")
            {
                culturet = "hl=de-DE&gl=ES&ceid=DE:de-150";
            }

            if (App._AppLiga == "PD" && App._AppLang == "ES" && _Theme != "")
            {
                culturet = "hl=es-ES&gl=ES&ceid=ES:es-150";
            }
            if (App._AppLiga == "PD" && App._AppLang == "EN" && _Theme != "")
            {
                culturet = "hl=en-US&gl=ES&ceid=ES:us-150";
            }
            // Default URL, the plain feed; no separator is inserted between App._AppNewsUrl and
            // rss. The two branches below may replace it.
            url = App._AppNewsUrl + "rss?" + culturet;
            if (_Theme != null)
            {
                if (_Theme != "")
                {
                   // Example: _Theme X yields App._AppNewsUrl followed by
                   // rss/headlines/section/topic/X? and culturet. Clearing _Find here is what
                   // keeps the search branch below from replacing this topic URL.
                   url = App._AppNewsUrl + "rss/headlines/section/topic/" + _Theme + "?" + culturet;
                    _Find = "";
                }
            }
            // A non-empty search term wins over the plain feed and is followed by & and culturet,
            // for example rss/search?q=mls&hl=en-US&gl=US&ceid=EN:us-150.
            if(_Find !=null)
            { if (_Find != "")
            url = App._AppNewsUrl + "rss/search?q=" + _Find + "&"+ culturet;}

                try
                {
               
                    // A new HttpClient is created for this call. GetStringAsync throws for a
                    // non-success status or a network failure, and the catch turns that into an
                    // error entry.
                    received_response = await new HttpClient().GetStringAsync(url);

                // The text is turned back into UTF-8 bytes so XmlDocument.Load can read it as a
                // stream; malformed XML makes Load throw an XmlException, handled by the same
                // catch.
                MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(received_response)); ;
                stream.Flush();
                stream.Position = 0;


                // Create a XMLDocument and load the stream into its memory
                XmlDocument doc = new XmlDocument();
                doc.Load(stream);

                XmlElement root = doc.DocumentElement;
                if (root == null)
                {
                    cEntityNews _new = new cEntityNews();
                    _new.NewsHeader = "Error";
                    _ListNews.Add(_new);
                    return;
                 
                }

                // GetElementsByTagName returns every descendant element named channel; within
                // each, only direct child nodes named item become news entries.
                foreach (XmlNode nodeParent in root.GetElementsByTagName("channel"))
                {
                    if (nodeParent.Name == "channel")
                    {

                        foreach (XmlNode node in nodeParent)
                        {
                            if (node.Name == "item")
                            {
                                cEntityNews _new = new cEntityNews();
                                // The indexer returns the first child element with that name, or
                                // null. If title, link, pubDate or source is missing, reading
                                // InnerText throws, and the catch appends an error entry after the
                                // items already parsed.
                                _new.NewsHeader = node["title"].InnerText;
                                _new.NewsLink = node["link"].InnerText;
                                _new.NewsDate = node["pubDate"].InnerText;
                                // NewsDate keeps the pubDate text with these replacements applied,
                                // and that text is what DateTime.Parse reads below; text it cannot
                                // read in the current culture throws a FormatException, handled by
                                // the catch.
                                _new.NewsDate = _new.NewsDate.Replace("Monday", "Seg.");
                                _new.NewsDate = _new.NewsDate.Replace("Tuesday", "Ter.");
                                _new.NewsDate = _new.NewsDate.Replace("Wednesday", "Qua.");
                                _new.NewsDate = _new.NewsDate.Replace("Thursday", "Qui.");
                                _new.NewsDate = _new.NewsDate.Replace("Friday", "Sex.");
                                _new.NewsPublisher = node["source"].InnerText;
                                //convert date to datetime


                                _new.NewsDateDateFormat = DateTime.Parse(_new.NewsDate);
                                // The shown weekday comes from the parsed date, not from the
                                // pubDate text. _DayName is the English DayOfWeek name, and _DayText keeps
                                // it for languages without a table, such as EN.
                                var _Day = _new.NewsDateDateFormat.DayOfWeek;
                                var _DayName = _Day.ToString();
                                var _DayText = _DayName;

                                // BR shares the Portuguese table with PT; at the culture step BR
                                // also falls through to pt-BR.
                                if(App._AppLang == "PT" || App._AppLang == "BR")
                                {
                                    switch (_DayName)
                                    {
                                        case "Monday":
                                            _DayText = "Seg.";
                                            break;

                                        case "Tuesday":
                                            _DayText = "Ter.";
                                            break;

                                        case "Wednesday":
                                            _DayText = "Qua.";
                                            break;

                                        case "Thursday":
                                            _DayText = "Qui.";
                                            break;

                                        case "Friday":
                                            _DayText = "Sex.";
                                            break;

                                        case "Saturday":
                                            _DayText = "Sab.";
                                            break;

                                        case "Sunday":
                                            _DayText = "Dom.";
                                            break;
                                        default:

                                            _DayText = "???";
                                            break;

                                    }
                                
                                }

                                // Like the Portuguese table, each table below maps all seven
                                // DayOfWeek names, so the default branch is not reached with a
                                // parsed date.
                                if (App._AppLang == "ES")
                                {
                                    switch (_DayName)
                                    {
                                        case "Monday":
                                            _DayText = "Lunes";
                                            break;

                                        case "Tuesday":
                                            _DayText = "Martes";
                                            break;

                                        case "Wednesday":
                                            _DayText = "Miércoles.";
                                            break;

                                        case "Thursday":
                                            _DayText = "Jueves.";
                                            break;

                                        case "Friday":
                                            _DayText = "Viernes.";
                                            break;
                                        case "Saturday":
                                            _DayText = "Sabado";
                                            break;

                                        case "Sunday":
                                            _DayText = "Domingo";
                                            break;
                                        default:

                                            _DayText = "???";
                                            break;

                                    }

                                }

                                if (App._AppLang == "IT")
                                {
                                    switch (_DayName)
                                    {
                                        case "Monday":
                                            _DayText = "Lunedi";
                                            break;

                                        case "Tuesday":
                                            _DayText = "Martedì";
                                            break;

                                        case "Wednesday":
                                            _DayText = "Mercoledì.";
                                            break;

                                        case "Thursday":
                                            _DayText = "Giovedì";
                                            break;

                                        case "Friday":
                                            _DayText = "Venerdì.";
                                            break;
                                        case "Saturday":
                                            _DayText = "Sabato";
                                            break;

                                        case "Sunday":
                                            _DayText = "Domenica";
                                            break;
                                        default:

                                            _DayText = "???";
                                            break;

                                    }

                                }
                                if (App._AppLang == "DE")
                                {
                                    switch (_DayName)
                                    {
                                        case "Monday":
                                            _DayText = "Montag";
                                            break;

                                        case "Tuesday":
                                            _DayText = "Dienstag";
                                            break;

                                        case "Wednesday":
                                            _DayText = "Mittwoch";
                                            break;

                                        case "Thursday":
                                            _DayText = "Donnerstag";
                                            break;

                                        case "Friday":
                                            _DayText = "Freitag";
                                            break;
                                        case "Saturday":
                                            _DayText = "Samstag";
                                            break;

                                        case "Sunday":
                                            _DayText = "Sonntag";
                                            break;
                                        default:

                                            _DayText = "???";
                                            break;

                                    }

                                }
                                if (App._AppLang == "FR")
                                {
                                    switch (_DayName)
                                    {
                                        case "Monday":
                                            _DayText = "Lundi";
                                            break;

                                        case "Tuesday":
                                            _DayText = "Mardi";
                                            break;

                                        case "Wednesday":
                                            _DayText = "Mercredi";
                                            break;

                                        case "Thursday":
                                            _DayText = "Jeudi";
                                            break;

                                        case "Friday":
                                            _DayText = "Vendredi";
                                            break;
                                        case "Saturday":
                                            _DayText = "Samedi";
                                            break;

                                        case "Sunday":
                                            _DayText = "Dimanche";
                                            break;
                                        default:

                                            _DayText = "???";
                                            break;

                                    }

                                }


                                // Combines the localized weekday with the parsed date in the
                                // current culture's general format. Example: a Friday item under
                                // PT gives Sex. followed by a space and the date and time in pt-BR
                                // form, day/month/year then hours:minutes:seconds.
                                _new.NewsShow = _DayText + " " + _new.NewsDateDateFormat.ToString();
                                // Removes the publisher name from the headline, then swaps every
                                // hyphen for a period. Example: title Club wins - Gazette with
                                // source Gazette becomes Club wins . with a trailing space. An
                                // empty source makes String.Replace throw an ArgumentException,
                                // handled by the catch.
                                _new.NewsHeader = _new.NewsHeader.Replace(_new.NewsPublisher, "");
                                _new.NewsHeader = _new.NewsHeader.Replace("-",".");
                                _ListNews.Add(_new);
                            }
                        }
                    }
                }

                // OrderByDescending is stable, so entries with equal timestamps keep feed order
                // while the newest item moves first.
                if (_ListNews.Count() > 0)
                {
                    var sortList = _ListNews.OrderByDescending(o => o.NewsDateDateFormat).ToList();
                    _ListNews = sortList;
                }
                else
                {
                    // A feed with no items still yields one entry, flagged with HasError and No
                    // Data and with no headline, link or dates.
                    cEntityNews _new = new cEntityNews();
                    _new.HasError = true;
                    _new.HasErrorDesc = "No Data";
                    _ListNews.Add(_new);

                }
                // Reopening the gate here lets later LoadCommand executions run without another
                // isGoRun call.
                _IsRunning = true;


            }
                catch (Exception ex)
            {
                // The error entry is appended to whatever _ListNews already holds, so a failure
                // midway leaves the earlier items, unsorted, followed by this entry with the full
                // exception text.
                cEntityNews _new = new cEntityNews();
                _new.HasError = true;
                _new.HasErrorDesc = ex.ToString();
                _ListNews.Add(_new);
                _IsRunning = true;

            }
            finally
            {
                // Runs after success, after the catch and after the early return, so _ListNewsShow
                // reflects this run's _ListNews; the collection object itself is kept, so bindings
                // to it stay attached.
                _ListNewsShow.Clear();
                // Items are added one at a time to the existing collection, so bound views get
                // per-item notifications.
                foreach(var i in _ListNews  )
                {
                    _ListNewsShow.Add( i );
                }


                // Ends the refresh indicator only after the new entries are in place.
                IsRefreshing = false;
            }
            IsRefreshing = false;

        }
    }
}
