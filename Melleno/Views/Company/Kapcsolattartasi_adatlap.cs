/*
 * Builds a company contact-details view in code, with a centered busy spinner and a hidden, fully
 * transparent column of bordered cards for phone, fax, email, web, contact person and headquarters
 * address, both placed in the same grid cell. Each card comes from AddSection, which appends it to
 * MainContent and returns the card's inner layout so rows can be added under its header. AddSpacer
 * puts gaps between cards. MainContent must exist before either helper runs, because both append
 * to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Syncfusion.SfDataGrid.XForms;

using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Expander;
using Syncfusion.XForms.Border;
using Syncfusion.SfNavigationDrawer.XForms;
using Syncfusion.ListView.XForms;
using Syncfusion.GridCommon.ScrollAxis;
using System.Drawing;
using Color = Xamarin.Forms.Color;

using Melleno.Resx;

namespace Melleno.Views.Company
{
    public partial class Kapcsolattartasi_adatlap : ContentView
    {
        /// <summary>
        /// Shares one grid cell with MainContent, so the two overlap.
        /// </summary>
        private ActivityIndicator ActivityIndicator;
        /// <summary>
        /// Starts with IsVisible false and Opacity 0, so showing it needs both changed.
        /// </summary>
        private StackLayout MainContent;
        /// <summary>
        /// These hold the inner layouts returned by AddSection, and children added to them appear
        /// below each card's header.
        /// </summary>
        private StackLayout PhoneLayout;
        private StackLayout FaxLayout;
        private StackLayout EmailLayout;
        private StackLayout WebLayout;
        private StackLayout ContactLayout;
        private StackLayout HeadquartersLayout;

        private void InitializeComponent()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;

            var grid = new Xamarin.Forms.Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            ActivityIndicator = new Xamarin.Forms.ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                IsRunning = true,
                Color = GetResource<Color>("CheckBoxCheckedColor")
            };
            grid.Children.Add(ActivityIndicator);

            MainContent = new StackLayout
            {
                Padding = new Thickness(50, 20, 50, 50),
                IsVisible = false,
                Opacity = 0
            };

            PhoneLayout = AddSection("\uE914", AppResources.Phone);
            AddSpacer();
            FaxLayout = AddSection("\uE90F", "Fax");
            AddSpacer();
            EmailLayout = AddSection("\uE90D", AppResources.EmailAddressWithCapitalE);
            AddSpacer();
            WebLayout = AddSection("\uE913", "Web");
            AddSpacer();
            ContactLayout = AddSection("\uE915", AppResources.ContractContactPerson, titleAlignment: TextAlignment.Center);
            AddSpacer();
            HeadquartersLayout = AddSection("\uE912", AppResources.HeadquartersAddress, fillVertically: true);

            grid.Children.Add(MainContent);
            Content = grid;
        }

        /// <summary>
        /// Returns the inner StackLayout rather than the border, with the icon-and-title header as
        /// its first child. A null titleAlignment keeps the label's default alignment.
        /// fillVertically makes the card and its header expand into the leftover height, and only
        /// the headquarters card uses it.
        /// </summary>
        private StackLayout AddSection(string icon, string title, bool fillVertically = false, TextAlignment? titleAlignment = null)
        {
            var border = new SfBorder
            {
                BorderColor = GetResource<Color>("HeaderBackgroundColor"),
                BackgroundColor = GetResource<Color>("HeaderBackgroundColor"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BorderWidth = 3,
                CornerRadius = new Thickness(5, 5, 5, 5)
            };

            var sectionLayout = new StackLayout
            {
                Spacing = 0,
                Padding = new Thickness(20)
            };

            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 0, 5)
            };

            var iconLabel = new Label
            {
                Style = GetResource<Style>("LabelNormalStyle"),
                VerticalTextAlignment = TextAlignment.Center,
                Text = icon,
                FontFamily = GetResource<string>("GalralorIcons"),
                TextColor = GetResource<Color>("NormalButtonBackgroundColor"),
                FontSize = 25
            };
            header.Children.Add(iconLabel);

            var titleLabel = new Label
            {
                Style = GetResource<Style>("LabelNormalStyle"),
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = GetResource<Color>("ListViewDetailTextColor"),
                Text = title
            };
            if (titleAlignment.HasValue)
            {
                titleLabel.HorizontalTextAlignment = titleAlignment.Value;
            }
            header.Children.Add(titleLabel);

            if (fillVertically)
            {
                border.VerticalOptions = LayoutOptions.FillAndExpand;
                sectionLayout.VerticalOptions = LayoutOptions.FillAndExpand;
                header.VerticalOptions = LayoutOptions.FillAndExpand;
                titleLabel.VerticalOptions = LayoutOptions.FillAndExpand;
            }

            sectionLayout.Children.Add(header);
            border.Content = sectionLayout;
            MainContent.Children.Add(border);

            return sectionLayout;
        }

        private void AddSpacer()
        {
            // A transparent box 10 units tall that adds to the StackLayout's own spacing between
            // cards.
            MainContent.Children.Add(new BoxView
            {
                HeightRequest = 10,
                BackgroundColor = Color.Transparent
            });
        }

        /// <summary>
        /// The cast is unchecked, so a value of another type throws instead of falling back to a
        /// default.
        /// </summary>
        private static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }
    }
}
