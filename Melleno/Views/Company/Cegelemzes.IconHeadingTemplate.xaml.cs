/*
 * Builds a two-column heading row at runtime: a fixed-width column holding an icon glyph drawn in
 * a font taken from resources, and an auto-sized column whose label text is bound to "Text" on the
 * binding context. Every resource lookup goes through FindResource, which checks the owning view's
 * dictionary via root before falling back to the application's. Setting root before calling
 * LoadDataTemplate lets view-level resources override application ones.
 */
namespace Melleno.Views.Company {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;


    public partial class Cegelemzes : Xamarin.Forms.ContentView {

        private sealed class IconHeadingTemplate {
            /// <summary>
            /// Owning view whose Resources are searched first; while null, only application-level
            /// resources are consulted.
            /// </summary>
            internal Cegelemzes root;

            /// <summary>
            /// Returns a new Grid on every call, so no element is shared between uses. The heading
            /// binding has no source set, so it resolves against whatever BindingContext the
            /// returned grid later receives.
            /// </summary>
            internal object LoadDataTemplate() {
                Xamarin.Forms.Grid dataTemplateRoot = new Xamarin.Forms.Grid();
                dataTemplateRoot.ColumnSpacing = 0D;
                Xamarin.Forms.ColumnDefinition iconColumn = new Xamarin.Forms.ColumnDefinition();
                // "30" converts to an absolute width of 30 units, so the icon column stays fixed
                // while the text column below sizes to its heading.
                iconColumn.Width = ((Xamarin.Forms.GridLength)(new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("30")));
                dataTemplateRoot.ColumnDefinitions.Add(iconColumn);
                Xamarin.Forms.ColumnDefinition textColumn = new Xamarin.Forms.ColumnDefinition();
                textColumn.Width = ((Xamarin.Forms.GridLength)(new Xamarin.Forms.GridLengthTypeConverter().ConvertFromInvariantString("Auto")));
                dataTemplateRoot.ColumnDefinitions.Add(textColumn);

                Xamarin.Forms.Label iconLabel = new Xamarin.Forms.Label();
                iconLabel.SetValue(Xamarin.Forms.Grid.ColumnProperty, 0);
                iconLabel.FontFamily = ((string)(FindResource("MaterialFontFamily")));
                iconLabel.FontSize = 16D;
                iconLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Center"));
                iconLabel.SetValue(Xamarin.Forms.Label.LineHeightProperty, 1D);
                iconLabel.Text = "利";
                iconLabel.TextColor = ((Xamarin.Forms.Color)(FindResource("NormalTextColor")));
                iconLabel.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"));
                // Starts all zero, so platforms other than iOS and Android get no margin. The top
                // value pushes the glyph down 5 units on iOS and 7 on Android. The right value of
                // 5 is the only gap between icon and heading, because ColumnSpacing is 0.
                Xamarin.Forms.Thickness iconMargin = default(Xamarin.Forms.Thickness);
                switch (Xamarin.Forms.Device.RuntimePlatform) {
                    case Xamarin.Forms.Device.iOS:
                        iconMargin = new Xamarin.Forms.Thickness(0D, 5D, 5D, 0D);
                        break;
                    case Xamarin.Forms.Device.Android:
                        iconMargin = new Xamarin.Forms.Thickness(0D, 7D, 5D, 0D);
                        break;
                }
                iconLabel.SetValue(Xamarin.Forms.View.MarginProperty, iconMargin);
                dataTemplateRoot.Children.Add(iconLabel);

                Xamarin.Forms.Label headingLabel = new Xamarin.Forms.Label();
                headingLabel.SetValue(Xamarin.Forms.Grid.ColumnProperty, 1);
                headingLabel.SetValue(Xamarin.Forms.View.MarginProperty, new Xamarin.Forms.Thickness(0D, 0D, 0D, 0D));
                headingLabel.SetValue(Xamarin.Forms.Label.HorizontalTextAlignmentProperty, new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"));
                headingLabel.SetValue(Xamarin.Forms.Label.LineHeightProperty, 1D);
                // Margin and alignments set here through SetValue are local values, which take
                // precedence over any setters in this style.
                headingLabel.Style = ((Xamarin.Forms.Style)(FindResource("LabelPageHeadingStyle")));
                Xamarin.Forms.Binding textBinding = new Xamarin.Forms.Binding();
                textBinding.Path = "Text";
                headingLabel.SetBinding(Xamarin.Forms.Label.TextProperty, ((Xamarin.Forms.BindingBase)(textBinding)));
                headingLabel.SetValue(Xamarin.Forms.Label.VerticalTextAlignmentProperty, new Xamarin.Forms.TextAlignmentConverter().ConvertFromInvariantString("Start"));
                dataTemplateRoot.Children.Add(headingLabel);

                return dataTemplateRoot;
            }

            /// <summary>
            /// A key found in neither dictionary makes the application indexer throw
            /// KeyNotFoundException, and a value of the wrong type makes the caller's cast fail.
            /// </summary>
            private object FindResource(string key) {
                object value;
                if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value)) {
                    return value;
                }
                return Xamarin.Forms.Application.Current.Resources[key];
            }
        }
    }
}
