/*
 * Builds the match page entirely in code and keeps each control that later code fills in as a
 * field of this partial class. One ScrollView stacks the parts: a header, three thin strips, tab
 * buttons, tactics, a pitch drawn from two rectangles and a centre circle, player columns with
 * totals, a hidden statistics panel, a hidden history stack and an ad area.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;


namespace League_edition.Views
{

    public partial class GameStatistic : ContentPage
    {
        Label _Horario;
        Image _HomeTeam;
        Label _Resultado;
        /// <summary>
        /// Shares the score cell with _Resultado, and its 40 top margin puts this smaller text
        /// below the main score.
        /// </summary>
        Label _Resultadoi;
        Image _AwayTeam;
        Label _NomeCasa;
        Label _NomeFora;
        ActivityIndicator ActivityIndicator2;
        StackLayout _FlagTop;
        StackLayout _FlagMid;
        StackLayout _FlagBot;
        Button btnsumary;
        Button btnplayers;
        Button btnstat;
        StackLayout taticas;
        Label hometatic;
        Label awaytatic;
        StackLayout defensehome;
        Rectangle EstadioDaLuz;
        Ellipse CirculoMeioCampo;
        StackLayout defensehome2;
        Rectangle EstadioDaLuz1;
        StackLayout _Players;
        Label initialText;
        StackLayout initialplayers;
        StackLayout initialleft;
        StackLayout initialright;
        StackLayout totais1;
        Label totalinitialText;
        Label totalinitialText1;
        StackLayout subplayerstext;
        Label subsText;
        StackLayout subplayers;
        StackLayout subleft;
        StackLayout subright;
        StackLayout totais;
        Label totalsubuseText;
        Label totalsubuseText1;
        StackLayout stackestatisticas;
        Button btngame;
        Button btnparte1;
        Button btnparte2;
        /// <summary>
        /// IsRunning and IsVisible both bind to IsBusy on the binding context, so it shows and
        /// spins only while that is true.
        /// </summary>
        ActivityIndicator ActivityIndicator3;
        Label _BallPossesion;
        Label casaposse;
        Label foraposse;
        Label _TotalAtacks;
        Label CasaTotAtaque;
        Label ForaTotAtaque;
        Label _DangerAtack;
        Label CasaAtaquePer;
        Label ForaAtaquePer;
        Label _TotalRemates;
        Label CasaRemates;
        Label ForaRemates;
        Label _TentativaGolo;
        Label CasaTGolo;
        Label ForaTGolo;
        Label _TotalDefesas;
        Label Casadefesas;
        Label Foradefesas;
        Label _Totalamarelos;
        Label Casaamarelos;
        Label Foraamarelos;
        Label _Totalvermelhos;
        Label Casavermelhos;
        Label Foravermelhos;
        StackLayout stackhistory;
        StackLayout StackAds;

        /// <summary>
        /// Statistics rows come in pairs: a title in even row 2k (30 high), then home and away
        /// values in row 2k+1 (20 high); Goal Atempts, for example, uses rows 8 and 9.
        /// </summary>
        private void InitializeComponent()
        {
            var textColor = Color.FromArgb("#414A84");

            NavigationPage.SetHasNavigationBar(this, false);
            Title = "";

            var mainStack = new StackLayout();

            // Header with time, teams and score
            var headerStack = new StackLayout { HeightRequest = 140, BackgroundColor = Colors.White };

            var headerGrid = new Grid();
            headerGrid.RowDefinitions.Add(new RowDefinition(new GridLength(30)));
            headerGrid.RowDefinitions.Add(new RowDefinition(new GridLength(70)));
            headerGrid.RowDefinitions.Add(new RowDefinition(new GridLength(40)));
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(30)));
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(50)));
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));

            var backButton = new ImageButton
            {
                Source = ImageSource.FromFile("setaesquerdapreto.png"),
                HeightRequest = 30,
                BackgroundColor = Colors.Transparent,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 10, 0, 0)
            };
            backButton.Clicked += BackButton_Clicked;
            headerGrid.Add(backButton);

            _Horario = new Label
            {
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(-20, 0, 0, 0),
                TextColor = textColor
            };
            headerGrid.Add(_Horario, 1, 0);
            Grid.SetColumnSpan(_Horario, 3);

            _HomeTeam = new Image
            {
                Source = ImageSource.FromFile("teamsgray.png"),
                HorizontalOptions = LayoutOptions.End,
                HeightRequest = 70,
                WidthRequest = 70,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(-20, -5, 0, 0)
            };
            headerGrid.Add(_HomeTeam, 1, 1);

            _Resultado = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                Margin = new Thickness(-15, 10, 0, 0),
                TextColor = textColor
            };
            headerGrid.Add(_Resultado, 2, 1);

            _Resultadoi = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = Device.GetNamedSize(NamedSize.Default, typeof(Label)),
                Margin = new Thickness(-15, 40, 0, 0),
                TextColor = textColor
            };
            headerGrid.Add(_Resultadoi, 2, 1);

            _AwayTeam = new Image
            {
                Source = ImageSource.FromFile("teamsgray.png"),
                HorizontalOptions = LayoutOptions.Start,
                HeightRequest = 70,
                WidthRequest = 70,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(-10, -5, 0, 0)
            };
            headerGrid.Add(_AwayTeam, 3, 1);

            _NomeCasa = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 0, 20, 0)
            };
            headerGrid.Add(_NomeCasa, 1, 2);

            _NomeFora = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 0, 20, 0)
            };
            headerGrid.Add(_NomeFora, 3, 2);

            headerStack.Children.Add(headerGrid);

            ActivityIndicator2 = new ActivityIndicator
            {
                IsRunning = false,
                IsVisible = false,
                Color = Colors.Black,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Colors.White,
                HorizontalOptions = LayoutOptions.Center
            };
            headerStack.Children.Add(ActivityIndicator2);

            mainStack.Children.Add(headerStack);

            _FlagTop = new StackLayout { HeightRequest = 2, BackgroundColor = Colors.White };
            mainStack.Children.Add(_FlagTop);
            _FlagMid = new StackLayout { HeightRequest = 2, BackgroundColor = Colors.White };
            mainStack.Children.Add(_FlagMid);
            _FlagBot = new StackLayout { HeightRequest = 2, BackgroundColor = Colors.White };
            mainStack.Children.Add(_FlagBot);

            // Tabs
            var tabStack = new StackLayout();
            var tabGrid = new Grid { Margin = new Thickness(10, 0, 0, 0) };
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(3.33, GridUnitType.Star)));
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(3.33, GridUnitType.Star)));
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(3.33, GridUnitType.Star)));
            tabGrid.RowDefinitions.Add(new RowDefinition(new GridLength(50)));

            btnsumary = new Button
            {
                Text = "Summary",
                FontSize = 10,
                Margin = new Thickness(10, 5, 10, 5),
                BackgroundColor = Colors.DeepSkyBlue,
                TextColor = Colors.White,
                CornerRadius = 5
            };
            btnsumary.Clicked += btnsumary_Clicked;
            tabGrid.Add(btnsumary, 0, 0);

            btnplayers = new Button
            {
                Text = "Formações",
                FontSize = 10,
                Margin = new Thickness(10, 5, 10, 5),
                BackgroundColor = Colors.DeepSkyBlue,
                TextColor = Colors.White,
                CornerRadius = 5
            };
            btnplayers.Clicked += btnplayers_Clicked;
            tabGrid.Add(btnplayers, 1, 0);

            btnstat = new Button
            {
                Text = "Estatisticas",
                FontSize = 9,
                Margin = new Thickness(10, 5, 10, 5),
                BackgroundColor = Colors.WhiteSmoke,
                TextColor = Colors.Black,
                CornerRadius = 10
            };
            btnstat.Clicked += btnstat_Clicked;
            tabGrid.Add(btnstat, 2, 0);

            tabStack.Children.Add(tabGrid);
            mainStack.Children.Add(tabStack);

            // Tactics
            taticas = new StackLayout { Margin = new Thickness(10, 5, 10, 0), BackgroundColor = Colors.White };
            var tacticsGrid = new Grid();
            tacticsGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
            tacticsGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            tacticsGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));

            hometatic = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor
            };
            tacticsGrid.Add(hometatic, 0, 0);

            awaytatic = new Label
            {
                HorizontalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor
            };
            tacticsGrid.Add(awaytatic, 1, 0);

            taticas.Children.Add(tacticsGrid);
            mainStack.Children.Add(taticas);

            // Pitch
            defensehome = new StackLayout { Margin = new Thickness(10, 5, 10, 0), BackgroundColor = Colors.White };
            EstadioDaLuz = new Rectangle { StrokeThickness = 1, Stroke = Brush.Gray, BackgroundColor = Colors.WhiteSmoke };
            defensehome.Children.Add(EstadioDaLuz);
            mainStack.Children.Add(defensehome);

            CirculoMeioCampo = new Ellipse
            {
                Stroke = Brush.Gray,
                StrokeThickness = 2,
                WidthRequest = 120,
                HeightRequest = 120,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, -60, 0, 0),
                ZIndex = 1
            };
            mainStack.Children.Add(CirculoMeioCampo);

            defensehome2 = new StackLayout { Margin = new Thickness(10, -60, 10, 0), BackgroundColor = Colors.Transparent };
            EstadioDaLuz1 = new Rectangle { StrokeThickness = 1, Stroke = Brush.Gray, BackgroundColor = Colors.WhiteSmoke };
            defensehome2.Children.Add(EstadioDaLuz1);
            mainStack.Children.Add(defensehome2);

            // Initial players
            _Players = new StackLayout { Margin = new Thickness(0, 10, 0, 0), BackgroundColor = Colors.White, HeightRequest = 40 };
            initialText = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)),
                Text = "Initial Players",
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(20, 5, 0, 0),
                TextColor = textColor
            };
            _Players.Children.Add(initialText);
            mainStack.Children.Add(_Players);

            initialplayers = new StackLayout { Margin = new Thickness(10, -10, 10, 0), BackgroundColor = Colors.White };
            var initialGrid = new Grid();
            initialGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            initialGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            initialGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            initialleft = new StackLayout();
            initialGrid.Add(initialleft, 0, 0);
            initialright = new StackLayout();
            initialGrid.Add(initialright, 1, 0);
            initialplayers.Children.Add(initialGrid);
            mainStack.Children.Add(initialplayers);

            totais1 = new StackLayout { Margin = new Thickness(20, 10, 0, 0) };
            var initialTotalsGrid = new Grid();
            initialTotalsGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            initialTotalsGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            initialTotalsGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));

            totalinitialText = new Label
            {
                FontSize = 12,
                Margin = new Thickness(10, 0, 10, 0),
                Text = "",
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                HorizontalTextAlignment = TextAlignment.End
            };
            initialTotalsGrid.Add(totalinitialText, 0, 0);

            totalinitialText1 = new Label
            {
                Margin = new Thickness(10, 0, 20, 0),
                FontSize = 12,
                Text = "",
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                HorizontalTextAlignment = TextAlignment.End
            };
            initialTotalsGrid.Add(totalinitialText1, 1, 0);

            totais1.Children.Add(initialTotalsGrid);
            mainStack.Children.Add(totais1);

            // Substitutes
            subplayerstext = new StackLayout { Margin = new Thickness(20, 10, 0, 0) };
            subsText = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)),
                Text = "Jugadores Sustituidos",
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor
            };
            subplayerstext.Children.Add(subsText);
            mainStack.Children.Add(subplayerstext);

            subplayers = new StackLayout { Margin = new Thickness(10, 10, 10, 0), BackgroundColor = Colors.Transparent };
            var subGrid = new Grid();
            subGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            subGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            subGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            subleft = new StackLayout();
            subGrid.Add(subleft, 0, 0);
            subright = new StackLayout();
            subGrid.Add(subright, 1, 0);
            subplayers.Children.Add(subGrid);
            mainStack.Children.Add(subplayers);

            totais = new StackLayout { Margin = new Thickness(20, 10, 10, 0) };
            var subTotalsGrid = new Grid();
            subTotalsGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));
            subTotalsGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            subTotalsGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));

            totalsubuseText = new Label
            {
                FontSize = 12,
                Margin = new Thickness(10, 0, 10, 0),
                Text = "",
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                HorizontalTextAlignment = TextAlignment.End
            };
            subTotalsGrid.Add(totalsubuseText, 0, 0);

            totalsubuseText1 = new Label
            {
                Margin = new Thickness(10, 0, 10, 0),
                FontSize = 12,
                Text = "",
                FontAttributes = FontAttributes.Bold,
                TextColor = textColor,
                HorizontalTextAlignment = TextAlignment.End
            };
            subTotalsGrid.Add(totalsubuseText1, 1, 0);

            totais.Children.Add(subTotalsGrid);
            mainStack.Children.Add(totais);

            // Statistics
            stackestatisticas = new StackLayout { IsVisible = false };

            var halfGrid = new Grid { Margin = new Thickness(10, 0, 0, 0) };
            halfGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(3.33, GridUnitType.Star)));
            halfGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(3.33, GridUnitType.Star)));
            halfGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(3.33, GridUnitType.Star)));
            halfGrid.RowDefinitions.Add(new RowDefinition(new GridLength(40)));

            btngame = new Button
            {
                Text = "Game",
                FontSize = 9,
                Margin = new Thickness(20, 0, 20, 5),
                BackgroundColor = Colors.DeepSkyBlue,
                TextColor = Colors.White,
                CornerRadius = 10
            };
            btngame.Clicked += btngame_Clicked;
            halfGrid.Add(btngame, 0, 0);

            btnparte1 = new Button
            {
                Text = "1.Half",
                FontSize = 9,
                Margin = new Thickness(20, 0, 20, 5),
                BackgroundColor = Colors.WhiteSmoke,
                TextColor = Colors.Black,
                CornerRadius = 10
            };
            btnparte1.Clicked += btnparte1_Clicked;
            halfGrid.Add(btnparte1, 1, 0);

            btnparte2 = new Button
            {
                Text = "2.Half",
                FontSize = 9,
                Margin = new Thickness(20, 0, 20, 5),
                BackgroundColor = Colors.WhiteSmoke,
                TextColor = Colors.Black,
                CornerRadius = 10
            };
            btnparte2.Clicked += btnparte2_Clicked;
            halfGrid.Add(btnparte2, 2, 0);

            stackestatisticas.Children.Add(halfGrid);

            var statsGrid = new Grid();
            Grid.SetRow(statsGrid, 3);
            Grid.SetColumn(statsGrid, 0);
            Grid.SetColumnSpan(statsGrid, 2);
            statsGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            statsGrid.ColumnDefinitions.Add(new ColumnDefinition(new GridLength(5, GridUnitType.Star)));
            for (int row = 0; row < 8; row++)
            {
                statsGrid.RowDefinitions.Add(new RowDefinition(new GridLength(30)));
                statsGrid.RowDefinitions.Add(new RowDefinition(new GridLength(20)));
            }

            ActivityIndicator3 = new ActivityIndicator
            {
                Color = Color.FromArgb("#2196F3"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            ActivityIndicator3.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsBusy"));
            ActivityIndicator3.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBusy"));
            statsGrid.Add(ActivityIndicator3, 0, 0);
            Grid.SetRowSpan(ActivityIndicator3, 4);
            Grid.SetColumnSpan(ActivityIndicator3, 2);

            Label StatTitle(string text, int row)
            {
                var label = new Label
                {
                    Text = text,
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 16,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(0, 10, 0, 0),
                    TextColor = textColor
                };
                statsGrid.Add(label, 0, row);
                Grid.SetColumnSpan(label, 2);
                return label;
            }

            Label StatValue(string text, int column, int row, Thickness margin)
            {
                var label = new Label
                {
                    Text = text,
                    HorizontalTextAlignment = column == 0 ? TextAlignment.End : TextAlignment.Start,
                    FontSize = 16,
                    FontAttributes = FontAttributes.Bold,
                    Margin = margin,
                    TextColor = Colors.Green
                };
                statsGrid.Add(label, column, row);
                return label;
            }

            _BallPossesion = StatTitle("Ball Possesion", 0);
            casaposse = StatValue("0%", 0, 1, new Thickness(0, 0, 10, 0));
            foraposse = StatValue("0%", 1, 1, new Thickness(10, 0, 0, 0));

            _TotalAtacks = StatTitle("Total Atacks", 2);
            CasaTotAtaque = StatValue("", 0, 3, new Thickness(0, 0, 0, 0));
            ForaTotAtaque = StatValue("", 1, 3, new Thickness(5, 0, 0, 0));

            _DangerAtack = StatTitle("Dangerous Atacks", 4);
            CasaAtaquePer = StatValue("", 0, 5, new Thickness(0, 0, 5, 0));
            ForaAtaquePer = StatValue("", 1, 5, new Thickness(5, 0, 0, 0));

            _TotalRemates = StatTitle("Total Kicks on Target", 6);
            CasaRemates = StatValue("", 0, 7, new Thickness(0, 0, 5, 0));
            ForaRemates = StatValue("", 1, 7, new Thickness(5, 0, 0, 0));

            _TentativaGolo = StatTitle("Goal Atempts", 8);
            _TentativaGolo.Margin = new Thickness(0, 5, 0, 0);
            CasaTGolo = StatValue("", 0, 9, new Thickness(0, 0, 5, 0));
            ForaTGolo = StatValue("", 1, 9, new Thickness(5, 0, 0, 0));

            _TotalDefesas = StatTitle("Total Saves", 10);
            Casadefesas = StatValue("", 0, 11, new Thickness(5, 0, 0, 0));
            Foradefesas = StatValue("", 1, 11, new Thickness(5, 0, 5, 0));

            _Totalamarelos = StatTitle("Yellow Cards", 12);
            Casaamarelos = StatValue("", 0, 13, new Thickness(5, 0, 0, 0));
            Foraamarelos = StatValue("", 1, 13, new Thickness(5, 0, 5, 0));

            _Totalvermelhos = StatTitle("Red Cards", 14);
            Casavermelhos = StatValue("", 0, 15, new Thickness(5, 0, 0, 0));
            Foravermelhos = StatValue("", 1, 15, new Thickness(5, 0, 5, 0));

            stackestatisticas.Children.Add(statsGrid);
            mainStack.Children.Add(stackestatisticas);

            stackhistory = new StackLayout { IsVisible = false, Margin = new Thickness(5, 0, 5, 0) };
            mainStack.Children.Add(stackhistory);

            StackAds = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                HeightRequest = 60,
                Margin = new Thickness(0, 25, 0, 0),
                BackgroundColor = Colors.Transparent
            };
            mainStack.Children.Add(StackAds);

            Content = new ScrollView { Content = mainStack };
        }
    }
}
