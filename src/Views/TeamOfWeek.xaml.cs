/*
 * Shows a modal page with a league's team of a given matchday. The constructor adds an ad banner,
 * sets the logo, flag colours and a localized title, then starts GetTeamOfWeek without awaiting
 * it. GetTeamOfWeek shows a spinner, waits a second, downloads a JSON list of players and fills
 * eleven fixed slots by list position, keeper first. An empty list shows an alert and closes the
 * page; any other failure shows the same alert and leaves the page open. The back button closes
 * the modal.
 */
using League_edition.Entities;
using Newtonsoft.Json;
using System.Collections.Generic;



namespace League_edition.Views;

public partial class TeamOfWeek : ContentPage
{


    /// <summary>
    /// Receives the same photo URL that is shown in the AvcLeft slot, taken from list index 10.
    /// </summary>
    public string imagefromurl { get; set; }

    /// <summary>
    /// _Season and _Day are sent with the request, and _Day also appears in the title; the named
    /// controls used below exist only after InitializeComponent runs.
    /// </summary>
    public TeamOfWeek(int _Season, int _Day)
    {
        InitializeComponent();
        /////////////////////ads
        var admobview = new Plugin.MauiMTAdmob.Controls.MTAdView();
        admobview.AdsId = App._AppAdsId;
        // This flag is set on the plugin's shared current instance, not on this one view.
        Plugin.MauiMTAdmob.CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
        admobview.HeightRequest = 50;
        StackAds.Add(admobview);
        //////////////////ADs


        var _AppLiga = App._AppLiga;

        _LogoApp.Source = App._AppLogo;

        _TextForm.TextColor = App._ColorFlag1;

        // The checks are independent; a language other than EN, PT, ES, IT or DE leaves the title
        // text as the markup sets it. For example, "PT" with _Day 5 gives "Equipa Jornada 5".
        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Matchday " + _Day + " Team";
        }
        if (App._AppLang == "PT")
        {
            _TextForm.Text = "Equipa Jornada " + _Day;
        }
        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Equipo Jornada " + _Day;
        }
        if (App._AppLang == "IT")
        {
            _TextForm.Text = "Squadra Giornata " + _Day;
        }
        if (App._AppLang == "DE")
        {
            _TextForm.Text = "Spieltagsmannschaft " + _Day;
        }


        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;


        // Not awaited, so the page appears before the data arrives and the method handles its own
        // errors.
        GetTeamOfWeek(_Season, _Day, _AppLiga);

    }


    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        // Closes this page, so it has to be opened with PushModalAsync.
        await Navigation.PopModalAsync();
    }



    /// <summary>
    /// The list is placed by position: index 0 is the keeper, 1 to 3 the defence, 4 to 7 the
    /// midfield and 8 to 10 the forward line, giving a 3-4-3 shape.
    /// </summary>
    public async void GetTeamOfWeek(int _Season, int _Day, string _League)
    {
        //////show
        ActivityIndicator2.Color = App._ColorFlag1;
        ActivityIndicator2.IsVisible = true;
        ActivityIndicator2.IsRunning = true;
        // The players stay hidden until the finally block shows them again.
        StackPlayers.IsVisible = false;
        // A fixed one-second pause before the request keeps the spinner visible for at least that
        // long.
        await Task.Delay(1000);


        try
        {
            using HttpClient client = new HttpClient();

            // "api/" is appended directly, so App._AppDataUrl has to end with a slash. For
            // example, season 2024, league "X" and day 5 end the URL with
            // "?_Season=2024&_League=X&_Day=5".
            string url = $"{App._AppDataUrl}api/Report/GetWeekTeam?_Season=" + _Season + "&_League=" + _League + "&_Day=" + _Day;
            string response = await client.GetStringAsync(url);

            ////Get Array Json
            List<cEntityTopPlayers> _TeamPlayers = JsonConvert.DeserializeObject<List<cEntityTopPlayers>>(response);
            // On an empty list the page closes after the alert. The return still runs the finally
            // block, which sets the spinner and player visibility again.
            if (_TeamPlayers.Count == 0)
            {
                ActivityIndicator2.IsVisible = false;
                ActivityIndicator2.IsRunning = false;
                await DisplayAlert("Error", "No Data For Now", "OK");
                StackPlayers.IsVisible = true;
                await Navigation.PopModalAsync();
                return;
            }

            // Indexes 0 to 10 are all read, so the list needs at least eleven entries. A shorter
            // list, or a null field reaching ToString, throws into the catch below, and any slots
            // filled before that point stay filled.
            imagefromurl = _TeamPlayers[10].photo_url.ToString();

            AvcLeft.Source = _TeamPlayers[10].photo_url.ToString();
            AvcLeftName.Text = _TeamPlayers[10].player_name.ToString();
            AvcLefTeam.Text = _TeamPlayers[10].team_name.ToString();
            AvcLefPoints.Text = _TeamPlayers[10].player_stats.ToString();

            // Only the points and team labels take the primary flag colour; names keep their
            // colour from the markup.
            AvcLefPoints.TextColor = App._ColorFlag1;
            AvcLefTeam.TextColor = App._ColorFlag1;

            AvcCenter.Source = _TeamPlayers[9].photo_url.ToString();
            AvcCenterName.Text = _TeamPlayers[9].player_name.ToString();
            AvcCenterTeam.Text = _TeamPlayers[9].team_name.ToString();
            AvcCenterPoints.Text = _TeamPlayers[9].player_stats.ToString();

            AvcCenterPoints.TextColor = App._ColorFlag1;
            AvcCenterTeam.TextColor = App._ColorFlag1;

            // Within each line a higher index goes further left: index 10 is left, 9 centre and 8
            // right.
            AvcRight.Source = _TeamPlayers[8].photo_url.ToString();
            AvcRightName.Text = _TeamPlayers[8].player_name.ToString();
            AvcRightTeam.Text = _TeamPlayers[8].team_name.ToString();
            AvcRightPoints.Text = _TeamPlayers[8].player_stats.ToString();

            AvcRightPoints.TextColor = App._ColorFlag1;
            AvcRightTeam.TextColor = App._ColorFlag1;

            MedLeft.Source = _TeamPlayers[7].photo_url.ToString();
            MedLeftName.Text = _TeamPlayers[7].player_name.ToString();
            MedLefTeam.Text = _TeamPlayers[7].team_name.ToString();
            MedLefPoints.Text = _TeamPlayers[7].player_stats.ToString();

            MedLefPoints.TextColor = App._ColorFlag1;
            MedLefTeam.TextColor = App._ColorFlag1;

            MedCenter.Source = _TeamPlayers[6].photo_url.ToString();
            MedCenterName.Text = _TeamPlayers[6].player_name.ToString();
            MedCenterTeam.Text = _TeamPlayers[6].team_name.ToString();
            MedCenterPoints.Text = _TeamPlayers[6].player_stats.ToString();

            MedCenterPoints.TextColor = App._ColorFlag1;
            MedCenterTeam.TextColor = App._ColorFlag1;


            // The fourth midfield slot takes index 5, between MedCenter at 6 and MedRight at 4.
            MedCenterC.Source = _TeamPlayers[5].photo_url.ToString();
            MedCenterCName.Text = _TeamPlayers[5].player_name.ToString();
            MedCenterCTeam.Text = _TeamPlayers[5].team_name.ToString();
            MedCenterCPoints.Text = _TeamPlayers[5].player_stats.ToString();

            MedCenterCPoints.TextColor = App._ColorFlag1;
            MedCenterCTeam.TextColor = App._ColorFlag1;

            MedRight.Source = _TeamPlayers[4].photo_url.ToString();
            MedRightName.Text = _TeamPlayers[4].player_name.ToString();
            MedRightTeam.Text = _TeamPlayers[4].team_name.ToString();
            MedRightPoints.Text = _TeamPlayers[4].player_stats.ToString();

            MedRightPoints.TextColor = App._ColorFlag1;
            MedRightTeam.TextColor = App._ColorFlag1;

           

            // The defence mirrors the forward line: index 3 is left, 2 centre and 1 right.
            DefLeft.Source = _TeamPlayers[3].photo_url.ToString();
            DefLeftName.Text = _TeamPlayers[3].player_name.ToString();
            DefLeftTeam.Text = _TeamPlayers[3].team_name.ToString();
            DefLeftPoints.Text = _TeamPlayers[3].player_stats.ToString();

            DefLeftPoints.TextColor = App._ColorFlag1;
            DefLeftTeam.TextColor = App._ColorFlag1;

            DefCenter.Source = _TeamPlayers[2].photo_url.ToString();
            DefCenterName.Text = _TeamPlayers[2].player_name.ToString();
            DefCenterTeam.Text = _TeamPlayers[2].team_name.ToString();
            DefCenterPoints.Text = _TeamPlayers[2].player_stats.ToString();

            DefCenterPoints.TextColor = App._ColorFlag1;
            DefCenterTeam.TextColor = App._ColorFlag1;

            DefRight.Source = _TeamPlayers[1].photo_url.ToString();
            DefRightName.Text = _TeamPlayers[1].player_name.ToString();
            DefRightTeam.Text = _TeamPlayers[1].team_name.ToString();
            DefRightPoints.Text = _TeamPlayers[1].player_stats.ToString();

            DefRightPoints.TextColor = App._ColorFlag1;
            DefRightTeam.TextColor = App._ColorFlag1;


            // Index 0 always fills the keeper slot.
            Keeper.Source = _TeamPlayers[0].photo_url.ToString();
            KeeperName.Text = _TeamPlayers[0].player_name.ToString();
            KeeperTeam.Text = _TeamPlayers[0].team_name.ToString();
            KeeperPoints.Text = _TeamPlayers[0].player_stats.ToString();

            KeeperPoints.TextColor = App._ColorFlag1;
            KeeperTeam.TextColor = App._ColorFlag1;


        }
        catch (Exception e)
        {
            // Any failure, a network error, bad JSON or a short list, shows the same message as an
            // empty list. The finally block still shows StackPlayers, so the placeholder images stay
            // on screen.
            await DisplayAlert("Error", "No Data For Now", "OK");
            // The return does not skip the finally block, which still runs.
            return;
        }
        finally
        {
            // Runs on success, on an empty list and on failure, so the spinner always stops.
            ActivityIndicator2.IsVisible = false;
            ActivityIndicator2.IsRunning = false;
            StackPlayers.IsVisible = true;
        }

    }


}
