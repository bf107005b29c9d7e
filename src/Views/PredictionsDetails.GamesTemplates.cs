/*
 * Builds, in code, the visual row used for each game in a games list on a predictions details
 * page: a StackLayout wrapping a one-row, five-column Grid. The row shows a matchday number, a
 * team logo, a team name and two goal figures over a coloured background. LoadDataTemplate first
 * creates every view, column, row and binding extension, then sets layout properties, adds the
 * columns and the row, and adds children to the grid in drawing order. Every displayed value and
 * every colour comes from a binding that has only a Path, so each row reads its data from whatever
 * object becomes its BindingContext. Each call makes a fresh set of views, so rows share no view
 * or binding objects.
 */
namespace League_edition.Views;
public partial class PredictionsDetails : global::Microsoft.Maui.Controls.ContentPage {
/// <summary>
/// Row template for the first team's games list. LoadDataTemplate builds one row per item.
/// </summary>
private sealed class HomeTeamGamesTemplate {
internal object[] parentValues;
internal global::League_edition.Views.PredictionsDetails root;
public HomeTeamGamesTemplate() {
}
/// <summary>
/// Creates all the objects up front and configures them afterwards, so the order of the SetValue
/// and Add calls below sets the final layout. Nothing here depends on the fields parentValues or
/// root, and each call returns a separate tree.
/// </summary>
internal object LoadDataTemplate() {
global::Microsoft.Maui.Controls.ColumnDefinition matchdayColumn = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.ColumnDefinition logoColumn = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.ColumnDefinition teamColumn = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.ColumnDefinition concededColumn = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.ColumnDefinition scoredColumn = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.RowDefinition row = new global::Microsoft.Maui.Controls.RowDefinition();
global::Microsoft.Maui.Controls.Xaml.BindingExtension backgroundColorExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.BoxView background = new global::Microsoft.Maui.Controls.BoxView();
global::Microsoft.Maui.Controls.Xaml.BindingExtension matchdayExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Xaml.BindingExtension matchdayColorExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Label matchdayLabel = new global::Microsoft.Maui.Controls.Label();
global::Microsoft.Maui.Controls.Xaml.BindingExtension logoExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Image logoImage = new global::Microsoft.Maui.Controls.Image();
global::Microsoft.Maui.Controls.Xaml.BindingExtension teamExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Xaml.BindingExtension teamColorExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Label teamLabel = new global::Microsoft.Maui.Controls.Label();
global::Microsoft.Maui.Controls.Xaml.BindingExtension concededExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Xaml.BindingExtension concededColorExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Label concededLabel = new global::Microsoft.Maui.Controls.Label();
global::Microsoft.Maui.Controls.Xaml.BindingExtension scoredExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Xaml.BindingExtension scoredColorExtension = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Label scoredLabel = new global::Microsoft.Maui.Controls.Label();
global::Microsoft.Maui.Controls.Grid grid = new global::Microsoft.Maui.Controls.Grid();
global::Microsoft.Maui.Controls.StackLayout layout = new global::Microsoft.Maui.Controls.StackLayout();
// Each row gets its own NameScope, attached to its root layout. Names registered inside one row
// therefore stay apart from those in other rows and from names on the page itself.
global::Microsoft.Maui.Controls.Internals.NameScope nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(layout, nameScope);
// Puts 5 units of margin on the left and right of the grid, and none on top or bottom. The star
// columns below share only the width that is left after these margins.
grid.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(5d, 0d, 5d, 0d));
global::Microsoft.Maui.Controls.ColumnDefinitionCollection columns = (global::Microsoft.Maui.Controls.ColumnDefinitionCollection)grid.GetValue(global::Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty);
// The star widths 1, 1, 6, 1 and 1 make ten shares. With a 370-wide layout, the grid gets 360, the
// team column gets 216 and each other column gets 36. Columns are added in this order, so index 0
// is matchday and index 4 is scored, which matches the Grid.Column values set on the children.
matchdayColumn.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(1d, global::Microsoft.Maui.GridUnitType.Star));
columns.Add(matchdayColumn);
logoColumn.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(1d, global::Microsoft.Maui.GridUnitType.Star));
columns.Add(logoColumn);
teamColumn.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(6d, global::Microsoft.Maui.GridUnitType.Star));
columns.Add(teamColumn);
concededColumn.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(1d, global::Microsoft.Maui.GridUnitType.Star));
columns.Add(concededColumn);
scoredColumn.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(1d, global::Microsoft.Maui.GridUnitType.Star));
columns.Add(scoredColumn);
global::Microsoft.Maui.Controls.RowDefinitionCollection rows = (global::Microsoft.Maui.Controls.RowDefinitionCollection)grid.GetValue(global::Microsoft.Maui.Controls.Grid.RowDefinitionsProperty);
// A single fixed row 35 units high. Each label's top margin of 10 leaves it 25 units for text, and
// the logo requests a height of 30 to fit the same row.
row.SetValue(global::Microsoft.Maui.Controls.RowDefinition.HeightProperty, new global::Microsoft.Maui.GridLength(35d));
rows.Add(row);
// The background is added to the grid first, so it draws beneath every later child. It spans all
// five columns, which makes the whole row take the colour bound from cBgColor on the item.
background.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
background.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnSpanProperty, 5);
background.SetValue(global::Microsoft.Maui.Controls.Grid.RowSpanProperty, 2);
backgroundColorExtension.Path = "cBgColor";
// The binding gets no Source, so it resolves against the row's BindingContext, which is the
// current list item. ProvideValue is called with a null service provider because only Path is set.
// Every later binding in this method is built the same way.
global::Microsoft.Maui.Controls.BindingBase backgroundColorBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)backgroundColorExtension).ProvideValue(null);
background.SetBinding(global::Microsoft.Maui.Controls.BoxView.ColorProperty, backgroundColorBinding);
grid.Children.Add(background);
matchdayLabel.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
matchdayLabel.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
matchdayExtension.Path = "matchday";
global::Microsoft.Maui.Controls.BindingBase matchdayBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)matchdayExtension).ProvideValue(null);
matchdayLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, matchdayBinding);
// The matchday text colour comes from cColorClassificationText. The team name and both goal labels
// take their colour from cFr1Color instead.
matchdayColorExtension.Path = "cColorClassificationText";
global::Microsoft.Maui.Controls.BindingBase matchdayColorBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)matchdayColorExtension).ProvideValue(null);
matchdayLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, matchdayColorBinding);
matchdayLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 11d);
matchdayLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
matchdayLabel.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
// The top margin of 10 is repeated on the team and goal labels, so their text lines up on one
// baseline across the row.
matchdayLabel.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d, 10d, 0d, 0d));
grid.Children.Add(matchdayLabel);
logoImage.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
logoImage.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
logoExtension.Path = "awayTeamName_Logo";
global::Microsoft.Maui.Controls.BindingBase logoBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)logoExtension).ProvideValue(null);
logoImage.SetBinding(global::Microsoft.Maui.Controls.Image.SourceProperty, logoBinding);
// The image gets a zero margin and a requested height of 30, so it stays inside the 35-unit row.
// Its width is limited by the 1-star logo column.
logoImage.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d, 0d, 0d, 0d));
logoImage.SetValue(global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, 30d);
grid.Children.Add(logoImage);
teamLabel.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 2);
teamLabel.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
teamExtension.Path = "awayTeamName";
global::Microsoft.Maui.Controls.BindingBase teamBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)teamExtension).ProvideValue(null);
teamLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, teamBinding);
teamColorExtension.Path = "cFr1Color";
global::Microsoft.Maui.Controls.BindingBase teamColorBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)teamColorExtension).ProvideValue(null);
teamLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, teamColorBinding);
teamLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 12d);
// TailTruncation keeps a long name on one line and ends it with an ellipsis inside the 6-star
// column instead of wrapping it. The row height is fixed, so a wrapped name would be clipped.
// FontAutoScalingEnabled lets the 12-point size follow the device's text-size setting.
teamLabel.SetValue(global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, global::Microsoft.Maui.LineBreakMode.TailTruncation);
teamLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
// A left margin of 3 keeps the start-aligned name from touching the logo column.
teamLabel.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(3d, 10d, 0d, 0d));
teamLabel.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
teamLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontAutoScalingEnabledProperty, true);
grid.Children.Add(teamLabel);
concededLabel.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 3);
concededLabel.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
// Column 3 shows finalgolossofridosalfa and column 4 shows finalgolosmarcadosalfa. Both are bound
// to cFr1Color, like the team name, so the name and both figures share one colour per row.
concededExtension.Path = "finalgolossofridosalfa";
global::Microsoft.Maui.Controls.BindingBase concededBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)concededExtension).ProvideValue(null);
concededLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, concededBinding);
concededColorExtension.Path = "cFr1Color";
global::Microsoft.Maui.Controls.BindingBase concededColorBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)concededColorExtension).ProvideValue(null);
concededLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, concededColorBinding);
// The goal figures are bold, size 11 and centred, like the matchday, so narrow numbers sit in the
// middle of their 1-star columns.
concededLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 11d);
concededLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
concededLabel.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d, 10d, 0d, 0d));
concededLabel.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
grid.Children.Add(concededLabel);
scoredLabel.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 4);
scoredLabel.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
scoredExtension.Path = "finalgolosmarcadosalfa";
global::Microsoft.Maui.Controls.BindingBase scoredBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)scoredExtension).ProvideValue(null);
scoredLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, scoredBinding);
scoredColorExtension.Path = "cFr1Color";
global::Microsoft.Maui.Controls.BindingBase scoredColorBinding = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)scoredColorExtension).ProvideValue(null);
scoredLabel.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, scoredColorBinding);
scoredLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 11d);
scoredLabel.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
scoredLabel.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d, 10d, 0d, 0d));
scoredLabel.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
grid.Children.Add(scoredLabel);
// The grid is the layout's only child. The layout is returned as the root of the row, and it
// carries the NameScope set at the start.
layout.Children.Add(grid);
return layout;
}
}
private sealed partial class AwayTeamGamesTemplate {
/// <summary>
/// Holds the same two fields as HomeTeamGamesTemplate, under the same names and types.
/// </summary>
internal object[] parentValues;
internal global::League_edition.Views.PredictionsDetails root;
public AwayTeamGamesTemplate() {
}
}
}
