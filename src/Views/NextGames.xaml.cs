using League_edition.ViewModel;
using static League_edition.Entities.cEntityGames;

namespace League_edition.Views;

public partial class NextGames : ContentPage
{
    public NextGames()
    {
        InitializeComponent();

        // As in PredictionDetailsB: the bindings above subscribe to the view model, so raising
        // _IsRunning starts the first load.
        NextGamesViewmodel viewModel = BindingContext as NextGamesViewmodel;

        if (viewModel != null)
        {
            viewModel._IsRunning = true;
            viewModel.LoadCommand.Execute(null);
        }

        _FlagTop.BackgroundColor = App._ColorFlag1;
        _FlagMid.BackgroundColor = App._ColorFlag2;
        _FlagBot.BackgroundColor = App._ColorFlag3;
        _TextForm.TextColor = App._ColorFlag1;
        _LogoApp.Source = App._AppLogo;

        if (App._AppLang == "PT" || App._AppLang == "BR")
        {
            _TextForm.Text = "Próximos jogos";
        }
        if (App._AppLang == "ES")
        {
            _TextForm.Text = "Próximos partidos";
        }
        if (App._AppLang == "EN")
        {
            _TextForm.Text = "Next Games";
        }
        if (App._AppLang == "FR")
        {
            _TextForm.Text = "Matchs à venir";
        }
        if (App._AppLang == "DE")
        {
            _TextForm.Text = "Nächster Spieltag";
        }
        if (App._AppLang == "IT")
        {
            _TextForm.Text = "Prossime Partite";
        }
    }

    /// <summary>
    /// Opens the game's sheet, as a game tapped in Jornadas does; with both halves unloaded only a
    /// message is shown, for PT, BR, EN and ES.
    /// </summary>
    async void SummaryButton_Clicked(System.Object sender, System.EventArgs e)
    {
        Button btn = (Button)sender;
        Fixture sel = (Fixture)btn.CommandParameter;

        if (sel.isLoadHalf1 == 0 && sel.isLoadHalf2 == 0)
        {
            if (App._AppLang == "PT" || App._AppLang == "BR")
            {
                await DisplayAlert("ATENÇÃO", "Sem Ficha de jogo Disponivel", "OK");
            }
            if (App._AppLang == "EN")
            {
                await DisplayAlert("ATENTION", "No summary available for now", "OK");
            }
            if (App._AppLang == "ES")
            {
                await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK");
            }

            return;
        }

        await Navigation.PushAsync(new GameStatistic(sel.idgame));
    }

    /// <summary>
    /// Opens the game's predictions and statistics, as the button of a Predictions row does, with
    /// the same rule for a game without statistics.
    /// </summary>
    async void PredictionsButton_Clicked(System.Object sender, System.EventArgs e)
    {
        Button btn = (Button)sender;
        Fixture sel = (Fixture)btn.CommandParameter;

        if (sel.idExterno == 0 || sel.previsao == "0")
        {
            if (App._AppLang == "PT" || App._AppLang == "BR")
            {
                await this.DisplayAlert("ATENÇÃO", "Sem Estatisticas Disponiveis por agora", "OK");
            }
            if (App._AppLang == "EN")
            {
                await this.DisplayAlert("ATENTION", "No Statistics Available for now", "OK");
            }
            if (App._AppLang == "ES")
            {
                await this.DisplayAlert("ATENCIÓN", "No hay informacion disponible", "OK");
            }

            return;
        }

        await Navigation.PushAsync(new Views.PredictionsDetails(sel));
    }

    /// <summary>
    /// Opens the game's highlight link in the browser, as Jornadas does; an empty link shows a
    /// message only for PT, BR, EN and ES.
    /// </summary>
    private async void VideoButton_Clicked(object sender, EventArgs e)
    {
        var wrkbtn = sender as ImageButton;
        var selectedFixtureItem = wrkbtn.BindingContext as Fixture;

        if (selectedFixtureItem.Linkvideo != "")
        {
            Uri uri = new Uri(selectedFixtureItem.Linkvideo);

            await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }
        else
        {
            if (App._AppLang == "PT" || App._AppLang == "BR")
            {
                await DisplayAlert("ATENÇÃO", "Sem Video Disponivel", "OK");
            }
            if (App._AppLang == "EN")
            {
                await DisplayAlert("ATENTION", "No HighLights Available", "OK");
            }
            if (App._AppLang == "ES")
            {
                await DisplayAlert("ATENCIÓN", "No hay destacados disponibles", "OK");
            }
        }
    }

    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
