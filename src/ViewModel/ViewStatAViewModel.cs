using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;
using System.Net.Http;


#if __ANDROID__
using Application = Android.App.Application;
#endif

using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

using Newtonsoft.Json;

using Microcharts;
using SkiaSharp;

using League_edition.Entities;
using static League_edition.Entities.cEntityGames;

using System.Windows;
using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;

namespace League_edition.ViewModel
{
    [ObservableObject]
    internal partial class ViewStatAViewModel
    {
        #region ViewStatA

        private DonutChart chart;
        private BarChart chart1;
        private BarChart chart2;
        private BarChart chart3;
        private BarChart chart4;
        private BarChart chart5;

        public DonutChart Chart
        {
            get { return chart; }
            set { chart = value; RaisePropertyChanged("Chart"); }
        }
        public BarChart Chart1
        {
            get { return chart1; }
            set { chart1 = value; RaisePropertyChanged("Chart1"); }
        }
        public BarChart Chart2
        {
            get { return chart2; }
            set { chart2 = value; RaisePropertyChanged("Chart2"); }
        }
        public BarChart Chart3
        {
            get { return chart3; }
            set { chart3 = value; RaisePropertyChanged("Chart3"); }
        }
        public BarChart Chart4
        {
            get { return chart4; }
            set { chart4 = value; RaisePropertyChanged("Chart4"); }
        }
        public BarChart Chart5
        {
            get { return chart5; }
            set { chart5 = value; RaisePropertyChanged("Chart5"); }
        }

        private bool isbusy;
        public bool IsBusy
        {
            get { return isbusy; }
            set { isbusy = value; RaisePropertyChanged("IsBusy"); }
        }
        private bool isvisible;
        public bool IsVisible
        {
            get { return isvisible; }
            set { isvisible = value; RaisePropertyChanged("IsVisible"); }
        }

        private int _club;
        public int _Club
        {
            get { return _club; }
            set { _club = value; RaisePropertyChanged("_Club"); }
        }

        private int _club2;
        public int _Club2
        {
            get { return _club2; }
            set { _club2 = value; RaisePropertyChanged("_Club2"); }
        }


        private string _liga;
        public string _Liga
        {
            get { return _liga; }
            set { _liga = value; RaisePropertyChanged("_Liga"); }
        }

        private int _homeaway;
        public int _HomeAway
        {
            get { return _homeaway; }
            set { _homeaway = value; RaisePropertyChanged("_HomeAway"); }
        }

        private bool _isrunning;
        public bool _IsRunning
        {
            get { return _isrunning; }
            set { _isrunning = value; RaisePropertyChanged("_IsRunning"); }
        }

        public ICommand LoadCommand { get; private set; }
        public ICommand LoadChartsCommand { get; private set; }
        public ICommand SelectGamesCommand { get; private set; }
        public double InitialRotation { get; private set; }
        public double GaugeTotal { get; private set; }

        public ObservableCollection<Fixture> ListViewGames { get; set; } = new ObservableCollection<Fixture>();
        public ObservableCollection<Fixture> ListViewGamesAway { get; set; } = new ObservableCollection<Fixture>();
        public ObservableCollection<Fixture> ListViewGamesHead { get; set; } = new ObservableCollection<Fixture>();


        List<Fixture> _HomeGames = new List<Fixture>();
        List<Fixture> _AwayGames= new List<Fixture>();

        private string homel1x;
        private string homel2x;
        private string homel3x;
        private string homel4x;

        private string homel1;
        private string homel2;
        private string homel3;
        private string homel4;

        private string awayl1x;
        private string awayl2x;
        private string awayl3x;
        private string awayl4x;

        private string awayl1;
        private string awayl2;
        private string awayl3;
        private string awayl4;


        private Color homel1xtextcolor;
        private Color homel2xtextcolor;
        private Color homel3xtextcolor;
        private Color homel4xtextcolor;


        private Color awayl1xtextcolor;
        private Color awayl2xtextcolor;
        private Color awayl3xtextcolor;
        private Color awayl4xtextcolor;



        private Color boxhomel1xbackgroundcolor;
        private Color boxhomel2xbackgroundcolor;
        private Color boxhomel3xbackgroundcolor;
        private Color boxhomel4xbackgroundcolor;

        private Color boxhomel1backgroundcolor;
        private Color boxhomel2backgroundcolor;
        private Color boxhomel3backgroundcolor;
        private Color boxhomel4backgroundcolor;


        private Color boxawayl1xbackgroundcolor;
        private Color boxawayl2xbackgroundcolor;
        private Color boxawayl3xbackgroundcolor;
        private Color boxawayl4xbackgroundcolor;

        private Color boxawayl1backgroundcolor;
        private Color boxawayl2backgroundcolor;
        private Color boxawayl3backgroundcolor;
        private Color boxawayl4backgroundcolor;


        public string HomeL1X
        {
            get { return homel1x; }
            set { homel1x = value; RaisePropertyChanged("HomeL1X"); }
        }
        public string HomeL2X
        {
            get { return homel2x; }
            set { homel2x = value; RaisePropertyChanged("HomeL2X"); }
        }
        public string HomeL3X
        {
            get { return homel3x; }
            set { homel3x = value; RaisePropertyChanged("HomeL3X"); }
        }
        public string HomeL4X
        {
            get { return homel4x; }
            set { homel4x = value; RaisePropertyChanged("HomeL4X"); }
        }


        public string HomeL1
        {
            get { return homel1; }
            set { homel1 = value; RaisePropertyChanged("HomeL1"); }
        }
        public string HomeL2
        {
            get { return homel2; }
            set { homel2 = value; RaisePropertyChanged("HomeL2"); }
        }
        public string HomeL3
        {
            get { return homel3; }
            set { homel3 = value; RaisePropertyChanged("HomeL3"); }
        }
        public string HomeL4
        {
            get { return homel4; }
            set { homel4 = value; RaisePropertyChanged("HomeL4"); }
        }

        public string AwayL1X
        {
            get { return awayl1x; }
            set { awayl1x = value; RaisePropertyChanged("AwayL1X"); }
        }
        public string AwayL2X
        {
            get { return awayl2x; }
            set { awayl2x = value; RaisePropertyChanged("AwayL2X"); }
        }
        public string AwayL3X
        {
            get { return awayl3x; }
            set { awayl3x = value; RaisePropertyChanged("AwayL3X"); }
        }
        public string AwayL4X
        {
            get { return awayl4x; }
            set { awayl4x = value; RaisePropertyChanged("AwayL4X"); }
        }

        public string AwayL1
        {
            get { return awayl1; }
            set { awayl1 = value; RaisePropertyChanged("AwayL1"); }
        }
        public string AwayL2
        {
            get { return awayl2; }
            set { awayl2 = value; RaisePropertyChanged("AwayL2"); }
        }
        public string AwayL3
        {
            get { return awayl3; }
            set { awayl3 = value; RaisePropertyChanged("AwayL3"); }
        }
        public string AwayL4
        {
            get { return awayl4; }
            set { awayl4 = value; RaisePropertyChanged("AwayL4"); }
        }

        //TEXT COLOR
        public Color HomeL1XTextColor
        {
            get { return homel1xtextcolor; }
            set { homel1xtextcolor = value; RaisePropertyChanged("HomeL1XTextColor"); }
        }
        public Color HomeL2XTextColor
        {
            get { return homel2xtextcolor; }
            set { homel2xtextcolor = value; RaisePropertyChanged("HomeL2XTextColor"); }
        }
        public Color HomeL3XTextColor
        {
            get { return homel3xtextcolor; }
            set { homel3xtextcolor = value; RaisePropertyChanged("HomeL3XTextColor"); }
        }
        public Color HomeL4XTextColor
        {
            get { return homel4xtextcolor; }
            set { homel4xtextcolor = value; RaisePropertyChanged("HomeL4XTextColor"); }
        }



        public Color AwayL1XTextColor
        {
            get { return awayl1xtextcolor; }
            set { awayl1xtextcolor = value; RaisePropertyChanged("AwayL1XTextColor"); }
        }
        public Color AwayL2XTextColor
        {
            get { return awayl2xtextcolor; }
            set { awayl2xtextcolor = value; RaisePropertyChanged("AwayL2XTextColor"); }
        }
        public Color AwayL3XTextColor
        {
            get { return awayl3xtextcolor; }
            set { awayl3xtextcolor = value; RaisePropertyChanged("AwayL3XTextColor"); }
        }
        public Color AwayL4XTextColor
        {
            get { return awayl4xtextcolor; }
            set { awayl4xtextcolor = value; RaisePropertyChanged("AwayL4XTextColor"); }
        }

        //BOX BACKGROUND COLOR
        public Color BoxHomeL1XBackgroundColor
        {
            get { return boxhomel1xbackgroundcolor; }
            set { boxhomel1xbackgroundcolor = value; RaisePropertyChanged("BoxHomeL1XBackgroundColor"); }
        }
        public Color BoxHomeL2XBackgroundColor
        {
            get { return boxhomel2xbackgroundcolor; }
            set { boxhomel2xbackgroundcolor = value; RaisePropertyChanged("BoxHomeL2XBackgroundColor"); }
        }
        public Color BoxHomeL3XBackgroundColor
        {
            get { return boxhomel3xbackgroundcolor; }
            set { boxhomel3xbackgroundcolor = value; RaisePropertyChanged("BoxHomeL3XBackgroundColor"); }
        }
        public Color BoxHomeL4XBackgroundColor
        {
            get { return boxhomel4xbackgroundcolor; }
            set { boxhomel4xbackgroundcolor = value; RaisePropertyChanged("BoxHomeL4XBackgroundColor"); }
        }


        public Color BoxHomeL1BackgroundColor
        {
            get { return boxhomel1backgroundcolor; }
            set { boxhomel1backgroundcolor = value; RaisePropertyChanged("BoxHomeL1BackgroundColor"); }
        }
        public Color BoxHomeL2BackgroundColor
        {
            get { return boxhomel2backgroundcolor; }
            set { boxhomel2backgroundcolor = value; RaisePropertyChanged("BoxHomeL2BackgroundColor"); }
        }
        public Color BoxHomeL3BackgroundColor
        {
            get { return boxhomel3backgroundcolor; }
            set { boxhomel3backgroundcolor = value; RaisePropertyChanged("BoxHomeL3BackgroundColor"); }
        }
        public Color BoxHomeL4BackgroundColor
        {
            get { return boxhomel4backgroundcolor; }
            set { boxhomel4backgroundcolor = value; RaisePropertyChanged("BoxHomeL4BackgroundColor"); }
        }

        //AWAY //BACKGROUND COLOR
        public Color BoxAwayL1XBackgroundColor
        {
            get { return boxawayl1xbackgroundcolor; }
            set { boxawayl1xbackgroundcolor = value; RaisePropertyChanged("BoxAwayL1XBackgroundColor"); }
        }
        public Color BoxAwayL2XBackgroundColor
        {
            get { return boxawayl2xbackgroundcolor; }
            set { boxawayl2xbackgroundcolor = value; RaisePropertyChanged("BoxAwayL2XBackgroundColor"); }
        }
        public Color BoxAwayL3XBackgroundColor
        {
            get { return boxawayl3xbackgroundcolor; }
            set { boxawayl3xbackgroundcolor = value; RaisePropertyChanged("BoxAwayL3XBackgroundColor"); }
        }
        public Color BoxAwayL4XBackgroundColor
        {
            get { return boxawayl4xbackgroundcolor; }
            set { boxawayl4xbackgroundcolor = value; RaisePropertyChanged("BoxAwayL4XBackgroundColor"); }
        }


        public Color BoxAwayL1BackgroundColor
        {
            get { return boxawayl1backgroundcolor; }
            set { boxawayl1backgroundcolor = value; RaisePropertyChanged("BoxAwayL1BackgroundColor"); }
        }
        public Color BoxAwayL2BackgroundColor
        {
            get { return boxawayl2backgroundcolor; }
            set { boxawayl2backgroundcolor = value; RaisePropertyChanged("BoxAwayL2BackgroundColor"); }
        }
        public Color BoxAwayL3BackgroundColor
        {
            get { return boxawayl3backgroundcolor; }
            set { boxawayl3backgroundcolor = value; RaisePropertyChanged("BoxAwayL3BackgroundColor"); }
        }
        public Color BoxAwayL4BackgroundColor
        {
            get { return boxawayl4backgroundcolor; }
            set { boxawayl4backgroundcolor = value; RaisePropertyChanged("BoxAwayL4BackgroundColor"); }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //FORM EQUIPE 
        private string _hometeamvalue;
        private string _hometeamvaluelast;
        private string _awayteamvalue;
        private string _awayteamvaluelast;

        private string homepossesion1;
        private string awaypossesion1;

        private string homeform;
        private string homeformTot;
        private string awayform;
        private string awayformTot;

        private string homepossesiontot;
        private string awaypossesiontot;

        private string homegoalatemp;
        private string homegoalatempTot;
        private string awaygoalatemp;
        private string awaygoalatempTot;

        private string awaygoalscored;
        private string awaygoalscoredTot;
        private string homegoalscored;
        private string homegoalscoredTot;

        private string homegoaltaken;
        private string homegoaltakenTot;
        private string awaygoaltaken;
        private string awaygoaltakenTot;



        public string _HomeTeamValue
        {
            get { return _hometeamvalue; }
            set { _hometeamvalue = value; RaisePropertyChanged("_HomeTeamValue"); }
        }

        public string _HomeTeamValueLast
        {
            get { return _hometeamvaluelast; }
            set { _hometeamvaluelast = value; RaisePropertyChanged("_HomeTeamValueLast"); }
        }


        public string _AwayTeamValue
        {
            get { return _awayteamvalue; }
            set { _awayteamvalue = value; RaisePropertyChanged("_AwayTeamValue"); }
        }

        public string _AwayTeamValueLast
        {
            get { return _awayteamvaluelast; }
            set { _awayteamvaluelast = value; RaisePropertyChanged("_AwayTeamValueLast"); }
        }



        public string HomePossesion1
        {
            get { return homepossesion1; }
            set { homepossesion1 = value; RaisePropertyChanged("HomePossesion1"); }
        }

        public string AwayPossesion1
        {
            get { return awaypossesion1; }
            set { awaypossesion1 = value; RaisePropertyChanged("AwayPossesion1"); }
        }

        public string HomeForm
        {
            get { return homeform; }
            set { homeform = value; RaisePropertyChanged("HomeForm"); }
        }

        public string HomeFormTot
        {
            get { return homeformTot; }
            set { homeformTot = value; RaisePropertyChanged("HomeFormTot"); }
        }

        public string AwayForm
        {
            get { return awayform; }
            set { awayform = value; RaisePropertyChanged("AwayForm"); }
        }


        public string AwayFormTot
        {
            get { return awayformTot; }
            set { awayformTot = value; RaisePropertyChanged("AwayFormTot"); }
        }


        public string HomePossesionTot
        {
            get { return homepossesiontot; }
            set { homepossesiontot = value; RaisePropertyChanged("HomePossesionTot"); }
        }

        public string AwayPossesionTot
        {
            get { return awaypossesiontot; }
            set { awaypossesiontot = value; RaisePropertyChanged("AwayPossesionTot"); }
        }


        public string HomeGoalAtemp
        {
            get { return homegoalatemp; }
            set { homegoalatemp = value; RaisePropertyChanged("HomeGoalAtemp"); }
        }

        public string HomeGoalAtempTot
        {
            get { return homegoalatempTot; }
            set { homegoalatempTot = value; RaisePropertyChanged("HomeGoalAtempTot"); }
        }

        public string AwayGoalAtemp
        {
            get { return awaygoalatemp; }
            set { awaygoalatemp = value; RaisePropertyChanged("AwayGoalAtemp"); }
        }

        public string AwayGoalAtempTot
        {
            get { return awaygoalatempTot; }
            set { awaygoalatempTot = value; RaisePropertyChanged("AwayGoalAtempTot"); }
        }




        public string AwayGoalScored
        {
            get { return awaygoalscored; }
            set { awaygoalscored = value; RaisePropertyChanged("AwayGoalScored"); }
        }

        public string AwayGoalScoredTot
        {
            get { return awaygoalscoredTot; }
            set { awaygoalscoredTot = value; RaisePropertyChanged("AwayGoalScoredTot"); }
        }

        public string HomeGoalScored
        {
            get { return homegoalscored; }
            set { homegoalscored = value; RaisePropertyChanged("HomeGoalScored"); }
        }

        public string HomeGoalScoredTot
        {
            get { return homegoalscoredTot; }
            set { homegoalscoredTot = value; RaisePropertyChanged("HomeGoalScoredTot"); }
        }



        public string HomeGoalTaken
        {
            get { return homegoaltaken; }
            set { homegoaltaken = value; RaisePropertyChanged("HomeGoalTaken"); }
        }

        public string HomeGoalTakenTot
        {
            get { return homegoaltakenTot; }
            set { homegoaltakenTot = value; RaisePropertyChanged("HomeGoalTakenTot"); }
        }

        public string AwayGoalTaken
        {
            get { return awaygoaltaken; }
            set { awaygoaltaken = value; RaisePropertyChanged("AwayGoalTaken"); }
        }

        public string AwayGoalTakenTot
        {
            get { return awaygoaltakenTot; }
            set { awaygoaltakenTot = value; RaisePropertyChanged("AwayGoalTakenTot"); }
        }




        private int _idgame;
        public int _IdGame
        {
            get { return _idgame; }
            set { _idgame = value; RaisePropertyChanged("_IdGame"); }
        }

        private int _ishomeaway;
        public int _IsHomeAway
        {
            get { return _ishomeaway; }
            set { _ishomeaway = value; RaisePropertyChanged("_IsHomeAway"); }
        }

        private int _isgamehomeaway;
        public int _IsGameHomeAway
        {
            get { return _isgamehomeaway; }
            set { _isgamehomeaway = value; RaisePropertyChanged("_IsGameHomeAway"); }
        }
        #endregion


        public ViewStatAViewModel()
        {

            IsVisible= false;

            LoadCommand = new Command(GetClubGames);
            LoadChartsCommand = new Command(RequestGamesStat);
            SelectGamesCommand = new Command(SelectGames);

        }

        public void isGoRun()
        {
            _IsRunning = true;
        }

        public async void GetClubGames()
        {
            IsVisible= true;

            cEntityGlobalGameStatistics _GlobalGameStat = new cEntityGlobalGameStatistics();

            IsBusy = true;
            await Task.Delay(1000);



            try
            {
                using var client = new HttpClient();
                var uri = App._AppDataUrl + "Api/Report/GetAllGameStats?_Home=" + _Club + "&_Away=" + _Club2 +  "&_League=" + _Liga + "&_Credencials=";
                var content = await client.GetStringAsync(uri);
                _GlobalGameStat = JsonConvert.DeserializeObject<cEntityGlobalGameStatistics>(content, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                decimal _valueteam = _GlobalGameStat.home_team_value;
                _HomeTeamValue = _valueteam.ToString("#,###,###,###.##") + "€";
                _valueteam = _GlobalGameStat.away_team_value;
                _AwayTeamValue = _valueteam.ToString("#,###,###,###.##") + "€";

                _valueteam = _GlobalGameStat.home_team_valuelast;
                _HomeTeamValueLast = _valueteam.ToString("#,###,###,###.##") + "€";
                _valueteam = _GlobalGameStat.away_team_valuelast;
                _AwayTeamValueLast = _valueteam.ToString("#,###,###,###.##") + "€";


                HomePossesion1 = _GlobalGameStat.home_team_homePossesion.Substring(0, 2)+ "%";
                AwayPossesion1 = _GlobalGameStat.away_team_homePossesion.Substring(0, 2) + "%";


                int WinW = 0;
                decimal TotWin = 0;
                int losew = 0;
                decimal Totlose = 0;

                if (_GlobalGameStat._ReturnLastHomeGames.Count() > 0)
                {
                    for(int i=0;i< _GlobalGameStat._ReturnLastHomeGames.Count; i++)
                    {
                        if (i == 0)
                        {
                            HomeL1 = _GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos;
                            TotWin = TotWin + 3;
                            if (int.Parse(_GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados) > _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos)
                            {
                                HomeL1XTextColor = Colors.White;
                                BoxHomeL1BackgroundColor = Colors.Green;
                                WinW = WinW + 3;
                            }
                            else if (int.Parse(_GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos)
                            {

                                HomeL1XTextColor = Colors.Black;
                                BoxHomeL1BackgroundColor = Colors.DarkOrange;
                                WinW = WinW + 1;
                            }
                            else
                            {

                                HomeL1XTextColor = Colors.White;
                                BoxHomeL1BackgroundColor = Colors.Red;
                            }
                        }

                        if (i == 1)
                        {
                            TotWin = TotWin + 3;
                            HomeL2 = _GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos;
                            if (int.Parse(_GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados) > _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos)
                            {
                                HomeL2XTextColor = Colors.White;
                                BoxHomeL2BackgroundColor = Colors.Green;
                                WinW = WinW + 3;
                            }
                            else if (int.Parse(_GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos)
                            {
                                HomeL2XTextColor = Colors.Black;
                                BoxHomeL2BackgroundColor = Colors.DarkOrange;
                                WinW = WinW + 1;
                            }
                            else
                            {
                                HomeL2XTextColor = Colors.White;
                                BoxHomeL2BackgroundColor = Colors.Red;
                            }
                        }

                        if (i == 2)
                        {
                            HomeL3 = _GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos;
                            TotWin = TotWin + 3;
                            if (int.Parse(_GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados) > _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos)
                            {
                                HomeL3XTextColor = Colors.White;
                                BoxHomeL3BackgroundColor = Colors.Green;
                                WinW = WinW + 3;
                            }
                            else if (int.Parse(_GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos)
                            {
                                HomeL3XTextColor = Colors.Black;
                                BoxHomeL3BackgroundColor = Colors.DarkOrange;
                                WinW = WinW + 1;
                            }
                            else
                            {
                                HomeL3XTextColor = Colors.White;
                                BoxHomeL3BackgroundColor = Colors.Red;
                            }
                        }

                        if (i == 3)
                        {
                            HomeL4 = _GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos;
                            TotWin = TotWin + 3;
                            if (int.Parse(_GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados) > _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos)
                            {
                                HomeL4XTextColor = Colors.White;
                                BoxHomeL4BackgroundColor = Colors.Green;
                                WinW = WinW + 3;
                            }
                            else if (int.Parse(_GlobalGameStat._ReturnLastHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnLastHomeGames[i].casagolossofridos)
                            {
                                HomeL4XTextColor = Colors.Black;
                                BoxHomeL4BackgroundColor = Colors.DarkOrange;
                                WinW = WinW + 1;
                            }
                            else
                            {
                                HomeL4XTextColor = Colors.White;
                                BoxHomeL4BackgroundColor = Colors.Red;
                            }
                        }

                    }

                    TotWin = (WinW * 100) / TotWin;

                    HomeForm = TotWin.ToString("0") + "%";

                }


                if (_GlobalGameStat._ReturnLastAwayGames.Count() > 0)
                {
                    for (int i = 0; i < _GlobalGameStat._ReturnLastAwayGames.Count; i++)
                    {
                        if (i == 0)
                        {
                            AwayL1 = _GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos;
                            Totlose = Totlose + 3;
                            if (int.Parse(_GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados) < _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos)
                            {
                                AwayL1XTextColor = Colors.White;
                                BoxAwayL1BackgroundColor = Colors.Green;
                                losew = losew + 3;
                            }
                            else if (int.Parse(_GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos)
                            {
                                AwayL1XTextColor = Colors.Black;
                                BoxAwayL1BackgroundColor = Colors.DarkOrange;
                                losew = losew + 1;
                            }
                            else
                            {
                                AwayL1XTextColor = Colors.White;
                                BoxAwayL1BackgroundColor = Colors.Red;
                            }
                        }


                        if (i == 1)
                        {
                            AwayL2 = _GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos;
                            Totlose = Totlose + 3;
                            if (int.Parse(_GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados) < _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos)
                            {
                                AwayL2XTextColor = Colors.White;
                                BoxAwayL2BackgroundColor = Colors.Green;
                                losew = losew + 3;
                            }
                            else if (int.Parse(_GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos)
                            {
                                AwayL2XTextColor = Colors.Black;
                                BoxAwayL2BackgroundColor = Colors.DarkOrange;
                                losew = losew + 1;
                            }
                            else
                            {
                                AwayL2XTextColor = Colors.White;
                                BoxAwayL2BackgroundColor = Colors.Red;

                            }
                        }

                        if (i == 2)
                        {
                            AwayL3 = _GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados+ "-"+ _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos;
                            Totlose = Totlose + 3;
                            if (int.Parse(_GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados) < _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos)
                            {
                                AwayL3XTextColor = Colors.White;
                                BoxAwayL3BackgroundColor = Colors.Green;
                                losew = losew + 3;
                            }
                            else if (int.Parse(_GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos)
                            {
                                AwayL3XTextColor = Colors.Black;
                                BoxAwayL3BackgroundColor = Colors.DarkOrange;
                                losew = losew + 1;
                            }
                            else
                            {
                                AwayL3XTextColor = Colors.White;
                                BoxAwayL3BackgroundColor = Colors.Red;
                            }
                        }


                        if (i == 3)
                        {
                            AwayL4 = _GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos;
                            Totlose = Totlose + 3;
                            if (int.Parse(_GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados) < _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos)
                            {
                                AwayL4XTextColor = Colors.White;
                                BoxAwayL4BackgroundColor = Colors.Green;
                                losew = losew + 3;
                            }
                            else if (int.Parse(_GlobalGameStat._ReturnLastAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnLastAwayGames[i].casagolossofridos)
                            {
                                AwayL4XTextColor = Colors.Black;
                                BoxAwayL4BackgroundColor = Colors.DarkOrange;
                                losew = losew + 1;
                            }
                            else
                            {
                                AwayL4XTextColor = Colors.White;
                                BoxAwayL4BackgroundColor = Colors.Red;
                            }
                        }
                    }

                    Totlose = (losew * 100) / Totlose;

                    AwayForm = Totlose.ToString("0") + "%";
                }


                AwayGoalAtemp = _GlobalGameStat.away_team_homegoalstenps;
                HomeGoalAtemp = _GlobalGameStat.home_team_homegoalstenps;

                 HomeGoalScored = _GlobalGameStat.home_golosmarcados;
                AwayGoalScored = _GlobalGameStat.away_golosmarcados;

                HomeGoalTaken = _GlobalGameStat.home_golossofridos;
                AwayGoalTaken = _GlobalGameStat.away_golossofridos;

                AwayGoalAtempTot = _GlobalGameStat.away_team_allgoalstenps;
                HomeGoalAtempTot = _GlobalGameStat.home_team_allgoalstenps;

                HomeGoalScoredTot = _GlobalGameStat.home_golosmarcadosTot;
                AwayGoalScoredTot = _GlobalGameStat.away_golosmarcadosTot;

                HomeGoalTakenTot = _GlobalGameStat.home_golossofridosTot;
                AwayGoalTakenTot = _GlobalGameStat.away_golossofridosTot;



                _valueteam = _GlobalGameStat.home_formTot;
                HomeFormTot = _valueteam.ToString();
                _valueteam = _GlobalGameStat.away_formTot;
                AwayFormTot = _valueteam.ToString();

                HomePossesionTot = _GlobalGameStat.home_team_homePossesionTot.ToString(); ;
                AwayPossesionTot = _GlobalGameStat.away_team_homePossesionTot.ToString();


                //Form TOT


                if (_GlobalGameStat._ReturnAllHomeGames.Count() > 0)
                {
                    for (int i = 0; i < _GlobalGameStat._ReturnAllHomeGames.Count; i++)
                    {
                        if (i == 0)
                        {
                            
                            if (_GlobalGameStat._ReturnAllHomeGames[i].idcasa == _Club)
                            {
                                HomeL1X = _GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) > _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL1XTextColor = Colors.White;
                                    BoxHomeL1XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL1XTextColor = Colors.Black;
                                    BoxHomeL1XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    HomeL1XTextColor = Colors.White;
                                    BoxHomeL1XBackgroundColor = Colors.Red;
                                }

                            }
                            else
                            {

                                HomeL1X = _GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) < _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL1XTextColor = Colors.White;
                                    BoxHomeL1XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL1XTextColor = Colors.Black;
                                    BoxHomeL1XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    HomeL1XTextColor = Colors.White;
                                    BoxHomeL1XBackgroundColor = Colors.Red;
                                }
                            }
                            
                        }

                        if (i == 1)
                        {
                            if (_GlobalGameStat._ReturnAllHomeGames[i].idcasa == _Club)
                            {
                                HomeL2X = _GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) > _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL2XTextColor = Colors.White;
                                    BoxHomeL2XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL2XTextColor = Colors.Black;
                                    BoxHomeL2XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    HomeL2XTextColor = Colors.White;
                                    BoxHomeL2XBackgroundColor = Colors.Red;
                                }

                            }
                            else
                            {
                                HomeL2X = _GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) < _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL2XTextColor = Colors.White;
                                    BoxHomeL2XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL2XTextColor = Colors.Black;
                                    BoxHomeL2XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    HomeL2XTextColor = Colors.White;
                                    BoxHomeL2XBackgroundColor = Colors.Red;
                                }
                            }
                        }

                        if (i == 2)
                        {

                            if (_GlobalGameStat._ReturnAllHomeGames[i].idcasa == _Club)
                            {
                                HomeL3X = _GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) > _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL3XTextColor = Colors.White;
                                    BoxHomeL3XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL3XTextColor = Colors.Black;
                                    BoxHomeL3XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    HomeL3XTextColor = Colors.White;
                                    BoxHomeL3XBackgroundColor = Colors.Red;
                                }

                            }
                            else
                            {
                                HomeL3X = _GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) < _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL3XTextColor = Colors.White;
                                    BoxHomeL3XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL3XTextColor = Colors.Black;
                                    BoxHomeL3XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    HomeL3XTextColor = Colors.White;
                                    BoxHomeL3XBackgroundColor = Colors.Red;
                                }
                            }

                        }
                        

                        if (i == 3)
                        {
                            if (_GlobalGameStat._ReturnAllHomeGames[i].idcasa == _Club)
                            {
                                HomeL4X = _GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) > _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL4XTextColor = Colors.White;
                                    BoxHomeL4XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL4XTextColor = Colors.Black;
                                    BoxHomeL4XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    HomeL4XTextColor = Colors.White;
                                    BoxHomeL4XBackgroundColor = Colors.Red;
                                }

                            }
                            else
                            {
                                HomeL4X = _GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) < _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL4XTextColor = Colors.White;
                                    BoxHomeL4XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllHomeGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllHomeGames[i].casagolossofridos)
                                {
                                    HomeL4XTextColor = Colors.Black;
                                    BoxHomeL4XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    HomeL4XTextColor = Colors.White;
                                    BoxHomeL4XBackgroundColor = Colors.Red;
                                }
                            }
                        }

                    }



                }

                if (_GlobalGameStat._ReturnAllAwayGames.Count() > 0)
                {
                    for (int i = 0; i < _GlobalGameStat._ReturnAllAwayGames.Count; i++)
                    {

                        if (i == 0)
                        {
                            if (_GlobalGameStat._ReturnAllAwayGames[i].idfora == _Club2)
                            {
                                AwayL1X = _GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) < _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL1XTextColor = Colors.White;
                                    BoxAwayL1XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL1XTextColor = Colors.Black;
                                    BoxAwayL1XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    AwayL1XTextColor = Colors.White;
                                    BoxAwayL1XBackgroundColor = Colors.Red;
                                }

                            }
                            else
                            {

                                AwayL1X = _GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) > _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL1XTextColor = Colors.White;
                                    BoxAwayL1XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL1XTextColor = Colors.Black;
                                    BoxAwayL1XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    AwayL1XTextColor = Colors.White;
                                    BoxAwayL1XBackgroundColor = Colors.Red;
                                }
                            }

                        }

                        if (i == 1)
                        {
                            if (_GlobalGameStat._ReturnAllAwayGames[i].idfora == _Club2)
                            {
                                AwayL2X = _GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) < _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL2XTextColor = Colors.White;
                                    BoxAwayL2XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL2XTextColor = Colors.Black;
                                    BoxAwayL2XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    AwayL2XTextColor = Colors.White;
                                    BoxAwayL2XBackgroundColor = Colors.Red;
                                }

                            }
                            else
                            {
                                AwayL2X = _GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) > _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL2XTextColor = Colors.White;
                                    BoxAwayL2XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL2XTextColor = Colors.Black;
                                    BoxAwayL2XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    AwayL2XTextColor = Colors.White;
                                    BoxAwayL2XBackgroundColor = Colors.Red;
                                }
                            }
                        }

                        if (i == 2)
                        {
                            if (_GlobalGameStat._ReturnAllAwayGames[i].idfora == _Club2)
                            {
                                AwayL3X = _GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) < _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL3XTextColor = Colors.White;
                                    BoxAwayL3XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL3XTextColor = Colors.Black;
                                    BoxAwayL3XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    AwayL3XTextColor = Colors.White;
                                    BoxAwayL3XBackgroundColor = Colors.Red;
                                }

                            }
                            else
                            {

                                AwayL3X = _GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) > _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL3XTextColor = Colors.White;
                                    BoxAwayL3XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL3XTextColor = Colors.Black;
                                    BoxAwayL3XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    AwayL3XTextColor = Colors.White;
                                    BoxAwayL3XBackgroundColor = Colors.Red;
                                }

                            }


                        }


                        if (i == 3)
                        {
                            if (_GlobalGameStat._ReturnAllAwayGames[i].idfora == _Club2)
                            {
                                AwayL4X = _GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) < _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL4XTextColor = Colors.White;
                                    BoxAwayL4XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL4XTextColor = Colors.Black;
                                    BoxAwayL4XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    AwayL4XTextColor = Colors.White;
                                    BoxAwayL4XBackgroundColor = Colors.Red;
                                }

                            }
                            else
                            {

                                AwayL4X = _GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados + "-" + _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos;
                                if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) > _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL4XTextColor = Colors.White;
                                    BoxAwayL4XBackgroundColor = Colors.Green;
                                }
                                else if (int.Parse(_GlobalGameStat._ReturnAllAwayGames[i].casagolosmarcados) == _GlobalGameStat._ReturnAllAwayGames[i].casagolossofridos)
                                {
                                    AwayL4XTextColor = Colors.Black;
                                    BoxAwayL4XBackgroundColor = Colors.DarkOrange;
                                }
                                else
                                {
                                    AwayL4XTextColor = Colors.White;
                                    BoxAwayL4XBackgroundColor = Colors.Red;
                                }
                            }

                        }
                    }
                }



                //Games Filter

                ListViewGames.Clear();
                ListViewGamesAway.Clear();
                ListViewGamesHead.Clear();
                _HomeGames.Clear();
                _AwayGames.Clear();
                int _IdCon = 0;

                foreach (Fixture onefixture in _GlobalGameStat._ReturnAllHomeGames)
                {

                    if (onefixture.idcasa == _Club)
                    {

                        onefixture.finalgolosmarcadosalfa = onefixture.casagolosmarcados + "-" + onefixture.casagolossofridos;
                        onefixture.finalgolossofridosalfa = onefixture.casagolosmarcadoshalf + "-" + onefixture.casagolossofridoshalf;


                        if (int.Parse(onefixture.casagolosmarcados) > onefixture.casagolossofridos)
                        {
                            onefixture.cFr1Color = Colors.Green;
                        }
                        else if (int.Parse(onefixture.casagolosmarcados) == onefixture.casagolossofridos)
                        {
                            onefixture.cFr1Color = Colors.DarkOrange;
                        }
                        else
                        {

                            onefixture.cFr1Color = Colors.Red;
                        }

                        if (_IdCon % 2 != 0)
                        {
                            onefixture.cBgColor = Colors.WhiteSmoke;
                            onefixture.cFrColor = Colors.Black;
                        }
                        else
                        {
                            onefixture.cBgColor = Colors.White;
                            onefixture.cFrColor = Colors.White;
                        }
                        _IdCon = _IdCon + 1;
                        ListViewGames.Add(onefixture);
                    }
                    _HomeGames.Add(onefixture);

                }


                _IdCon = 0;


                foreach (Fixture onefixture in _GlobalGameStat._ReturnAllAwayGames)
                {

                    if (onefixture.idfora == _Club2)
                    {

                        onefixture.finalgolosmarcadosalfa = onefixture.casagolossofridos + "-" + onefixture.casagolosmarcados;
                        onefixture.finalgolossofridosalfa = onefixture.casagolossofridoshalf+ "-" + onefixture.casagolosmarcadoshalf;

                        if (int.Parse(onefixture.casagolosmarcados) > onefixture.casagolossofridos)
                        {
                            onefixture.cFr1Color = Colors.Red;
                        }
                        else if (int.Parse(onefixture.casagolosmarcados) == onefixture.casagolossofridos)
                        {
                            onefixture.cFr1Color = Colors.DarkOrange;
                        }
                        else
                        {
                            onefixture.cFr1Color = Colors.Green;
                        }

                        if (_IdCon % 2 != 0)
                        {
                            onefixture.cBgColor = Colors.WhiteSmoke;
                            onefixture.cFrColor = Colors.Black;
                        }
                        else
                        {
                            onefixture.cBgColor = Colors.White;
                            onefixture.cFrColor = Colors.White;
                        }

                        ListViewGamesAway.Add(onefixture);
                        _IdCon = _IdCon + 1;

                    }
                    _AwayGames.Add(onefixture);


                }

                _IdCon = 0;


                foreach (Fixture onefixture in _GlobalGameStat._ReturnHeadToHead)
                {
                        onefixture.finalgolosmarcadosalfa = onefixture.casagolosmarcados.ToString() + "-" + onefixture.casagolossofridos;
                        onefixture.finalgolossofridosalfa = onefixture.casagolosmarcadoshalf + "-" + onefixture.casagolossofridoshalf;

                        if (int.Parse(onefixture.casagolosmarcados) > onefixture.casagolossofridos)
                        {
                            onefixture.cFrColor = Colors.Green;
                            onefixture.cFr1Color = Colors.Red;
                        }
                        else if (int.Parse(onefixture.casagolosmarcados) == onefixture.casagolossofridos)
                        {
                            onefixture.cFrColor = Colors.DarkOrange;
                            onefixture.cFr1Color = Colors.DarkOrange;
                        }
                        else
                        {
                            onefixture.cFrColor = Colors.Red;
                            onefixture.cFr1Color = Colors.Green;
                        }

                        if (_IdCon % 2 != 0)
                        {
                            onefixture.cBgColor = Colors.WhiteSmoke;
                        }
                        else
                        {
                            onefixture.cBgColor = Colors.White;
                        }
                        ListViewGamesHead.Add(onefixture);
                        _IdCon = _IdCon + 1;

                }










            }
            catch (Exception ex)
            {
                Fixture _Fixture = new Fixture();
                _Fixture.HasError = true;
                _Fixture.ErrorDescription = ex.ToString();
            }
            finally
            {
                IsBusy = false;
                IsVisible = false;
            }
        }



        private async void RequestGamesStat()
        {

            List<Microcharts.ChartEntry> _Entradas1 = new List<Microcharts.ChartEntry>();
            List<Microcharts.ChartEntry> _Entradas2 = new List<Microcharts.ChartEntry>();
            List<Microcharts.ChartEntry> _Entradas3 = new List<Microcharts.ChartEntry>();
            List<Microcharts.ChartEntry> _Entradas4 = new List<Microcharts.ChartEntry>();
            List<Microcharts.ChartEntry> _Entradas5 = new List<Microcharts.ChartEntry>();



            try
            {
                using var client = new HttpClient();
                var uri = App._AppDataUrl + "api/Report/GetStatsGame?_IdGame=" + this._IdGame;
                var content = await client.GetStringAsync(uri);
                Fixture _fixture = JsonConvert.DeserializeObject<Fixture>(content, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });


                //Chart1

                Microcharts.ChartEntry _Chart1 = new Microcharts.ChartEntry((float)_fixture.Analise1V)
                {
                    Label = "Casa",
                    ValueLabel = _fixture.Analise1V.ToString()
                };

                if (App._AppLang == "EN")
                {
                    _Chart1.Label = "Home";
                }

                if (App._AppLang == "ES")
                {
                    _Chart1.Label = "En Casa";
                }

                if (App._AppLang == "DE")
                {
                    _Chart1.Label = "Heim";
                }


                List<cOrdenaGrafico> ListOr = new List<cOrdenaGrafico>();

                cOrdenaGrafico _OrdenaGrafico1 = new cOrdenaGrafico();
                _OrdenaGrafico1._Valor = _fixture.Analise1V;
                _OrdenaGrafico1._Tipo = "V";
                ListOr.Add(_OrdenaGrafico1);

                cOrdenaGrafico _OrdenaGrafico2 = new cOrdenaGrafico();
                _OrdenaGrafico2._Valor = _fixture.Analise1E;
                _OrdenaGrafico2._Tipo = "E";
                ListOr.Add(_OrdenaGrafico2);

                cOrdenaGrafico _OrdenaGrafico3 = new cOrdenaGrafico();
                _OrdenaGrafico3._Valor = _fixture.Analise1D;
                _OrdenaGrafico3._Tipo = "D";
                ListOr.Add(_OrdenaGrafico3);

                List<cOrdenaGrafico> _Sorted = ListOr.OrderBy(o => o._Valor).ToList();

                _Sorted[0]._ColorHome = "#FF8A33";
                _Sorted[1]._ColorHome = "#00CED1";
                _Sorted[2]._ColorHome = "#33FF83";


                //Win
                cOrdenaGrafico _Home = _Sorted.Where(i => (i._Tipo == "V")).First();
                _Chart1.Color = SKColor.Parse(_Home._ColorHome);
                _Entradas1.Add(_Chart1);

                Microcharts.ChartEntry _Chart2 = new Microcharts.ChartEntry((float)_fixture.Analise1E)
                {
                    Label = "Empate",
                    ValueLabel = _fixture.Analise1E.ToString()
                };

                if (App._AppLang == "EN")
                {
                    _Chart2.Label = "Draw";
                }

                if (App._AppLang == "ES")
                {
                    _Chart2.Label = "Empatados";
                }

                if (App._AppLang == "FR")
                {
                    _Chart2.Label = "Matchs Nuls";
                }

                if (App._AppLang == "DE")
                {
                    _Chart2.Label = "Unentschieden";
                }


                cOrdenaGrafico _Draw = _Sorted.Where(i => (i._Tipo == "E")).First();
                _Chart2.Color = SKColor.Parse(_Draw._ColorHome);
                _Entradas1.Add(_Chart2);

                Microcharts.ChartEntry _Chart3 = new Microcharts.ChartEntry((float)_fixture.Analise1D)
                {
                    Label = "Fora",
                    ValueLabel = _fixture.Analise1D.ToString(),
                };

                if (App._AppLang == "EN")
                {
                    _Chart3.Label = "Away";
                }

                if (App._AppLang == "FR")
                {
                    _Chart3.Label = "Extérieur";
                }

                if (App._AppLang == "DE")
                {
                    _Chart3.Label = "Auswärts";
                }

                cOrdenaGrafico _Away = _Sorted.Where(i => (i._Tipo == "D")).First();
                _Chart3.Color = SKColor.Parse(_Away._ColorHome);
                _Entradas1.Add(_Chart3);


                Chart1 = new BarChart { Entries = _Entradas1, Margin = 15, LabelTextSize = 30, LabelOrientation = Orientation.Vertical  };

                //Chart2
                Microcharts.ChartEntry _Chart4 = new Microcharts.ChartEntry((float)_fixture.Analise2V)
                {
                    Label = "Casa",
                    ValueLabel = _fixture.Analise2V.ToString(),
                    Color = SKColor.Parse("#00CED1")
                };

                if (App._AppLang == "EN")
                {
                    _Chart4.Label = "Home";
                }

                if (App._AppLang == "ES")
                {
                    _Chart4.Label = "En Casa";
                }

                if (App._AppLang == "FR")
                {
                    _Chart4.Label = "Domicile";
                }

                _Entradas2.Add(_Chart4);

                Microcharts.ChartEntry _Chart5 = new Microcharts.ChartEntry((float)_fixture.Analise2E)
                {
                    Label = "Empate",
                    ValueLabel = _fixture.Analise2E.ToString(),
                    Color = SKColor.Parse("#33FF83")
                };

                if (App._AppLang == "EN")
                {
                    _Chart5.Label = "Draw";
                }

                if (App._AppLang == "ES")
                {
                    _Chart5.Label = "Empatados";
                }

                if (App._AppLang == "FR")
                {
                    _Chart5.Label = "Matchs Nuls";
                }

                _Entradas2.Add(_Chart5);

                Microcharts.ChartEntry _Chart6 = new Microcharts.ChartEntry((float)_fixture.Analise2D)
                {
                    Label = "Fora",
                    ValueLabel = _fixture.Analise2D.ToString(),
                    Color =  SKColor.Parse("#FF8A33")
                };

                if (App._AppLang == "EN")
                {
                    _Chart6.Label = "Away";
                }

                if (App._AppLang == "ES")
                {
                    _Chart6.Label = "Fuera";
                }

                if (App._AppLang == "FR")
                {
                    _Chart6.Label = "Exterior";
                }

                _Entradas2.Add(_Chart6);


                Chart2 = new BarChart { Margin = 15, LabelTextSize = 30, LabelOrientation = Orientation.Vertical, Entries = _Entradas2 };

                //Chart3
                Microcharts.ChartEntry _Chart7 = new Microcharts.ChartEntry((float)_fixture.Analise3V)
                {
                    Label = "Casa",
                    ValueLabel = _fixture.Analise3V.ToString(),
                    Color = SKColor.Parse("#00CED1")
                };

                if (App._AppLang == "EN")
                {
                    _Chart7.Label = "Home";
                }

                if (App._AppLang == "ES")
                {
                    _Chart7.Label = "En Casa";
                }

                if (App._AppLang == "FR")
                {
                    _Chart7.Label = "Domicile";
                }

                _Entradas3.Add(_Chart7);

                Microcharts.ChartEntry _Chart8 = new Microcharts.ChartEntry((float)_fixture.Analise3E)
                {
                    Label = "Empate",
                    ValueLabel = _fixture.Analise3E.ToString(),
                    Color = SKColor.Parse("#33FF83")
                };

                if (App._AppLang == "EN")
                {
                    _Chart8.Label = "Draw";
                }

                if (App._AppLang == "ES")
                {
                    _Chart8.Label = "Empatados";
                }

                if (App._AppLang == "FR")
                {
                    _Chart8.Label = "Matchs Nuls";
                }

                _Entradas3.Add(_Chart8);

                Microcharts.ChartEntry _Chart9 = new Microcharts.ChartEntry((float)_fixture.Analise3D)
                {
                    Label = "Fora",
                    ValueLabel = _fixture.Analise3D.ToString(),
                    Color = SKColor.Parse("#FF8A33")
                };

                if (App._AppLang == "EN")
                {
                    _Chart9.Label = "Away";
                }

                if (App._AppLang == "ES")
                {
                    _Chart9.Label = "Fuera";
                }

                if (App._AppLang == "FR")
                {
                    _Chart9.Label = "Exterior";
                }

                _Entradas3.Add(_Chart9);

                Chart3 = new BarChart { Margin= 15, LabelTextSize = 30, LabelOrientation = Orientation.Vertical, Entries = _Entradas3 };


                //Chart4

                Microcharts.ChartEntry _Chart10 = new Microcharts.ChartEntry((float)_fixture.Analise4V)
                {
                    Label = "Casa",
                    ValueLabel = _fixture.Analise4V.ToString(),
                    Color = SKColor.Parse("#00CED1")
                };

                if (App._AppLang == "EN")
                {
                    _Chart10.Label = "Home";
                }

                if (App._AppLang == "ES")
                {
                    _Chart10.Label = "En Casa";
                }

                if (App._AppLang == "FR")
                {
                    _Chart10.Label = "Domicile";
                }
                _Entradas4.Add(_Chart10);

                Microcharts.ChartEntry _Chart11 = new Microcharts.ChartEntry((float)_fixture.Analise4E)
                {
                    Label = "Empate",
                    ValueLabel = _fixture.Analise4E.ToString(),
                    Color =   SKColor.Parse("#33FF83")
                };

                if (App._AppLang == "EN")
                {
                    _Chart11.Label = "Draw";
                }

                if (App._AppLang == "ES")
                {
                    _Chart11.Label = "Empatados";
                }

                if (App._AppLang == "FR")
                {
                    _Chart11.Label = "Matchs Nuls";
                }

                _Entradas4.Add(_Chart11);

                Microcharts.ChartEntry _Chart12 = new Microcharts.ChartEntry((float)_fixture.Analise4D)
                {
                    Label = "Fora",
                    ValueLabel = _fixture.Analise4D.ToString(),
                    Color =  SKColor.Parse("#FF8A33")
                };

                if (App._AppLang == "EN")
                {
                    _Chart12.Label = "Away";
                }

                if (App._AppLang == "ES")
                {
                    _Chart12.Label = "Fuera";
                }

                if (App._AppLang == "FR")
                {
                    _Chart12.Label = "Exterior";
                }

                _Entradas4.Add(_Chart12);


                Chart4 = new BarChart { Margin = 15, LabelTextSize = 30, LabelOrientation = Orientation.Vertical, Entries = _Entradas4 };

                //Chart5


                _fixture.vitoriascasa = _fixture.vitoriascasa.Replace(".00", "");
                _fixture.empatescasa = _fixture.empatescasa.Replace(".00", "");
                _fixture.derrotascasa = _fixture.derrotascasa.Replace(".00", "");

                int one = int.Parse(_fixture.vitoriascasa .ToString());
                int two = int.Parse(_fixture.empatescasa.ToString());
                int three = int.Parse(_fixture.derrotascasa.ToString());


                Microcharts.ChartEntry _Chart13 = new Microcharts.ChartEntry((float)one)
                {
                    Label = "Casa",
                    ValueLabel = _fixture.vitoriascasa,
                    Color = SKColor.Parse("#00CED1")
                };

                if (App._AppLang == "EN")
                {
                    _Chart13.Label = "Home";
                }

                if (App._AppLang == "ES")
                {
                    _Chart13.Label = "En Casa";
                }

                if (App._AppLang == "FR")
                {
                    _Chart13.Label = "Domicile";
                }

                _Entradas5.Add(_Chart13);

                Microcharts.ChartEntry _Chart14 = new Microcharts.ChartEntry((float)two)
                {
                    Label = "Empate",
                    ValueLabel = _fixture.empatescasa,
                    Color = SKColor.Parse("#33FF83")
                };

                if (App._AppLang == "EN")
                {
                    _Chart14.Label = "Draw";
                }

                if (App._AppLang == "ES")
                {
                    _Chart14.Label = "Empatados";
                }

                if (App._AppLang == "FR")
                {
                    _Chart14.Label = "Matchs Nuls";
                }

                _Entradas5.Add(_Chart14);

                Microcharts.ChartEntry _Chart15 = new Microcharts.ChartEntry((float)three)
                {
                    Label = "Fora",
                    ValueLabel = _fixture.derrotascasa,
                    Color = SKColor.Parse("#FF8A33")
                };

                if (App._AppLang == "EN")
                {
                    _Chart15.Label = "Away";
                }

                if (App._AppLang == "ES")
                {
                    _Chart15.Label = "Fuera";
                }

                if (App._AppLang == "FR")
                {
                    _Chart15.Label = "Exterior";
                }

                _Entradas5.Add(_Chart15);


                Chart5 = new BarChart { Margin = 15, LabelTextSize = 30, LabelOrientation = Orientation.Vertical, Entries = _Entradas5 };


            }
            catch(Exception)
            {
            }
 
        }

        private async void SelectGames()
        {
            int _IdCon = 0;

            if (_IsHomeAway == 1)
            {

                ListViewGames.Clear();
                foreach (Fixture one in _HomeGames)
                {

                    if(_IsGameHomeAway == 1)
                    {
                        if (one.idcasa == _Club)
                        {

                            one.finalgolosmarcadosalfa = one.casagolosmarcados + "-" + one.casagolossofridos;
                            one.finalgolossofridosalfa = one.casagolosmarcadoshalf + "-" + one.casagolossofridoshalf;

                            if (int.Parse(one.casagolosmarcados) > one.casagolossofridos)
                            {
                                one.cFr1Color = Colors.Green;
                            }
                            else if (int.Parse(one.casagolosmarcados) == one.casagolossofridos)
                            {
                                one.cFr1Color = Colors.DarkOrange;
                            }
                            else
                            {

                                one.cFr1Color = Colors.Red;
                            }

                            if (_IdCon % 2 != 0)
                            {
                                one.cBgColor = Colors.WhiteSmoke;
                                one.cFrColor = Colors.Black;
                            }
                            else
                            {
                                one.cBgColor = Colors.White;
                                one.cFrColor = Colors.White;
                            }

                            _IdCon = _IdCon + 1;
                            ListViewGames.Add(one);


                        }
                    }

                    if (_IsGameHomeAway == 2)
                    {
                        if (one.idfora == _Club)
                        {

                            one.finalgolosmarcadosalfa = one.casagolossofridos + "-" + one.casagolosmarcados;
                            one.finalgolossofridosalfa = one.casagolossofridoshalf + "-" + one.casagolosmarcadoshalf;

                            if (one.casagolossofridos > int.Parse(one.casagolosmarcados))
                            {
                                one.cFr1Color = Colors.Green;
                            }
                            else if (int.Parse(one.casagolosmarcados) == one.casagolossofridos)
                            {
                                one.cFr1Color = Colors.DarkOrange;
                            }
                            else
                            {

                                one.cFr1Color = Colors.Red;
                            }

                            if (_IdCon % 2 != 0)
                            {
                                one.cBgColor = Colors.WhiteSmoke;
                                one.cFrColor = Colors.Black;
                            }
                            else
                            {
                                one.cBgColor = Colors.White;
                                one.cFrColor = Colors.White;
                            }

                            _IdCon = _IdCon + 1;
                            one.awayTeamName = one.homeTeamName;
                            one.awayTeamName_Logo = one.homeTeamName_Logo;
                            
                            ListViewGames.Add(one);


                        }
                    }


                }



            }

            if (_IsHomeAway == 2)
            {
                

                ListViewGamesAway.Clear();
                foreach (Fixture one in _AwayGames)
                {
                    if (_IsGameHomeAway == 1)
                    {
                        if (one.idcasa == _Club2)
                        {

                            one.finalgolosmarcadosalfa = one.casagolosmarcados + "-" + one.casagolossofridos;
                            one.finalgolossofridosalfa = one.casagolosmarcadoshalf + "-" + one.casagolossofridoshalf;

                            if (int.Parse(one.casagolosmarcados) > one.casagolossofridos)
                            {
                                one.cFr1Color = Colors.Green;
                            }
                            else if (int.Parse(one.casagolosmarcados) == one.casagolossofridos)
                            {
                                one.cFr1Color = Colors.DarkOrange;
                            }
                            else
                            {

                                one.cFr1Color = Colors.Red;
                            }

                            if (_IdCon % 2 != 0)
                            {
                                one.cBgColor = Colors.WhiteSmoke;
                                one.cFrColor = Colors.Black;
                            }
                            else
                            {
                                one.cBgColor = Colors.White;
                                one.cFrColor = Colors.White;
                            }

                            _IdCon = _IdCon + 1;
                            one.homeTeamName = one.awayTeamName;
                            one.homeTeamName_Logo = one.awayTeamName_Logo;

                            ListViewGamesAway.Add(one);


                        }
                    }

                    if (_IsGameHomeAway == 2)
                    {
                        if (one.idfora == _Club2)
                        {

                            one.finalgolosmarcadosalfa = one.casagolossofridos + "-" + one.casagolosmarcados;
                            one.finalgolossofridosalfa = one.casagolossofridoshalf + "-" + one.casagolosmarcadoshalf;

                            if (one.casagolossofridos > int.Parse(one.casagolosmarcados))
                            {
                                one.cFr1Color = Colors.Green;
                            }
                            else if (int.Parse(one.casagolosmarcados) == one.casagolossofridos)
                            {
                                one.cFr1Color = Colors.DarkOrange;
                            }
                            else
                            {

                                one.cFr1Color = Colors.Red;
                            }

                            if (_IdCon % 2 != 0)
                            {
                                one.cBgColor = Colors.WhiteSmoke;
                                one.cFrColor = Colors.Black;
                            }
                            else
                            {
                                one.cBgColor = Colors.White;
                                one.cFrColor = Colors.White;
                            }

                            _IdCon = _IdCon + 1;
                            
                            ListViewGamesAway.Add(one);


                        }
                    }

                }
            }

        }

    }
   
}
