/*
 * Builds the company results page in code: a header that holds a title with result count or a
 * hidden quick-search bar, a company list, and a premium footer whose visibility comes from the
 * IsPremium and IsNotPremium bindings.
 */
using Melleno.Resx;
using Melleno.Views;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    public partial class CompanySearchResultPage : ContentPage
	{
        private Grid DefaultHeaderLayout;
        private Label ResultsLabel;
        private Label ResultsCount;
        private StackLayout SearchLayout;
        private SfTextInputLayout SearchInputLayout;
        private Entry SearchEntry;
        private SfListView listViewCompanyResult;
        private SfBorder LightFooterLayout;
        private Label PremiumPromotionText;
        private Span PremiumTextIos;
        private Span PremiumText;
        private Button PremiumButton;

        public CompanySearchResultPage()
		{
            InitializeComponent();
		}

        private static object StaticResource(string key)
        {
            // The indexer throws KeyNotFoundException when a key is missing, so every key used
            // below must exist in the application resources.
            return Application.Current.Resources[key];
        }

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = (Color)StaticResource("PageBackgroundColor");
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var pageGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70) });
            pageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Header
            var headerLayout = new AbsoluteLayout
            {
                Style = (Style)StaticResource("HeaderAbsoluteLayoutStyle"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(headerLayout, 0);

            DefaultHeaderLayout = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(DefaultHeaderLayout, new Rectangle(0, 1, 1, 0.8));
            AbsoluteLayout.SetLayoutFlags(DefaultHeaderLayout, AbsoluteLayoutFlags.All);
            DefaultHeaderLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
            DefaultHeaderLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            DefaultHeaderLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

            var backButton = new HeaderBackButton();
            Grid.SetColumn(backButton, 0);
            DefaultHeaderLayout.Children.Add(backButton);

            var titleLayout = new StackLayout
            {
                Spacing = 0
            };
            Grid.SetColumn(titleLayout, 1);
            AbsoluteLayout.SetLayoutBounds(titleLayout, new Rectangle(0, 1, 1, 0.8));
            AbsoluteLayout.SetLayoutFlags(titleLayout, AbsoluteLayoutFlags.All);

            ResultsLabel = new Label
            {
                Text = AppResources.Results,
                Style = (Style)StaticResource("LabelPageHeadingStyle"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            titleLayout.Children.Add(ResultsLabel);

            ResultsCount = new Label
            {
                Text = AppResources.Result,
                Style = (Style)StaticResource("LabelNormalStyle"),
                FontSize = 15,
                TextColor = (Color)StaticResource("ListViewDetailTextColor"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            titleLayout.Children.Add(ResultsCount);
            DefaultHeaderLayout.Children.Add(titleLayout);

            var searchButton = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontFamily = (string)StaticResource("MaterialFontFamily"),
                Text = "\uF349",
                TextColor = (Color)StaticResource("HeadingTextColor"),
                FontSize = 30
            };
            Grid.SetColumn(searchButton, 2);
            var searchButtonTap = new TapGestureRecognizer();
            searchButtonTap.Tapped += SearchButtonClicked;
            searchButton.GestureRecognizers.Add(searchButtonTap);
            DefaultHeaderLayout.Children.Add(searchButton);

            headerLayout.Children.Add(DefaultHeaderLayout);

            // Quick search
            SearchLayout = new StackLayout
            {
                IsVisible = false,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Margin = new Thickness(20, 0, 20, 0)
            };
            AbsoluteLayout.SetLayoutBounds(SearchLayout, new Rectangle(0, 1, 1, 0.8));
            AbsoluteLayout.SetLayoutFlags(SearchLayout, AbsoluteLayoutFlags.All);

            SearchInputLayout = new SfTextInputLayout
            {
                Style = (Style)StaticResource("SfTextInputLayoutStyle"),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LeadingViewPosition = ViewPosition.Inside,
                OutlineCornerRadius = 3,
                InputViewPadding = new Thickness(5)
            };

            var searchIcon = new Label
            {
                FontFamily = (string)StaticResource("MaterialFontFamily"),
                Text = "\uF349",
                TextColor = (Color)StaticResource("HeadingTextColor"),
                FontSize = 30
            };
            SearchInputLayout.LeadingView = searchIcon;

            SearchEntry = new Entry
            {
                Style = (Style)StaticResource("InputEntryStyle"),
                Placeholder = AppResources.QuickSearch,
                ClearButtonVisibility = ClearButtonVisibility.WhileEditing,
                ReturnType = ReturnType.Search
            };
            SearchEntry.Completed += SearchEntry_OnCompleted;
            SearchInputLayout.InputView = SearchEntry;
            SearchLayout.Children.Add(SearchInputLayout);

            var cancelLabel = new Label
            {
                Text = AppResources.Cancel,
                Style = (Style)StaticResource("LabelNormalStyle"),
                FontSize = 15,
                TextColor = (Color)StaticResource("ListViewDetailTextColor"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(10, 0, 0, 0)
            };
            var cancelTap = new TapGestureRecognizer();
            cancelTap.Tapped += Cancel;
            cancelLabel.GestureRecognizers.Add(cancelTap);
            SearchLayout.Children.Add(cancelLabel);

            headerLayout.Children.Add(SearchLayout);
            pageGrid.Children.Add(headerLayout);

            // Body
            var bodyLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(bodyLayout, 1);

            listViewCompanyResult = new SfListView
            {
                ItemSize = 60,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple,
                ItemSpacing = new Thickness(0),
                FooterSize = 40
            };
            listViewCompanyResult.SetBinding(IsVisibleProperty, "IsPremium");
            listViewCompanyResult.ItemTapped += listViewCompanyResult_OnItemTapped;
            listViewCompanyResult.ItemTemplate = CreateCompanyItemTemplate();
            bodyLayout.Children.Add(listViewCompanyResult);

            // Premium promotion footer
            LightFooterLayout = new SfBorder
            {
                BorderColor = (Color)StaticResource("HeaderBackgroundColor"),
                BackgroundColor = (Color)StaticResource("HeaderBackgroundColor"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BorderWidth = 3,
                CornerRadius = new Thickness(20, 20, 0, 0)
            };
            LightFooterLayout.SetBinding(IsVisibleProperty, "IsNotPremium");

            var footerContent = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(30, 0, 30, 30)
            };

            var closeLabel = new Label
            {
                Style = (Style)StaticResource("LabelNormalStyle"),
                FontFamily = (string)StaticResource("MaterialFontFamily"),
                Text = "\uF156",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                Margin = new Thickness(0, 0, -30, 0),
                Padding = new Thickness(0, 5, 10, 5),
                VerticalTextAlignment = TextAlignment.Center
            };
            var closeTap = new TapGestureRecognizer();
            closeTap.Tapped += ClostLightFooterLayout;
            closeLabel.GestureRecognizers.Add(closeTap);
            footerContent.Children.Add(closeLabel);

            PremiumPromotionText = new Label
            {
                Style = (Style)StaticResource("LabelNormalStyle"),
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 0, 20)
            };

            var promotionText = new FormattedString();
            promotionText.Spans.Add(new Span { Text = AppResources.ForFurtherDatePleaseLogin1 });
            promotionText.Spans.Add(new Span { Text = "\n" });

            PremiumTextIos = new Span
            {
                Text = AppResources.ForFurtherDatePleaseLogin2,
                TextColor = (Color)StaticResource("RedColor"),
                TextDecorations = TextDecorations.Underline,
                FontSize = 18,
                FontFamily = (string)StaticResource("AvenirNextBold")
            };
            var loginTap = new TapGestureRecognizer();
            loginTap.Tapped += LoginClicked;
            PremiumTextIos.GestureRecognizers.Add(loginTap);
            promotionText.Spans.Add(PremiumTextIos);

            PremiumText = new Span { Text = AppResources.ForFurtherDatePleaseLogin3 };
            promotionText.Spans.Add(PremiumText);

            PremiumPromotionText.FormattedText = promotionText;
            footerContent.Children.Add(PremiumPromotionText);

            PremiumButton = new Button
            {
                Text = AppResources.PremiumSubscriptionCapital,
                Style = (Style)StaticResource("NoramlButtonStyle"),
                BackgroundColor = (Color)StaticResource("HeadingTextColor"),
                WidthRequest = 250
            };
            PremiumButton.Clicked += PremiumClicked;
            footerContent.Children.Add(PremiumButton);

            LightFooterLayout.Content = footerContent;
            bodyLayout.Children.Add(LightFooterLayout);
            pageGrid.Children.Add(bodyLayout);

            Content = pageGrid;
        }
	}
}
