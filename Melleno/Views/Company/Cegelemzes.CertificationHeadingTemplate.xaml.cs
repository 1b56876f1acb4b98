/*
 * Builds the data template for a certification heading row: a two-column grid with an icon glyph
 * on the left and a title bound to the item's Text on the right. Fonts, colors and the heading
 * style come from FindStaticResource, which looks in this view's resources before the
 * application's.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    public partial class Cegelemzes : ContentView
    {
        /// <summary>
        /// Each time the template is applied, the factory lambda runs, so every heading gets its
        /// own labels and grid.
        /// </summary>
        private DataTemplate CreateHeadingTemplate()
        {
            return new DataTemplate(() =>
            {
                // The glyph is drawn with the icon font resource. The margin is left, top, right,
                // bottom: the top offset is 5 on iOS and 7 on Android, and the right margin of 5
                // separates the icon from the title.
                var iconLabel = new Label
                {
                    FontFamily = (string)FindStaticResource("MaterialFontFamily"),
                    FontSize = 16,
                    HorizontalTextAlignment = TextAlignment.Center,
                    LineHeight = 1.0,
                    Text = "利",
                    TextColor = (Color)FindStaticResource("NormalTextColor"),
                    VerticalTextAlignment = TextAlignment.Start,

                    Margin =
                    new OnPlatform<Thickness>
                    {
                        Platforms =
                        {
                            new On
                            {
                                // Platforms other than iOS and Android match no entry, so they get
                                // the OnPlatform default margin.
                                Platform = new List<string>
                                {
                                    "iOS"
                                },

                                Value = "0,5,5,0"
                            },
                            new On
                            {
                                Platform = new List<string>
                                {
                                    "Android"
                                },

                                Value = "0,7,5,0"
                            }
                        }
                    }
                };
                Grid.SetColumn(iconLabel, 0);

                var titleLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineHeight = 1.0,

                    Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
                    VerticalTextAlignment = TextAlignment.Start,

                    Style = (Style)FindStaticResource("LabelPageHeadingStyle")
                };
                Grid.SetColumn(titleLabel, 1);
                // The binding sets no Source, so it resolves against the template's
                // BindingContext, and each item must expose a Text property.
                titleLabel.SetBinding(Label.TextProperty, new Binding
                {
                    Path = "Text"
                });

                return new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition
                        {
                            // A fixed 30-unit icon column keeps titles aligned across headings
                            // whatever the glyph's width.
                            Width = new GridLength(30, GridUnitType.Absolute)
                        },
                        new ColumnDefinition
                        {
                            Width = new GridLength(1, GridUnitType.Auto)
                        }
                    },
                    ColumnSpacing = 0.0,

                    Children =
                    {
                        iconLabel,
                        titleLabel
                    }
                };
            });
        }

        /// <summary>
        /// Local resources take precedence. If neither dictionary holds the key, the application
        /// indexer throws KeyNotFoundException, and callers' casts throw if the stored type
        /// differs.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }

            return Application.Current.Resources[key];
        }
    }
}
