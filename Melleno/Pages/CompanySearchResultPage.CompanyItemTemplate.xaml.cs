/*
 * Builds the row template that a company search results list uses to display each company. Each
 * row is a grid with an icon on the left, the name and address stacked to its right, and a thin
 * separator line underneath. The icon text and colour, the name and the address are bound to the
 * Icon, IconColor, Name and Address properties of the item. Fonts, styles and colours are fetched
 * by key through FindResource, which checks the page's resources before the application's.
 */
using System.Net.Http;
using Xamarin.Essentials;
using System.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Melleno.Resx;
using Melleno.Views;

using Syncfusion.ListView.XForms;
using Microsoft.AppCenter.Crashes;

namespace Melleno.Pages
{
    public partial class CompanySearchResultPage : ContentPage
    {
        private DataTemplate CreateCompanyItemTemplate()
        {
            // The factory runs each time the list creates a row view. Each row therefore gets its
            // own grid and labels, and its resources are looked up again.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    RowSpacing = 0,
                    ColumnSpacing = 0,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(20, 0, 20, 0)
                };
                // Column 0 is a fixed 30-unit icon column. Column 1 takes the remaining width for
                // the name and address.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // The two star rows split the height equally between name and address. This last
                // row is 1 unit tall and holds the separator.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });

                var iconLabel = new Label();
                iconLabel.SetBinding(Label.TextProperty, "Icon");
                Grid.SetColumn(iconLabel, 0);
                Grid.SetRow(iconLabel, 0);
                // If the resource under this key is not a string, the cast throws
                // InvalidCastException. The same applies to the Style and Color casts below.
                iconLabel.FontFamily = (string)FindResource("GalralorIcons");
                iconLabel.SetBinding(Label.TextColorProperty, "IconColor");
                iconLabel.FontSize = 25;
                iconLabel.VerticalTextAlignment = TextAlignment.Center;
                iconLabel.HorizontalTextAlignment = TextAlignment.Center;
                grid.Children.Add(iconLabel);

                var nameLabel = new Label();
                nameLabel.SetBinding(Label.TextProperty, "Name");
                Grid.SetColumn(nameLabel, 1);
                Grid.SetRow(nameLabel, 0);
                nameLabel.Style = (Style)FindResource("LabelPageHeadingStyle");
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                nameLabel.MaxLines = 1;
                // A single line with tail truncation keeps a long name from making the row taller.
                nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                grid.Children.Add(nameLabel);

                var addressLabel = new Label();
                addressLabel.SetBinding(Label.TextProperty, "Address");
                Grid.SetColumn(addressLabel, 1);
                Grid.SetRow(addressLabel, 1);
                addressLabel.Style = (Style)FindResource("LabelNormalStyle");
                addressLabel.FontSize = 15;
                addressLabel.TextColor = (Color)FindResource("ListViewDetailTextColor");
                addressLabel.VerticalTextAlignment = TextAlignment.Center;
                addressLabel.MaxLines = 1;
                addressLabel.LineBreakMode = LineBreakMode.TailTruncation;
                grid.Children.Add(addressLabel);

                var separator = new BoxView();
                separator.BackgroundColor = (Color)FindResource("ListViewSeparatorColor");
                separator.HeightRequest = 1;
                Grid.SetColumn(separator, 0);
                // Spanning both columns makes the separator run under the icon as well as under
                // the text.
                Grid.SetColumnSpan(separator, 2);
                Grid.SetRow(separator, 2);
                grid.Children.Add(separator);

                return grid;
            });
        }

        private object FindResource(string key)
        {
            // Page resources are checked first, so a page-level entry overrides an
            // application-level entry with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            // The application dictionary is the fallback for any key that the page does not
            // define.
            return Application.Current.Resources[key];
        }
    }
}
