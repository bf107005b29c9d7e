using League_edition.ViewModel;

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
    }

    private async void ImageButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
