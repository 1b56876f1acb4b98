/*
 * Builds in code the view for one owner row: a StackLayout holding a name line, two optional
 * detail lines and a separator. Styles, colours and the icon font are looked up first in this
 * view's resources and then in the application's. Every text and visibility value comes from
 * bindings by property name, so the row shows whatever BindingContext it is given, and the two
 * icon spans send taps to handlers of this class.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Models;
using Xamarin.Essentials;
using Syncfusion.SfGauge.XForms;

namespace Melleno.Views.Company
{
    public partial class Cegelemzes : ContentView
    {
        /// <summary>
        /// A key in this view's own dictionary overrides the application-wide one; a key found in
        /// neither makes the application indexer throw.
        /// </summary>
        private object GetTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private View LoadTulajdonosTemplate()
        {
            var layout = new StackLayout();

            var nevSpan = new Span
            {
                Style = (Style)GetTemplateResource("SpanPageHeadingStyle")
            };
            // Binding paths are plain strings resolved against the row's BindingContext at
            // runtime, so a renamed model property is not caught at compile time.
            nevSpan.SetBinding(Span.TextProperty, "Nev");

            var szemKapcsHaloSpan = new Span
            {
                FontFamily = (string)GetTemplateResource("GalralorIcons"),
                FontSize = 16
            };
            szemKapcsHaloSpan.SetBinding(Span.TextProperty, "Szem_kapcs_halo_Icon");
            szemKapcsHaloSpan.TextColor = (Color)GetTemplateResource("NormalButtonBackgroundColor");
            // Each span gets its own recognizer, so a tap on the icon, not the whole label, raises
            // the handler.
            var szemKapcsHaloTap = new TapGestureRecognizer();
            szemKapcsHaloTap.Tapped += TulajSzemKapcsHaloClicked;
            szemKapcsHaloSpan.GestureRecognizers.Add(szemKapcsHaloTap);

            var kapcsHaloSpan = new Span
            {
                FontFamily = (string)GetTemplateResource("GalralorIcons"),
                FontSize = 16
            };
            kapcsHaloSpan.SetBinding(Span.TextProperty, "Kapcs_halo_Icon");
            kapcsHaloSpan.TextColor = (Color)GetTemplateResource("NormalButtonBackgroundColor");
            var kapcsHaloTap = new TapGestureRecognizer();
            kapcsHaloTap.Tapped += TulajKapcsHaloClicked;
            kapcsHaloSpan.GestureRecognizers.Add(kapcsHaloTap);

            // Span order sets the display: the name comes first, then both icons on the same line.
            var formattedNev = new FormattedString();
            formattedNev.Spans.Add(nevSpan);
            formattedNev.Spans.Add(szemKapcsHaloSpan);
            formattedNev.Spans.Add(kapcsHaloSpan);

            // FormattedText carries all content here, so the label itself has no Text binding.
            var nevLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontSize = 16,
                LineHeight = 1,
                VerticalTextAlignment = TextAlignment.Center,
                FormattedText = formattedNev
            };
            layout.Children.Add(nevLabel);

            var anyjaNeveLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontSize = 16,
                LineHeight = 1,
                Style = (Style)GetTemplateResource("LabelNormalStyle")
            };
            // Visibility is bound separately from the text, so the model decides whether the line
            // appears.
            anyjaNeveLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowAnyjaNeve");
            anyjaNeveLabel.SetBinding(Label.TextProperty, "AnyjaNeve");
            anyjaNeveLabel.TextColor = (Color)GetTemplateResource("ListViewDetailTextColor");
            anyjaNeveLabel.VerticalTextAlignment = TextAlignment.Center;
            layout.Children.Add(anyjaNeveLabel);

            var befAndSzavjogLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontSize = 16,
                LineHeight = 1,
                Style = (Style)GetTemplateResource("LabelNormalStyle")
            };
            befAndSzavjogLabel.SetBinding(VisualElement.IsVisibleProperty, "ShowBefAndSzavjog");
            befAndSzavjogLabel.SetBinding(Label.TextProperty, "BefAndSzavjog");
            befAndSzavjogLabel.TextColor = (Color)GetTemplateResource("ListViewDetailTextColor");
            befAndSzavjogLabel.VerticalTextAlignment = TextAlignment.Center;
            layout.Children.Add(befAndSzavjogLabel);

            // The separator is always shown and is one unit tall, indented like the labels above
            // it.
            var separator = new BoxView
            {
                Margin = new Thickness(20, 5, 0, 5),
                BackgroundColor = (Color)GetTemplateResource("HeadingTextColor"),
                HeightRequest = 1,
                IsVisible = true
            };
            layout.Children.Add(separator);

            // Each call builds a new element tree, so no two rows share view instances.
            return layout;
        }
    }
}
