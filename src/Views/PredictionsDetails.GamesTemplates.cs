namespace League_edition.Views;
public partial class PredictionsDetails : global::Microsoft.Maui.Controls.ContentPage {
/// <summary>
/// Row template for the predictions list. LoadDataTemplate builds one row per item.
/// </summary>
private sealed class eb {
internal object[] parentValues;
internal global::League_edition.Views.PredictionsDetails root;
public eb() {
}
/// <summary>
/// Builds one complete row and returns its StackLayout root. Every call creates new views, bindings
/// and definitions, so nothing is shared between rows.
/// </summary>
internal object LoadDataTemplate() {
global::Microsoft.Maui.Controls.ColumnDefinition col0 = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.ColumnDefinition col1 = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.ColumnDefinition col2 = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.ColumnDefinition col3 = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.ColumnDefinition col4 = new global::Microsoft.Maui.Controls.ColumnDefinition();
global::Microsoft.Maui.Controls.RowDefinition row0 = new global::Microsoft.Maui.Controls.RowDefinition();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_28 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.BoxView __BoxView_2 = new global::Microsoft.Maui.Controls.BoxView();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_41 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_29 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Label __Label_2 = new global::Microsoft.Maui.Controls.Label();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_30 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Image __Image_1 = new global::Microsoft.Maui.Controls.Image();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_32 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_31 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Label __Label_3 = new global::Microsoft.Maui.Controls.Label();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_33 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_42 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Label __Label_4 = new global::Microsoft.Maui.Controls.Label();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_34 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Xaml.BindingExtension __BindingExtension_43 = new global::Microsoft.Maui.Controls.Xaml.BindingExtension();
global::Microsoft.Maui.Controls.Label __Label_5 = new global::Microsoft.Maui.Controls.Label();
global::Microsoft.Maui.Controls.Grid __Grid_2 = new global::Microsoft.Maui.Controls.Grid();
global::Microsoft.Maui.Controls.StackLayout __StackLayout_1 = new global::Microsoft.Maui.Controls.StackLayout();
global::Microsoft.Maui.Controls.Internals.NameScope __nameScope = new global::Microsoft.Maui.Controls.Internals.NameScope();
// Each built row gets its own name scope on its root, so element names in one row never clash with
// another row's.
global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(__StackLayout_1, __nameScope);
// Side margins of 5 shrink the width that the star columns share.
__Grid_2.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(5d, 0d, 5d, 0d));
global::Microsoft.Maui.Controls.ColumnDefinitionCollection owner = (global::Microsoft.Maui.Controls.ColumnDefinitionCollection)__Grid_2.GetValue(global::Microsoft.Maui.Controls.Grid.ColumnDefinitionsProperty);
// Column widths are 1*, 1*, 6*, 1*, 1*, which makes ten star units in all. The team name column
// gets 6/10 of the space. For example, a 300-wide row minus the 5+5 margin leaves 290, so column 2
// gets 174 and each other column gets 29.
col0.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(1d, global::Microsoft.Maui.GridUnitType.Star));
((global::Microsoft.Maui.Controls.DefinitionCollection<global::Microsoft.Maui.Controls.ColumnDefinition>)owner).Add(col0);
col1.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(1d, global::Microsoft.Maui.GridUnitType.Star));
((global::Microsoft.Maui.Controls.DefinitionCollection<global::Microsoft.Maui.Controls.ColumnDefinition>)owner).Add(col1);
col2.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(6d, global::Microsoft.Maui.GridUnitType.Star));
((global::Microsoft.Maui.Controls.DefinitionCollection<global::Microsoft.Maui.Controls.ColumnDefinition>)owner).Add(col2);
col3.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(1d, global::Microsoft.Maui.GridUnitType.Star));
((global::Microsoft.Maui.Controls.DefinitionCollection<global::Microsoft.Maui.Controls.ColumnDefinition>)owner).Add(col3);
col4.SetValue(global::Microsoft.Maui.Controls.ColumnDefinition.WidthProperty, new global::Microsoft.Maui.GridLength(1d, global::Microsoft.Maui.GridUnitType.Star));
((global::Microsoft.Maui.Controls.DefinitionCollection<global::Microsoft.Maui.Controls.ColumnDefinition>)owner).Add(col4);
global::Microsoft.Maui.Controls.RowDefinitionCollection owner0 = (global::Microsoft.Maui.Controls.RowDefinitionCollection)__Grid_2.GetValue(global::Microsoft.Maui.Controls.Grid.RowDefinitionsProperty);
// The row has a fixed height of 35 units and does not grow with its content. The 30-unit image and
// the 10-unit top margins on the labels are sized to fit inside it.
row0.SetValue(global::Microsoft.Maui.Controls.RowDefinition.HeightProperty, new global::Microsoft.Maui.GridLength(35d));
((global::Microsoft.Maui.Controls.DefinitionCollection<global::Microsoft.Maui.Controls.RowDefinition>)owner0).Add(row0);
__BoxView_2.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
// A span of 5 covers every column defined above, so the colour fills the whole row. It must change
// if columns are added or removed.
__BoxView_2.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnSpanProperty, 5);
// The grid defines only one row, so this span reaches past the last row definition.
__BoxView_2.SetValue(global::Microsoft.Maui.Controls.Grid.RowSpanProperty, 2);
__BindingExtension_28.Path 
= "cBgColor";
// The binding has no source set, so it resolves against the BindingContext of the row, which is
// the bound item. The colour comes from that item's cBgColor.
global::Microsoft.Maui.Controls.BindingBase __BindingBase_28 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_28).ProvideValue(null);
__BoxView_2.SetBinding(global::Microsoft.Maui.Controls.BoxView.ColorProperty, __BindingBase_28);
// The background is added before the labels and the image, so it is drawn underneath them. Adding
// it later would cover the text.
__Grid_2.Children.Add(__BoxView_2);
__Label_2.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 0);
__Label_2.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
__BindingExtension_41.Path 
= "matchday";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_41 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_41).ProvideValue(null);
__Label_2.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, __BindingBase_41);
__BindingExtension_29.Path 
= "cColorClassificationText";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_29 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_29).ProvideValue(null);
__Label_2.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, __BindingBase_29);
__Label_2.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 11d);
__Label_2.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
__Label_2.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
// The 10-unit top margin pushes the text down inside the 35-unit row.
__Label_2.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d, 10d, 0d, 0d));
__Grid_2.Children.Add(__Label_2);
__Image_1.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 1);
__Image_1.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
__BindingExtension_30.Path 
= "awayTeamName_Logo";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_30 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_30).ProvideValue(null);
__Image_1.SetBinding(global::Microsoft.Maui.Controls.Image.SourceProperty, __BindingBase_30);
__Image_1.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d, 0d, 0d, 0d));
// A height of 30 leaves 5 units spare in the 35-unit row.
__Image_1.SetValue(global::Microsoft.Maui.Controls.VisualElement.HeightRequestProperty, 30d);
__Grid_2.Children.Add(__Image_1);
__Label_3.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 2);
__Label_3.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
__BindingExtension_32.Path 
= "awayTeamName";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_32 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_32).ProvideValue(null);
__Label_3.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, __BindingBase_32);
__BindingExtension_31.Path 
= "cFr1Color";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_31 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_31).ProvideValue(null);
__Label_3.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, __BindingBase_31);
__Label_3.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 12d);
// Long team names are cut off at the end rather than wrapped, because wrapping would overflow the
// fixed 35-unit row.
__Label_3.SetValue(global::Microsoft.Maui.Controls.Label.LineBreakModeProperty, global::Microsoft.Maui.LineBreakMode.TailTruncation);
__Label_3.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
__Label_3.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(3d, 10d, 0d, 0d));
__Label_3.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Start);
// The text size follows the system font scale setting while the row height stays at 35.
__Label_3.SetValue(global::Microsoft.Maui.Controls.Label.FontAutoScalingEnabledProperty, true);
__Grid_2.Children.Add(__Label_3);
__Label_4.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 3);
__Label_4.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
__BindingExtension_33.Path 
= "finalgolossofridosalfa";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_33 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_33).ProvideValue(null);
__Label_4.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, __BindingBase_33);
// The goals label gets its own binding object, even though it uses the same cFr1Color path as the
// team name.
__BindingExtension_42.Path 
= "cFr1Color";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_42 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_42).ProvideValue(null);
__Label_4.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, __BindingBase_42);
__Label_4.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 11d);
__Label_4.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
__Label_4.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d, 10d, 0d, 0d));
__Label_4.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
__Grid_2.Children.Add(__Label_4);
__Label_5.SetValue(global::Microsoft.Maui.Controls.Grid.ColumnProperty, 4);
__Label_5.SetValue(global::Microsoft.Maui.Controls.Grid.RowProperty, 0);
__BindingExtension_34.Path 
= "finalgolosmarcadosalfa";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_34 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_34).ProvideValue(null);
__Label_5.SetBinding(global::Microsoft.Maui.Controls.Label.TextProperty, __BindingBase_34);
__BindingExtension_43.Path 
= "cFr1Color";
global::Microsoft.Maui.Controls.BindingBase __BindingBase_43 = ((global::Microsoft.Maui.Controls.Xaml.IMarkupExtension<global::Microsoft.Maui.Controls.BindingBase>)__BindingExtension_43).ProvideValue(null);
__Label_5.SetBinding(global::Microsoft.Maui.Controls.Label.TextColorProperty, __BindingBase_43);
__Label_5.SetValue(global::Microsoft.Maui.Controls.Label.FontSizeProperty, 11d);
__Label_5.SetValue(global::Microsoft.Maui.Controls.Label.FontAttributesProperty, global::Microsoft.Maui.Controls.FontAttributes.Bold);
__Label_5.SetValue(global::Microsoft.Maui.Controls.View.MarginProperty, new global::Microsoft.Maui.Thickness(0d, 10d, 0d, 0d));
__Label_5.SetValue(global::Microsoft.Maui.Controls.Label.HorizontalTextAlignmentProperty, global::Microsoft.Maui.TextAlignment.Center);
__Grid_2.Children.Add(__Label_5);
__StackLayout_1.Children.Add(__Grid_2);
return __StackLayout_1;
}
}
private sealed partial class ec {
internal object[] parentValues;
internal global::League_edition.Views.PredictionsDetails root;
public ec() {
}
}
}
