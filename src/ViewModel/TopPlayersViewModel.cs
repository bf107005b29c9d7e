/*
 * Loads a season's best players into a bound list, either through LoadCommand or by setting
 * _DoLoad to true, whose setter calls LoadPlayers directly. LoadPlayers resets _doload without
 * notifying, raises IsBusy and fetches players for App._AppLiga, _Epoca and _Position. It replaces
 * the list only once the JSON has arrived, so the old rows stay visible during the request and
 * remain if the request fails. Errors are swallowed, and IsBusy and _Isbusy1 both end false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using League_edition.Entities;
using Newtonsoft.Json;
using Command = Microsoft.Maui.Controls.Command;
using ICommand = System.Windows.Input.ICommand;

namespace League_edition.ViewModel
{
    /// <summary>
    /// Best rated players of a season for TopPlayers. The page sets _Epoca and _Position and then
    /// raises _Isbusy1 (its RefreshView runs LoadCommand) or, after a season pick, _DoLoad.
    /// </summary>
    [ObservableObject]
    internal partial class TopPlayersViewModel
    {
        public ObservableCollection<cEntityTopPlayers> ListViewPlayer { get; set; } = new ObservableCollection<cEntityTopPlayers>();

        public ICommand LoadCommand { get; private set; }

        public int _Epoca { get; set; }

        /// <summary>"" for all positions, or "GK", "DE", "ME", "AT".</summary>
        public string _Position { get; set; } = "";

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

        private bool _isBusy;
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Acts as a trigger: each true assignment starts a load even while another is running, and
        /// LoadPlayers sets the backing field back to false without raising a change.
        /// </summary>
        private bool _doload;
        public bool _DoLoad
        {
            get => _doload;
            set
            {
                _doload = value;
                RaisePropertyChanged(nameof(_DoLoad));
                if (_doload)
                {
                    LoadPlayers();
                }
            }
        }

        public TopPlayersViewModel()
        {
            LoadCommand = new Command(LoadPlayers);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public async void LoadPlayers()
        {
            _doload = false;
            IsBusy = true;
            try
            {
                using (var client = new HttpClient())
                {
                    // An empty _Position still sends the _Position= parameter with no value.
                    string uri = App._AppDataUrl + "api/Content/GetTopPlayers?_League=" + App._AppLiga +
                        "&_Season=" + _Epoca + "&_Position=" + _Position + "&_Credencials=YOUR_CREDENTIALS";
                    var json = await client.GetStringAsync(uri);
                    // No serializer settings are passed here. A JSON null makes the foreach throw
                    // after the list has already been cleared, leaving it empty.
                    var _listaplayers = JsonConvert.DeserializeObject<List<cEntityTopPlayers>>(json);

                    ListViewPlayer.Clear();
                    foreach (var player in _listaplayers)
                    {
                        ListViewPlayer.Add(player);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
                // Lowering _Isbusy1 ends the busy state that was raised to start this load through
                // LoadCommand.
                _Isbusy1 = false;
            }
        }
    }
}
