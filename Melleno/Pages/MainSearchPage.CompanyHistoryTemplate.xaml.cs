/*
 * Builds in code, rather than XAML, the item template for a list on the search page. Each item is
 * a two-column grid: a bound icon on the left, a one-line name heading with a one-line address
 * beneath it, and a thin separator line across the bottom. The font family, styles and colors are
 * looked up by key in the page's Resources while each item is built. The bindings expect every
 * item to expose Icon, IconColor, Name and Address.
 */
using Melleno.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    public partial class MainSearchPage : ContentPage
    {

        DataTemplate loadDataTemplate()
        {
            // The factory lambda runs once for each item the list creates, so every item gets its
            // own grid and labels.
            return new DataTemplate(() =>
            {
                // Zero spacing keeps the separator flush with the text rows, and the 20-unit side
                // margins inset the whole item.
                Grid grid = new Grid { RowSpacing = 0, ColumnSpacing = 0, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(20, 0, 20, 0) };

                // The icon column is fixed at 30 units, and the star column takes all remaining
                // width.
                var column1 = new ColumnDefinition()
                {
                    Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("30")
                };
                var column2 = new ColumnDefinition()
                {
                    Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")
                };
                // The two star rows share the leftover height equally, and the third row is fixed
                // at 1 unit. For example, a 61-unit-tall item gets rows of 30, 30 and 1.
                var row1 = new RowDefinition()
                {
                    Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")
                };
                var row2 = new RowDefinition()
                {
                    Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*")
                };
                var row3 = new RowDefinition()
                {
                    Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("1")
                };

                grid.ColumnDefinitions.Add(column1);
                grid.ColumnDefinitions.Add(column2);
                grid.RowDefinitions.Add(row1);
                grid.RowDefinitions.Add(row2);
                grid.RowDefinitions.Add(row3);

                // Both the glyph text and its color come from the item, so each row can show a
                // different icon.
                Label icon = new Label { FontFamily = (string)Resources["GalralorIcons"], FontSize = 25, VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"), HorizontalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center") };
                icon.SetBinding(Label.TextProperty, "Icon");
                icon.SetBinding(Label.TextColorProperty, "IconColor");
                grid.Children.Add(icon);
                Grid.SetColumn(icon, 0);
                Grid.SetRow(icon, 0);


                // One line with tail truncation ends a long name with an ellipsis, so the row
                // never grows taller.
                Label labelHeading = new Label { Style = (Style)Resources["LabelPageHeadingStyle"], VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"), MaxLines = 1, LineBreakMode = LineBreakMode.TailTruncation };
                labelHeading.SetBinding(Label.TextProperty, "Name");
                grid.Children.Add(labelHeading);
                Grid.SetColumn(labelHeading, 1);
                Grid.SetRow(labelHeading, 0);

                Label label = new Label { Style = (Style)Resources["LabelNormalStyle"], FontSize = 15, TextColor = (Color)Resources["ListViewDetailTextColor"], VerticalTextAlignment = (TextAlignment)new TextAlignmentConverter().ConvertFromInvariantString("Center"), MaxLines = 1, LineBreakMode = LineBreakMode.TailTruncation };
                label.SetBinding(Label.TextProperty, "Address");
                grid.Children.Add(label);
                Grid.SetColumn(label, 1);
                Grid.SetRow(label, 1);

                // The 1-unit HeightRequest matches the fixed height of the third row.
                BoxView lineView = new BoxView { HeightRequest = 1, BackgroundColor = (Color)Resources["ListViewSeparatorColor"] };
                grid.Children.Add(lineView);
                Grid.SetColumn(lineView, 0);
                // Spanning both columns makes the line run under the icon too.
                Grid.SetColumnSpan(lineView, 2);
                Grid.SetRow(lineView, 2);

                return grid;
            });
        }

    }




}
