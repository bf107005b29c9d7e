using Microsoft.Maui.ApplicationModel;

namespace League_edition.Views;

/// <summary>
/// The "Rate this APP" / "About" tile: the app's name and version, and a button that opens this
/// app's page in the store, built as AllApps builds it on Android.
/// </summary>
public partial class PageRate : ContentPage
{
	public PageRate()
	{
		InitializeComponent();

		_FlagTop.BackgroundColor = App._ColorFlag1;
		_FlagMid.BackgroundColor = App._ColorFlag2;
		_FlagBot.BackgroundColor = App._ColorFlag3;
		_TextForm.TextColor = App._ColorFlag1;
		_LogoApp.Source = App._AppLogo;

		if (App._AppLang == "ES")
		{
			_TextForm.Text = "Califique App";
		}
		if (App._AppLang == "PT")
		{
			_TextForm.Text = "Avalie esta APP";
		}
		if (App._AppLang == "FR")
		{
			_TextForm.Text = "évaluer app";
		}
		if (App._AppLang == "DE")
		{
			_TextForm.Text = "Bewerten Sie diese Anwendung";
		}
		_BtRate.Text = _TextForm.Text;

		_AppName.Text = AppInfo.Current.Name;
		_AppVersion.Text = AppInfo.Current.VersionString;
	}

	async void BackButton_Clicked(System.Object sender, System.EventArgs e)
	{
		await Navigation.PopAsync();
	}

	async void BtRate_Clicked(System.Object sender, System.EventArgs e)
	{
		if (Microsoft.Maui.Controls.Device.RuntimePlatform == "Android")
		{
			string link = "https://play.google.com/store/apps/details?id=" + AppInfo.Current.PackageName;
			await Browser.OpenAsync(link, BrowserLaunchMode.External);
		}
	}
}
