/*
 * Fetches a filtered player list from a web API and exposes it, with country and position option
 * lists, for data binding. Setting _DoRun to true is the trigger: RaisePropertyChanged notices it
 * and calls LoadPlayers, and LoadCommand reaches the same path through StartAll. LoadPlayers
 * guards itself with _IsRunning, reads the three filter properties, queries the server, and
 * rebuilds ListViewPlayer with alternating row colors. On the first successful load only, it also
 * fills the option lists from the first player returned. A request made while a load runs leaves
 * _DoRun set and is replayed when that load ends.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Command = Microsoft.Maui.Controls.Command;
using ICommand = System.Windows.Input.ICommand;
using Color = Microsoft.Maui.Graphics.Color;
using Colors = Microsoft.Maui.Graphics.Colors;
using Microsoft.Maui.Graphics;
using Microcharts;
using System.Xml.XPath;
using League_edition.Entities;
using Newtonsoft.Json;
using Microsoft.Maui.Controls.Xaml;

namespace League_edition.ViewModel
{
    [ObservableObject]
    internal partial class PlayersDatabaseViewModel
    {

        public string Title { get; set; }


        /// <summary>
        /// Cleared at the start of every load and refilled with the fetched players.
        /// </summary>
        public ObservableCollection<cEntityPlayer> ListViewPlayer { get; set; } = new ObservableCollection<cEntityPlayer>();


        /// <summary>
        /// Filled once, during the first load that completes without an exception, and never
        /// cleared.
        /// </summary>
        public ObservableCollection<cEntityOptions> ListPaises { get; set; } = new ObservableCollection<cEntityOptions>();
        public ObservableCollection<cEntityOptions> ListPosicao { get; set; } = new ObservableCollection<cEntityOptions>();



        public ICommand LoadCommand { get; private set; }


        private string _playername;
        public string  _PlayerName
        {
            get => _playername;
            set
            {
                _playername = value;
                RaisePropertyChanged(nameof(_PlayerName));
            }
        }


        private string _pais;
        /// <summary>
        /// Country filter, sent as _Country; read once per load, after the initial delay.
        /// </summary>
        public string _Pais
        {
            get => _pais;
            set
            {
                _pais = value;
                RaisePropertyChanged(nameof(_Pais));
            }
        }

        private string _posicao;
        public string _Posicao
        {
            get => _posicao;
            set
            {
                _posicao = value;
                RaisePropertyChanged(nameof(_Posicao));
            }
        }



        private bool _isbusy1;
        public bool _Isbusy1
        {
            get => _isbusy1;
            set
            {
                _isbusy1 = value;
                RaisePropertyChanged(nameof(_Isbusy1));
            }
        }

        private bool _isstaring;
        /// <summary>
        /// Stays true until a load completes without an exception, so a failed first load still
        /// fills the option lists on the next try.
        /// </summary>
        public bool _IsStaring
        {
            get => _isstaring;
            set
            {
                _isstaring = value;
                RaisePropertyChanged(nameof(_IsStaring));
            }
        }

        private bool _dorun;
        /// <summary>
        /// Assigning true here is what starts a load, through RaisePropertyChanged; LoadPlayers
        /// resets it to false.
        /// </summary>
        public bool _DoRun
        {
            get => _dorun;
            set
            {
                _dorun = value;
                RaisePropertyChanged(nameof(_DoRun));
            }
        }


        private bool isvisible;
        public bool IsVisible
        {
            get => isvisible;
            set
            {
                isvisible = value;
                RaisePropertyChanged(nameof(IsVisible));
            }
        }


        private bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }


        private bool _isrunning;
        /// <summary>
        /// True from the start of a fetch until it ends; LoadPlayers returns early while it is set.
        /// </summary>
        public bool _IsRunning
        {
            get => _isrunning;
            set
            {
                _isrunning = value;
                OnPropertyChanged(nameof(_IsRunning));
            }
        }



        /// <summary>
        /// Starts in first-load state; no load runs until _DoRun is set or LoadCommand executes.
        /// </summary>
        public PlayersDatabaseViewModel()
        {
            _IsStaring = true;
            _Isbusy1 = false;

            LoadCommand = new Command(StartAll);
        }


        private void StartAll()
        {
            // While the first load is running, the command does nothing, so that load has to be
            // started by setting _DoRun directly; once it has failed, the command starts it again.
            if (!_IsStaring || !_IsRunning)
            {
                _DoRun = true;
            }
        }

        /// <summary>
        /// Raises PropertyChanged and, when the property is _DoRun and its new value is true, calls
        /// LoadPlayers; with no subscriber nothing is raised and no load starts.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

                if (propertyName == "_DoRun" && _DoRun)
                {
                    LoadPlayers();
                }
            }
        }



        public async void LoadPlayers()
        {
            // Both checks must pass: a load has been requested and none is in progress.
            if (!_DoRun || _IsRunning) return;


            ListViewPlayer.Clear();

            this._DoRun = false;
            this._IsRunning = true;
            this.IsBusy = true;
            // Raising IsBusy makes the RefreshView run LoadCommand, which asks for this same load
            // again; that request is dropped here.
            this._DoRun = false;

            // Filters are read after the one-second wait, so edits made during it still apply to
            // this request.
            await Task.Delay(1000);
            var _position = this._Posicao;
            var _countries = this._Pais;
            var _playername = this._PlayerName;

            var _ligue = App._AppLiga;
            List<cEntityPlayer> _listaplayers = new List<cEntityPlayer>();
            try
            {
            
                using (var client = new HttpClient())
                {
                    string uri = null;
                    // Only the player name is escaped, with a null name sent as empty; position,
                    // country and league are appended as their string form, where null becomes
                    // empty.
                    uri = App._AppDataUrl + "api/Content/ListPlayers" +
                        "?_Entidade=" + 0 +
                        "&_Credencials=" + "YOUR_CREDENTIALS" +
                        "&_Position=" + _position +
                        "&_Country=" + _countries +
                        "&_PlayerName=" + Uri.EscapeDataString(_playername ?? "") +
                        "&_Ligue=" + _ligue;

                    var json = await client.GetStringAsync(uri);
                    // Null JSON members are skipped, so the matching cEntityPlayer properties keep
                    // their defaults.
                    _listaplayers = JsonConvert.DeserializeObject<List<cEntityPlayer>>(json,
                        new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                }


                if (_listaplayers.Count() > 0)
                {
                    for (int i = 0; i < _listaplayers.Count; i++)
                    {
                        ListViewPlayer.Add(_listaplayers[i]);

                        // Even indexes get WhiteSmoke and odd ones get White, so rows 0, 1 and 2
                        // read WhiteSmoke, White, WhiteSmoke.
                        if (i % 2 != 0)
                        {
                            _listaplayers[i].cBgColor = Colors.White;
                        }
                        else
                        {
                            _listaplayers[i].cBgColor = Colors.WhiteSmoke;
                        }
                    }
                }


                // Option lists are built once, from the listapaises and listaposicao of the first
                // player only; an empty result still clears _IsStaring, which leaves both lists
                // empty for later loads.
                if (_IsStaring)
                {
                    if (_listaplayers.Count() > 0)
                    {
                        for (int i = 0; i < _listaplayers[0].listapaises.Count; i++)
                        {
                            cEntityOptions _entitypaises = new cEntityOptions();

                            _entitypaises.cNome = _listaplayers[0].listapaises[i];

                            ListPaises.Add(_entitypaises);
                        }


                        for (int i = 0; i < _listaplayers[0].listaposicao.Count; i++)
                        {
                            cEntityOptions _entityposicao = new cEntityOptions();

                            _entityposicao.cNome = _listaplayers[0].listaposicao[i];

                            ListPosicao.Add(_entityposicao);
                        }
                    }

                    _IsStaring = false;
                }


                IsBusy = false;
                _IsRunning = false;

            }
            catch (Exception _erro)
            {
                // Any failure, such as a network error, a bad JSON body or a null result reaching
                // Count, ends the load with ListViewPlayer empty or partly filled and _IsStaring
                // unchanged.
                IsBusy = false;
                _IsRunning = false;
            }
            finally
            {
                IsBusy = false;
                // A request queued while this load ran starts now.
                if (_DoRun) LoadPlayers();
            }

        }
    }

}
