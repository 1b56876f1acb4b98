/*
 * Builds in code the view for one ultimate-owner row of Riport: a StackLayout holding a name label
 * with a tappable icon, five bound detail labels and a separator line. All text and visibility
 * come from bindings, so they show data only once the row's binding context is set. Styles, colors
 * and fonts are looked up by key, first in the elements held in parentValues and then in the
 * application resources. root must be set before LoadDataTemplate runs, because the icon's tap
 * handler is taken from it.
 */
using System;
using System.Collections.Generic;
using Melleno.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    public partial class Riport : ContentView
    {
        private sealed partial class UltimateOwnerItemTemplate
        {
            internal Riport root;
            /// <summary>
            /// Searched in array order, so the first element that defines a key wins; a null array
            /// makes the foreach in FindResource throw.
            /// </summary>
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var layout = new StackLayout();

                var nameLabel = new Label
                {
                    LineHeight = 1d,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(20, 0, 0, 0),
                    FontSize = 16
                };

                var formattedName = new FormattedString();

                var nameSpan = new Span();
                nameSpan.SetBinding(Span.TextProperty, "Nev");
                nameSpan.Style = (Style)FindResource("SpanPageHeadingStyle");
                nameSpan.LineHeight = 1d;
                nameSpan.FontSize = 16;
                formattedName.Spans.Add(nameSpan);

                // A plain space span keeps the name and the icon glyph from touching.
                formattedName.Spans.Add(new Span { Text = " " });

                var networkIconSpan = new Span();
                networkIconSpan.FontFamily = (string)FindResource("GalralorIcons");
                networkIconSpan.SetBinding(Span.TextProperty, "Szem_kapcs_halo_Icon");
                networkIconSpan.TextColor = (Color)FindResource("NormalButtonBackgroundColor");
                networkIconSpan.FontSize = 16;
                // The recognizer is added to the icon span, not to the label, so the handler
                // belongs to the icon alone.
                var networkTap = new TapGestureRecognizer();
                networkTap.Tapped += root.VtulajKapcsHaloClicked;
                networkIconSpan.GestureRecognizers.Add(networkTap);
                formattedName.Spans.Add(networkIconSpan);

                nameLabel.FormattedText = formattedName;
                layout.Children.Add(nameLabel);

                // Each detail label's IsVisible is bound to a matching Show property, so a field
                // can be hidden per row.
                layout.Children.Add(CreateDetailLabel("AnyjaNeve", "ShowAnyjaNeve"));
                layout.Children.Add(CreateDetailLabel("Cim", "ShowCim"));
                layout.Children.Add(CreateDetailLabel("Orszag", "ShowOrszag"));
                layout.Children.Add(CreateDetailLabel("Bef", "ShowBef"));
                layout.Children.Add(CreateDetailLabel("Ugras", "ShowUgras"));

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

            /// <summary>
            /// Properties assigned after Style are local values and take precedence over any
            /// setters the style has for the same properties.
            /// </summary>
            private Label CreateDetailLabel(string textPath, string visibilityPath)
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, textPath);
                label.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
                label.Style = (Style)FindResource("LabelNormalStyle");
                label.TextColor = (Color)FindResource("ListViewDetailTextColor");
                label.LineHeight = 1d;
                label.VerticalTextAlignment = TextAlignment.Center;
                label.Margin = new Thickness(20, 0, 0, 0);
                label.FontSize = 16;
                return label;
            }

            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement provider
                        && provider.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }

                // Application.Current may be null, so it is checked before its resources are read.
                if (Application.Current != null
                    && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue;
                }

                // A missing key throws here instead of returning null, which stops the whole
                // template from being built.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
