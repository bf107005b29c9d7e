/*
 * Loads one club's players into a bound list with striped backgrounds. LoadCommand calls
 * LoadPlayers, which raises IsRefreshing, clears the list and requests the players for _Club and
 * App._AppLiga, leaving the position, country and name filters empty. Each player gets a row
 * colour before it is added. _Club must be set before the command runs; failures are swallowed,
 * and IsRefreshing always ends false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net.Http;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using League_edition.Entities;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;

namespace League_edition.ViewModel
{
    [ObservableObject]
    internal partial class TeamPlayersViewModel
    {
        public ObservableCollection<cEntityPlayer> ListViewPlayer { get; set; } = new ObservableCollection<cEntityPlayer>();

        public ICommand LoadCommand { get; private set; }

        public int _Club { get; set; }

        bool isrefreshing;
        public bool IsRefreshing
        {
            get { return isrefreshing; }
            set { isrefreshing = value; RaisePropertyChanged(nameof(IsRefreshing)); }
        }

        public TeamPlayersViewModel()
        {
            LoadCommand = new Command(LoadPlayers);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        async void LoadPlayers()
        {
            IsRefreshing = true;
            // Emptied before the request, so a failed request leaves the list empty.
            ListViewPlayer.Clear();
            try
            {
                using (var client = new HttpClient())
                {
                    // The players list of the database page, narrowed to one club by _Entidade.
                    var uri = App._AppDataUrl + "api/Content/ListPlayers" +
                        "?_Entidade=" + _Club +
                        "&_Credencials=" + "YOUR_CREDENTIALS" +
                        "&_Position=&_Country=&_PlayerName=" +
                        "&_Ligue=" + App._AppLiga;
                    var json = await client.GetStringAsync(uri);
                    // A JSON null would leave output null; reading its Count then throws into the
                    // empty catch.
                    var output = JsonConvert.DeserializeObject<List<cEntityPlayer>>(json, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    for (int i = 0; i < output.Count; i++)
                    {
                        // The stripes run opposite to ClassificationViewModel's: index 0 is
                        // WhiteSmoke and index 1 White.
                        output[i].cBgColor = i % 2 != 0 ? Colors.White : Colors.WhiteSmoke;
                        ListViewPlayer.Add(output[i]);
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                IsRefreshing = false;
            }
        }
    }
}
