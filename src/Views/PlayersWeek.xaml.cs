/*
 * Modal page that shows the given round number above a 50-unit banner ad; its back button closes
 * it.
 */
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Controls;

namespace League_edition.Views;

public partial class PlayersWeek : ContentPage
{
	public PlayersWeek(int _StatJornada, string _WrkLiga, int _StatEpoca)
	{
		InitializeComponent();

		MTAdView aguia = new();

		// This setting is global to the plugin, not just this banner.
		CrossMauiMTAdmob.Current.UserPersonalizedAds = true;
		aguia.AdsId = App._AppAdsId;
		aguia.HeightRequest = 50;
		StackAds.Add(aguia);

		_GamesDay.Text = _StatJornada.ToString();
	}

	private async void BackButton_Clicked(object sender, EventArgs e)
	{
		// Assumes the page was opened with PushModalAsync.
		await Navigation.PopModalAsync();
	}
}
