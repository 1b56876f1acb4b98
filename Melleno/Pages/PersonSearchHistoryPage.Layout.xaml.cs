/*
 * Builds the page's view tree in code: a 70-unit header whose title bar and hidden search bar
 * overlap inside one AbsoluteLayout, above a scrolling list.
 */
using Melleno.Resx;
using Melleno.Views;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;

namespace Melleno.Pages
{
    public partial class PersonSearchHistoryPage : ContentPage
    {
        private Grid DefaultHeaderLayout;
        /// <summary>
        /// Starts hidden and takes the same layout bounds as DefaultHeaderLayout.
        /// </summary>
        private StackLayout SearchLayout;
        private SfTextInputLayout SearchInputLayout;
        private Entry SearchEntry;
        /// <summary>
        /// A StackLayout whose rows come from BindableLayout using SearchItemTemplate.
        /// </summary>
        private StackLayout listView;

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            this.BackgroundColor = (Color)Application.Current.Resources["PageBackgroundColor"];
            this.SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var backButton = new HeaderBackButton();
            Grid.SetColumn(backButton, 0);

            var titleLabel = new Label
            {
                Text = AppResources.PersonSearchHistory,
                Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(titleLabel, 1);

            var searchTap = new TapGestureRecognizer();
            searchTap.Tapped += this.SearchButtonClicked;
            var searchIconLabel = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = (string)Application.Current.Resources["MaterialFontFamily"],
                Text = "\uF349",
                TextColor = (Color)Application.Current.Resources["HeadingTextColor"],
                FontSize = 30
            };
            searchIconLabel.GestureRecognizers.Add(searchTap);
            Grid.SetColumn(searchIconLabel, 2);

            var defaultHeaderLayout = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(50) },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(50) }
                },
                Children =
                {
                    backButton,
                    titleLabel,
                    searchIconLabel
                }
            };
            AbsoluteLayout.SetLayoutBounds(defaultHeaderLayout, new Rectangle(0, 1, 1, .8));
            AbsoluteLayout.SetLayoutFlags(defaultHeaderLayout, AbsoluteLayoutFlags.All);
            this.DefaultHeaderLayout = defaultHeaderLayout;

            var leadingIconLabel = new Label
            {
                FontFamily = (string)Application.Current.Resources["MaterialFontFamily"],
                Text = "\uF349",
                TextColor = (Color)Application.Current.Resources["HeadingTextColor"],
                FontSize = 30
            };

            var searchEntry = new Entry
            {
                Style = (Style)Application.Current.Resources["InputEntryStyle"],
                Placeholder = AppResources.QuickSearch,
                ClearButtonVisibility = ClearButtonVisibility.WhileEditing,
                ReturnType = ReturnType.Search
            };
            searchEntry.Completed += this.SearchEntry_OnCompleted;
            this.SearchEntry = searchEntry;

            var searchInputLayout = new SfTextInputLayout
            {
                Style = (Style)Application.Current.Resources["SfTextInputLayoutStyle"],
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LeadingViewPosition = ViewPosition.Inside,
                OutlineCornerRadius = 3,
                InputViewPadding = new Thickness(5),
                LeadingView = leadingIconLabel,
                InputView = searchEntry
            };
            this.SearchInputLayout = searchInputLayout;

            var cancelTap = new TapGestureRecognizer();
            cancelTap.Tapped += this.Cancel;
            var cancelLabel = new Label
            {
                Text = AppResources.Cancel,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                FontSize = 15,
                TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(10, 0, 0, 0)
            };
            cancelLabel.GestureRecognizers.Add(cancelTap);

            var searchlayout = new StackLayout
            {
                IsVisible = false,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(20, 0, 20, 0),
                Children =
                {
                    searchInputLayout,
                    cancelLabel
                }
            };
            AbsoluteLayout.SetLayoutBounds(searchlayout, new Rectangle(0, 1, 1, .8));
            AbsoluteLayout.SetLayoutFlags(searchlayout, AbsoluteLayoutFlags.All);
            this.SearchLayout = searchlayout;

            var absolutelayout = new AbsoluteLayout
            {
                Style = (Style)Application.Current.Resources["HeaderAbsoluteLayoutStyle"]
            };
            absolutelayout.Children.Add(defaultHeaderLayout);
            absolutelayout.Children.Add(searchlayout);

            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(70) }
                }
            };
            grid.Children.Add(absolutelayout);

            var listview = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var itemTemplate = new DataTemplate(new SearchItemTemplate { root = this }.LoadDataTemplate);
            BindableLayout.SetItemTemplate(listview, itemTemplate);
            this.listView = listview;

            var scrolllayout = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = listview
            };

            var stacklayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            stacklayout.Children.Add(grid);
            stacklayout.Children.Add(scrolllayout);

            this.Content = stacklayout;
        }
    }
}
