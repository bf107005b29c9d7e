/*
 * Code-behind for a MAUI tabbed page whose content comes from XAML.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace League_edition.Views;

public partial class AllStats : TabbedPage
{
	public AllStats()
	{
		InitializeComponent();
	}
}
