/*
 * Builds in code the visual tree for one ultimate-owner row: a vertical stack holding a header
 * label, five detail labels and a one-unit separator line, all bound to properties of the row's
 * binding context. Resources are looked up first in this view's own dictionary and then in the
 * application's. The header joins the bound name with an icon span, and tapping that icon runs
 * VtulajKapcsHaloClicked. Each detail label gets its visibility and its text from its own pair of
 * binding paths.
 */
using Melleno.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegelemzes : ContentView
    {
        private T FindResource<T>(string key)
        {
            // A local resource wins over an application-wide one with the same key; the cast
            // throws if the stored value is not of type T.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            // Reached only when the view has no such key, and the indexer throws if the
            // application lacks it too.
            return (T)Application.Current.Resources[key];
        }

        private Label CreatePersonDetailLabel(string visibilityPath, string textPath)
        {
            var label = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontSize = 16
            };
            // Binding IsVisible hides the whole line; for example, a row whose ShowCim is false
            // shows no address line at all.
            label.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            label.LineHeight = 1;
            // Values set directly on the label take precedence over the style's setters.
            label.Style = FindResource<Style>("LabelNormalStyle");
            label.SetBinding(Label.TextProperty, textPath);
            label.TextColor = FindResource<Color>("ListViewDetailTextColor");
            label.VerticalTextAlignment = TextAlignment.Center;
            return label;
        }

        private View CreatePersonItemView()
        {
            var layout = new StackLayout();

            var headerLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontSize = 16,
                LineHeight = 1,
                VerticalTextAlignment = TextAlignment.Center
            };

            var nameSpan = new Span
            {
                FontSize = 16,
                LineHeight = 1,
                Style = FindResource<Style>("SpanPageHeadingStyle")
            };
            nameSpan.SetBinding(Span.TextProperty, "Nev");

            // Keeps the icon from touching the end of the name.
            var spaceSpan = new Span { Text = " " };

            var networkSpan = new Span
            {
                FontFamily = FindResource<string>("GalralorIcons"),
                FontSize = 16
            };
            networkSpan.SetBinding(Span.TextProperty, "Szem_kapcs_halo_Icon");
            networkSpan.TextColor = FindResource<Color>("NormalButtonBackgroundColor");
            // The recognizer is attached to the icon span alone, so tapping the name does nothing.
            var networkTap = new TapGestureRecognizer();
            networkTap.Tapped += VtulajKapcsHaloClicked;
            networkSpan.GestureRecognizers.Add(networkTap);

            var formattedText = new FormattedString();
            formattedText.Spans.Add(nameSpan);
            formattedText.Spans.Add(spaceSpan);
            formattedText.Spans.Add(networkSpan);
            headerLabel.FormattedText = formattedText;
            layout.Children.Add(headerLabel);

            layout.Children.Add(CreatePersonDetailLabel("ShowAnyjaNeve", "AnyjaNeve"));
            layout.Children.Add(CreatePersonDetailLabel("ShowCim", "Cim"));
            layout.Children.Add(CreatePersonDetailLabel("ShowOrszag", "Orszag"));
            layout.Children.Add(CreatePersonDetailLabel("ShowBef", "Bef"));
            layout.Children.Add(CreatePersonDetailLabel("ShowUgras", "Ugras"));

            // Indented by 20 like the labels, so the line starts under the text instead of at the
            // row edge.
            var separator = new BoxView
            {
                Margin = new Thickness(20, 5, 0, 5),
                BackgroundColor = FindResource<Color>("HeadingTextColor"),
                HeightRequest = 1,
                IsVisible = true
            };
            layout.Children.Add(separator);

            return layout;
        }
    }
}
