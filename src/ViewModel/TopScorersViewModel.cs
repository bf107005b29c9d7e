/*
 * Loads top scorers into a bound list; the virtual League property decides whose scorers are
 * requested, and a subclass can override it. LoadScorers fetches the JSON, then clears and refills
 * the list, so earlier rows stay on screen during the request and remain if it fails. Failures are
 * swallowed, and _Isbusy1 is always set false at the end.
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
    /// The league's top scorers for TopScorers: the page raises _Isbusy1, its RefreshView then runs
    /// LoadCommand, and the load lowers _Isbusy1 again.
    /// </summary>
    [ObservableObject]
    internal partial class TopScorersViewModel
    {
        // Column headers of each row, over num_throw_ins (goals) and conceded (assists).
        public static string GoalsKey1 { get; } = "Goals";
        /// <summary>
        /// Static, so every instance and subclass shares the same header texts.
        /// </summary>
        public static string GoalsKey2 { get; } = "Assists";

        public ObservableCollection<cEntityPlayer> ListViewPlayer { get; set; } = new ObservableCollection<cEntityPlayer>();

        public ICommand LoadCommand { get; private set; }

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

        public TopScorersViewModel()
        {
            LoadCommand = new Command(LoadScorers);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>League "0" asks for every league; TopScorersEuropeVierwModel loads that way.</summary>
        protected virtual string League => App._AppLiga;

        /// <summary>
        /// Unlike TopPlayersViewModel, it sets no busy flag when it starts; it only lowers _Isbusy1
        /// when done.
        /// </summary>
        public async void LoadScorers()
        {
            try
            {
                using (var client = new HttpClient())
                {
                    string uri = App._AppDataUrl + "api/Content/GetTopScorers?_League=" + League + "&_Credencials=YOUR_CREDENTIALS";
                    var json = await client.GetStringAsync(uri);
                    // No serializer settings are passed here. A JSON null makes the foreach throw
                    // after Clear has run, leaving the list empty.
                    var _listaplayers = JsonConvert.DeserializeObject<List<cEntityPlayer>>(json);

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
                _Isbusy1 = false;
            }
        }
    }
}
