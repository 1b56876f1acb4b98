/*
 * Builds the view for one owner entry in a Riport list entirely in code: a name line ending in a
 * tappable icon, five detail labels, and a thin separator, stacked vertically. Styles, colors and
 * font names are looked up by key, first in the owning Riport's resources and then in the
 * application's. The root field must be set before LoadDataTemplate runs, because both the icon
 * tap handler and every resource lookup go through it.
 */
using System;
using Xamarin.Forms;

using Xamarin.Essentials;

using Syncfusion.SfDataGrid.XForms;

namespace Melleno.Views.Company
{
    public partial class Riport : ContentView
    {
        private sealed partial class SecondUltimateOwnerItemTemplate
        {
            /// <summary>
            /// Owner view whose resources are searched first and whose VtulajKapcsHaloClicked
            /// handles icon taps.
            /// </summary>
            internal Riport root;

            /// <summary>
            /// Creates fresh controls on every call, so each list item gets its own copy, bound to
            /// whatever BindingContext that item receives.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var layout = new StackLayout();

                var nameSpan = new Span();
                nameSpan.SetBinding(Span.TextProperty, "Nev");
                nameSpan.Style = (Style)FindResource("SpanPageHeadingStyle");
                // Values set directly after Style take precedence over the same properties set by
                // the style.
                nameSpan.LineHeight = 1;
                nameSpan.FontSize = 16;

                var spaceSpan = new Span { Text = " " };

                var networkSpan = new Span();
                networkSpan.FontFamily = (string)FindResource("GalralorIcons");
                // The glyph text comes from the bound item and is drawn in the icon font set
                // above.
                networkSpan.SetBinding(Span.TextProperty, "Szem_kapcs_halo_Icon");
                networkSpan.TextColor = (Color)FindResource("NormalButtonBackgroundColor");
                networkSpan.FontSize = 16;

                var networkTap = new TapGestureRecognizer();
                // Only the icon span is tappable, not the name before it.
                networkTap.Tapped += root.VtulajKapcsHaloClicked;
                networkSpan.GestureRecognizers.Add(networkTap);

                var formattedName = new FormattedString();
                formattedName.Spans.Add(nameSpan);
                formattedName.Spans.Add(spaceSpan);
                formattedName.Spans.Add(networkSpan);

                var nameLabel = new Label
                {
                    LineHeight = 1,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(20, 0, 0, 0),
                    FontSize = 16,
                    FormattedText = formattedName
                };
                layout.Children.Add(nameLabel);

                // Each detail label gets its own visibility binding, so single fields can be
                // hidden per item.
                layout.Children.Add(CreateDetailLabel("AnyjaNeve", "ShowAnyjaNeve"));
                layout.Children.Add(CreateDetailLabel("Cim", "ShowCim"));
                layout.Children.Add(CreateDetailLabel("Orszag", "ShowOrszag"));
                layout.Children.Add(CreateDetailLabel("Bef", "ShowBef"));
                layout.Children.Add(CreateDetailLabel("Ugras", "ShowUgras"));

                var separator = new BoxView
                {
                    IsVisible = true,
                    HeightRequest = 1
                };
                separator.BackgroundColor = (Color)FindResource("HeadingTextColor");
                separator.Margin = new Thickness(20, 5, 0, 5);
                layout.Children.Add(separator);

                return layout;
            }

            private Label CreateDetailLabel(string textPath, string visiblePath)
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, textPath);
                label.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
                label.Style = (Style)FindResource("LabelNormalStyle");
                label.TextColor = (Color)FindResource("ListViewDetailTextColor");
                label.LineHeight = 1;
                label.VerticalTextAlignment = TextAlignment.Center;
                label.Margin = new Thickness(20, 0, 0, 0);
                label.FontSize = 16;
                return label;
            }

            private object FindResource(string key)
            {
                object value;
                // A key in root's resources shadows an application resource with the same key; a
                // key missing from both makes the application dictionary's indexer throw
                // KeyNotFoundException.
                if (root.Resources.TryGetValue(key, out value))
                    return value;
                return Application.Current.Resources[key];
            }
        }
    }
}
