/*
 * Builds the slide-in menu's whole visual tree in code. It uses a full-size background image with
 * a scrolling column of tappable rows layered over it. Rows, separators and the premium badge all
 * take their styles, colours and font from the application's resource dictionary through Resource.
 * Visibility is bound to IsPremium, IsNotPremium and IsNotPremiumVisible on the view's
 * BindingContext, so one unlocked and one locked row can stand for each premium feature.
 */
using Melleno.Resx;
using Plugin.InAppBilling;
using Syncfusion.XForms.Border;
using System;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views
{
    public partial class SlideInMenuContent : ContentView
    {
        /// <summary>
        /// Both absolute-layout children use proportional bounds with width and height 1, so each
        /// fills the parent. For the scroll view, y = 1 still lands at the top, because a child as
        /// tall as its parent has zero free space to offset into. SavedCompanies and
        /// CompanySearchHistory each get two rows: the normal one shows when IsPremium is true, and
        /// the locked one when IsNotPremium is true.
        /// </summary>
        private void InitializeComponent()
        {
            var rootLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromRgb(0, 61, 111)
            };

            MenuBackgroundImage = new Image
            {
                Aspect = Aspect.Fill
            };
            AbsoluteLayout.SetLayoutBounds(MenuBackgroundImage, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(MenuBackgroundImage, AbsoluteLayoutFlags.All);
            rootLayout.Children.Add(MenuBackgroundImage);

            var scrollView = new ScrollView();
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rectangle(0, 1, 1, 1));
            AbsoluteLayout.SetLayoutFlags(scrollView, AbsoluteLayoutFlags.All);

            MenuContentLayout = new StackLayout
            {
                Margin = new Thickness(20, 0, 20, 0)
            };

            var items = MenuContentLayout.Children;
            items.Add(new BoxView { Style = Resource<Style>("ContentTopMarginUnderHeader") });
            items.Add(CreateMenuRow("\uF6A0", AppResources.Homepage, HomePageClicked, null));
            items.Add(CreateSeparator());
            items.Add(CreateMenuRow("\uF09C", AppResources.Notifications, NotificationsClicked, null));
            items.Add(CreateSeparator());
            items.Add(CreateMenuRow("\uF4D2", AppResources.SavedCompanies, SavedCompaniesClicked, "IsPremium"));
            items.Add(CreateLockedMenuRow("\uF4D2", AppResources.SavedCompanies, SavedCompaniesClicked, false));
            items.Add(CreateSeparator());
            items.Add(CreateMenuRow("\uF2DA", AppResources.CompanySearchHistory, CompanySearchHistoryClicked, "IsPremium"));
            items.Add(CreateLockedMenuRow("\uF2DA", AppResources.CompanySearchHistory, CompanySearchHistoryClicked, true));
            items.Add(CreateSeparator());
            items.Add(CreateMenuRow("\uF59F", AppResources.LanguageSelection, LanguageSelectionClicked, null));
            items.Add(CreateSeparator());
            items.Add(CreateMenuRow("\uF2FD", AppResources.Information, InformationClicked, null));
            items.Add(CreateSeparator());
            items.Add(CreateMenuRow("\uF111", AppResources.PreviousPurchases, InAppPurchasesClicked, null));

            var premiumButton = new Button
            {
                Style = Resource<Style>("NoramlButtonStyle"),
                Text = AppResources.PremiumSubscriptionCapital,
                BackgroundColor = Color.White,
                TextColor = Resource<Color>("HeadingTextColor"),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 1000,
                Margin = new Thickness(10, 10, 10, 10)
            };
            premiumButton.SetBinding(VisualElement.IsVisibleProperty, "IsNotPremiumVisible");
            premiumButton.Clicked += PremiumClicked;
            items.Add(premiumButton);

            scrollView.Content = MenuContentLayout;
            rootLayout.Children.Add(scrollView);

            Content = rootLayout;
        }

        private static T Resource<T>(string key)
        {
            // The cast is unchecked. A stored value of a different type throws
            // InvalidCastException here, at layout-building time.
            return (T)Application.Current.Resources[key];
        }

        private static BoxView CreateSeparator()
        {
            return new BoxView { Style = Resource<Style>("SeparatorMenuListStyle") };
        }

        private static Label CreateIconLabel(string icon)
        {
            return new Label
            {
                Style = Resource<Style>("LabelMenuListIconStyle"),
                FontFamily = Resource<string>("MaterialFontFamily"),
                Text = icon,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
        }

        private static Label CreateTextLabel(string text)
        {
            return new Label
            {
                Style = Resource<Style>("LabelMenuListStyle"),
                Text = text,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
        }

        /// <summary>
        /// A null visibilityPath leaves the row visible regardless of premium state. Otherwise
        /// IsVisible follows that property path on the inherited BindingContext.
        /// </summary>
        private static StackLayout CreateMenuRow(string icon, string text, EventHandler tapped, string visibilityPath)
        {
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            if (visibilityPath != null)
            {
                row.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            }

            // The recognizer sits on the row itself, so a tap on the icon, the text or the gap
            // between them invokes the handler.
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            row.GestureRecognizers.Add(tap);

            row.Children.Add(CreateIconLabel(icon));
            row.Children.Add(CreateTextLabel(text));
            return row;
        }

        /// <summary>
        /// Builds the greyed-out counterpart of a premium row, shown while IsNotPremium is true. It
        /// keeps the same tap handler as the unlocked row.
        /// </summary>
        private static StackLayout CreateLockedMenuRow(string icon, string text, EventHandler tapped, bool withAutoRow)
        {
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            row.SetBinding(VisualElement.IsVisibleProperty, "IsNotPremium");

            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            row.GestureRecognizers.Add(tap);

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // This fixed 65-unit column matches the badge's WidthRequest, so the text column takes
            // whatever width remains.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65) });
            // When withAutoRow is false, the grid gets no explicit row definition and falls back
            // to its default single row.
            if (withAutoRow)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            var iconLabel = CreateIconLabel(icon);
            iconLabel.TextColor = Resource<Color>("DisabledTextColor");
            Grid.SetColumn(iconLabel, 0);
            grid.Children.Add(iconLabel);

            var textLabel = CreateTextLabel(text);
            textLabel.TextColor = Resource<Color>("DisabledTextColor");
            Grid.SetColumn(textLabel, 1);
            grid.Children.Add(textLabel);

            var premiumBadge = new SfBorder
            {
                BorderColor = Color.White,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BorderWidth = 2,
                CornerRadius = new Thickness(3),
                WidthRequest = 65,
                Content = new Label
                {
                    Text = AppResources.PremiumCapital,
                    Style = Resource<Style>("LabelPageHeadingStyle"),
                    TextColor = Color.White,
                    FontSize = 12,
                    Margin = new Thickness(0, 0, 0, 0),
                    MaxLines = 1,
                    LineBreakMode = LineBreakMode.NoWrap,
                    HorizontalTextAlignment = TextAlignment.Center
                }
            };
            // The badge has its own binding, so the locked row can stay visible while
            // IsNotPremiumVisible hides just the badge.
            premiumBadge.SetBinding(VisualElement.IsVisibleProperty, "IsNotPremiumVisible");
            Grid.SetColumn(premiumBadge, 2);
            grid.Children.Add(premiumBadge);

            row.Children.Add(grid);
            return row;
        }
    }
}
