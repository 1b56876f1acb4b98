/*
 * Builds in code the view for one list row: an outer two-column grid with a glyph and a thin
 * vertical bar on the left and the item's Name on the right. Tapping anywhere on the row calls the
 * page's handler. The row's whole bound item is passed to that handler as the command parameter.
 * Font, colors and style come from FindResource, which searches parentValues before the
 * application resources, so root and parentValues must be set before LoadDataTemplate runs.
 */
using Xamarin.Forms;

namespace Melleno.Pages.Company {

    public partial class CompanyPage : ContentPage {

        private sealed partial class pl {

            /// <summary>
            /// Page whose handler every built row subscribes to; if it is null, the subscription in
            /// LoadDataTemplate throws.
            /// </summary>
            internal CompanyPage root;
            /// <summary>
            /// Elements searched in array order; the first one whose Resources holds the key wins,
            /// and null goes straight to application resources.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate() {
                Grid rootGrid = new Grid {
                    ColumnSpacing = 0,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // The Auto column fits the icon grid, and the Star column gives the name all
                // remaining width.
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                rootGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                TapGestureRecognizer tapGesture = new TapGestureRecognizer();
                tapGesture.Tapped += root.KapcsHaloItemClicked;
                // Binding "." passes the row's whole binding context, so the handler receives the
                // item itself.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                rootGrid.GestureRecognizers.Add(tapGesture);

                Grid iconGrid = new Grid {
                    HeightRequest = 35,
                    RowSpacing = 0,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                Label iconLabel = new Label();
                Grid.SetColumn(iconLabel, 0);
                iconLabel.Text = "利";
                iconLabel.FontFamily = (string)FindResource("MaterialFontFamily");
                iconLabel.TextColor = (Color)FindResource("PageBackgroundColor");
                iconLabel.FontSize = 20;
                iconLabel.VerticalOptions = LayoutOptions.Center;
                iconLabel.VerticalTextAlignment = TextAlignment.Center;
                iconGrid.Children.Add(iconLabel);

                // The label and this 2-unit box share one cell of iconGrid, so the box is drawn
                // over the label, centered horizontally.
                BoxView separator = new BoxView();
                Grid.SetColumn(separator, 0);
                separator.WidthRequest = 2;
                separator.HorizontalOptions = LayoutOptions.Center;
                separator.BackgroundColor = (Color)FindResource("PageBackgroundColor");
                iconGrid.Children.Add(separator);

                rootGrid.Children.Add(iconGrid);

                Label nameLabel = new Label();
                Grid.SetColumn(nameLabel, 1);
                nameLabel.HeightRequest = 25;
                nameLabel.Margin = new Thickness(7, 0, 0, 0);
                nameLabel.SetBinding(Label.TextProperty, "Name");
                nameLabel.Style = (Style)FindResource("LabelNormalStyle");
                nameLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                nameLabel.MaxLines = 1;
                nameLabel.TextColor = (Color)FindResource("PageBackgroundColor");
                rootGrid.Children.Add(nameLabel);

                return rootGrid;
            }

            private object FindResource(string key) {
                if (parentValues != null) {
                    foreach (object parent in parentValues) {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out object value))
                            return value;
                    }
                }
                // The indexer throws KeyNotFoundException when no parent or application dictionary
                // has the key.
                return Application.Current.Resources[key];
            }
        }
    }
}
