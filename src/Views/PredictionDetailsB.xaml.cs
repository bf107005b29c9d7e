/*
 * Builds the page from its XAML, then starts loading when its binding context is a
 * NextGamesViewmodel.
 */
using League_edition.ViewModel;

namespace League_edition.Views;

public partial class PredictionDetailsB : ContentPage
{
	public PredictionDetailsB()
	{
		InitializeComponent();
	  
        // Read after InitializeComponent so a context set in XAML is seen; other types give null
        // and skip loading.
        NextGamesViewmodel viewModel = BindingContext as NextGamesViewmodel;

        if (viewModel != null)
        {
            viewModel._IsRunning = true;
            viewModel.LoadCommand.Execute(null);
        }


    }
}
