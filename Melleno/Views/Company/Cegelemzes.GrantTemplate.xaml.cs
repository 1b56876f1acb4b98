/*
 * Builds, in code, the item template for grant entries: three caption/value label pairs, where
 * captions are fixed localized texts and values bind to each item's TamDont, Neve and Osszeg
 * properties, followed by a one-unit-high divider line. Styles and the divider color come from a
 * lookup that checks this view's own resources before the application's.
 */
using Melleno.Resx;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    public partial class Cegelemzes : ContentView
    {
        private DataTemplate CreateGrantTemplate()
        {
            // The factory lambda runs once per item the template is applied to, so each item gets
            // its own labels and divider.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout();

                layout.Children.Add(CreateCaptionLabel(AppResources.TamogatasiDontesDatuma));
                layout.Children.Add(CreateValueLabel("TamDont"));
                layout.Children.Add(CreateCaptionLabel(AppResources.CompetitionName));
                layout.Children.Add(CreateValueLabel("Neve"));
                layout.Children.Add(CreateCaptionLabel(AppResources.AmountAwarded));
                layout.Children.Add(CreateValueLabel("Osszeg"));

                var divider = new BoxView
                {
                    Margin = new Thickness(20, 10, 0, 0),
                    BackgroundColor = (Color)FindResource("HeadingTextColor"),
                    HeightRequest = 1
                };
                // Binding visibility to the item's ShowDivider lets each bound item decide whether
                // its separator is drawn.
                divider.SetBinding(VisualElement.IsVisibleProperty, "ShowDivider");
                layout.Children.Add(divider);

                return layout;
            });
        }

        private Label CreateCaptionLabel(string text)
        {
            return new Label
            {
                Margin = new Thickness(20, 10, 0, 0),
                LineHeight = 1,
                Style = (Style)FindResource("LabelNormalStyle"),
                Text = text,
                VerticalTextAlignment = TextAlignment.Center
            };
        }

        /// <summary>
        /// Value labels have no top margin, so each sits tight under its caption, while the
        /// caption's 10-unit top margin spaces the pairs apart.
        /// </summary>
        private Label CreateValueLabel(string path)
        {
            var label = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                LineHeight = 1,
                Style = (Style)FindResource("LabelPageHeadingStyle"),
                VerticalTextAlignment = TextAlignment.Center
            };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// View-level resources win over application ones; if the key is missing in both, the
        /// application dictionary's indexer throws KeyNotFoundException.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
