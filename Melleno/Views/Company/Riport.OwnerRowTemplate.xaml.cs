/*
 * Builds the visual tree for one owner row in code, as a vertical stack of a formatted heading
 * label, two detail labels and a thin separator line. The local FindResource helper resolves
 * style, colour and font keys by walking parentValues in order and then the application resources,
 * so those values must be set before LoadDataTemplate runs. Texts and visibility come from
 * bindings against each row's binding context, and the two icon spans forward taps to handlers on
 * root.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace Melleno.Views.Company
{
    public partial class Riport : ContentView
    {
        private sealed partial class OwnerItemTemplate
        {
            /// <summary>
            /// Supplies the tap handlers for the icon spans; if it is null, LoadDataTemplate throws
            /// when wiring the first one.
            /// </summary>
            internal Riport root;
            /// <summary>
            /// Searched front to back for resources; a null array makes FindResource throw before
            /// the application resources are tried.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each call creates a new, independent tree, so each row gets its own elements and
            /// bindings.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var layout = new StackLayout();
                // Gives each generated row its own name scope, so element names in one row do not
                // collide with another row's.
                Xamarin.Forms.Internals.NameScope.SetNameScope(layout, new Xamarin.Forms.Internals.NameScope());

                // The first match wins; for example, if the second parent and the application both
                // define a key, the second parent's value is returned, and a key found nowhere
                // raises KeyNotFoundException.
                object FindResource(string key)
                {
                    foreach (var parent in parentValues)
                    {
                        // Entries that are not VisualElements, or that have no resource
                        // dictionary, are skipped rather than causing an error.
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                    if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    {
                        return appValue;
                    }
                    throw new KeyNotFoundException($"StaticResource not found for key {key}");
                }

                var ownerLabel = new Label
                {
                    LineHeight = 1d,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(20, 0, 0, 0),
                    FontSize = 16
                };

                var formattedText = new FormattedString();

                var nameSpan = new Span();
                nameSpan.SetBinding(Span.TextProperty, "Nev");
                // Each cast throws InvalidCastException if the resource under that key has a
                // different type.
                nameSpan.Style = (Style)FindResource("SpanPageHeadingStyle");
                formattedText.Spans.Add(nameSpan);

                var personalNetworkSpan = new Span
                {
                    FontFamily = (string)FindResource("GalralorIcons")
                };
                personalNetworkSpan.SetBinding(Span.TextProperty, "Szem_kapcs_halo_Icon");
                personalNetworkSpan.TextColor = (Color)FindResource("NormalButtonBackgroundColor");
                personalNetworkSpan.FontSize = 16;
                // Each span gets its own recognizer, so the two icons raise different handlers on
                // root.
                var personalNetworkTap = new TapGestureRecognizer();
                personalNetworkTap.Tapped += root.TulajSzemKapcsHaloClicked;
                personalNetworkSpan.GestureRecognizers.Add(personalNetworkTap);
                formattedText.Spans.Add(personalNetworkSpan);

                var networkSpan = new Span
                {
                    FontFamily = (string)FindResource("GalralorIcons")
                };
                networkSpan.SetBinding(Span.TextProperty, "Kapcs_halo_Icon");
                networkSpan.TextColor = (Color)FindResource("NormalButtonBackgroundColor");
                networkSpan.FontSize = 16;
                var networkTap = new TapGestureRecognizer();
                networkTap.Tapped += root.TulajKapcsHaloClicked;
                networkSpan.GestureRecognizers.Add(networkTap);
                formattedText.Spans.Add(networkSpan);

                ownerLabel.FormattedText = formattedText;
                layout.Children.Add(ownerLabel);

                var motherNameLabel = new Label();
                motherNameLabel.SetBinding(Label.TextProperty, "AnyjaNeve");
                // The label is shown or hidden through the bound ShowAnyjaNeve value,
                // independently of its text.
                motherNameLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowAnyjaNeve");
                motherNameLabel.Style = (Style)FindResource("LabelNormalStyle");
                motherNameLabel.TextColor = (Color)FindResource("ListViewDetailTextColor");
                motherNameLabel.LineHeight = 1d;
                motherNameLabel.VerticalTextAlignment = TextAlignment.Center;
                motherNameLabel.Margin = new Thickness(20, 0, 0, 0);
                motherNameLabel.FontSize = 16;
                layout.Children.Add(motherNameLabel);

                var befAndSzavjogLabel = new Label();
                befAndSzavjogLabel.SetBinding(Label.TextProperty, "BefAndSzavjog");
                befAndSzavjogLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowBefAndSzavjog");
                befAndSzavjogLabel.Style = (Style)FindResource("LabelNormalStyle");
                befAndSzavjogLabel.TextColor = (Color)FindResource("ListViewDetailTextColor");
                befAndSzavjogLabel.LineHeight = 1d;
                befAndSzavjogLabel.VerticalTextAlignment = TextAlignment.Center;
                befAndSzavjogLabel.Margin = new Thickness(20, 0, 0, 0);
                befAndSzavjogLabel.FontSize = 16;
                layout.Children.Add(befAndSzavjogLabel);

                // A one-unit-high box drawn in the heading colour serves as the line between rows.
                var separator = new BoxView
                {
                    IsVisible = true,
                    HeightRequest = 1d
                };
                separator.BackgroundColor = (Color)FindResource("HeadingTextColor");
                separator.Margin = new Thickness(20, 5, 0, 5);
                layout.Children.Add(separator);

                return layout;
            }
        }
    }
}
