using System.Collections.ObjectModel;
using static League_edition.Entities.cEntityGames;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Newtonsoft.Json;
using CommunityToolkit.Mvvm.ComponentModel;


namespace League_edition.ViewModel
{
	[ObservableObject]
	internal partial class PredictionsViewModel
	{

		public ObservableCollection<Fixture> _ListGames { get; set; } = new ObservableCollection<Fixture>();

		public ICommand LoadCommand { get; private set; }

		// Bound to the list's SelectedItem; it stays null so no row starts selected.
		public ICommand GetItemCommand { get; private set; }

		// Set by the page: the day as dd-MM-yyyy, the pickers' texts and how to load.
		public string _DataGame { get; set; }
		public string _League { get; set; }
		public string _Tips { get; set; }
		public string _TipParam { get; set; }
		public string _OddFormat { get; set; }
		public int _LoadDataFromDb { get; set; }
		public bool IsFromCombo { get; set; }

		// The day's fixtures as the service gave them, and the day they are for.
		List<Fixture> _AllGames = new List<Fixture>();
		string? _LoadedDate;

		bool _isbusy1;
		public bool _Isbusy1
		{
			set
			{
				_isbusy1 = value;
				RaisePropertyChanged("_Isbusy1");
			}
			get
			{
				return _isbusy1;
			}
		}

		bool isrefreshing;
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

		// Set while a load runs. Setting IsRefreshing makes the RefreshView run LoadCommand, which
		// must not start a second load then.
		bool _isloading;

		public PredictionsViewModel()
		{
			LoadCommand = new Microsoft.Maui.Controls.Command(LetsGo);
		}

		private void LetsGo()
		{
			// A pull to refresh reloads the day from the service.
			if (!_isloading)
			{
				_LoadDataFromDb = 1;
				_Isbusy1 = true;
			}
		}

		protected void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				// Setting _Isbusy1 to true is what starts a load, as _IsRunning does in
				// NextGamesViewmodel.
				if (propertyName == "_Isbusy1" && _Isbusy1)
				{
					GetPredictions();
				}
			}
		}

		public async void GetPredictions()
		{
			_Isbusy1 = false;
			_isloading = true;
			IsRefreshing = true;
			_ListGames.Clear();

			try
			{
				// The service is asked again on a first load or refresh (_LoadDataFromDb 1) or when
				// the day changed; a picker change on the same day reuses the day's fixtures.
				if (_LoadDataFromDb == 1 || _LoadedDate != _DataGame)
				{
					_AllGames.Clear();
					_LoadedDate = _DataGame;

					using (var client = new HttpClient())
					{
						var uri = App._AppDataUrl + "api/Bet/GetMyPredictionsByDate?_GameDate=" + _DataGame + "&LeagueId=" + App._AppLiga + "&_Utc=" + App._utctime.ToString();
						var json = await client.GetStringAsync(uri);
						cjogosdia? _jogos = JsonConvert.DeserializeObject<cjogosdia>(json, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
						if (_jogos != null && _jogos.fixtures != null)
						{
							_AllGames.AddRange(_jogos.fixtures.Where(f => !f.HasError));
						}
					}
				}

				// A tip picked stays the tip until another is set, so a refresh keeps what the picker shows.
				if (IsFromCombo) _Tips = _TipParam;
				string _tip = IsFromCombo ? _TipParam : _Tips;

				foreach (Fixture _jogo in _AllGames)
				{
					// The tip shown and the odd quoted follow the chosen tip: a single result keeps
					// the games predicted so, a double chance keeps the games predicted as either.
					string _previsao = _jogo.previsao;
					decimal _odd = 0;
					switch (_tip)
					{
						case "Home Win":
							if (_jogo.previsao != "1") continue;
							_odd = _jogo.Odd1;
							break;
						case "Draw":
							if (_jogo.previsao != "X") continue;
							_odd = _jogo.Oddx;
							break;
						case "Away Win":
							if (_jogo.previsao != "2") continue;
							_odd = _jogo.Odd2;
							break;
						case "Home or Draw":
							if (_jogo.previsao != "1" && _jogo.previsao != "X") continue;
							_previsao = "1X";
							_odd = _jogo.Odd1x;
							break;
						case "Away Or Draw":
							if (_jogo.previsao != "X" && _jogo.previsao != "2") continue;
							_previsao = "X2";
							_odd = _jogo.Oddx2;
							break;
						case "Home Or Away":
							if (_jogo.previsao != "1" && _jogo.previsao != "2") continue;
							_previsao = "12";
							_odd = _jogo.Odd12;
							break;
						default:
							_odd = _jogo.previsao == "1" ? _jogo.Odd1 : _jogo.previsao == "X" ? _jogo.Oddx : _jogo.Odd2;
							break;
					}

					_jogo.casagolosmarcadosAlfa = _jogo.prevgolosh;
					_jogo.casagolossofridosAlfa = _jogo.prevgolosa;
					_jogo.previsaoAlfa = _previsao;
					_jogo.textodd = OddText(_odd);
					_jogo.FgPrevisao = Microsoft.Maui.Graphics.Colors.Green;

					if (_jogo.previsao == "0")
					{
						_jogo.previsaoAlfa = "-";
						_jogo.textodd = "-";
						_jogo.FgPrevisao = Microsoft.Maui.Graphics.Colors.Black;
					}

					_ListGames.Add(_jogo);
				}
			}
			catch (Exception ex)
			{
				// As in NextGamesViewmodel, a failed load leaves the list empty.
				var _erro = new Fixture();
				_erro.HasError = true;
				_erro.ErrorDescription = ex.ToString();
			}
			finally
			{
				_isloading = false;
				IsRefreshing = false;
				IsFromCombo = false;
			}
		}

		/// <summary>
		/// A decimal odd in the chosen format: 2.50 is "2.50", "+150" American or "3/2" fractional;
		/// 1.25 is "-400" American or "1/4" fractional.
		/// </summary>
		string OddText(decimal _odd)
		{
			if (_odd <= 1)
			{
				return "-";
			}
			if (_OddFormat == "American Odds")
			{
				return _odd >= 2 ? "+" + Math.Round((_odd - 1) * 100).ToString(CultureInfo.InvariantCulture) : "-" + Math.Round(100 / (_odd - 1)).ToString(CultureInfo.InvariantCulture);
			}
			if (_OddFormat == "Fractional Odds")
			{
				int _num = (int)Math.Round((_odd - 1) * 100);
				int _den = 100;
				int _a = _num, _b = _den;
				while (_b != 0) { int _t = _a % _b; _a = _b; _b = _t; }
				return (_num / _a) + "/" + (_den / _a);
			}
			return _odd.ToString("0.00", CultureInfo.InvariantCulture);
		}
	}
}
