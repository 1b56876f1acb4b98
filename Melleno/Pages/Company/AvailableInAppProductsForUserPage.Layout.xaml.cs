/*
 * Builds the in-app products page in code: a header whose title row and hidden search bar share
 * one spot, then a running spinner, a hidden no-products notice and a hidden multi-select list.
 */
using System.ComponentModel;
using Melleno.Resx;
using Melleno.Views;
using Plugin.InAppBilling;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ColumnDefinition = Xamarin.Forms.ColumnDefinition;
using RowDefinition = Xamarin.Forms.RowDefinition;

namespace Melleno.Pages.Company
{
    public partial class AvailableInAppProductsForUserPage : ContentPage
    {
        private Grid DefaultHeaderLayout;
        /// <summary>
        /// Given the same bounds as DefaultHeaderLayout, so the two overlap and only one should
        /// show at a time.
        /// </summary>
        private StackLayout SearchLayout;
        private SfTextInputLayout SearchInputLayout;
        private Entry SearchEntry;
        private ActivityIndicator ActivityIndicator;
        private Label InfoText;
        private SfListView listView;

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = (Color) Application.Current.Resources["PageBackgroundColor"];

            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<Xamarin.Forms.PlatformConfiguration.iOS>(), true);

            var stackLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
                , VerticalOptions = LayoutOptions.FillAndExpand
                , Spacing = 0
            };

            var layout = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
                , RowSpacing = 0
                , RowDefinitions =
                {
                    new RowDefinition
                    {
                        Height = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("70")
                    }
                }
            };

            var parentHeader = new AbsoluteLayout
            {
                Style = (Style) Application.Current.Resources["HeaderAbsoluteLayoutStyle"]
                , VerticalOptions = LayoutOptions.FillAndExpand
                , HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(parentHeader, 0);


            DefaultHeaderLayout = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
               , ColumnSpacing = 0
               , ColumnDefinitions =
                  {
                      new ColumnDefinition
                          {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("50")}
                      , new ColumnDefinition
                          {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("*")}
                      , new ColumnDefinition
                          {Width = (GridLength) new GridLengthTypeConverter().ConvertFromInvariantString("50")}
                  }
            };
            AbsoluteLayout.SetLayoutBounds(DefaultHeaderLayout, new Rectangle(0, 1, 1, .8));
            AbsoluteLayout.SetLayoutFlags(DefaultHeaderLayout, AbsoluteLayoutFlags.All);


            var cancelButton = new HeaderBackButton();
            Grid.SetColumn(cancelButton, 0);
            DefaultHeaderLayout.Children.Add(cancelButton);

            var headingLabel = new Label
            {
                Text = AppResources.InAppPurchases
                , Style = (Style) Application.Current.Resources["LabelPageHeadingStyle"]
                , VerticalTextAlignment = TextAlignment.Center
                , HorizontalTextAlignment = TextAlignment.Center
                , HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(headingLabel, 1);
            DefaultHeaderLayout.Children.Add(headingLabel);

            var searchButton = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand
                , VerticalOptions = LayoutOptions.CenterAndExpand
                , FontFamily = (string) Application.Current.Resources["MaterialFontFamily"]
                , Text = "\uf349"
                , TextColor = (Color) Application.Current.Resources["HeadingTextColor"]
                , FontSize = 30
            };
            Grid.SetColumn(searchButton, 2);
            var searchTap = new TapGestureRecognizer();
            searchTap.Tapped += SearchButtonClicked;
            searchButton.GestureRecognizers.Add(searchTap);
            DefaultHeaderLayout.Children.Add(searchButton);


            parentHeader.Children.Add(DefaultHeaderLayout);

            #region Search header layout

            SearchLayout = new StackLayout
            {
                IsVisible = false
                , Orientation = StackOrientation.Horizontal
                , HorizontalOptions = LayoutOptions.FillAndExpand
                , Spacing = 0
                , Margin = new Thickness(20, 0, 20, 0)
            };
            AbsoluteLayout.SetLayoutBounds(SearchLayout, new Rectangle(0, 1, 1, .8));
            AbsoluteLayout.SetLayoutFlags(SearchLayout, AbsoluteLayoutFlags.All);

            SearchInputLayout = new SfTextInputLayout
            {
                Style = (Style) Application.Current.Resources["SfTextInputLayoutStyle"]
                , HorizontalOptions = LayoutOptions.StartAndExpand
                , VerticalOptions = LayoutOptions.CenterAndExpand
                , LeadingViewPosition =
                    Syncfusion.XForms.TextInputLayout.ViewPosition.Inside
                , OutlineCornerRadius = 3
                , InputViewPadding = new Thickness(5)
                , LeadingView = new Label
                {
                    FontFamily = (string) Application.Current.Resources["MaterialFontFamily"]
                    , Text = "\uf349"
                    , TextColor = (Color) Application.Current.Resources["HeadingTextColor"]
                    , FontSize = 30
                }
                , InputView = SearchEntry = new Entry
                {
                    Style = (Style) Application.Current.Resources["InputEntryStyle"],
                    Placeholder = AppResources.QuickSearch,
                    ClearButtonVisibility = ClearButtonVisibility.WhileEditing,
                    ReturnType = ReturnType.Search
                }
            };
            SearchEntry.Completed += SearchEntry_OnCompleted;
            SearchLayout.Children.Add(SearchInputLayout);

            var cancel = new Label
            {
                Style = (Style) Application.Current.Resources["LabelNormalStyle"]
                , Text = AppResources.Cancel
                , FontSize = 15
                , TextColor = (Color) Application.Current.Resources["ListViewDetailTextColor"]
                , VerticalTextAlignment = TextAlignment.Center
                , HorizontalTextAlignment = TextAlignment.End
                , HorizontalOptions = LayoutOptions.End
                , Margin = new Thickness(10, 0, 0, 0)
            };
            var cancelTap = new TapGestureRecognizer();
            cancelTap.Tapped += Cancel;
            cancel.GestureRecognizers.Add(cancelTap);
            SearchLayout.Children.Add(cancel);
            parentHeader.Children.Add(SearchLayout);

            #endregion

            layout.Children.Add(parentHeader);
            stackLayout.Children.Add(layout);

            ActivityIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand
                , VerticalOptions = LayoutOptions.CenterAndExpand
                , IsRunning = true
                , IsVisible = true
                , Color = (Color) Application.Current.Resources["CheckBoxCheckedColor"]
            };
            stackLayout.Children.Add(ActivityIndicator);

            var infoLayout = new StackLayout
            {
                BackgroundColor = (Color) Application.Current.Resources["HeaderBackgroundColor"]
            };

            InfoText = new Label
            {
                IsVisible = false
                , Style = (Style) Application.Current.Resources["LabelNormalStyle"]
                , Text = AppResources.ThereIsNoProductToShow
                , FontSize = 12
                , LineHeight = 1
                , Margin = new Thickness(20, 10, 20, 10)
                , TextColor = (Color) Application.Current.Resources["DarkGrayTextColor"]
                , HorizontalTextAlignment = TextAlignment.Center
            };
            infoLayout.Children.Add(InfoText);
            stackLayout.Children.Add(infoLayout);

            listView = new SfListView
            {
                IsVisible = false
                , BackgroundColor = (Color) Application.Current.Resources["ListViewSeparatorColor"]
                , VerticalOptions = LayoutOptions.FillAndExpand
                , ItemSpacing = new Thickness(1)
                , ItemSize = 80
                , SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple
            };
            listView.ItemTapped += listView_OnItemTapped;
            listView.ItemTemplate = new DataTemplate(() => new ProductItemTemplate { root = this }.LoadDataTemplate());
            stackLayout.Children.Add(listView);

            Content = stackLayout;
        }
    }
}
