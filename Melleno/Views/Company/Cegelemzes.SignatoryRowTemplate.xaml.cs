/*
 * Builds in code the layout for one row: a name line with two tappable icon spans, two lines that
 * show or hide, and a thin separator. The constructor wraps the given model in a
 * CegelemzesViewModel and makes it this view's binding context. The template's bindings are plain
 * paths with no source, so they resolve against whatever binding context the returned layout ends
 * up with. Styles, fonts and colours all come through FindResource.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.ViewModels.Company;
using Syncfusion.SfDataGrid.XForms;
using Melleno.Models;
using Xamarin.CommunityToolkit.UI.Views;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegelemzes : ContentView
    {
        ContentPage root;
        public CegelemzesViewModel viewModel;

        public Cegelemzes(ContentPage _root, Cegelemzes_Model model)
        {
            InitializeComponent();
            root = _root;
            viewModel = new CegelemzesViewModel(model);
            BindingContext = viewModel;
        }

        /// <summary>
        /// Looks in this view's own resources first and falls back to the application dictionary,
        /// so a local entry overrides an application-wide one with the same key. A key found in
        /// neither place goes to the application indexer, and each call site casts the result
        /// directly to the type it expects.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Creates new spans, labels and tap recognizers on every call, so rows never share element
        /// instances or handlers.
        /// </summary>
        View LoadKapcsolatTemplate()
        {
            var layout = new StackLayout();

            var nameSpan = new Span
            {
                Style = (Style)FindResource("SpanPageHeadingStyle")
            };
            nameSpan.SetBinding(Span.TextProperty, new Binding("Nev"));

            var szemKapcsSpan = new Span
            {
                FontFamily = (string)FindResource("GalralorIcons"),
                FontSize = 16d,
                TextColor = (Color)FindResource("NormalButtonBackgroundColor")
            };
            szemKapcsSpan.SetBinding(Span.TextProperty, new Binding("Szem_kapcs_halo_Icon"));
            // Each icon span gets its own recognizer, so the two icons call different handlers.
            // The name span has no recognizer.
            var szemKapcsTap = new TapGestureRecognizer();
            szemKapcsTap.Tapped += CegjogSzemKapcsHaloClicked;
            szemKapcsSpan.GestureRecognizers.Add(szemKapcsTap);

            var kapcsSpan = new Span
            {
                FontFamily = (string)FindResource("GalralorIcons"),
                FontSize = 16d,
                TextColor = (Color)FindResource("NormalButtonBackgroundColor")
            };
            kapcsSpan.SetBinding(Span.TextProperty, new Binding("Kapcs_halo_Icon"));
            var kapcsTap = new TapGestureRecognizer();
            kapcsTap.Tapped += CegjogKapcsHaloClicked;
            kapcsSpan.GestureRecognizers.Add(kapcsTap);

            // Span order sets the display order: the name first, then the two icons inline after
            // it in a single label.
            var formatted = new FormattedString();
            formatted.Spans.Add(nameSpan);
            formatted.Spans.Add(szemKapcsSpan);
            formatted.Spans.Add(kapcsSpan);

            var nameLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontSize = 16d,
                LineHeight = 1d,
                VerticalTextAlignment = TextAlignment.Center,
                FormattedText = formatted
            };
            layout.Children.Add(nameLabel);

            var anyjaNeveLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontSize = 16d,
                LineHeight = 1d,
                Style = (Style)FindResource("LabelNormalStyle"),
                TextColor = (Color)FindResource("ListViewDetailTextColor"),
                VerticalTextAlignment = TextAlignment.Center
            };
            // Visibility and text are bound separately, so when ShowAnyjaNeve is false the line is
            // hidden and takes no space, whatever AnyjaNeve holds.
            anyjaNeveLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowAnyjaNeve"));
            anyjaNeveLabel.SetBinding(Label.TextProperty, new Binding("AnyjaNeve"));
            layout.Children.Add(anyjaNeveLabel);

            var tisztsegLabel = new Label
            {
                Margin = new Thickness(20, 0, 0, 0),
                FontSize = 16d,
                LineHeight = 1d,
                Style = (Style)FindResource("LabelNormalStyle"),
                TextColor = (Color)FindResource("ListViewDetailTextColor"),
                VerticalTextAlignment = TextAlignment.Center
            };
            // Works the same way as the line above, using the ShowSzemely_tisztseg_tipus flag.
            tisztsegLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowSzemely_tisztseg_tipus"));
            tisztsegLabel.SetBinding(Label.TextProperty, new Binding("Szemely_tisztseg_tipus"));
            layout.Children.Add(tisztsegLabel);

            // The left margin of 20 matches the labels above, so the line starts where the text
            // starts. The 5 above and below spaces it from the next row.
            var separator = new BoxView
            {
                Margin = new Thickness(20, 5, 0, 5),
                BackgroundColor = (Color)FindResource("HeadingTextColor"),
                HeightRequest = 1d,
                IsVisible = true
            };
            layout.Children.Add(separator);

            return layout;
        }

    }
}
