/*
 * Builds in code the layout for one search result: a tappable person block, then a tappable
 * company block shown only when the bound item's ShowCompany is true, then a thin separator line.
 * Every text, color and visibility value is bound by property path, so the same tree shows
 * whichever item becomes its binding context. Styles, colors and fonts come through FindResource.
 * Both blocks share one two-column layout, with details on the left and an icon from
 * CreateMoreIcon on the right.
 */
using Melleno.Resx;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views
{
  public partial class SearchPerson : ContentView
  {
    public SearchPerson()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Looks in this view's own dictionary first, so a key defined here wins over the app-wide one.
    /// A key found in neither makes the application dictionary's indexer throw, and callers cast
    /// the result directly, so a resource of the wrong type throws too.
    /// </summary>
    private object FindResource(string key)
    {
      if (Resources != null && Resources.TryGetValue(key, out var value))
        return value;
      return Application.Current.Resources[key];
    }

    /// <summary>
    /// Returns a new single-line label bound to the given path, cut short with an ellipsis when the
    /// text does not fit.
    /// </summary>
    private Label CreateDetailLabel(string path)
    {
      var label = new Label
      {
        Style = (Style)FindResource("LabelNormalStyle"),
        FontSize = 15,
        TextColor = (Color)FindResource("ListViewDetailTextColor"),
        VerticalTextAlignment = TextAlignment.Center,
        MaxLines = 1,
        LineBreakMode = LineBreakMode.TailTruncation
      };
      label.SetBinding(Label.TextProperty, path);
      return label;
    }

    /// <summary>
    /// A new label is made on each call because a view can have only one parent, and the person
    /// grid and company grid each need one. It goes in column 1, the fixed 40-unit column, which
    /// matches its 40-unit width request.
    /// </summary>
    private Label CreateMoreIcon()
    {
      var icon = new Label
      {
        HorizontalOptions = LayoutOptions.EndAndExpand,
        FontFamily = (string)FindResource("MaterialFontFamily"),
        Text = "\uF142",
        TextColor = (Color)FindResource("HeadingTextColor"),
        FontSize = 40,
        WidthRequest = 40,
        VerticalTextAlignment = TextAlignment.Center
      };
      Grid.SetColumn(icon, 1);
      return icon;
    }

    private View CreateResultItem()
    {
      var root = new StackLayout
      {
        Spacing = 0,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.CenterAndExpand,
        Margin = new Thickness(20, 0, 20, 0)
      };

      // Person row
      var personRow = new StackLayout
      {
        Orientation = StackOrientation.Vertical,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.StartAndExpand
      };
      // Binding the command parameter to "." passes the whole bound item to PersonClicked as the
      // tap's parameter, so the handler can tell which result was tapped.
      var personTap = new TapGestureRecognizer();
      personTap.Tapped += PersonClicked;
      personTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
      personRow.GestureRecognizers.Add(personTap);

      var personGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
      // The star column gets whatever width the 40-unit icon column and the column spacing leave.
      // In a 300-unit-wide grid, the details get roughly 250 units.
      personGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
      personGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

      var personDetails = new StackLayout
      {
        Spacing = 0,
        HorizontalOptions = LayoutOptions.StartAndExpand
      };
      Grid.SetColumn(personDetails, 0);

      var personName = new Label
      {
        Style = (Style)FindResource("LabelPageHeadingStyle"),
        VerticalTextAlignment = TextAlignment.Center,
        MaxLines = 1,
        LineBreakMode = LineBreakMode.TailTruncation
      };
      personName.SetBinding(Label.TextProperty, "NameAndMothersName");
      personDetails.Children.Add(personName);

      var personAddress = CreateDetailLabel("PersonAddress");
      // The 30-unit indent lines these detail lines up with the company details below, which use
      // the same margin.
      personAddress.Margin = new Thickness(30, 0, 0, 0);
      personDetails.Children.Add(personAddress);

      var born = CreateDetailLabel("Born");
      born.Margin = new Thickness(30, 0, 0, 0);
      personDetails.Children.Add(born);

      personGrid.Children.Add(personDetails);
      personGrid.Children.Add(CreateMoreIcon());
      personRow.Children.Add(personGrid);
      root.Children.Add(personRow);

      // Company row
      var companyRow = new StackLayout
      {
        Spacing = 0,
        Orientation = StackOrientation.Vertical,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.StartAndExpand
      };
      // When ShowCompany is false, the whole company block, including its tap target, is hidden
      // and takes no space.
      companyRow.SetBinding(VisualElement.IsVisibleProperty, "ShowCompany");
      var companyTap = new TapGestureRecognizer();
      companyTap.Tapped += CompanyClicked;
      companyTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
      companyRow.GestureRecognizers.Add(companyTap);

      var companyGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
      companyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
      companyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });

      var companyContent = new StackLayout
      {
        VerticalOptions = LayoutOptions.CenterAndExpand,
        HorizontalOptions = LayoutOptions.FillAndExpand,
        Spacing = 0
      };
      Grid.SetColumn(companyContent, 0);

      var companyHeader = new StackLayout
      {
        Orientation = StackOrientation.Horizontal,
        Spacing = 0
      };

      // The 30-unit width matches the 30-unit indent of the company details, so those lines start
      // under the company name.
      var companyIcon = new Label
      {
        FontFamily = (string)FindResource("GalralorIcons"),
        FontSize = 25,
        VerticalTextAlignment = TextAlignment.Center,
        HorizontalTextAlignment = TextAlignment.Center,
        WidthRequest = 30
      };
      companyIcon.SetBinding(Label.TextProperty, "Icon");
      companyIcon.SetBinding(Label.TextColorProperty, "IconColor");
      companyHeader.Children.Add(companyIcon);

      var companyName = new Label
      {
        Style = (Style)FindResource("LabelPageHeadingStyle"),
        VerticalTextAlignment = TextAlignment.Center,
        MaxLines = 1,
        LineBreakMode = LineBreakMode.TailTruncation
      };
      companyName.SetBinding(Label.TextProperty, "CompanyName");
      companyHeader.Children.Add(companyName);
      companyContent.Children.Add(companyHeader);

      var companyDetails = new StackLayout
      {
        Spacing = 0,
        Margin = new Thickness(30, 0, 0, 0)
      };
      companyDetails.Children.Add(CreateDetailLabel("CompanyAddress"));
      companyDetails.Children.Add(CreateDetailLabel("CompanyIncomeAndYear"));
      companyContent.Children.Add(companyDetails);

      companyGrid.Children.Add(companyContent);
      companyGrid.Children.Add(CreateMoreIcon());
      companyRow.Children.Add(companyGrid);
      root.Children.Add(companyRow);

      // Separator
      var separator = new BoxView
      {
        BackgroundColor = (Color)FindResource("ListViewSeparatorColor"),
        HeightRequest = 1,
        Margin = new Thickness(0, 10, 0, 0)
      };
      root.Children.Add(separator);

      return root;
    }
  }

}
