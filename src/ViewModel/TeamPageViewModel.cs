/*
 * Shows one club's fixtures for a season, fetched from the app's web API and filtered to all, home
 * or away games. The three load commands set _Action and the selected button colours, then call
 * LoadGames. The first call to LoadGames only raises _Isbusy1; the reload that follows fetches the
 * JSON, styles each Fixture and adds it to ListViewClubGames. RaisePropertyChanged also starts a
 * full load whenever a property changes while _DoSearch is true and the event has a listener.
 * _Club and _Epoca must be set before a load, as they go straight into the query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Windows.Input;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using League_edition.Entities;
using System.Net.Http;
using Newtonsoft.Json;
using static League_edition.Entities.cEntityGames;

namespace League_edition.ViewModel
{
    [ObservableObject]
    internal partial class TeamPageViewModel
    {        
        /// <summary>
        /// Bound to the All, Home and Away buttons. ReloadCommand reloads with whatever filter
        /// _Action already holds.
        /// </summary>
        public ICommand LoadCommand { get; private set; }
        public ICommand LoadHomeCommand { get; private set; }
        public ICommand LoadAwayCommand { get; private set; }
        public ICommand ReloadCommand { get; private set; }
        /// <summary>
        /// LoadGames clears and refills this collection in place rather than replacing it, so the
        /// list bound to it sees each row as it is added.
        /// </summary>
        public ObservableCollection<Fixture> ListViewClubGames { get; set; } = new ObservableCollection<Fixture>();

        /// <summary>
        /// The _BtnColor/_BtnColorTxt pair belongs to the All button, the _BtnColor1 pair to Home
        /// and the _BtnColor2 pair to Away, as LoadAll, LoadHome and LoadAway show; the constructor
        /// and each of those methods give the selected colours to exactly one pair.
        /// </summary>
        Color _btncolor;
        public Color _BtnColor
        {
            get { return _btncolor; }
            set { _btncolor = value; RaisePropertyChanged(nameof(_BtnColor)); }
        }

        Color _btncolor1;
        public Color _BtnColor1
        {
            get { return _btncolor1; }
            set { _btncolor1 = value; RaisePropertyChanged(nameof(_BtnColor1)); }
        }

        Color _btncolor2;
        public Color _BtnColor2
        {
            get { return _btncolor2; }
            set { _btncolor2 = value; RaisePropertyChanged(nameof(_BtnColor2)); }
        }

        Color _btncolorTxt;
        public Color _BtnColorTxt
        {
            get { return _btncolorTxt; }
            set { _btncolorTxt = value; RaisePropertyChanged(nameof(_BtnColorTxt)); }
        }

        Color _btncolor1Txt;
        public Color _BtnColor1Txt
        {
            get { return _btncolor1Txt; }
            set { _btncolor1Txt = value; RaisePropertyChanged(nameof(_BtnColor1Txt)); }
        }

        Color _btncolor2Txt;
        public Color _BtnColor2Txt
        {
            get { return _btncolor2Txt; }
            set { _btncolor2Txt = value; RaisePropertyChanged(nameof(_BtnColor2Txt)); }
        }

        /// <summary>
        /// True while a load runs; LoadGames only gets past its first check when this is already
        /// true, and its finally block sets it back to false.
        /// </summary>
        bool _isbusy1;
        public bool _Isbusy1
        {
            get { return _isbusy1; }
            set { _isbusy1 = value; RaisePropertyChanged(nameof(_Isbusy1)); }
        }

        /// <summary>
        /// Set to true to ask for a fresh load of all games: RaisePropertyChanged sees the flag,
        /// clears it and calls LoadAll. Setting it to true raises that notification itself, so the
        /// load starts at once if the event has a subscriber; with none, the flag stays true.
        /// </summary>
        bool _dosearch;
        public bool _DoSearch
        {
            get { return _dosearch; }
            set { _dosearch = value; RaisePropertyChanged(nameof(_DoSearch)); }
        }

        /// <summary>
        /// Club id sent as _ClubHome in every request, and compared with idcasa and idfora to
        /// decide which side's result a row shows.
        /// </summary>
        int _club;
        public int _Club
        {
            get { return _club; }
            set { _club = value; RaisePropertyChanged(nameof(_Club)); }
        }

        /// <summary>
        /// Season sent as _Season in every request.
        /// </summary>
        int _epoca;
        public int _Epoca
        {
            get { return _epoca; }
            set { _epoca = value; RaisePropertyChanged(nameof(_Epoca)); }
        }

        /// <summary>
        /// Filter: 1 means all games, 2 home games, and any other value away games; LoadGames turns
        /// the default 0 into 1 before it builds the URL.
        /// </summary>
        int _action;
        public int _Action
        {
            get { return _action; }
            set { _action = value; RaisePropertyChanged(nameof(_Action)); }
        }

        /// <summary>
        /// Starts with All selected and _DoSearch false; no handler is attached yet, so these
        /// setters notify nobody and start no load.
        /// </summary>
        public TeamPageViewModel()
        {
            _DoSearch = false;                  
            LoadCommand = new Command(LoadAll);
            LoadHomeCommand = new Command(LoadHome);
            LoadAwayCommand = new Command(LoadAway);
            ReloadCommand = new Command(LoadGames);

            _BtnColor = App._ColorBtnSel;
            _BtnColorTxt = App._ColorBtnSelText;
            _BtnColor1 = App._ColorBtnUnSel;
            _BtnColor1Txt = App._ColorBtnUnSelText;
            _BtnColor2 = App._ColorBtnUnSel;
            _BtnColor2Txt = App._ColorBtnUnSelText;
        }

        /// <summary>
        /// Marks All as selected and loads with _Action 1; LoadHome and LoadAway differ only in the
        /// action number and in which colour pair gets the selected values.
        /// </summary>
        protected void LoadAll()
        {
            _Action = 1;
            _BtnColor = App._ColorBtnSel;
            _BtnColorTxt = App._ColorBtnSelText;
            _BtnColor1 = App._ColorBtnUnSel;
            _BtnColor1Txt = App._ColorBtnUnSelText;
            _BtnColor2 = App._ColorBtnUnSel;
            _BtnColor2Txt = App._ColorBtnUnSelText;
            LoadGames();
        }

        protected void LoadHome()
        {
            _Action = 2;
            _BtnColor = App._ColorBtnUnSel;
            _BtnColorTxt = App._ColorBtnUnSelText;
            _BtnColor1 = App._ColorBtnSel;
            _BtnColor1Txt = App._ColorBtnSelText;
            _BtnColor2 = App._ColorBtnUnSel;
            _BtnColor2Txt = App._ColorBtnUnSelText;
            LoadGames();
        }

        protected void LoadAway()
        {
            _Action = 3;
            _BtnColor = App._ColorBtnUnSel;
            _BtnColorTxt = App._ColorBtnUnSelText;
            _BtnColor1 = App._ColorBtnUnSel;
            _BtnColor1Txt = App._ColorBtnUnSelText;
            _BtnColor2 = App._ColorBtnSel;
            _BtnColor2Txt = App._ColorBtnSelText;
            LoadGames();
        }

        /// <summary>
        /// Raises PropertyChanged for one property and also acts as the trigger for _DoSearch.
        /// Clearing _DoSearch before LoadAll matters: that assignment re-enters this method, and
        /// because the flag is already false the nested call only notifies instead of loading
        /// again.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {                        
            if (PropertyChanged != null)
            {                
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));                

                if (_DoSearch == true)
                {            
                    _DoSearch = false;
                    LoadAll();                       
                    return;
                }                                         
            }
        }

        // Counts the loads started; a load that another one has followed lists nothing.
        int _load;

        /// <summary>
        /// _Club and App._AppLang are read after the await, so a change to either during the
        /// request affects the styling of the rows that request returns.
        /// </summary>
        async void LoadGames()
        {
            // Raising _Isbusy1 makes the RefreshView run ReloadCommand, which is then the one load;
            // going on here as well listed the buttons' games twice.
            if (!_Isbusy1) { _Isbusy1 = true; return; }
            // Clearing the flag here cancels a pending search request, so the next property change
            // does not start another load.
            _DoSearch = false;
            // The list is emptied before the request; together with the _thisload check after the
            // await, this keeps rows from an older load out of the new list.
            ListViewClubGames.Clear();
            var _thisload = ++_load;

            // Covers a ReloadCommand run before any filter button was pressed.
            if (_Action == 0)
                _Action = 1;

            try
            {
                using (HttpClient client = new HttpClient())
                {
                    string _link = null;
                    var response = "";

                    // The three URLs differ only in their path; for example, _Club 12, _Epoca 5
                    // and _Action 2 give api/Bet/GetAllTeamGamesHome?_ClubHome=12&_Season=5 after
                    // the base address.
                    if (_Action == 1)
                    {
                        _link = App._AppDataUrl + "api/Bet/GetAllTeamGames?_ClubHome=" + _Club + "&_Season=" + _Epoca;
                    }
                    else if (_Action == 2)
                    {
                        _link = App._AppDataUrl + "api/Bet/GetAllTeamGamesHome?_ClubHome=" + _Club + "&_Season=" + _Epoca;
                    }
                    else
                    {
                        _link = App._AppDataUrl + "api/Bet/GetAllTeamGamesAway?_ClubHome=" + _Club + "&_Season=" + _Epoca;
                    }

                    // GetStringAsync throws on a network failure or a non-success status; the
                    // catch below swallows it and the list stays empty.
                    response = await client.GetStringAsync(_link);
                    // A newer load started during the await, so this one drops its response and
                    // leaves the list to the newer load.
                    if (_thisload != _load) return;
                    // NullValueHandling.Ignore leaves members at their defaults wherever the JSON
                    // holds null.
                    var output = JsonConvert.DeserializeObject<List<Fixture>>(response, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });

                    int _totalcasagolos = 0;

                    // For each row, the loop shortens the date, copies the result, picks the video
                    // icon and stripe colour, then sets the result colours and the club's outcome
                    // letter.
                    for (int i = 0; i < output.Count(); i++)
                    {
                        // Keeps only the first five characters; a shorter or null date throws, and
                        // the catch then ends the load with only the rows added so far.
                        output[i]._date = output[i]._date.Substring(0, 5);
                        output[i].gameResult = output[i].resultado;

                        // "X", null and empty all mean no video; any other value shows the YouTube
                        // thumbnail image.
                        if (output[i].Linkvideo == "X" || output[i].Linkvideo == null || output[i].Linkvideo == "" )
                            output[i].Linkfotovideo = "";
                        else
                            output[i].Linkfotovideo = "imagem_youtube.png";

                        // Rows alternate: indexes 0, 2 and 4 get White, indexes 1, 3 and 5 get
                        // WhiteSmoke, and cFrColor is White either way.
                        if (i % 2 != 0)
                        {
                            output[i].cBgColor = Colors.WhiteSmoke;
                            output[i].cFrColor = Colors.White;
                        }
                        else
                        {
                            output[i].cBgColor = Colors.White;
                            output[i].cFrColor = Colors.White;
                        };

                        // Home goals arrive as text and are parsed; non-numeric text throws and
                        // ends the load like a short date. Away goals are compared as they arrive.
                        _totalcasagolos = int.Parse(output[i].casagolosmarcados);

                        // Half-time score; for example, 1 and 0 give "(1-0)".
                        output[i].textresult = "(" + output[i].casagolosmarcadoshalf + "-" + output[i].foragolosmarcadoshalf + ")";
                        // Rows whose status is not 1 keep this black; only status 1 rows get win,
                        // draw or loss colours.
                        output[i].corcasa = Colors.Black;
                        output[i].corfora = Colors.Black;

                        if (output[i].status == 1)
                        {
                            // These colours are per side: home 3 and away 1 give Green for home
                            // and Red for away, while 1-1 gives Orange to both.
                            if (_totalcasagolos > output[i].foragolosmarcados)
                            {
                                output[i].corcasa = Colors.Green;
                                output[i].corfora = Colors.Red;
                            }

                            if (_totalcasagolos == output[i].foragolosmarcados)
                            {
                                output[i].corcasa = Colors.Orange;
                                output[i].corfora = Colors.Orange;
                            }

                            if (_totalcasagolos < output[i].foragolosmarcados)
                            {
                                output[i].corcasa = Colors.Red;
                                output[i].corfora = Colors.Green;
                            }

                            // corbutao and textodd take _Club's point of view, so the same score
                            // means opposite results depending on whether the club played at home
                            // (here) or away (below). If _Club is on neither side, both keep their
                            // deserialized values.
                            if (output[i].idcasa == _Club)
                            {
                                if (_totalcasagolos > output[i].foragolosmarcados)
                                {
                                    output[i].corbutao = "Green";
                                    // The PT/BR test runs first and its else gives W to every
                                    // other language; the ES, FR and DE tests that follow then
                                    // overwrite it, so any unlisted language code ends with W.
                                    if (App._AppLang == "PT" || App._AppLang == "BR")
                                        output[i].textodd = "V";
                                    else
                                        output[i].textodd = "W";

                                    if (App._AppLang == "ES")
                                        output[i].textodd = "G";

                                    if (App._AppLang == "FR")
                                        output[i].textodd = "V";

                                    if (App._AppLang == "DE")
                                        output[i].textodd = "S";
                                }

                                // Draw letters: E for PT, BR and ES, N for FR, U for DE, and D
                                // otherwise.
                                if (_totalcasagolos == output[i].foragolosmarcados)
                                {
                                    output[i].corbutao = "Orange";

                                    if (App._AppLang == "PT" || App._AppLang == "BR")
                                        output[i].textodd = "E";
                                    else
                                        output[i].textodd = "D";

                                    if (App._AppLang == "ES")
                                        output[i].textodd = "E";

                                    if (App._AppLang == "FR")
                                        output[i].textodd = "N";

                                    if (App._AppLang == "DE")
                                        output[i].textodd = "U";

                                }

                                // Loss letters: D for PT, BR and FR, P for ES, N for DE, and L
                                // otherwise.
                                if (_totalcasagolos < output[i].foragolosmarcados)
                                {
                                    output[i].corbutao = "Red";
                                    if (App._AppLang == "PT" || App._AppLang == "BR")
                                        output[i].textodd = "D";
                                    else
                                        output[i].textodd = "L";

                                    if (App._AppLang == "ES")
                                        output[i].textodd = "P";

                                    if (App._AppLang == "FR")
                                        output[i].textodd = "D";

                                    if (App._AppLang == "DE")
                                        output[i].textodd = "N";
                                }
                            }

                            // This mirrors the home case: a higher home score is a loss for _Club,
                            // so it gets Red and the loss letter.
                            if (output[i].idfora == _Club)
                            {
                                if (_totalcasagolos > output[i].foragolosmarcados)
                                {
                                    output[i].corbutao = "Red";
                                    if (App._AppLang == "PT" || App._AppLang == "BR")
                                        output[i].textodd = "D";
                                    else
                                        output[i].textodd = "L";

                                    if (App._AppLang == "ES")
                                        output[i].textodd = "P";

                                    if (App._AppLang == "FR")
                                        output[i].textodd = "D";

                                    if (App._AppLang == "DE")
                                        output[i].textodd = "N";
                                }

                                if (_totalcasagolos == output[i].foragolosmarcados)
                                {
                                    output[i].corbutao = "Orange";
                                    if (App._AppLang == "PT" || App._AppLang == "BR")
                                        output[i].textodd = "E";
                                    else
                                        output[i].textodd = "D";

                                    if (App._AppLang == "ES")
                                        output[i].textodd = "E";

                                    if (App._AppLang == "FR")
                                        output[i].textodd = "N";

                                    if (App._AppLang == "DE")
                                        output[i].textodd = "U";
                                }

                                if (_totalcasagolos < output[i].foragolosmarcados)
                                {
                                    output[i].corbutao = "Green";
                                    if (App._AppLang == "PT" || App._AppLang == "BR")
                                        output[i].textodd = "V";
                                    else
                                        output[i].textodd = "W";

                                    if (App._AppLang == "ES")
                                        output[i].textodd = "G";

                                    if (App._AppLang == "FR")
                                        output[i].textodd = "V";

                                    if (App._AppLang == "DE")
                                        output[i].textodd = "S";
                                }
                            }
                        }                                     
                    
                        // Rows are added one at a time, and each addition raises a collection
                        // change that the bound list sees.
                        ListViewClubGames.Add(output[i]);
                    }
                };
            }
            catch (Exception)
            {
                // Any failure ends the load quietly; rows added before the failure stay listed.
                _Isbusy1 = false;
                return;
            }
            finally
            {
                // Clears the busy flag on every exit, including the early return when a newer load
                // has taken over.
                _Isbusy1 = false;
            };
        }

    }   
}
