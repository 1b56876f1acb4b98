/*
 * Builds the data template for the network-history list rows: each row is a two-column grid with
 * an icon cell on the left and the item's Name on the right. Tapping a row raises
 * KapcsHaloItemClicked, with the row's bound item passed as the command parameter. Colours, fonts
 * and styles come through GetStaticResource, which looks in the page's resources before the
 * application's.
 */
using Melleno.Resx;
using Syncfusion.SfDataGrid.XForms;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Person
{
    public partial class PersonPage : ContentPage
    {
        private DataTemplate CreateKapcsHaloItemTemplate()
        {
            // The factory lambda runs once per realised row, so each row gets its own grid, labels
            // and tap recognizer.
            return new DataTemplate(() =>
            {
                var itemGrid = new Grid
                {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The auto column shrinks to fit the icon cell, and the star column gives all
                // remaining width to the name.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var tapGesture = new TapGestureRecognizer();
                tapGesture.Tapped += KapcsHaloItemClicked;
                // Binding to "." passes the row's own BindingContext, so the Tapped handler can
                // tell which item was tapped.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                itemGrid.GestureRecognizers.Add(tapGesture);

                var iconGrid = new Grid
                {
                    HeightRequest = 35,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var iconLabel = new Label
                {
                    Text = "利",
                    FontFamily = (string)GetStaticResource("MaterialFontFamily"),
                    TextColor = (Color)GetStaticResource("PageBackgroundColor"),
                    FontSize = 20,
                    VerticalOptions = LayoutOptions.Center,
                    VerticalTextAlignment = TextAlignment.Center
                };
                // The label and the divider share iconGrid's single cell; the divider is added
                // later, so it draws over the icon as a centred 2-unit vertical line.
                Grid.SetColumn(iconLabel, 0);
                iconGrid.Children.Add(iconLabel);

                var divider = new BoxView
                {
                    WidthRequest = 2,
                    HorizontalOptions = LayoutOptions.Center,
                    BackgroundColor = (Color)GetStaticResource("PageBackgroundColor")
                };
                Grid.SetColumn(divider, 0);
                iconGrid.Children.Add(divider);

                itemGrid.Children.Add(iconGrid);

                var nameLabel = new Label
                {
                    HeightRequest = 25,
                    Margin = new Thickness(7, 0, 0, 0),
                    Style = (Style)GetStaticResource("LabelNormalStyle"),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    MaxLines = 1,
                    TextColor = (Color)GetStaticResource("PageBackgroundColor")
                };
                Grid.SetColumn(nameLabel, 1);
                // MaxLines 1 keeps long names from growing the row past its 25-unit height
                // request.
                nameLabel.SetBinding(Label.TextProperty, "Name");
                itemGrid.Children.Add(nameLabel);

                return itemGrid;
            });
        }

        /// <summary>
        /// The page dictionary wins when both hold the key; a key found in neither makes the
        /// application indexer throw, and callers' casts throw on a type mismatch.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
