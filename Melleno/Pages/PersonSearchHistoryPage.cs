/*
 * Builds the visual tree for one search history row in code: a tappable person section, a company
 * section shown only when the bound item's ShowCompany is true, and a thin separator.
 * LoadDataTemplate assembles the row, with CreateDetailLabel and CreateMoreLabel producing the
 * repeated labels and GetResource supplying styles, colors and fonts. Everything runs through the
 * root field. The tap handlers are the owning page's PersonClicked and CompanyClicked, and
 * resource lookups try that page before the application. Assign root before calling
 * LoadDataTemplate.
 */
using System.Xml.Serialization;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

using Melleno.Resx;
using Melleno.Views;

namespace Melleno.Pages {
	public partial class PersonSearchHistoryPage : ContentPage {

		private sealed partial class SearchItemTemplate {

			/// <summary>
			/// The owning page. Both event subscription and every resource lookup dereference it,
			/// so LoadDataTemplate throws NullReferenceException if this is still null.
			/// </summary>
			internal PersonSearchHistoryPage root;

			/// <summary>
			/// Each call creates a fresh, unshared element tree, so every cell gets its own
			/// controls. All bindings use paths relative to the cell's BindingContext, so they
			/// resolve against whichever history item the list assigns.
			/// </summary>
			internal object LoadDataTemplate() {
				var itemLayout = new StackLayout {
					Spacing = 0,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(20, 0, 20, 0)
				};

				// Person row
				var personLayout = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				var personTap = new TapGestureRecognizer();
				personTap.Tapped += root.PersonClicked;
				// The "." path binds the whole item as CommandParameter. The Tapped event
				// arguments then carry that item, which lets PersonClicked tell which entry was
				// tapped.
				personTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				personLayout.GestureRecognizers.Add(personTap);

				var personGrid = new Grid {
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				// Details take whatever width remains after the fixed 40-unit second column. That
				// column holds the more glyph, whose WidthRequest is also 40.
				personGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				personGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

				var personDetails = new StackLayout {
					Spacing = 0,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				Grid.SetColumn(personDetails, 0);

				var nameLabel = new Label {
					Style = (Style)GetResource("LabelPageHeadingStyle"),
					VerticalTextAlignment = TextAlignment.Center,
					MaxLines = 1,
					LineBreakMode = LineBreakMode.TailTruncation
				};
				nameLabel.SetBinding(Label.TextProperty, new Binding("NameAndMothersName"));
				personDetails.Children.Add(nameLabel);

				// The 30-unit left margin indents the address and birth lines under the name. It
				// equals the indent the company lines get from their container further down.
				personDetails.Children.Add(CreateDetailLabel("PersonAddress", new Thickness(30, 0, 0, 0)));
				personDetails.Children.Add(CreateDetailLabel("Born", new Thickness(30, 0, 0, 0)));

				personGrid.Children.Add(personDetails);

				var personMoreLabel = CreateMoreLabel();
				personGrid.Children.Add(personMoreLabel);

				personLayout.Children.Add(personGrid);
				itemLayout.Children.Add(personLayout);

				// Company row
				var companyLayout = new StackLayout {
					Spacing = 0,
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.StartAndExpand
				};
				// When ShowCompany is false, the whole company section is hidden, including its
				// tap recognizer, so CompanyClicked cannot fire for that item.
				companyLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowCompany"));
				var companyTap = new TapGestureRecognizer();
				companyTap.Tapped += root.CompanyClicked;
				companyTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				companyLayout.GestureRecognizers.Add(companyTap);

				var companyGrid = new Grid {
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				companyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				companyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

				var companyDetails = new StackLayout {
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Spacing = 0
				};
				Grid.SetColumn(companyDetails, 0);

				var companyHeader = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
					VerticalOptions = LayoutOptions.CenterAndExpand
				};

				var iconLabel = new Label {
					FontFamily = (string)GetResource("GalralorIcons"),
					FontSize = 25,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					WidthRequest = 30
				};
				// Both the glyph and its color come from the item, so each company entry can show
				// a different icon.
				iconLabel.SetBinding(Label.TextProperty, new Binding("Icon"));
				iconLabel.SetBinding(Label.TextColorProperty, new Binding("IconColor"));
				companyHeader.Children.Add(iconLabel);

				var companyNameLabel = new Label {
					Style = (Style)GetResource("LabelPageHeadingStyle"),
					VerticalTextAlignment = TextAlignment.Center,
					MaxLines = 1,
					LineBreakMode = LineBreakMode.TailTruncation
				};
				companyNameLabel.SetBinding(Label.TextProperty, new Binding("CompanyName"));
				companyHeader.Children.Add(companyNameLabel);

				companyDetails.Children.Add(companyHeader);

				var companyInfo = new StackLayout {
					Spacing = 0,
					Margin = new Thickness(30, 0, 0, 0),
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				// These labels take zero margin because companyInfo already indents by 30. With
				// the 30-wide iconLabel, that makes the address lines start directly under the
				// company name text.
				companyInfo.Children.Add(CreateDetailLabel("CompanyAddress", new Thickness(0)));
				companyInfo.Children.Add(CreateDetailLabel("CompanyIncomeAndYear", new Thickness(0)));
				companyDetails.Children.Add(companyInfo);

				companyGrid.Children.Add(companyDetails);

				var companyMoreLabel = CreateMoreLabel();
				companyGrid.Children.Add(companyMoreLabel);

				companyLayout.Children.Add(companyGrid);
				itemLayout.Children.Add(companyLayout);

				// Separator
				var separator = new BoxView {
					BackgroundColor = (Color)GetResource("ListViewSeparatorColor"),
					HeightRequest = 1,
					Margin = new Thickness(0, 10, 0, 0)
				};
				itemLayout.Children.Add(separator);

				return itemLayout;
			}

			/// <summary>
			/// Produces a single-line, tail-truncated secondary label whose text is bound to the
			/// given path. The margin is a parameter because person lines indent themselves, while
			/// company lines rely on their container's indent.
			/// </summary>
			private Label CreateDetailLabel(string path, Thickness margin) {
				var label = new Label {
					Style = (Style)GetResource("LabelNormalStyle"),
					FontSize = 15,
					TextColor = (Color)GetResource("ListViewDetailTextColor"),
					VerticalTextAlignment = TextAlignment.Center,
					MaxLines = 1,
					LineBreakMode = LineBreakMode.TailTruncation,
					Margin = margin
				};
				label.SetBinding(Label.TextProperty, new Binding(path));
				return label;
			}

			/// <summary>
			/// Produces the right-hand glyph label and places it in column 1 itself, so it must be
			/// added to a grid with at least two columns.
			/// </summary>
			private Label CreateMoreLabel() {
				var label = new Label {
					HorizontalOptions = LayoutOptions.EndAndExpand,
					FontFamily = (string)GetResource("MaterialFontFamily"),
					Text = "\uF142",
					TextColor = (Color)GetResource("HeadingTextColor"),
					FontSize = 40,
					WidthRequest = 40,
					VerticalTextAlignment = TextAlignment.Center
				};
				Grid.SetColumn(label, 1);
				return label;
			}

			/// <summary>
			/// Page resources are checked first, so a page-level entry overrides an application
			/// entry with the same key. When neither has the key, the result is null. Casts to
			/// Style or string then yield null, but unboxing null to Color throws, so color keys
			/// must exist.
			/// </summary>
			private object GetResource(string key) {
				object value;
				if (root.Resources != null && root.Resources.TryGetValue(key, out value))
					return value;
				if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
					return value;
				return null;
			}
		}
	}
}
