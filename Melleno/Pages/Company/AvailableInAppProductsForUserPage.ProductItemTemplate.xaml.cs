/*
 * Builds in code the visual tree for one row of the page's in-app product list. The row has a
 * star-width details column (company name, product name and date) and two auto-width columns
 * holding a share icon and an action button. Text and button colors come from bindings on the
 * row's item. Styles, colors and the icon font come through FindResource. The page must be
 * assigned to root before LoadDataTemplate runs, since both resource lookups and the tap and click
 * handlers go through it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
	public partial class AvailableInAppProductsForUserPage : ContentPage
    {
		private sealed partial class ProductItemTemplate
		{
			/// <summary>
			/// The page whose resources and handlers every generated row uses; if it is null,
			/// LoadDataTemplate throws on its first FindResource call.
			/// </summary>
			internal AvailableInAppProductsForUserPage root;

			/// <summary>
			/// Returns a new Grid on each call, so every row gets its own controls; binding paths
			/// are case-sensitive and must match the item's property names.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var itemGrid = new Grid
				{
					BackgroundColor = FindResource<Color>("HeaderBackgroundColor"),
					Padding = new Thickness(0, 5, 0, 5)
				};
				// Column 0 takes whatever width is left after columns 1 and 2 size to the icon and
				// the 90-unit button.
				itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var detailsGrid = new Grid
				{
					HeightRequest = 70,
					RowSpacing = 0,
					Padding = new Thickness(20, 5, 0, 0),
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(detailsGrid, 0);
				detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				detailsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var companyLabel = new Label
				{
					Style = FindResource<Style>("LabelNormalStyle"),
					LineHeight = 1,
					MaxLines = 1,
					LineBreakMode = LineBreakMode.TailTruncation,
					Margin = new Thickness(0, 0, 0, 0),
					VerticalTextAlignment = TextAlignment.End,
					HorizontalTextAlignment = TextAlignment.Start,
					TextColor = FindResource<Color>("DarkGrayTextColor"),
					FontSize = 15
				};
				Grid.SetRow(companyLabel, 0);
				companyLabel.SetBinding(Label.TextProperty, "companyname");
				detailsGrid.Children.Add(companyLabel);

				var productSpan = new Span { FontSize = 15 };
				productSpan.SetBinding(Span.TextProperty, "productname");

				var dateSpan = new Span
				{
					TextColor = FindResource<Color>("GrayColor"),
					FontSize = 12
				};
				dateSpan.SetBinding(Span.TextProperty, "date");

				// The product name fills line one and the gray, parenthesised date follows the
				// explicit newline; with MaxLines of 2, a product name that wraps leaves no room
				// for the date.
				var productText = new FormattedString();
				productText.Spans.Add(productSpan);
				productText.Spans.Add(new Span { Text = "\n", FontSize = 15 });
				productText.Spans.Add(new Span { Text = "(", TextColor = FindResource<Color>("GrayColor"), FontSize = 15 });
				productText.Spans.Add(dateSpan);
				productText.Spans.Add(new Span { Text = ")", TextColor = FindResource<Color>("GrayColor"), FontSize = 12 });

				// The negative top margin pulls this label 3 units toward the company label,
				// because the details grid has no row spacing.
				var productLabel = new Label
				{
					Style = FindResource<Style>("LabelNormalStyle"),
					Margin = new Thickness(0, -3, 0, 0),
					LineHeight = 1,
					MaxLines = 2,
					VerticalTextAlignment = TextAlignment.Start,
					HorizontalTextAlignment = TextAlignment.Start,
					FormattedText = productText
				};
				Grid.SetRow(productLabel, 1);
				detailsGrid.Children.Add(productLabel);

				itemGrid.Children.Add(detailsGrid);

				var shareLabel = new Label
				{
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					FontFamily = FindResource<string>("MaterialFontFamily"),
					Text = "\uF497",
					TextColor = FindResource<Color>("GrayColor"),
					FontSize = 30
				};
				Grid.SetColumn(shareLabel, 1);
				var shareTap = new TapGestureRecognizer();
				// All rows subscribe the same page methods, so a handler can tell rows apart only
				// by the sender view.
				shareTap.Tapped += root.ShareButtonClicked;
				shareLabel.GestureRecognizers.Add(shareTap);
				itemGrid.Children.Add(shareLabel);

				var productButton = new Button
				{
					Style = FindResource<Style>("NoramlButtonStyle"),
					BackgroundColor = Color.Transparent,
					BorderWidth = 2,
					FontSize = 15,
					Padding = new Thickness(5, 0, 5, 0),
					Margin = new Thickness(5, 10, 10, 10),
					WidthRequest = 90,
					HeightRequest = 30,
					FontAttributes = FontAttributes.None
				};
				Grid.SetColumn(productButton, 2);
				// One ButtonColor value tints both the caption and the border over the transparent
				// background.
				productButton.SetBinding(Button.TextProperty, "ButtonText");
				productButton.SetBinding(Button.TextColorProperty, "ButtonColor");
				productButton.SetBinding(Button.BorderColorProperty, "ButtonColor");
				productButton.Clicked += root.OpenProduct;
				itemGrid.Children.Add(productButton);

				return itemGrid;
			}

			/// <summary>
			/// Checks the page's dictionary before the application's; a key missing from both, or a
			/// value that is not a T, makes the lookup or the cast throw.
			/// </summary>
			private T FindResource<T>(string key)
			{
				object value;
				if (root.Resources != null && root.Resources.TryGetValue(key, out value))
					return (T)value;
				return (T)Application.Current.Resources[key];
			}
		}
	}
}
