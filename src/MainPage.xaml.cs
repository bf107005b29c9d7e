/*
 * Builds the app's start page. The constructor styles the page for the league code in
 * App._AppLiga: it sets the status bar, the shared App colour and logo fields and the page's
 * title, then sets the news heading from App._AppLang. It also starts LoadAdds, which fetches
 * settings from App._AppDataUrl that can hide the page, enable interstitial gating, or choose
 * between a local image ad and a CrossMauiMTAdmob banner. A menu tap stores its target in
 * _FormToOpen and either pushes that page at once or shows an interstitial first, so that
 * Current_OnInterstitialClosed pushes the page afterwards. News items open their link in the
 * system browser.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using League_edition.Entities;
using League_edition.ViewModel;
using League_edition.Views;
using Newtonsoft.Json;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;
using Plugin.MauiMTAdmob.Extra;
using System;
using System.Net.Http;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace League_edition
{
    public partial class MainPage : ContentPage
    {
        int count = 0;
        /// <summary>
        /// Controls the banner retry in Ads_AdsFailedToLoad. At 0 one rebuild of the banner is
        /// still allowed. A successful load or the first failure sets it to 1, after which failures
        /// no longer rebuild.
        /// </summary>
        int _AdsCount = 0;
        /// <summary>
        /// The page a menu tap asked for, kept between the tap and the interstitial's closed or
        /// failed event. The ad handlers have no other way to know where to go. The values match
        /// the tile ids: 1 to 9 and 20.
        /// </summary>
        int _FormToOpen = 0;

        /// <summary>
        /// Every step runs synchronously except LoadAdds, which returns at its first await. The
        /// later styling code therefore runs before the server settings arrive. Until then
        /// App._AdsSpecial and the opc_ flags keep whatever values they already had.
        /// </summary>
        public MainPage()
        {
            // Must run first: it creates the named XAML elements (_TextNews, _AppName,
            // _Navigation, the flag boxes) and sets BindingContext, and every line below uses
            // them.
            InitializeComponent();

            // Called without await, because the constructor cannot be async. Its network call and
            // the UI changes that depend on it finish later on the UI thread. Exceptions are
            // caught inside LoadAdds, so they never reach this constructor.
            LoadAdds();

            // The as-cast gives null when the XAML sets no MainViewModel. In that case no data
            // load starts and the page shows only its styling.
            var viewModel = BindingContext as MainViewModel;
            if (viewModel != null)
            {
                // _IsRunning is set before LoadCommand runs, so the running state is already on
                // when the command starts.
                viewModel._IsRunning = true;
                viewModel.LoadCommand.Execute(null);
            }

            // Default heading. A league branch below may replace it, and the language checks
            // further down may replace it again.
            _TextNews.Text = "Latest News";

            // Stores the device's offset from UTC as whole hours in App._utctime. TimeSpan.Hours
            // drops the minutes. A device at UTC+05:30 gives 5, and one at UTC-03:00 gives -3.
            DateTime _Local = DateTime.Now;
            DateTime _Utc = _Local.ToUniversalTime();
            var offset = _Local - _Utc;
            App._utctime = offset.Hours;


            // Each league block below follows one pattern. It adds a status bar behaviour, writes
            // the selected and unselected button colours, the three flag colours and the logo
            // names into static App fields, and colours the page's title, news heading and
            // navigation bar. The App values stay after this page is gone. No code here resets
            // them, so a code matching no block leaves whatever they held before.
            if (App._AppLiga == "SAP")
            {

                // The behaviour is added to the page's own Behaviors collection, so the status bar
                // colour applies while this page is active. LightContent asks for light status bar
                // text on the coloured bar.
                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#165d31"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                // The selected button colour is stored on App rather than on a control on this
                // page. Only the App field is set here, for use wherever it is read.
                App._ColorBtnSel = Color.FromArgb("#165d31");
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Colors.Black;
                App._ColorFlag1 = Color.FromArgb("#165d31");
                App._ColorFlag2 = Colors.White;
                App._ColorFlag3 = Colors.Green;
                _AppName.Text = "Saudi Pro League";
                _TextNews.Text = "Latest News";
                _Navigation.BackgroundColor = Color.FromArgb("#165d31");
                App._AppLogo = "saudilogo.png";
                App._AppMainLogo = "arabialogo.png";
                _TextNews.TextColor = Color.FromArgb("#165d31");
                _AppName.TextColor = Color.FromArgb("#165d31");
            }
            // Same structure as the block above, but the navigation bar, news heading and title
            // each use a different colour. The two logo fields reuse the same image names as the
            // "SAP" block.
            if (App._AppLiga == "MLS")
            {

                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#D80621"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                App._ColorBtnSel = Colors.DeepSkyBlue;
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Colors.Black;
                App._ColorFlag1 = Color.FromArgb("#D80621");
                App._ColorFlag2 = Colors.White;
                App._ColorFlag3 = Color.FromArgb("#0A3161");
                _TextNews.Text = "Latest News";
                _Navigation.BackgroundColor = Color.FromArgb("#B31942");
                _TextNews.TextColor = Color.FromArgb("#B31942");
                _AppName.TextColor = Color.FromArgb("#0A3161");
                _AppName.Text = "Major League Soccer";
                _TextNews.Text = "Latest News";
                App._AppLogo = "saudilogo.png";
                App._AppMainLogo = "arabialogo.png";
            }
            // "PD" and "PD2" share the colours, heading and logos. They differ only in the title
            // chosen by the two inner checks.
            if (App._AppLiga == "PD" || App._AppLiga == "PD2")
            {

                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#F1BF00"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                App._ColorBtnSel = Color.FromArgb("#AA151B");
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Colors.Black;
                App._ColorFlag1 = Color.FromArgb("#AA151B");
                App._ColorFlag2 = Color.FromArgb("#F1BF00");
                App._ColorFlag3 = Color.FromArgb("#AA151B");
                _TextNews.Text = "Ultimas Noticias";
                _TextNews.TextColor = Color.FromArgb("#F1BF00");
                _Navigation.BackgroundColor = Color.FromArgb("#AA151B");
                if (App._AppLiga == "PD")
                {
                    _AppName.Text = "La Liga - España";
                }
                if (App._AppLiga == "PD2")
                {
                    _AppName.Text = "La Liga 2 - España";
                }
                _AppName.TextColor = Color.FromArgb("#AA151B");
                App._AppLogo = "iconspain.png";
                App._AppMainLogo = "iconspain.png";
            }
            if (App._AppLiga == "PPL")
            {
                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#046A38"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                App._ColorBtnSel = Color.FromArgb("#DA291C");
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Colors.Black;
                App._ColorFlag1 = Color.FromArgb("#DA291C");
                App._ColorFlag2 = Color.FromArgb("#FFE900");
                App._ColorFlag3 = Color.FromArgb("#046A38");
                _TextNews.Text = "Ultimas Noticias";
                _TextNews.TextColor = Color.FromArgb("#414a84");
                _AppName.Text = "Primeira Liga";
                _AppName.TextColor = Color.FromArgb("#DA291C");
                _Navigation.BackgroundColor = Color.FromArgb("#DA291C");
                App._AppMainLogo = "icon_ppl.png";
                App._AppLogo = "icon_ppl.png";
            }
            // The shared title set first is the default. Each of the three inner checks then
            // overwrites it, so the final title depends only on which of the three codes matched.
            // The inner _AppLogo assignments repeat the value already set.
            if (App._AppLiga == "PL" || App._AppLiga == "ELC" || App._AppLiga == "EFL1")
            {
                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#CE1124"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                App._ColorBtnSel = Color.FromArgb("#CE1124");
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Colors.Black;
                App._ColorFlag1 = Color.FromArgb("#CE1124");
                App._ColorFlag2 = Color.FromArgb("#FFFFFF");
                App._ColorFlag3 = Color.FromArgb("#CE1124");
                _TextNews.Text = "Lastest News";
                _TextNews.TextColor = Color.FromArgb("#CE1124");
                _Navigation.BackgroundColor = Color.FromArgb("#CE1124");
                _AppName.Text = "Championship EFL";
                _AppName.TextColor = Color.FromArgb("#CE1124");
                App._AppMainLogo = "efllogo.png";
                App._AppLogo = "efllogo.png";

                // With "ELC" the title stays as the shared default.
                if (App._AppLiga == "ELC")
                {
                    App._AppLogo = "efllogo.png";
                    _AppName.Text = "Championship EFL";
                }
                if (App._AppLiga == "PL")
                {
                    App._AppLogo = "efllogo.png";
                    _AppName.Text = "Premier League";
                }
                if (App._AppLiga == "EFL1")
                {
                    App._AppLogo = "efllogo.png";
                    _AppName.Text = "League One EFL";
                }


            }
            // This block sets the unselected button text with a hex string instead of a named
            // colour. It also uses a different colour for the status bar, the flags and the
            // navigation bar.
            if (App._AppLiga == "BL1")
            {
                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#000000"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                App._ColorBtnSel = Color.FromArgb("#DD0000");
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Color.FromArgb("#000000");
                App._ColorFlag1 = Color.FromArgb("#000000");
                App._ColorFlag2 = Color.FromArgb("#DD0000");
                App._ColorFlag3 = Color.FromArgb("#FFCC00");
                _TextNews.Text = "Ultimas Noticias";
                _AppName.Text = "Fußball Bundesliga";
                App._AppMainLogo = "icon_bl1.png";
                App._AppLogo = "icon_bl1.png";
                _TextNews.TextColor = Color.FromArgb("#FFCC00");
                _AppName.TextColor = Color.FromArgb("#DD0000");
                _Navigation.BackgroundColor = Color.FromArgb("#DD0000");
            }
            if (App._AppLiga == "FL1")
            {
                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#004c98"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                App._ColorBtnSel = Color.FromArgb("#004c98");
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Colors.Black;
                App._ColorFlag1 = Color.FromArgb("#004c98");
                App._ColorFlag2 = Color.FromArgb("#ffffff");
                App._ColorFlag3 = Color.FromArgb("#e5352c");
                _TextNews.Text = "Ultimas Noticias";
                _TextNews.TextColor = Color.FromArgb("#e5352c");
                _AppName.Text = "Ligue 1 France";
                _AppName.TextColor = Color.FromArgb("#004c98");
                _Navigation.BackgroundColor = Color.FromArgb("#004c98");
                App._AppMainLogo = "icon_fl1.png";
                App._AppLogo = "icon_fl1.png";
            }
            if (App._AppLiga == "SA")
            {
                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#009246"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                App._ColorBtnSel = Color.FromArgb("#009246");
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Colors.Black;
                App._ColorFlag1 = Color.FromArgb("#009246");
                App._ColorFlag2 = Color.FromArgb("#ffffff");
                App._ColorFlag3 = Color.FromArgb("#ce2b37");
                _TextNews.Text = "Ultime Notizie";
                _TextNews.TextColor = Color.FromArgb("#ce2b37");
                _AppName.Text = "Serie A Calcio";
                _AppName.TextColor = Color.FromArgb("#ce2b37");
                _Navigation.BackgroundColor = Color.FromArgb("#ce2b37");
                App._AppMainLogo = "icon_it.png";
                App._AppLogo = "icon_it.png";
            }
            // Unlike most blocks, the main page logo and App._AppLogo point to different images
            // here.
            if (App._AppLiga == "MX1")
            {
                Behaviors.Add(new StatusBarBehavior
                {
                    StatusBarColor = Color.FromArgb("#006341"),
                    StatusBarStyle = StatusBarStyle.LightContent
                });

                App._ColorBtnSel = Color.FromArgb("#DA291C");
                App._ColorBtnUnSel = Colors.WhiteSmoke;
                App._ColorBtnSelText = Colors.White;
                App._ColorBtnUnSelText = Colors.Black;
                App._ColorFlag1 = Color.FromArgb("#006341");
                App._ColorFlag2 = Color.FromArgb("#FFFFFF");
                App._ColorFlag3 = Color.FromArgb("#046A38");
                _TextNews.Text = "Ultimas Noticias";
                _TextNews.TextColor = Color.FromArgb("#006341");
                _AppName.Text = "Liga MX Clausura";
                _AppName.TextColor = Color.FromArgb("#006341");
                _Navigation.BackgroundColor = Color.FromArgb("#C8102E");
                App._AppMainLogo = "mx_icon.png";
                App._AppLogo = "mex1.png";
            }
            // The language checks run after the league block and win over its heading. For
            // example, with "PD" and language "EN" the heading ends as "Latest News". A language
            // code not listed keeps the league's heading.
            if (App._AppLang == "PT" || App._AppLang == "BR")
            {
                _TextNews.Text = "Ultimas Noticias";
            }
            if (App._AppLang == "ES")
            {

                _TextNews.Text = "Ultimas Noticias";
            }
            if (App._AppLang == "EN")
            {

                _TextNews.Text = "Latest News";
            }
            if (App._AppLang == "FR")
            {
                _TextNews.Text = "Actualités du jour";
            }
            if (App._AppLang == "DE")
            {
                _TextNews.Text = "Aktuelle Nachrichten";
            }
            // The flag strip and main logo read the App fields, not local values. If no league
            // block matched, they show whatever those fields held before.
            _FlagTop.BackgroundColor = App._ColorFlag1;
            _FlagMid.BackgroundColor = App._ColorFlag2;
            _FlagBot.BackgroundColor = App._ColorFlag3;
            _MainLogo.Source = App._AppMainLogo;


        }

        /// <summary>
        /// Builds a fresh banner ad view from App._AppAdsId and makes it the only child of
        /// StackAds. LoadAdds calls it when the server reports no local ad, and Ads_AdsFailedToLoad
        /// calls it once more as a retry.
        /// </summary>
        private void Ads_Begin()
        {
            // A new view is created on every call. Its event handlers belong to that instance
            // only, so a discarded view's events are not shared with the new one.
            MTAdView _Ads = new MTAdView();
            {

                _Ads.AdsId = App._AppAdsId;
                _Ads.HeightRequest = 50;
                // The failure handler drives the single retry and the load handler prevents any
                // retry. Both act only through _AdsCount.
                _Ads.AdsFailedToLoad += Ads_AdsFailedToLoad;
                _Ads.AdsLoaded += Ads_AdsLoaded;
                // This is a plugin-wide setting on CrossMauiMTAdmob.Current, not a setting of this
                // view, so it also applies to the interstitial loaded in LoadAdds.
                CrossMauiMTAdmob.Current.UserPersonalizedAds = true;

            }
            // Clearing first means a retry replaces the failed banner instead of stacking a second
            // one under it.
            StackAds.Clear();
            StackAds.Add(_Ads);
        }

        /// <summary>
        /// Marks that a banner has loaded, so a later failure event does not trigger a rebuild.
        /// </summary>
        private void Ads_AdsLoaded(object sender, EventArgs e)
        {
            _AdsCount = 1;
        }

        /// <summary>
        /// Retries at most once per page. On the first failure the count is 0, so it becomes 1 and
        /// Ads_Begin builds a new view. If that view fails too, the count is already 1 and nothing
        /// happens.
        /// </summary>
        private void Ads_AdsFailedToLoad(object sender, MTEventArgs e)
        {
            if (_AdsCount == 0)
            {
                _AdsCount = 1;
                Ads_Begin();

            }
        }

        private void OnCounterClicked(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Routes a menu tile tap by the cId of the tile bound to the button. Each section follows
        /// the same steps. First it stores the id in _FormToOpen. If App._AdsSpecial is true, the
        /// section's opc_ flag is 1 and an interstitial is ready, it clears _AdsSpecial, shows the
        /// ad and lets Current_OnInterstitialClosed push the page. In every other case it pushes
        /// the page directly. Tiles 10 and 11 never show an ad. Tiles 98 and 99 only scroll the
        /// tile list.
        /// </summary>
        private async void MenuButton_Clicked(object sender, EventArgs e)
        {
            // Both casts throw InvalidCastException if the handler is attached to a control other
            // than an ImageButton, or if the button's binding context is not a cEntityBanner.
            ImageButton _Button = (ImageButton)sender;
            cEntityBanner _Tile = (cEntityBanner)_Button.BindingContext;
            if (_Tile.cId == 1) //PREVISOES
            {
                _FormToOpen = 1;
                // Three conditions must all hold before an ad is shown: the server enabled ads
                // (LoadAdds sets _AdsSpecial only when hasadds is 1), this section's flag from the
                // server is 1, and an interstitial has finished loading. If any one fails, the
                // user goes straight to the page.
                if (App._AdsSpecial)
                {
                    if (App.opc_previsao == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            // _AdsSpecial is cleared before the ad is shown. This makes
                            // Current_OnInterstitialClosed's !_AdsSpecial check pass, and it sends
                            // every later tap down the direct path for this session, because
                            // nothing in this page sets it back to true except LoadAdds.
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            // The same handler is attached to both the closed event and the
                            // failed-to-load event, so the requested page opens whether the ad is
                            // dismissed or fails. The handler finds the page through _FormToOpen,
                            // which was set above.
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            // The ad is not ready yet. _AdsSpecial stays true, so a later tap can
                            // still show it once it has loaded.
                            await Navigation.PushAsync(new Predictions());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new Predictions());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new Predictions());
                }
            }

            // Same flow as tile 1, gated by App.opc_proximosjogos.
            if (_Tile.cId == 2) //JOGOS
            {
                _FormToOpen = 2;
                if (App._AdsSpecial)
                {
                    if (App.opc_proximosjogos == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new NextGames());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new NextGames());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new NextGames());
                }

            }
            // Same flow, gated by App.opc_classifica. The page receives the current league code
            // and two zero arguments, and both fallback paths and the ad-closed handler pass the
            // same values.
            if (_Tile.cId == 3) //CLASSIFICA
            {
                _FormToOpen = 3;
                if (App._AdsSpecial)
                {
                    if (App.opc_classifica == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new Classification(App._AppLiga,0,0));
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new Classification(App._AppLiga, 0, 0));
                    }
                }
                else
                {
                    await Navigation.PushAsync(new Classification(App._AppLiga, 0, 0));
                }

            }
            if (_Tile.cId == 4) // EQUIPAS
            {
                _FormToOpen = 4;
                if (App._AdsSpecial)
                {
                    if (App.opc_equipas == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new TeamsList());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new TeamsList());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new TeamsList());
                }

            }
            // Tiles 99 and 98 do not navigate. They scroll Listbanner to item index 9 and 13, and
            // leave _FormToOpen unchanged.
            if (_Tile.cId == 99)
            {
                Listbanner.ScrollTo(9);
            }
            if (_Tile.cId == 98)
            {
                Listbanner.ScrollTo(13);
            }
            // Same flow, gated by App.opc_calendario. The page receives the current league code.
            if (_Tile.cId == 5) //CALENDÁRIO
            {
                _FormToOpen = 5;
                if (App._AdsSpecial)
                {
                    if (App.opc_calendario == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new Jornadas(App._AppLiga));
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new Jornadas(App._AppLiga));
                    }
                }
                else
                {
                    await Navigation.PushAsync(new Jornadas(App._AppLiga));
                }

            }
            if (_Tile.cId == 6) //BASE DE DADOS
            {
                _FormToOpen = 6;
                if (App._AdsSpecial)
                {
                    if (App.opc_basedados == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new PlayersDatabase());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new PlayersDatabase());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new PlayersDatabase());
                }

            }
            if (_Tile.cId == 7) //MARCADORES
            {
                _FormToOpen = 7;
                if (App._AdsSpecial)
                {
                    if (App.opc_marcadores == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new TopScorers());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new TopScorers());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new TopScorers());
                }

            }
            if (_Tile.cId == 8) //MELHORES JOGADORES
            {
                _FormToOpen = 8;
                if (App._AdsSpecial)
                {
                    if (App.opc_melhores == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new TopPlayers());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new TopPlayers());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new TopPlayers());
                }

            }
            if (_Tile.cId == 9) //GOLOS
            {
                _FormToOpen = 9;
                if (App._AdsSpecial)
                {
                    if (App.opc_golos == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new AllGoals());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new AllGoals());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new AllGoals());
                }

            }
            // Tiles 10 and 11 skip the ad check completely and do not set _FormToOpen.
            if (_Tile.cId == 10) //More Leagues
            {
                await Navigation.PushAsync(new AllApps());
            }
            if (_Tile.cId == 11) //Rate this App Star
            {
                await Navigation.PushAsync(new PageRate());
            }
            // Tile 20 has no opc_ flag of its own. It is gated by App.opc_equipas, the same flag
            // as tile 4, so the server's team setting also controls whether an ad comes before
            // this page.
            if (_Tile.cId == 20)
            {
                _FormToOpen = 20;
                if (App._AdsSpecial)
                {
                    if (App.opc_equipas == 1)
                    {
                        if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                        {
                            App._AdsSpecial = false;
                            CrossMauiMTAdmob.Current.ShowInterstitial();
                            CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                            CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                        }
                        else

                        {
                            await Navigation.PushAsync(new TopScorersEurope());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new TopScorersEurope());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new TopScorersEurope());
                }
            }

        }

        /// <summary>
        /// Runs when the interstitial closes or fails to load, and pushes the page stored in
        /// _FormToOpen. Its id-to-page table must match the one in MenuButton_Clicked: a new tile
        /// that can show an ad needs a branch here, or the ad will close without any page opening.
        /// </summary>
        private async void Current_OnInterstitialClosed(object sender, EventArgs e)
        {
            // Only navigates once _AdsSpecial has been cleared, which the tap handlers do just
            // before ShowInterstitial.
            if (!App._AdsSpecial)
            {
                if (_FormToOpen == 1)
                {
                    await Navigation.PushAsync(new Predictions());
                }
                if (_FormToOpen == 2)
                {
                    await Navigation.PushAsync(new NextGames());
                }
                if (_FormToOpen == 3)
                {
                    await Navigation.PushAsync(new Classification(App._AppLiga, 0, 0));
                }
                if (_FormToOpen == 4)
                {
                    await Navigation.PushAsync(new TeamsList());
                }
                if (_FormToOpen == 5)
                {
                    await Navigation.PushAsync(new Jornadas(App._AppLiga));
                }
                if (_FormToOpen == 6)
                {
                    await Navigation.PushAsync(new PlayersDatabase());
                }
                if (_FormToOpen == 7)
                {
                    await Navigation.PushAsync(new TopScorers());
                }
                if (_FormToOpen == 8)
                {
                    await Navigation.PushAsync(new TopPlayers());
                }
                if (_FormToOpen == 9)
                {
                    await Navigation.PushAsync(new AllGoals());
                }
                // Tile 20 maps to the same page as the tile 20 branch of MenuButton_Clicked.
                if (_FormToOpen == 20)
                {
                    await Navigation.PushAsync(new TopScorersEurope());

                }
            }
        }

        /// <summary>
        /// A second route table for a rewarded ad's closed event. It covers only ids 5, 1, 8 and 6,
        /// so any other stored _FormToOpen opens nothing here. Like the interstitial handler, it
        /// acts only when _AdsSpecial is false.
        /// </summary>
        private async void Current_OnRewardedClosed(object sender, EventArgs e)
        {
            if (!App._AdsSpecial)
            {
                if (_FormToOpen == 5)
                {
                    await Navigation.PushAsync(new Jornadas(App._AppLiga));
                }
                if (_FormToOpen == 1)
                {
                    await Navigation.PushAsync(new Predictions());
                }
                if (_FormToOpen == 8)
                {
                    await Navigation.PushAsync(new TopPlayers());
                }
                if (_FormToOpen == 6)
                {
                    await Navigation.PushAsync(new PlayersDatabase());
                }
            }
        }

        /// <summary>
        /// Clearing _AdsSpecial when the user earns the reward is what lets
        /// Current_OnRewardedClosed navigate when that ad closes.
        /// </summary>
        private void Current_OnUserEarnedReward(object sender, MTEventArgs e)
        {
            App._AdsSpecial = false;
        }

        /// <summary>
        /// Opens the chosen news item's link in the browser the platform prefers. The selection is
        /// never cleared here.
        /// </summary>
        private async void ListNewsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also fires when the selection is emptied. Returning here avoids
            // indexing an empty list.
            if (e.CurrentSelection.Count == 0)
            {
                return;
            }
            // Throws InvalidCastException if the list's items are not cEntityNews. That line is
            // outside the try block below, so the catch does not handle it.
            cEntityNews _SelectedNews = (cEntityNews)e.CurrentSelection[0];

            try
            {
                // Items with a null or empty link do nothing. Other strings go on to the Uri
                // constructor.
                if (_SelectedNews.NewsLink != null && _SelectedNews.NewsLink != "")
                {
                    // The Uri constructor throws UriFormatException for a relative or malformed
                    // link. The catch below turns that, and any browser launch failure, into the
                    // same alert.
                    var uri = new Uri(_SelectedNews.NewsLink);
                    await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
                }

            }
            catch (Exception)
            {
                await DisplayAlert("ATENTION", "Please verify your Internet Browser", "OK");

            }
        }
        /// <summary>
        /// Fetches per-install settings and applies them to App and to this page, in this order:
        /// block checks, ad gating, then the choice of banner. The checks are separate if
        /// statements, not else-if, so a blocked or outdated response still continues to the ad
        /// setup. Async void: callers cannot await it, and its work lands after the constructor has
        /// returned.
        /// </summary>
        private async void LoadAdds()
        {
            var _App = App._AppLiga;
            var _Lang = App._AppLang;
            // The app version, league and language are sent as query values, so the server's reply
            // can depend on all three.
            var _Version = VersionTracking.CurrentVersion.ToString();

            try
            {

                // The client is disposed when the using block ends. Every call to this method
                // creates a new one.
                using (HttpClient client = new HttpClient())
                {
                    // Built by plain concatenation: App._AppDataUrl must end with a slash, and the
                    // league, language and version values are not URL-encoded.
                    var uri = App._AppDataUrl + "Api/Dados/getips?_Credentials=YOUR_CREDENTIALS&_IdApp=&_IfIp=&_App=" + _App + "&_Lang=" + _Lang + "&_Version=" + _Version;
                    // GetStringAsync throws on a non-success status code or a network error.
                    // Either one goes to the catch, which skips all the settings below.
                    string response = await client.GetStringAsync(uri);

                    // NullValueHandling.Ignore leaves properties at their defaults when the JSON
                    // holds null. For the int fields tested below, that default is 0, which
                    // matches none of the checked values.
                    cEntityIps posts = JsonConvert.DeserializeObject<cEntityIps>(response, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    // A null result, for example from a body of "null", skips every setting. In
                    // that case no banner or local ad is shown.
                    if (posts != null)
                    {
                        // Hides both the main content and the navigation bar, then alerts. The
                        // page stays open but has no usable controls.
                        if (posts.isBannned == 1)
                        {
                            Mainform.IsVisible = false;
                            _Navigation.IsVisible = false;
                            await DisplayAlert("ATENTION", "This App is no longer available in your Country, Please Uninstall, Thank You", "OK");
                        }
                        // The value 3 of hasadds, rather than a separate field, is the signal that
                        // this version is no longer accepted. It hides the same controls as the
                        // block above.
                        if (posts.hasadds == 3)
                        {
                            Mainform.IsVisible = false;
                            _Navigation.IsVisible = false;
                            await DisplayAlert("ATENTION", "This App Version is no longer available ,Please Update, Thank You", "OK");
                        }
                        // Only the value 1 turns ad gating on. It starts the interstitial load and
                        // copies one flag per menu section into App; a section whose flag is 1
                        // shows the interstitial before its page.
                        if (posts.hasadds == 1)
                        {
                            App._AdsSpecial = true;

                            // Loading starts here, but the ad may not be ready when the user taps
                            // a tile. MenuButton_Clicked checks IsInterstitialLoaded for that
                            // reason.
                            CrossMauiMTAdmob.Current.LoadInterstitial(App._AppAdsIdPremium);
                            App.opc_previsao = posts.opc_previsao;
                            App.opc_proximosjogos = posts.opc_proximosjogos;
                            App.opc_classifica = posts.opc_classifica;
                            App.opc_equipas = posts.opc_equipas;
                            App.opc_calendario = posts.opc_calendario;
                            App.opc_basedados = posts.opc_basedados;
                            App.opc_marcadores = posts.opc_marcadores;
                            App.opc_melhores = posts.opc_melhores;
                            App.opc_golos = posts.opc_golos;
                        }


                        // The server decides between the two kinds of banner. A local image ad
                        // replaces the ad-network banner completely; Ads_Begin is not called in
                        // that case.
                        if (posts.haslocalads == 1)
                        {
                            App._AdsLocal = true;
                            App._AdsImage = posts.adsimage;
                            App._AdsLink = posts.adslink;
                            Ads_Local();
                        }
                        else
                        {

                            // Any value of haslocalads other than 1, including 0 from a missing
                            // field, falls back to the network banner.
                            Ads_Begin();
                        }

                    }

                }
            }
            catch (Exception)
            {
                // On any failure ad gating is turned off, so menu taps go straight to their pages.
                // Neither banner is set up on this path.
                App._AdsSpecial = false;

            }

        }

        /// <summary>
        /// Shows the server-chosen image ad in place of the network banner. It relies on LoadAdds
        /// having set App._AdsImage and App._AdsLink first.
        /// </summary>
        private void Ads_Local()
        {
            // The image source comes from the string set in LoadAdds. localadsimage_Clicked opens
            // App._AdsLink.
            localadsimage.Source = App._AdsImage;
            // Hides the network banner container and shows the local ad one, so only one of the
            // two is visible.
            StackAds.IsVisible = false;
            StackLocalAds.IsVisible = true;
        }

        /// <summary>
        /// Opens the local ad's target, the App._AdsLink value that LoadAdds stored with the image.
        /// </summary>
        private async void localadsimage_Clicked(object sender, EventArgs e)
        {
            // new Uri throws if adslink is null or not an absolute URL; as in the news handler,
            // the catch tells the user.
            try
            {
            Uri uri = new Uri(App._AdsLink);
            await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
                await DisplayAlert("ATENTION", "Please verify your Internet Browser", "OK");
            }
        }

        /// <summary>
        /// Handles a second menu list with the same routing as MenuButton_Clicked but only for
        /// ids 5 to 11. It is not wired to any control in MainPage.xaml.
        /// </summary>
        private async void Listbannerfoot_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty selection, such as after the list is cleared, does nothing.
            if (e.CurrentSelection.Count > 0)
            {
                // The cast throws if the selected item is not a cEntityBanner.
                cEntityBanner _Tile = (cEntityBanner)e.CurrentSelection[0];

                // Same three-condition ad check as tile 5 in MenuButton_Clicked: ads on,
                // App.opc_calendario equal to 1, and an interstitial loaded.
                if (_Tile.cId == 5) //CALENDÁRIO
                {
                    _FormToOpen = 5;
                    if (App._AdsSpecial)
                    {
                        if (App.opc_calendario == 1)
                        {
                            if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                            {
                                // Clearing the flag before showing the ad lets
                                // Current_OnInterstitialClosed navigate using the _FormToOpen
                                // value set above.
                                App._AdsSpecial = false;
                                CrossMauiMTAdmob.Current.ShowInterstitial();
                                CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                                CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                            }
                            else

                            {
                                await Navigation.PushAsync(new Jornadas(App._AppLiga));
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new Jornadas(App._AppLiga));
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new Jornadas(App._AppLiga));
                    }

                }
                // Same flow, gated by App.opc_basedados.
                if (_Tile.cId == 6) //BASE DE DADOS
                {
                    _FormToOpen = 6;
                    if (App._AdsSpecial)
                    {
                        if (App.opc_basedados == 1)
                        {
                            if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                            {
                                App._AdsSpecial = false;
                                CrossMauiMTAdmob.Current.ShowInterstitial();
                                CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                                CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                            }
                            else

                            {
                                await Navigation.PushAsync(new PlayersDatabase());
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new PlayersDatabase());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new PlayersDatabase());
                    }

                }
                // Same flow, gated by App.opc_marcadores.
                if (_Tile.cId == 7) //MARCADORES
                {
                    _FormToOpen = 7;
                    if (App._AdsSpecial)
                    {
                        if (App.opc_marcadores == 1)
                        {
                            if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                            {
                                App._AdsSpecial = false;
                                CrossMauiMTAdmob.Current.ShowInterstitial();
                                CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                                CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                            }
                            else

                            {
                                await Navigation.PushAsync(new TopScorers());
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new TopScorers());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new TopScorers());
                    }

                }
                // Same flow, gated by App.opc_melhores.
                if (_Tile.cId == 8) //MELHORES JOGADORES
                {
                    _FormToOpen = 8;
                    if (App._AdsSpecial)
                    {
                        if (App.opc_melhores == 1)
                        {
                            if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                            {
                                App._AdsSpecial = false;
                                CrossMauiMTAdmob.Current.ShowInterstitial();
                                CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                                CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                            }
                            else

                            {
                                await Navigation.PushAsync(new TopPlayers());
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new TopPlayers());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new TopPlayers());
                    }

                }
                // Same flow, gated by App.opc_golos.
                if (_Tile.cId == 9) //GOLOS
                {
                    _FormToOpen = 9;
                    if (App._AdsSpecial)
                    {
                        if (App.opc_golos == 1)
                        {
                            if (CrossMauiMTAdmob.Current.IsInterstitialLoaded())
                            {
                                App._AdsSpecial = false;
                                CrossMauiMTAdmob.Current.ShowInterstitial();
                                CrossMauiMTAdmob.Current.OnInterstitialClosed += Current_OnInterstitialClosed;
                                CrossMauiMTAdmob.Current.OnInterstitialFailedToLoad += Current_OnInterstitialClosed;
                            }
                            else

                            {
                                await Navigation.PushAsync(new AllGoals());
                            }
                        }
                        else
                        {
                            await Navigation.PushAsync(new AllGoals());
                        }
                    }
                    else
                    {
                        await Navigation.PushAsync(new AllGoals());
                    }

                }
                // As in MenuButton_Clicked, tiles 10 and 11 navigate directly with no ad check.
                if (_Tile.cId == 10) //More Leagues
                {
                    await Navigation.PushAsync(new AllApps());
                }
                if (_Tile.cId == 11) //Rate this App Star
                {
                    await Navigation.PushAsync(new PageRate());
                }

            }
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {

        }
    }

}
