using League_edition.Entities;

namespace League_edition.Views;

/// <summary>
/// Shows one player: the fields its callers fill in the cEntityTopPlayers they pass.
/// </summary>
public partial class PlayerPage : ContentPage
{
    public PlayerPage(cEntityTopPlayers _Player)
    {
        InitializeComponent();
        BindingContext = _Player;
    }

    private async void BackButton_Clicked(object sender, EventArgs e)
    {
        await Navigation.PopAsync();
    }
}
