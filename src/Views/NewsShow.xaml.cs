/*
 * Shows a web link in an embedded browser, titling the page by the league code held in
 * App._AppLiga.
 */
namespace League_edition.Views;


public partial class NewsShow : ContentPage
{
	public NewsShow( string _LinkData  )
	{
		InitializeComponent();

        // Each code is tested separately, so a code not listed leaves Title as it was after
        // InitializeComponent.
        if (App._AppLiga == "BSA")
        {
            Title = "MEU BRASILEIRÃO - SERIE A";
        }

        if (App._AppLiga == "BSB")
        {
            Title = "MEU BRASILEIRÃO - SERIE B";
        }

        if (App._AppLiga == "CHI")
        {
            Title = "CHINA SUPER LEAGUE";
        }

        if (App._AppLiga == "MLS")
        {
            Title = "MAJOR LEAGUE SOCCER";
        }

        if (App._AppLiga == "PPL")
        {
            Title = "PRIMEIRA LIGA";
        }

        if (App._AppLiga == "JP1")
        {
            Title = "JAPAN J-LEAGUE 1";
        }

        // The link string becomes the browser's source, so loading starts as the page is built.
        navegador.Source = _LinkData;
    }

	void PagOnNavigating(object sender, Microsoft.Maui.Controls.WebNavigatingEventArgs e)
	{
    }

	void PagOnNavigated(object sender, Microsoft.Maui.Controls.WebNavigatedEventArgs e)
	{
	}


}
