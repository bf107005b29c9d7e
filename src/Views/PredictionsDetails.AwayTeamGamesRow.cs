/*
 * Builds, on each call, a fresh visual tree for one list row: a StackLayout holding a one-row Grid
 * whose background box, image and four labels bind by property name to the row's binding context.
 * Nothing is shared between calls, so each returned tree can hold its own data. The bindings name
 * no source, so text, colors and logo resolve against whatever BindingContext the returned layout
 * inherits.
 */
using League_edition.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using System.Net.NetworkInformation;
using SkiaSharp;
using Microcharts;
using Microsoft.Maui.Layouts;

namespace League_edition.Views;

public partial class PredictionsDetails : ContentPage
{
	/// <summary>
	/// The declared return type is object, but the value returned is always the StackLayout built
	/// at the end.
	/// </summary>
	private static object LoadDataTemplate()
	{
		// The five star columns weigh 1, 1, 6, 1 and 1, which is ten shares in all. The team
		// column therefore gets 60% of the grid width and each other column gets 10%. At 300 units
		// wide, that is 180 units and 30 units.
		ColumnDefinition matchdayColumn = new ColumnDefinition
		{
			Width = new GridLength(1.0, GridUnitType.Star)
		};
		ColumnDefinition logoColumn = new ColumnDefinition
		{
			Width = new GridLength(1.0, GridUnitType.Star)
		};
		ColumnDefinition teamColumn = new ColumnDefinition
		{
			Width = new GridLength(6.0, GridUnitType.Star)
		};
		ColumnDefinition concededColumn = new ColumnDefinition
		{
			Width = new GridLength(1.0, GridUnitType.Star)
		};
		ColumnDefinition scoredColumn = new ColumnDefinition
		{
			Width = new GridLength(1.0, GridUnitType.Star)
		};
		// The row has a fixed height of 35 units, which holds the 30-unit logo and the labels with
		// their 10-unit top margins.
		RowDefinition row = new RowDefinition
		{
			Height = new GridLength(35.0)
		};
		// The box is added first to Children, so it draws beneath the image and labels. Its color
		// comes from cBgColor.
		BoxView background = new BoxView();
		Grid.SetColumn(background, 0);
		Grid.SetColumnSpan(background, 5);
		Grid.SetRowSpan(background, 2);
		background.SetBinding(BoxView.ColorProperty, new Binding("cBgColor"));
		Label matchdayLabel = new Label();
		Grid.SetColumn(matchdayLabel, 0);
		Grid.SetRow(matchdayLabel, 0);
		matchdayLabel.SetBinding(Label.TextProperty, new Binding("matchday"));
		matchdayLabel.SetBinding(Label.TextColorProperty, new Binding("cColorClassificationText"));
		matchdayLabel.SetValue(Label.FontSizeProperty, 11.0);
		matchdayLabel.SetValue(Label.FontAttributesProperty, FontAttributes.Bold);
		matchdayLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
		matchdayLabel.SetValue(View.MarginProperty, new Thickness(0.0, 10.0, 0.0, 0.0));
		Image logoImage = new Image();
		Grid.SetColumn(logoImage, 1);
		Grid.SetRow(logoImage, 0);
		logoImage.SetBinding(Image.SourceProperty, new Binding("homeTeamName_Logo"));
		logoImage.SetValue(View.MarginProperty, new Thickness(0.0, 0.0, 0.0, 0.0));
		// A HeightRequest of 30 keeps the logo within the 35-unit row.
		logoImage.SetValue(VisualElement.HeightRequestProperty, 30.0);
		Label teamLabel = new Label();
		Grid.SetColumn(teamLabel, 2);
		Grid.SetRow(teamLabel, 0);
		teamLabel.SetBinding(Label.TextProperty, new Binding("homeTeamName"));
		teamLabel.SetBinding(Label.TextColorProperty, new Binding("cFr1Color"));
		teamLabel.SetValue(Label.FontSizeProperty, 12.0);
		// Word wrap lets a long name take several lines in the wide column instead of being cut
		// off.
		teamLabel.SetValue(Label.LineBreakModeProperty, LineBreakMode.WordWrap);
		teamLabel.SetValue(Label.FontAttributesProperty, FontAttributes.Bold);
		teamLabel.SetValue(View.MarginProperty, new Thickness(3.0, 10.0, 0.0, 0.0));
		teamLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
		teamLabel.SetValue(Label.FontAutoScalingEnabledProperty, true);
		Label concededLabel = new Label();
		Grid.SetColumn(concededLabel, 3);
		Grid.SetRow(concededLabel, 0);
		// This label and the next use the same size, weight, margin and color binding (cFr1Color).
		// They differ only in the bound text property.
		concededLabel.SetBinding(Label.TextProperty, new Binding("finalgolossofridosalfa"));
		concededLabel.SetBinding(Label.TextColorProperty, new Binding("cFr1Color"));
		concededLabel.SetValue(Label.FontSizeProperty, 11.0);
		concededLabel.SetValue(Label.FontAttributesProperty, FontAttributes.Bold);
		concededLabel.SetValue(View.MarginProperty, new Thickness(0.0, 10.0, 0.0, 0.0));
		concededLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
		Label scoredLabel = new Label();
		Grid.SetColumn(scoredLabel, 4);
		Grid.SetRow(scoredLabel, 0);
		scoredLabel.SetBinding(Label.TextProperty, new Binding("finalgolosmarcadosalfa"));
		scoredLabel.SetBinding(Label.TextColorProperty, new Binding("cFr1Color"));
		scoredLabel.SetValue(Label.FontSizeProperty, 11.0);
		scoredLabel.SetValue(Label.FontAttributesProperty, FontAttributes.Bold);
		scoredLabel.SetValue(View.MarginProperty, new Thickness(0.0, 10.0, 0.0, 0.0));
		scoredLabel.SetValue(Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
		Grid grid = new Grid
		{
			Margin = new Thickness(5.0, 0.0, 5.0, 0.0),
			ColumnDefinitions = 
			{
				matchdayColumn,
				logoColumn,
				teamColumn,
				concededColumn,
				scoredColumn
			},
			RowDefinitions = { row },
			Children = { background, matchdayLabel, logoImage, teamLabel, concededLabel, scoredLabel }
		};
		StackLayout layout = new StackLayout();
		// A new NameScope on the root keeps any names in this tree apart from other scopes.
		NameScope.SetNameScope(layout, new NameScope());
		layout.Children.Add(grid);
		return layout;
	}
}
