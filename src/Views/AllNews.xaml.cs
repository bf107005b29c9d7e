/*
 * Builds the sports news page: the constructor colours the header flag and title from App-wide
 * settings and shows either a local ad image or a banner ad. It then asks a MainViewModel binding
 * context to load "SPORTS" news. Selecting an item opens its link in the system browser, and the
 * back button pops the page.
 */
using League_edition.Entities;
using League_edition.ViewModel;
using Microsoft.Maui.ApplicationModel;
using System;

namespace League_edition.Views;

public partial class AllNews : ContentPage {

	public AllNews()
	{
		InitializeComponent();

		_FlagTop.BackgroundColor = App._ColorFlag1;
		_FlagMid.BackgroundColor = App._ColorFlag2;
		_FlagBot.BackgroundColor = App._ColorFlag3;
		_TextForm.TextColor = App._ColorFlag1;
		_LogoApp.Source = App._AppLogo;

		if (App._AdsLocal)
		{
			Ads_Local();
		}
		else
		{
			var customAd = new Plugin.MauiMTAdmob.Controls.MTAdView()
			{
				AdsId = App._AppAdsId,
				HeightRequest = 50,
			};

			StackAds.Add(customAd);
		}

		if (App._AppLang == "PD")
		{
			_TextForm.Text = "Noticias Deportivas";
		}
		

		// This runs after InitializeComponent, so a context set in the markup is present. Any
		// other context type gives null and skips loading.
		MainViewModel _vm = this.BindingContext as MainViewModel;
		if(_vm != null)
		{
			_vm._Theme = "SPORTS";
			_vm._IsRunning = true;
			_vm.LoadCommand.Execute(null);
		}
	}

	private void Ads_Local()
	{
		localadsimage.Source = App._AdsImage;

		// Hides the banner area and shows the local image area, so only one ad area is visible.
		StackAds.IsVisible = false;
		StackLocalAds.IsVisible = true;
	}


	private async void ListNewsGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
	{
		Uri uri = new Uri(((cEntityNews)e.CurrentSelection[0]).NewsLink);
		await Browser.Default.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

	}


	private async void BackButton_Clicked(object sender, EventArgs e)
	{
      await this.Navigation.PopAsync();
    }

	private void localadsimage_Clicked(object sender, EventArgs e)
	{

	}
}
