/*
 * Shows people search results. When the page appears it loads a static list of attribute
 * definitions once, then binds a view model built from `results` as its binding context. Each
 * result item is built in code: a person row, a company row shown only when `ShowCompany` is true,
 * and a separator. Tapping either row opens a detail page for that item's `Person` and then
 * removes this page from the navigation stack. Styles, colors and fonts are looked up in the
 * page's resources first and then in the application's resources.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.ViewModels;
using Melleno.Views;
using Melleno.Models;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonSearchResultPage : ContentPage
    {
        PersonSearchResultViewModel viewModel;
        /// <summary>
        /// Shared by every instance of the page, and null until the first load. After loading it
        /// holds eight entries in the fixed order they are added in `LoadAttributes`. An entry is
        /// null when no output resource matched.
        /// </summary>
        public static List<PersonAttribute> cached = null;
        public PersonSearchResultPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The load runs only while `cached` is null, so later visits reuse the list. The view
        /// model is bound only after the awaited load has finished.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (cached == null)
                await LoadAttributes();

            viewModel = PersonSearchResultViewModel.Instance(this.results);
            BindingContext = viewModel;
        }

        private async Task LoadAttributes()
        {
            var OutPutResources = await API.GetOutputResources(Api.ApiUrlEnum.FoxModuleUrl);
            // `cached` is assigned before it is filled, but no await follows, so it is filled in
            // the same synchronous run.
            cached = new List<PersonAttribute>();
            // Each lookup cuts the resource text at its first ':'. For a text like "Skin tone: "
            // the search term is "Skin tone". It then takes the first output resource whose
            // `TitleName` contains that term. If the text has no ':', `IndexOf` returns -1 and
            // `Remove` throws `ArgumentOutOfRangeException`.
            cached.Add(OutPutResources.FirstOrDefault(a =>
            a.TitleName.Contains(Resx.PeopleCharacteristics.SkinTone.Remove(
                    Resx.PeopleCharacteristics.SkinTone.IndexOf(':')))));
            cached.Add(OutPutResources.FirstOrDefault(a =>
                a.TitleName.Contains(Resx.PeopleCharacteristics.HairLength.Remove(
                    Resx.PeopleCharacteristics.HairLength.IndexOf(':')))));
            cached.Add(OutPutResources.FirstOrDefault(a =>
                a.TitleName.Contains(Resx.PeopleCharacteristics.HairColor.Remove(
                    Resx.PeopleCharacteristics.HairColor.IndexOf(':')))));
            cached.Add(OutPutResources.FirstOrDefault(a =>
                a.TitleName.Contains(Resx.PeopleCharacteristics.EyeColor.Remove(
                    Resx.PeopleCharacteristics.EyeColor.IndexOf(':')))));
            cached.Add(OutPutResources.FirstOrDefault(a =>
                a.TitleName.Contains(Resx.PeopleCharacteristics.BodyType.Remove(
                    Resx.PeopleCharacteristics.BodyType.IndexOf(':')))));
            cached.Add(OutPutResources.FirstOrDefault(a =>
                a.TitleName.Contains(Resx.PeopleCharacteristics.CompanyFieldOfActivity.Remove(
                    Resx.PeopleCharacteristics.CompanyFieldOfActivity.IndexOf(':')))));
            cached.Add(OutPutResources.FirstOrDefault(a =>
                a.TitleName.Contains(Resx.PeopleCharacteristics.FacialStructureCharacteristics.Remove(
                    Resx.PeopleCharacteristics.FacialStructureCharacteristics.IndexOf(':')))));
            // Eighth and last entry. The order of the adds gives each attribute its index in
            // `cached`, from 0 for skin tone to 7 for organization.
            cached.Add(OutPutResources.FirstOrDefault(a =>
                a.TitleName.Contains(Resx.PeopleCharacteristics.Organization.Remove(
                    Resx.PeopleCharacteristics.Organization.IndexOf(':')))));

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        /// <summary>
        /// Acts only when the tap parameter is a `Person`, which is the item's binding context set
        /// through the gesture's command parameter. It pushes the company page first and then drops
        /// this page, so going back skips the results. Any exception from `RemovePage` is ignored.
        /// </summary>
        private async void CompanyClicked(object sender, EventArgs e)
        {
            if (e is TappedEventArgs te && te.Parameter is Person person)
            {
                await Navigation.PushAsync(new CompanyDetailPage(person)).ConfigureAwait(false);

                // remove from stack
                try { Navigation.RemovePage(this); }
                catch { }

            }
        }
        /// <summary>
        /// Same flow as `CompanyClicked`, but it opens the person's detail page instead.
        /// </summary>
        private async void PersonClicked(object sender, EventArgs e)
        {
            if (e is TappedEventArgs te && te.Parameter is Person person)
            {
                await Navigation.PushAsync(new PersonDetailPage(person)).ConfigureAwait(false);
                // remove from stack
                try { Navigation.RemovePage(this); }
                catch { }
            }
        }

        /// <summary>
        /// Each read creates a new template. The list calls `CreateResultItemView` once for every
        /// item view it needs.
        /// </summary>
        private DataTemplate ResultItemTemplate => new DataTemplate(CreateResultItemView);

        private View CreateResultItemView()
        {
            var itemLayout = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(20, 0, 20, 0)
            };

            // The person row sits above the company row, and both share the item's binding
            // context.
            itemLayout.Children.Add(CreatePersonRow());
            itemLayout.Children.Add(CreateCompanyRow());

            var separator = new BoxView
            {
                BackgroundColor = (Color)FindResource("ListViewSeparatorColor"),
                HeightRequest = 1,
                Margin = new Thickness(0, 10, 0, 0)
            };
            itemLayout.Children.Add(separator);

            return itemLayout;
        }

        private View CreatePersonRow()
        {
            var personRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var personTap = new TapGestureRecognizer();
            personTap.Tapped += PersonClicked;
            // "." binds the parameter to the whole item. `PersonClicked` expects that item to be a
            // `Person`.
            personTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            personRow.GestureRecognizers.Add(personTap);

            var grid = CreateRowGrid();

            var details = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Text goes in the star column and the more icon in the fixed 40-unit column set up by
            // `CreateRowGrid`.
            Grid.SetColumn(details, 0);
            details.Children.Add(CreateHeadingLabel("NameAndMothersName"));
            // Address and birth lines are indented 30 units under the name heading.
            details.Children.Add(CreateDetailLabel("PersonAddress", new Thickness(30, 0, 0, 0)));
            details.Children.Add(CreateDetailLabel("Born", new Thickness(30, 0, 0, 0)));
            grid.Children.Add(details);

            grid.Children.Add(CreateMoreIcon());
            personRow.Children.Add(grid);
            return personRow;
        }

        private View CreateCompanyRow()
        {
            var companyRow = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // The whole company row, together with its tap handler, is hidden when the item's
            // `ShowCompany` is false.
            companyRow.SetBinding(VisualElement.IsVisibleProperty, "ShowCompany");
            var companyTap = new TapGestureRecognizer();
            companyTap.Tapped += CompanyClicked;
            companyTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            companyRow.GestureRecognizers.Add(companyTap);

            var grid = CreateRowGrid();

            var details = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            Grid.SetColumn(details, 0);

            var titleRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // The icon is 30 units wide, which matches the 30-unit left margin of
            // `companyDetails`. Because of this, the address lines start under the company name.
            var icon = new Label
            {
                FontFamily = (string)FindResource("GalralorIcons"),
                FontSize = 25,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                WidthRequest = 30
            };
            // Both the glyph and its color come from the bound item.
            icon.SetBinding(Label.TextProperty, "Icon");
            icon.SetBinding(Label.TextColorProperty, "IconColor");
            titleRow.Children.Add(icon);
            titleRow.Children.Add(CreateHeadingLabel("CompanyName"));
            details.Children.Add(titleRow);

            var companyDetails = new StackLayout
            {
                Spacing = 0,
                Margin = new Thickness(30, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            companyDetails.Children.Add(CreateDetailLabel("CompanyAddress", new Thickness(0)));
            companyDetails.Children.Add(CreateDetailLabel("CompanyIncomeAndYear", new Thickness(0)));
            details.Children.Add(companyDetails);

            grid.Children.Add(details);
            grid.Children.Add(CreateMoreIcon());
            companyRow.Children.Add(grid);
            return companyRow;
        }

        /// <summary>
        /// Column 0 takes all the width that is left. Column 1 is fixed at 40 units, which matches
        /// the more icon's `WidthRequest` of 40.
        /// </summary>
        private Grid CreateRowGrid()
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
            return grid;
        }

        /// <summary>
        /// Shows a bound value as a single heading line, cut off with an ellipsis at the end when
        /// it is too long.
        /// </summary>
        private Label CreateHeadingLabel(string path)
        {
            var label = new Label
            {
                Style = (Style)FindResource("LabelPageHeadingStyle"),
                VerticalTextAlignment = TextAlignment.Center,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// Like `CreateHeadingLabel`, but it uses the normal style at size 15 with the detail
        /// color. The caller sets the margin.
        /// </summary>
        private Label CreateDetailLabel(string path, Thickness margin)
        {
            var label = new Label
            {
                Style = (Style)FindResource("LabelNormalStyle"),
                FontSize = 15,
                TextColor = (Color)FindResource("ListViewDetailTextColor"),
                VerticalTextAlignment = TextAlignment.Center,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                Margin = margin
            };
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// Draws a glyph from the material font in grid column 1. A new label is made for each row,
        /// because a view can have only one parent.
        /// </summary>
        private Label CreateMoreIcon()
        {
            var moreIcon = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                FontFamily = (string)FindResource("MaterialFontFamily"),
                Text = "\uF142",
                TextColor = (Color)FindResource("HeadingTextColor"),
                FontSize = 40,
                WidthRequest = 40,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(moreIcon, 1);
            return moreIcon;
        }

        /// <summary>
        /// Returns null when neither dictionary has the key. String and `Style` casts then pass
        /// null on, while `Color` casts throw.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
