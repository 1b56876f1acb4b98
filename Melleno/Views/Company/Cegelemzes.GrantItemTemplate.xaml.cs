/*
 * Builds in code the view for one grant entry: three caption and value label pairs, then a thin
 * divider line. Captions are localized strings, while the value labels and the divider's
 * visibility are bound by path to the inherited binding context. Styles and colors are looked up
 * by key, first in the owning view's resources and then in the application's.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Resx;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegelemzes : ContentView
    {

        public Cegelemzes()
        {
            LoadDataTemplate();
            InitializeComponent();
        }

        private sealed class TamogatasItemTemplate
        {
            /// <summary>
            /// Its resources are searched first; when it is null, only application resources are
            /// used.
            /// </summary>
            private readonly Cegelemzes owner;

            internal TamogatasItemTemplate(Cegelemzes owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Each call builds a new layout tree, so every item gets its own controls.
            /// </summary>
            internal object LoadDataTemplate()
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
                // The divider's visibility follows the bound item's ShowDivider value.
                divider.SetBinding(VisualElement.IsVisibleProperty, "ShowDivider");
                layout.Children.Add(divider);

                return layout;
            }

            /// <summary>
            /// The top margin of 10 separates each pair from the one above, and the value label's
            /// top margin of 0 keeps it right under its caption.
            /// </summary>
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

            private Label CreateValueLabel(string path)
            {
                var label = new Label
                {
                    Margin = new Thickness(20, 0, 0, 0),
                    LineHeight = 1,
                    Style = (Style)FindResource("LabelPageHeadingStyle")
                };
                // Only the path is set, so the text resolves against whatever binding context the
                // layout receives.
                label.SetBinding(Label.TextProperty, path);
                label.VerticalTextAlignment = TextAlignment.Center;
                return label;
            }

            /// <summary>
            /// If both dictionaries hold a key, the owner's value wins. A key found in neither
            /// throws instead of returning null, which stops the layout from being built.
            /// </summary>
            private object FindResource(string key)
            {
                object value;
                if (owner != null && owner.Resources != null && owner.Resources.TryGetValue(key, out value))
                    return value;
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
