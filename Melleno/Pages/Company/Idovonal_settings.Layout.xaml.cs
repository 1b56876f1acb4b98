/*
 * Builds the settings page in code: a header with cancel and apply labels, a loading indicator, a
 * dialog date picker, a period row whose two tappable labels bind to StartDate and EndDate, and
 * four checkboxes, each wired to its handler.
 */
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.TextInputLayout;
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    public partial class Idovonal_settings : ContentPage
    {
        private ActivityIndicator ActivityIndicator;
        private Syncfusion.XForms.Pickers.SfDatePicker datepicker;
        private StackLayout MainContent;
        private SfTextInputLayout StartDateInputLayout;
        private Label StartDateEntry;
        private SfTextInputLayout EndDateInputLayout;
        private Label EndDateEntry;
        private Syncfusion.XForms.Buttons.SfCheckBox PositiveInformationCheckbox;
        private Syncfusion.XForms.Buttons.SfCheckBox NegativeInformationCheckbox;
        private Syncfusion.XForms.Buttons.SfCheckBox OwnerConnectionsCheckbox;
        private Syncfusion.XForms.Buttons.SfCheckBox FinancialDataCheckbox;

        /// <summary>
        /// Assigns every field above, so it must run before anything reads them; the date labels
        /// stay empty until the BindingContext supplies StartDate and EndDate.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = (Color)Application.Current.Resources["PageBackgroundColor"];
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);

            var rootLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0
            };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70) });

            var headerLayout = new AbsoluteLayout
            {
                Style = (Style)Application.Current.Resources["HeaderAbsoluteLayoutStyle"]
            };

            var headerButtonsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutBounds(headerButtonsGrid, new Rectangle(0, 1, 1, 0.8));
            AbsoluteLayout.SetLayoutFlags(headerButtonsGrid, AbsoluteLayoutFlags.All);
            headerButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
            headerButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerButtonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

            var cancelLabel = new Label
            {
                Text = Resx.AppResources.Cancel,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                FontSize = 15,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0)
            };
            Grid.SetColumn(cancelLabel, 0);
            var cancelTap = new TapGestureRecognizer();
            cancelTap.Tapped += CancelButtonClicked;
            cancelLabel.GestureRecognizers.Add(cancelTap);
            headerButtonsGrid.Children.Add(cancelLabel);

            var titleLabel = new Label
            {
                Text = Resx.AppResources.IdovonalSettings,
                Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                MaxLines = 2,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetColumn(titleLabel, 1);
            headerButtonsGrid.Children.Add(titleLabel);

            var applyLabel = new Label
            {
                Text = Resx.AppResources.Apply,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                FontSize = 15,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0)
            };
            Grid.SetColumn(applyLabel, 2);
            var applyTap = new TapGestureRecognizer();
            applyTap.Tapped += ApplyClicked;
            applyLabel.GestureRecognizers.Add(applyTap);
            headerButtonsGrid.Children.Add(applyLabel);

            headerLayout.Children.Add(headerButtonsGrid);
            headerGrid.Children.Add(headerLayout);
            rootLayout.Children.Add(headerGrid);

            ActivityIndicator = new Xamarin.Forms.ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                IsVisible = true,
                IsRunning = false,
                Margin = new Thickness(0, 50, 0, 0),
                Color = (Color)Application.Current.Resources["CheckBoxCheckedColor"]
            };
            rootLayout.Children.Add(ActivityIndicator);

            datepicker = new Syncfusion.XForms.Pickers.SfDatePicker
            {
                PickerMode = Syncfusion.XForms.Pickers.PickerMode.Dialog,
                PickerHeight = 300,
                PickerWidth = 300,
                ShowFooter = true,
                Format = Syncfusion.XForms.Pickers.DateFormat.MM_dd_yyyy,
                MinimumDate = new DateTime(1900, 1, 1),
                HeaderText = Resx.AppResources.SelectDate,
                HeaderBackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
                HeaderTextColor = (Color)Application.Current.Resources["HeadingTextColor"],
                HeaderFontAttribute = FontAttributes.Bold,
                DayHeaderText = Resx.AppResources.Day,
                MonthHeaderText = Resx.AppResources.Month,
                YearHeaderText = Resx.AppResources.Year,
                ColumnHeaderTextColor = (Color)Application.Current.Resources["NormalTextColor"],
                OKButtonTextColor = (Color)Application.Current.Resources["NormalTextColor"],
                CancelButtonTextColor = Color.Transparent,
                UnselectedItemTextColor = (Color)Application.Current.Resources["NormalTextColor"],
                SelectedItemTextColor = (Color)Application.Current.Resources["HeadingTextColor"]
            };
            datepicker.DateSelected += Datepicker_DateSelected;
            rootLayout.Children.Add(datepicker);

            MainContent = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            MainContent.Children.Add(new BoxView
            {
                HeightRequest = 1,
                BackgroundColor = Color.Transparent
            });

            var contentLayout = new StackLayout
            {
                Margin = new Thickness(20, 0, 20, 20)
            };

            contentLayout.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["HeadingTextColor"]
            });

            contentLayout.Children.Add(new Label
            {
                Text = Resx.AppResources.PeriodColon,
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                VerticalTextAlignment = TextAlignment.Center
            });

            var periodLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            StartDateInputLayout = new SfTextInputLayout
            {
                Style = (Style)Application.Current.Resources["SfTextInputLayoutStyle"]
            };
            var clearStartDateLabel = new Label
            {
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                FontFamily = (string)Application.Current.Resources["MaterialFontFamily"],
                FontSize = 15,
                Text = "\uF156",
                VerticalTextAlignment = TextAlignment.Center
            };
            var clearStartDateTap = new TapGestureRecognizer();
            clearStartDateTap.Tapped += ClearStartDateInputClicked;
            clearStartDateLabel.GestureRecognizers.Add(clearStartDateTap);
            StartDateInputLayout.TrailingView = clearStartDateLabel;

            StartDateEntry = new Label
            {
                TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"],
                FontSize = 15,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 50
            };
            StartDateEntry.SetBinding(Label.TextProperty, "StartDate");
            var startDateTap = new TapGestureRecognizer();
            startDateTap.Tapped += StartDateInputClicked;
            StartDateEntry.GestureRecognizers.Add(startDateTap);
            StartDateInputLayout.InputView = StartDateEntry;
            periodLayout.Children.Add(StartDateInputLayout);

            periodLayout.Children.Add(new Label
            {
                Text = " - ",
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                VerticalTextAlignment = TextAlignment.Center
            });

            EndDateInputLayout = new SfTextInputLayout
            {
                Style = (Style)Application.Current.Resources["SfTextInputLayoutStyle"]
            };
            var clearEndDateLabel = new Label
            {
                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                FontFamily = (string)Application.Current.Resources["MaterialFontFamily"],
                Text = "\uF156",
                FontSize = 15,
                VerticalTextAlignment = TextAlignment.Center
            };
            var clearEndDateTap = new TapGestureRecognizer();
            clearEndDateTap.Tapped += ClearEndDateInputClicked;
            clearEndDateLabel.GestureRecognizers.Add(clearEndDateTap);
            EndDateInputLayout.TrailingView = clearEndDateLabel;

            EndDateEntry = new Label
            {
                TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"],
                FontSize = 15,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 50
            };
            EndDateEntry.SetBinding(Label.TextProperty, "EndDate");
            var endDateTap = new TapGestureRecognizer();
            endDateTap.Tapped += EndDateInputClicked;
            EndDateEntry.GestureRecognizers.Add(endDateTap);
            EndDateInputLayout.InputView = EndDateEntry;
            periodLayout.Children.Add(EndDateInputLayout);

            contentLayout.Children.Add(periodLayout);

            contentLayout.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["HeadingTextColor"],
                Margin = new Thickness(0, 0, 0, 10)
            });

            PositiveInformationCheckbox = new Syncfusion.XForms.Buttons.SfCheckBox
            {
                Text = Resx.AppResources.PositiveInformation,
                Style = (Style)Application.Current.Resources["SfCheckBoxStyle"],
                Padding = new Thickness(0, 15, 0, 15)
            };
            PositiveInformationCheckbox.StateChanged += PositiveInformationClicked;
            contentLayout.Children.Add(PositiveInformationCheckbox);

            NegativeInformationCheckbox = new Syncfusion.XForms.Buttons.SfCheckBox
            {
                Text = Resx.AppResources.NegativeInformation,
                Style = (Style)Application.Current.Resources["SfCheckBoxStyle"],
                Padding = new Thickness(0, 15, 0, 15)
            };
            NegativeInformationCheckbox.StateChanged += NegativeInformationClicked;
            contentLayout.Children.Add(NegativeInformationCheckbox);

            OwnerConnectionsCheckbox = new Syncfusion.XForms.Buttons.SfCheckBox
            {
                Text = Resx.AppResources.OwnerConnections,
                Style = (Style)Application.Current.Resources["SfCheckBoxStyle"],
                Padding = new Thickness(0, 15, 0, 15)
            };
            OwnerConnectionsCheckbox.StateChanged += OwnerConnectionsClicked;
            contentLayout.Children.Add(OwnerConnectionsCheckbox);

            FinancialDataCheckbox = new Syncfusion.XForms.Buttons.SfCheckBox
            {
                Text = Resx.AppResources.FinancialData,
                Style = (Style)Application.Current.Resources["SfCheckBoxStyle"],
                Padding = new Thickness(0, 15, 0, 15)
            };
            FinancialDataCheckbox.StateChanged += FinancialDataClicked;
            contentLayout.Children.Add(FinancialDataCheckbox);

            contentLayout.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = (Color)Application.Current.Resources["HeadingTextColor"],
                Margin = new Thickness(0, 10, 0, 0)
            });

            MainContent.Children.Add(contentLayout);
            rootLayout.Children.Add(MainContent);

            Content = rootLayout;
        }
    }
}
