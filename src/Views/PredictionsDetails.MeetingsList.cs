/*
 * Builds the page and gives MeetingsList an item template. For each item the list shows, the
 * template creates a StackLayout holding a two-row grid of labels over a coloured background.
 * Every visual takes its text or colour from a binding path on the row's item. Row 0 holds the
 * date, the home team and two bound figures. Row 1 holds the matchday and the away team.
 */
using Microsoft.Maui.Controls.Internals;

namespace League_edition.Views;

public partial class PredictionsDetails : ContentPage
{
    
    public PredictionsDetails()
    {
        // MeetingsList is created by the XAML, so it stays null until InitializeComponent has run.
        InitializeComponent();

        // The factory runs once for each row the list creates, so no control is shared between
        // rows.
        MeetingsList.ItemTemplate = new DataTemplate(() =>
        {
            #region content
            StackLayout mainstack = new StackLayout();
            // Each row gets its own name scope, so names registered inside one row stay separate
            // from other rows.
            NameScope rowNames = new NameScope();

            NameScope.SetNameScope(mainstack, rowNames);
            // Star widths split the width left after the margins in a 2:6:1:1 ratio. For 290 units
            // that gives 58, 174, 29 and 29. The fixed 25-unit rows make each entry 50 units tall.
            Grid grid = new Grid
            {
                Margin = new Thickness(5, 0, 5, 0),
                ColumnDefinitions =
                {
                    new ColumnDefinition{Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition{Width = new GridLength(6, GridUnitType.Star) },
                    new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition{Height = new GridLength(25)},
                    new RowDefinition{Height = new GridLength(25)}
                },
            };

            #region first grid

            // The background is added before the labels, so it draws behind them. Its spans
            // stretch it over the columns and both rows.
            BoxView bg = new BoxView();
            Grid.SetColumn(bg, 0);
            Grid.SetColumnSpan(bg, 5);
            Grid.SetRowSpan(bg, 2);

            // These string paths are resolved against each row's item. A misspelt path fails
            // quietly, leaving the default value instead of throwing.
            bg.SetBinding(BoxView.ColorProperty, "cBgColor");
            
            grid.Children.Add(bg);

            Label lblDate = new Label()
            {
                TextColor = new Color(65, 74, 132),
                FontSize = 11,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 5, 0, 0)
            };
            Grid.SetColumn(lblDate, 0);
            Grid.SetRow(lblDate, 0);
            lblDate.SetBinding(Label.TextProperty, "_date");
            grid.Children.Add(lblDate);

            Label lblMatchDay = new Label()
            {
                FontSize = 11,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 5, 0, 0)
            };
            Grid.SetColumn(lblMatchDay, 0);
            Grid.SetRow(lblMatchDay, 1);
            lblMatchDay.SetBinding(Label.TextProperty, "matchday");
            // Only the text colour comes from the item, so a single row can restyle the matchday.
            lblMatchDay.SetBinding(Label.TextColorProperty, "cColorClassificationText");
            grid.Children.Add(lblMatchDay);

            // Tail truncation cuts long team names in the wide column with an ellipsis instead of
            // wrapping them past the fixed row height.
            Label lblHomeTeamName = new Label()
            {
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(3, 5, 0, 0),
                HorizontalTextAlignment = TextAlignment.Start,
                FontAutoScalingEnabled = true,
            };
            Grid.SetColumn(lblHomeTeamName, 1);
            Grid.SetRow(lblHomeTeamName, 0);
            lblHomeTeamName.SetBinding(Label.TextProperty, "homeTeamName");
            lblHomeTeamName.SetBinding(Label.TextColorProperty, "cFrColor");
            grid.Children.Add(lblHomeTeamName);


            Label lblConceded = new Label()
            {
                TextColor = new Color(65, 74, 132),
                FontSize = 11,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblConceded, 2);
            Grid.SetRow(lblConceded, 0);
            // The two narrow columns show these two bound values side by side on the first row.
            lblConceded.SetBinding(Label.TextProperty, "finalgolossofridosalfa");
            grid.Children.Add(lblConceded);

            Label lblScored = new Label()
            {
                TextColor = new Color(65, 74, 132),
                FontSize = 11,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 5, 0, 0),
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblScored, 3);
            Grid.SetRow(lblScored, 0);
            lblScored.SetBinding(Label.TextProperty, "finalgolosmarcadosalfa");
            grid.Children.Add(lblScored);

            Label lblAwayTeamName = new Label()
            {
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(3, 5, 0, 0),
                HorizontalTextAlignment = TextAlignment.Start,
                FontAutoScalingEnabled = true,
            };
            Grid.SetColumn(lblAwayTeamName, 1);
            Grid.SetRow(lblAwayTeamName, 1);
            lblAwayTeamName.SetBinding(Label.TextProperty, "awayTeamName");
            // The away name uses its own colour path, so it can be styled apart from the home
            // name.
            lblAwayTeamName.SetBinding(Label.TextColorProperty, "cFr1Color");
            grid.Children.Add(lblAwayTeamName);
            #endregion
            mainstack.Children.Add(grid);

            // The stack is the row's root view, and the grid inside it inherits the item as its
            // binding context.
            return mainstack;
            #endregion
        });
    }
}
