/*
 * Loads a league table into a bound list and colours every row for display. LoadCommand runs
 * LoadTable, which raises IsRefreshing, clears the list, fetches the table for _Liga and _Action
 * as JSON, then sets each row's background, badge and recent-result colours before adding it.
 * _Team1 and _Team2 must be set before the load for their rows to be highlighted. Failures are
 * swallowed, and IsRefreshing is always lowered at the end.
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
    internal partial class ClassificationViewModel
    {
        /// <summary>
        /// Holds Tables rows despite its name; each row is added only after it is coloured.
        /// </summary>
        public ObservableCollection<Tables> ListViewPlayer { get; set; } = new ObservableCollection<Tables>();

        public ICommand LoadCommand { get; private set; }

        /// <summary>"TOTAL", "HOME" or "AWAY": which table the service computes.</summary>
        public string _Action { get; set; }
        public string _Liga { get; set; }
        public int _Team1 { get; set; }
        public int _Team2 { get; set; }

        bool isrefreshing;
        public bool IsRefreshing
        {
            get { return isrefreshing; }
            set { isrefreshing = value; RaisePropertyChanged(nameof(IsRefreshing)); }
        }

        public ClassificationViewModel()
        {
            LoadCommand = new Command(LoadTable);
        }

        /// <summary>
        /// PropertyChanged comes through the [ObservableObject] attribute; with no subscriber this
        /// call does nothing.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        async void LoadTable()
        {
            IsRefreshing = true;
            // The list is cleared first, so it is empty while loading and stays empty or partly
            // filled if the request or parsing fails.
            ListViewPlayer.Clear();
            try
            {
                using (var client = new HttpClient())
                {
                    // For example, _Liga 5 and _Action HOME give
                    // api/Content/GetLeagueTable?LeagueId=5&_Type=HOME after App._AppDataUrl.
                    var uri = App._AppDataUrl + "api/Content/GetLeagueTable?LeagueId=" + _Liga + "&_Type=" + _Action;
                    var json = await client.GetStringAsync(uri);
                    var output = JsonConvert.DeserializeObject<List<Tables>>(json, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    // i starts at 0, so unless a highlighted team takes the row, the first row is
                    // White and the second WhiteSmoke.
                    for (int i = 0; i < output.Count; i++)
                    {
                        // The two teams of the game opened in PredictionsDetails stand out; other
                        // rows alternate White and WhiteSmoke.
                        if (output[i].team.id == _Team1 || output[i].team.id == _Team2)
                            output[i].cBgColor = Colors.LightYellow;
                        else
                            output[i].cBgColor = i % 2 != 0 ? Colors.WhiteSmoke : Colors.White;

                        // Every row uses the app's flag colour as its badge background, with white
                        // text.
                        output[i].cColorClassification = App._ColorFlag1;
                        output[i].cColorClassificationText = Colors.White;

                        // For example, result_1 "W", result_2 "D" and result_3 null give Green,
                        // Orange and Red for the first three game cells.
                        output[i].cBgColorGame1 = FormColor(output[i].result_1);
                        output[i].cBgColorGame2 = FormColor(output[i].result_2);
                        output[i].cBgColorGame3 = FormColor(output[i].result_3);
                        output[i].cBgColorGame4 = FormColor(output[i].result_4);
                        output[i].cBgColorGame5 = FormColor(output[i].result_5);
                        output[i].cBgColorGame6 = FormColor(output[i].result_6);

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

        // The service gives each of the last games as W, D or L.
        static Color FormColor(string result)
        {
            if (result == "W") return Colors.Green;
            if (result == "D") return Colors.Orange;
            // Anything other than W or D, including L or null, falls through to red.
            return Colors.Red;
        }
    }
}
