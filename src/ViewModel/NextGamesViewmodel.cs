/*
 * Loads the upcoming games for the app's current league and today's date from a web service and
 * turns them into display-ready items in one observable collection. Setting _IsRunning to true
 * triggers a load: its setter calls RaisePropertyChanged, which starts GetNextGames when the
 * property-changed event has a subscriber. LoadCommand reaches that setter only after the first
 * load has finished. GetNextGames clears the list, fetches and deserializes the fixtures, and
 * fills in localized date, button, prediction, status and round text plus row colors, adding at
 * most 16 items. HTTP failures, a null result and exceptions each become one error item, which the
 * finally block lists while it resets the running, refreshing and first-run flags.
 */
using System.Collections.ObjectModel;
using static League_edition.Entities.cEntityGames;
using System.ComponentModel;
using Command = Microsoft.Maui.Controls.Command;
using System.Windows.Input;
using Newtonsoft.Json;
using CommunityToolkit.Mvvm.ComponentModel;


namespace League_edition.ViewModel
{
	[ObservableObject]
	partial class NextGamesViewmodel
	{

		/// <summary>
		/// Items the view lists. GetNextGames clears it at the start of each load, then adds
		/// fixtures and finally any error item.
		/// </summary>
		public ObservableCollection<Fixture> _ListGames { get; set; } = new ObservableCollection<Fixture>();

		/// <summary>
		/// Bound to the view; it runs LetsGo, which can only start a reload through _IsRunning.
		/// </summary>
		public ICommand LoadCommand { get; private set; }


		bool _isrunning;
		/// <summary>
		/// Setting this to true starts a load, because RaisePropertyChanged calls GetNextGames for
		/// that case. GetNextGames and its finally block set it back to false, which raises the
		/// event again but starts nothing.
		/// </summary>
		public bool _IsRunning
		{
			set
			{
				_isrunning = value;
				RaisePropertyChanged("_IsRunning");
			}
			get
			{
				return _isrunning;
			}
		}

		bool isrefreshing;
		/// <summary>
		/// True while GetNextGames fetches and builds the list, so a bound refresh indicator can
		/// show it; reset in the finally block.
		/// </summary>
		public bool IsRefreshing
		{
			set
			{
				isrefreshing = value;
				RaisePropertyChanged("IsRefreshing");
			}
			get
			{
				return isrefreshing;
			}
		}

		bool _isfirstrun;
		/// <summary>
		/// True from construction until the first GetNextGames finishes. While it is true
		/// LoadCommand does nothing, so the first load has to be started by setting _IsRunning
		/// directly.
		/// </summary>
		public bool _IsFirstRun
		{
			set
			{
				_isfirstrun = value;
				RaisePropertyChanged("_IsFirstRun");
			}
			get
			{
				return _isfirstrun;
			}
		}


		// Counts the loads started; a load that another one has followed lists nothing.
		int _load;

		public NextGamesViewmodel()
		{
			_IsFirstRun = true;

			LoadCommand = new Microsoft.Maui.Controls.Command(LetsGo);

		}

		/// <summary>
		/// Command handler: asks for a reload by setting _IsRunning, but only once the first load
		/// has completed; a call during the first run is ignored.
		/// </summary>
		private void LetsGo()
		{
			if (!this._IsFirstRun)
			{
				_IsRunning = true;

			}

		}
		/// <summary>
		/// Raises PropertyChanged, the event the toolkit's ObservableObject attribute adds to this
		/// class, and also serves as the load trigger. With no subscriber nothing happens at all,
		/// so setting _IsRunning to true before the view binds starts no load.
		/// </summary>
		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				if (propertyName == "_IsRunning" && _IsRunning)
				{
					GetNextGames();
				}
			}
		}


		/// <summary>
		/// Declared async void, so callers cannot await it. The _IsRunning check makes a call while
		/// the flag is false a no-op.
		/// </summary>
		public async void GetNextGames()
		{

			if (this._IsRunning)
			{
				if (this._IsRunning)
				{
					// Cleared first so the resets cannot loop: setting it false raises the event,
					// but RaisePropertyChanged only loads on true.
					this._IsRunning = false;
				}
				_ListGames.Clear();
				// Takes a ticket for this load. For example, if load 2 starts while load 1 awaits
				// its request, load 1 later sees _load == 2 and stops before listing.
				var _thisload = ++_load;
				IsRefreshing = true;
				var culture = new System.Globalization.CultureInfo("pt-BR");
				// Sets the thread culture to pt-BR, so DateTime.Parse below reads fixture dates in
				// that culture's day-first order and formatting uses it too.
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				// Holds at most one error item. The finally block appends whatever it holds, so
				// the early returns below still show their error.
				var _erros = new cjogosdia { fixtures = new List<Fixture>() };
				cjogosdia? _jogos = null;
				// Sent as _GameDate in day-month-year form with dashes.
				var _now = DateTime.Now.ToString("dd-MM-yyyy");
				var _liga = App._AppLiga;
				var _utc = App._utctime;

				try
				{

					// Stays null for any language code not listed. The FR and DE labels have no
					// trailing space; the others do.
					string? _roundlabel = null;
					if (App._AppLang == "PT")
					{
						_roundlabel = "Jornada ";
					}
					if (App._AppLang == "ES")
					{
						_roundlabel = "Jornada ";
					}
					if (App._AppLang == "BR")
					{
						_roundlabel = "Rodada ";
					}
					if (App._AppLang == "EN")
					{
						_roundlabel = "Round ";
					}
					if (App._AppLang == "FR")
					{
						_roundlabel = "JOURNÉE";
					}
					if (App._AppLang == "DE")
					{
						_roundlabel = "SPIELTAG";
					}
					if (App._AppLang == "IT")
					{
						_roundlabel = "Giornata ";
					}

					using (var client = new HttpClient())
					{
						// The query carries today's date, App._AppLiga and App._utctime as stored
						// in App.
						var uri = App._AppDataUrl + "api/Content/GetMyNextGamesByDate?_GameDate=" + _now + "&LeagueId=" + _liga + "&_Utc=" + _utc.ToString();
						using (HttpResponseMessage response = await client.GetAsync(uri))
						{
							// A non-success status or missing content returns early with an error
							// item, which the finally block still lists.
							if (!response.IsSuccessStatusCode)
							{
								var _erro = new Fixture();
								_erro.homeTeamName = "Something went wrong !!!";
								_erro.ErrorDescription = "Something went wrong !!!";
								_erros.fixtures.Add(_erro);
								return;
							}
							else
							{
								if(response.Content == null)
								{
									var _erro = new Fixture();
									_erro.homeTeamName = "Something went wrong !!!";
									_erro.ErrorDescription = "Something went wrong !!!";
									_erros.fixtures.Add(_erro);
									return;
								}
								else
								{
									var json = await response.Content.ReadAsStringAsync();

									// Null JSON values are skipped, so those Fixture members keep
									// their defaults.
									_jogos = JsonConvert.DeserializeObject<cjogosdia>(json, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
								}
							}
						}
					}
					// Stale load: a newer GetNextGames call has started, so this one returns with
					// no items of its own; its finally block still resets the flags.
					if (_thisload != _load) return;

					if (_jogos == null)
					{
						var _erro = new Fixture();
						_erro.homeTeamName = "Something went wrong !!!";
						_erro.ErrorDescription = "Something went wrong !!!";
						_erros.fixtures.Add(_erro);
					}
					else
					{

						// Reads the first fixture, so an empty fixture list throws here and the
						// catch turns that into an "Erro" item. A first fixture with HasError set
						// lists nothing.
						if (_jogos.fixtures[0].HasError)
						{

						}
						else
						{
							var c = 0;
							string? _dows = null;
							DateTime t = DateTime.Today;
							for (int i = 0; i < _jogos.fixtures.Count(); i++)
							{
								// Placeholders kept for fixtures with status 2; other statuses
								// replace them with the numeric final goals below.
								_jogos.fixtures[i].finalgolosmarcadosalfa = "-";
								_jogos.fixtures[i].finalgolossofridosalfa = "-";
								t = DateTime.Parse(_jogos.fixtures[i]._date);
								// DayOfWeek.ToString gives the English name whatever the culture,
								// which is why the switches match English names and EN needs no
								// switch.
								_dows = t.DayOfWeek.ToString();
								if (App._AppLang == "PT" || App._AppLang == "BR")
								{
									switch (_dows)
									{
										case "Monday":
											_dows = "Seg.";
											break;
										case "Tuesday":
											_dows = "Ter.";
											break;
										case "Wednesday":
											_dows = "Qua.";
											break;
										case "Thursday":
											_dows = "Qui.";
											break;
										case "Friday":
											_dows = "Sex.";
											break;
										case "Saturday":
											_dows = "Sab.";
											break;
										case "Sunday":
											_dows = "Dom.";
											break;
										default:
											_dows = "???";
											break;
									}
								}
								if (App._AppLang == "ES")
								{
									switch (_dows)
									{
										case "Monday":
											_dows = "Lunes";
											break;
										case "Tuesday":
											_dows = "Martes";
											break;
										case "Wednesday":
											_dows = "Miércoles.";
											break;
										case "Thursday":
											_dows = "Jueves.";
											break;
										case "Friday":
											_dows = "Viernes.";
											break;
										case "Saturday":
											_dows = "Sabado";
											break;
										case "Sunday":
											_dows = "Domingo";
											break;
										default:
											_dows = "???";
											break;
									}
								}
								if (App._AppLang == "FR")
								{
									switch (_dows)
									{
										case "Monday":
											_dows = "Lundi";
											break;
										case "Tuesday":
											_dows = "Mardi";
											break;
										case "Wednesday":
											_dows = "Mercredi";
											break;
										case "Thursday":
											_dows = "Jeudi";
											break;
										case "Friday":
											_dows = "Vendredi";
											break;
										case "Saturday":
											_dows = "Samedi";
											break;
										case "Sunday":
											_dows = "Dimanche";
											break;
										default:
											_dows = "???";
											break;
									}
								}
								if (App._AppLang == "DE")
								{
									switch (_dows)
									{
										case "Monday":
											_dows = "Montag";
											break;
										case "Tuesday":
											_dows = "Dienstag";
											break;
										case "Wednesday":
											_dows = "Mittwoch";
											break;
										case "Thursday":
											_dows = "Donnerstag";
											break;
										case "Friday":
											_dows = "Freitag";
											break;
										case "Saturday":
											_dows = "Samstag";
											break;
										case "Sunday":
											_dows = "Sonntag";
											break;
										default:
											_dows = "???";
											break;
									}
								}
								if (App._AppLang == "IT")
								{
									switch (_dows)
									{
										case "Monday":
											_dows = "Lunedi";
											break;
										case "Tuesday":
											_dows = "Martedì";
											break;
										case "Wednesday":
											_dows = "Mercoledì.";
											break;
										case "Thursday":
											_dows = "Giovedì";
											break;
										case "Friday":
											_dows = "Venerdì.";
											break;
										case "Saturday":
											_dows = "Sabato";
											break;
										case "Sunday":
											_dows = "Domenica";
											break;
										default:
											_dows = "???";
											break;
									}
								}
								// Rewrites _date as the parsed date plus the weekday text: EN puts
								// the year first, and FR and DE use spaces. A language code not
								// listed leaves _date and the button texts unchanged.
								if (App._AppLang == "PT" || App._AppLang == "BR")
								{
									_jogos.fixtures[i]._date = t.ToString("dd-MM-yyyy") + " " + _dows;
									_jogos.fixtures[i].TextoBtn1 = "FICHA DE JOGO";
									_jogos.fixtures[i].TextoBtn2 = "ESTATISTICAS E ODDS";
								}
								else if (App._AppLang == "EN")
								{
									_jogos.fixtures[i]._date = t.ToString("yyyy-MM-dd") + " " + _dows;
									_jogos.fixtures[i].TextoBtn1 = "GAME SUMMARY";
									_jogos.fixtures[i].TextoBtn2 = "ODDS & STATS";
								}
								else if (App._AppLang == "ES")
								{
									_jogos.fixtures[i]._date = t.ToString("dd-MM-yyyy") + " " + _dows;
									_jogos.fixtures[i].TextoBtn1 = "RESUMEN";
									_jogos.fixtures[i].TextoBtn2 = "ESTADISTICAS E CUOTAS";
								}
								else if (App._AppLang == "FR")
								{
									_jogos.fixtures[i]._date = t.ToString("dd MM yyyy") + " " + _dows;
									_jogos.fixtures[i].TextoBtn1 = "Résumé";
									_jogos.fixtures[i].TextoBtn2 = "Statistiques et Cotes";
								}
								else if (App._AppLang == "DE")
								{
									_jogos.fixtures[i]._date = t.ToString("dd MM yyyy") + " " + _dows;
									_jogos.fixtures[i].TextoBtn1 = "Spielhighlights";
									_jogos.fixtures[i].TextoBtn2 = "Statistiken und Quoten";
								}
								else if (App._AppLang == "IT")
								{
									_jogos.fixtures[i]._date = t.ToString("dd-MM-yyyy") + " " + _dows;
									_jogos.fixtures[i].TextoBtn1 = "Riassunto";
									_jogos.fixtures[i].TextoBtn2 = "Statistiche/Quote";
								}



								// The predicted home and away goals are joined with no separator,
								// and only the whole part of the percentage is kept.
								// For example, "2", "1" and "65.3" give "21 - 65%", and "7" gives
								// "21 - 7%".
								_jogos.fixtures[i].textresult = _jogos.fixtures[i].prevgolosh + _jogos.fixtures[i].prevgolosa + " - " + _jogos.fixtures[i].games_percentprev.Split('.')[0] + "%";

								// Both predicted goals "0" means no prediction. ES has no branch
								// here, so it keeps the joined text, for example "00 - 40%".
								if (_jogos.fixtures[i].prevgolosh == "0" && _jogos.fixtures[i].prevgolosa == "0")
								{
									if (App._AppLang == "PT" || App._AppLang == "BR")
									{
										_jogos.fixtures[i].textresult = "Sem prognostico";
									}
									if (App._AppLang == "EN")
									{
										_jogos.fixtures[i].textresult = "No Predictions";
									}
									if (App._AppLang == "FR")
									{
										_jogos.fixtures[i].textresult = "Aucune prédiction";
									}
									if (App._AppLang == "DE")
									{
										_jogos.fixtures[i].textresult = "Keine Vorhersagen";
									}
									if (App._AppLang == "IT")
									{
										_jogos.fixtures[i].textresult = "Nessuna informazione";
									}
								}

								// A non-empty video link gets the video thumbnail image; an empty
								// or null one gets none.
								if (_jogos.fixtures[i].Linkvideo == "" || _jogos.fixtures[i].Linkvideo == null)
								{
									_jogos.fixtures[i].Linkfotovideo = "";
								}
								else
								{
									_jogos.fixtures[i].Linkfotovideo = "imagem_youtube.png";
								}

								_jogos.fixtures[i].gameBet = "";
								// Status 2 keeps the "-" scores and an empty label. Status 1 shows
								// the finished label in black, and any other status shows the live
								// label in red. Labels are set only for the languages listed in
								// each branch, so other languages keep an empty gameBet.
								if (_jogos.fixtures[i].status != 2)
								{
									_jogos.fixtures[i].finalgolosmarcadosalfa = _jogos.fixtures[i].finalgolosmarcados.ToString();
									_jogos.fixtures[i].finalgolossofridosalfa = _jogos.fixtures[i].finalgolossofridos.ToString();
									if (_jogos.fixtures[i].status == 1)
									{
										if (App._AppLang == "PT" || App._AppLang == "BR")
										{
											_jogos.fixtures[i].gameBet = "Terminado";
											_jogos.fixtures[i].cFr1Color = Microsoft.Maui.Graphics.Colors.Black;
										}
										if (App._AppLang == "EN")
										{
											_jogos.fixtures[i].gameBet = "Finished";
											_jogos.fixtures[i].cFr1Color = Microsoft.Maui.Graphics.Colors.Black;
										}
										if (App._AppLang == "ES")
										{
											_jogos.fixtures[i].gameBet = "Finalizado";
											_jogos.fixtures[i].cFr1Color = Microsoft.Maui.Graphics.Colors.Black;
										}
										if (App._AppLang == "DE")
										{
											_jogos.fixtures[i].gameBet = "BEENDET";
											_jogos.fixtures[i].cFr1Color = Microsoft.Maui.Graphics.Colors.Black;
										}
									}
									else
									{
										if (App._AppLang == "PT" || App._AppLang == "BR")
										{
											_jogos.fixtures[i].gameBet = "AO VIVO";
											_jogos.fixtures[i].cFr1Color = Microsoft.Maui.Graphics.Colors.Red;
										}
										if (App._AppLang == "EN")
										{
											_jogos.fixtures[i].gameBet = "LIVE";
											_jogos.fixtures[i].cFr1Color = Microsoft.Maui.Graphics.Colors.Red;
										}
										if (App._AppLang == "ES")
										{
											_jogos.fixtures[i].gameBet = "EN DIRECTO";
											_jogos.fixtures[i].cFr1Color = Microsoft.Maui.Graphics.Colors.Red;
										}
									}
								}

								// With a trailing space in _roundlabel this gives a double space. For
								// example, "Round " and 5 give "Round  5", while FR gives "JOURNÉE
								// 5". If no language matched, _roundlabel is null and the text starts
								// with a space.
								_jogos.fixtures[i].resultado = _roundlabel + " " + _jogos.fixtures[i].matchday;

								// Alternates rows by index: odd rows get WhiteSmoke with a black
								// foreground, even rows White with a white foreground.
								if (i % 2 != 0)
								{
									_jogos.fixtures[i].cBgColor = Microsoft.Maui.Graphics.Colors.WhiteSmoke;
									_jogos.fixtures[i].cFrColor = Microsoft.Maui.Graphics.Colors.Black;

								}
								else
								{
									_jogos.fixtures[i].cBgColor = Microsoft.Maui.Graphics.Colors.White;
									_jogos.fixtures[i].cFrColor = Microsoft.Maui.Graphics.Colors.White;

								}

								// Button colors come from App and are the same for every row.
								_jogos.fixtures[i].cBgBtnColor = App._ColorBtnSel;
								_jogos.fixtures[i].cFrBtnColor = App._ColorBtnSelText;
								this._ListGames.Add(_jogos.fixtures[i]);
								// Counts listed fixtures. After the 16th add the check sees c = 16
								// > 15 and stops, so at most 16 are shown.
								c = c + 1;
								if (c > 15)
								{
									break;
								}
							}
						}
					}

				}
				catch (Exception ex)
				{
					// Any exception in the try, including date parsing and network errors, becomes
					// one "Erro" item carrying the full exception text.
					var _erro = new Fixture();
					_erro.homeTeamName = "Erro";
					_erro.ErrorDescription = ex.ToString();
					_erros.fixtures.Add(_erro);
				}
				finally
				{
					// The error item, if any, is what the list shows.
					foreach (var _erro in _erros.fixtures) _ListGames.Add(_erro);
					// These resets run on every exit path, including the stale-load return.
					// Clearing _IsFirstRun here is what lets LoadCommand start later loads.
					_IsRunning = false;
					IsRefreshing = false;
					_IsFirstRun = false;
				}
			}

		}


	}
}
