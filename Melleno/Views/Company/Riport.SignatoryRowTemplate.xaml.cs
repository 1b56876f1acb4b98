/*
 * Builds the visual tree for one signatory row of the Riport view, binding each element to the
 * row's BindingContext by property name. The first label combines a bound text span with two icon
 * spans, and tapping either icon calls a handler on root. Two further labels show and hide
 * themselves through bound flags, and a thin separator closes the row. Styles, fonts and colors
 * come from FindResource, which searches parentValues before the application resources. root must
 * be set before LoadDataTemplate runs, because the tap handlers are bound to it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Melleno.Views.Company
{    
    public partial class Riport : ContentView
    {
        private sealed partial class SignatoryItemTemplate
        {
            internal Riport root;
            internal object[] parentValues;

            /// <summary>
            /// Each call builds fresh elements, so rows never share recognizers or spans.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var nameSpan = new Span
                {
                    Style = (Style)FindResource("SpanPageHeadingStyle")
                };
                nameSpan.SetBinding(Span.TextProperty, "Nev");

                var personNetworkTap = new TapGestureRecognizer();
                // The handler is bound to the current root instance, so a null root throws here.
                personNetworkTap.Tapped += new EventHandler(root.CegjogSzemKapcsHaloClicked);
                var personNetworkSpan = new Span
                {
                    FontFamily = (string)FindResource("GalralorIcons"),
                    TextColor = (Color)FindResource("NormalButtonBackgroundColor"),
                    FontSize = 16
                };
                personNetworkSpan.SetBinding(Span.TextProperty, "Szem_kapcs_halo_Icon");
                // Attaching the recognizer to the span makes only this icon respond to taps, not
                // the whole label.
                personNetworkSpan.GestureRecognizers.Add(personNetworkTap);

                var networkTap = new TapGestureRecognizer();
                networkTap.Tapped += new EventHandler(root.CegjogKapcsHaloClicked);
                var networkSpan = new Span
                {
                    FontFamily = (string)FindResource("GalralorIcons"),
                    TextColor = (Color)FindResource("NormalButtonBackgroundColor"),
                    FontSize = 16
                };
                networkSpan.SetBinding(Span.TextProperty, "Kapcs_halo_Icon");
                networkSpan.GestureRecognizers.Add(networkTap);

                // The three spans render inline in this order: bound text, then the two icons.
                var nameLabel = new Label
                {
                    FormattedText = new FormattedString
                    {
                        Spans =
                        {
                            nameSpan,
                            personNetworkSpan,
                            networkSpan
                        }
                    },
                    LineHeight = 1.0,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 16,
                    Margin = new Thickness(20.0, 0.0, 0.0, 0.0)
                };

                var motherNameLabel = new Label
                {
                    Style = (Style)FindResource("LabelNormalStyle"),
                    TextColor = (Color)FindResource("ListViewDetailTextColor"),
                    LineHeight = 1.0,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 16,
                    Margin = new Thickness(20.0, 0.0, 0.0, 0.0)
                };
                motherNameLabel.SetBinding(Label.TextProperty, "AnyjaNeve");
                // The visibility binding hides the label when ShowAnyjaNeve is false. A hidden
                // child takes no space in the StackLayout, so the rows below move up.
                motherNameLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowAnyjaNeve");

                var positionLabel = new Label
                {
                    Style = (Style)FindResource("LabelNormalStyle"),
                    TextColor = (Color)FindResource("ListViewDetailTextColor"),
                    LineHeight = 1.0,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 16,
                    Margin = new Thickness(20.0, 0.0, 0.0, 0.0)
                };
                positionLabel.SetBinding(Label.TextProperty, "Szemely_tisztseg_tipus");
                positionLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowSzemely_tisztseg_tipus");

                var separator = new BoxView
                {
                    IsVisible = true,
                    HeightRequest = 1.0,
                    BackgroundColor = (Color)FindResource("HeadingTextColor"),
                    Margin = new Thickness(20.0, 5.0, 0.0, 5.0)
                };

                // Children stack vertically in list order, so the separator always sits below the
                // labels.
                return new StackLayout
                {
                    Children =
                    {
                        nameLabel,
                        motherNameLabel,
                        positionLabel,
                        separator
                    }
                };
            }

            /// <summary>
            /// The first VisualElement in parentValues whose Resources holds the key wins. Entries
            /// that are not VisualElements, or that have no Resources, are skipped. The callers'
            /// casts throw if the value found has another type.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null
                            && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                }

                // This fallback is reached only when no parent defines the key. The indexer throws
                // if the application resources lack it too.
                return Application.Current.Resources[key];
            }
        }
    }
}
