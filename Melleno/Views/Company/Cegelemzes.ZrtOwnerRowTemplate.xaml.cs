/*
 * Builds the visual row for one owner entry in code: the owner's name, an optional address line,
 * an optional influence line and a thin separator, stacked vertically. Text and visibility come
 * from bindings against whatever item the row is later bound to. Styles and colours are looked up
 * through FindResource, which searches the parentValues array before the application's resources.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Melleno.Views.Company
{
    public partial class Cegelemzes : ContentView
    {
        private sealed partial class ZrtOwnerItemTemplate
        {
            /// <summary>
            /// Must be assigned before LoadDataTemplate runs, because FindResource loops over it
            /// without a null check. Entries that are not VisualElements are skipped during lookup.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Returns a new layout on each call, with bindings but no BindingContext, so the bound
            /// property names only resolve once the list assigns an item.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var layout = new StackLayout();

                var nameLabel = new Label
                {
                    Margin = new Thickness(20, 0, 0, 0),
                    FontSize = 16,
                    LineHeight = 1,
                    Style = (Style)FindResource("LabelPageHeadingStyle")
                };
                nameLabel.SetBinding(Label.TextProperty, "Nev");
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                layout.Children.Add(nameLabel);

                var addressLabel = new Label
                {
                    Margin = new Thickness(20, 0, 0, 0),
                    FontSize = 16
                };
                // Visibility is bound apart from the text, so a row can hide its address even when
                // Cim has a value.
                addressLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowCim");
                addressLabel.LineHeight = 1;
                addressLabel.Style = (Style)FindResource("LabelNormalStyle");
                addressLabel.SetBinding(Label.TextProperty, "Cim");
                // The cast throws InvalidCastException if the resource under this key is not a
                // Color.
                addressLabel.TextColor = (Color)FindResource("ListViewDetailTextColor");
                addressLabel.VerticalTextAlignment = TextAlignment.Center;
                layout.Children.Add(addressLabel);

                var influenceLabel = new Label
                {
                    Margin = new Thickness(20, 0, 0, 0),
                    FontSize = 16
                };
                influenceLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowBefolyas");
                influenceLabel.LineHeight = 1;
                influenceLabel.Style = (Style)FindResource("LabelNormalStyle");
                influenceLabel.SetBinding(Label.TextProperty, "Befolyas");
                influenceLabel.TextColor = (Color)FindResource("ListViewDetailTextColor");
                influenceLabel.VerticalTextAlignment = TextAlignment.Center;
                layout.Children.Add(influenceLabel);

                // The separator is always visible, whatever the bound flags hide.
                var separator = new BoxView
                {
                    Margin = new Thickness(20, 5, 0, 5),
                    BackgroundColor = (Color)FindResource("HeadingTextColor"),
                    HeightRequest = 1,
                    IsVisible = true
                };
                layout.Children.Add(separator);

                return layout;
            }

            private object FindResource(string key)
            {
                // The first parent that holds the key wins, so the order
                // of parentValues decides which definition shadows another.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement provider
                        && provider.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                // Application-wide resources are tried only after every parent misses. With no
                // current Application, the lookup goes straight to the exception.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue;
                }

                // A missing key makes building the row fail, instead of leaving the label with a
                // default style.
                throw new KeyNotFoundException("StaticResource not found for key " + key);
            }
        }
    }
}
