/*
 * Shows one company's audit as a scrollable list of status cards. The constructor stores the
 * container and id, logs the screen view, builds the XAML and starts GetData without waiting for
 * it. GetData fetches the audit through the container's Client and then, on the main thread, fills
 * the status label and icon. For each category it appends to MainContent a title, a stack of up to
 * ten cards, a load-more button when there are more than ten, and a spacer, and only then hides
 * the spinner and fades the content in. LoadMoreButtonClicked relies on the category's ViewLayout
 * and index, which GetData sets before it creates the button, to append later pages to that same
 * stack.
 */
using System;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Resx;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;

namespace Melleno.Views.Company
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegellenorzo : ContentView
    {
        /// <summary>
        /// Supplies the Client used for the fetch and the LoggerClass used by every catch block in
        /// both methods. It is set once in the constructor.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Used both as the argument to GetFirmAudit and as the identifier written into each error
        /// log. The empty initial value is replaced in the constructor before GetData runs.
        /// </summary>
        private string Id = "";
        Page page;
        /// <summary>
        /// Builds the screen for one company id. The constructor returns before any data arrives,
        /// because GetData is started here and not awaited. Until then only the spinner is shown.
        /// </summary>
        public Cegellenorzo(DependencyContainer dependencyContainer, Page p , string id)
        {
            // These assignments have to come before GetData, because the fetch and the logging
            // read these fields.
            _dependencyContainer = dependencyContainer;
            // The id passed here is the one sent to GetFirmAudit. Changing Id after construction
            // would only affect later log lines, not the request already started.
            Id = id;
            page = p;
            // Screen-view and load events are logged once per view instance, before the XAML is
            // built.
            Logic.Firebase.Analytics.SetCurrentScreen("Cégellenőrző");
            Logic.Firebase.Analytics.LogEvent("PageLoaded");
            // Creates the named XAML elements (ActivityIndicator, MainContent, CegAllapot,
            // CegAllapotIcon) that GetData later writes to, so it must run before GetData.
            InitializeComponent();
            // Started without await, so construction finishes at once. Results and errors from the
            // fetch surface only through the view changes or the log.
            GetData();

        }
        /// <summary>
        /// Fetches the audit for Id and builds the status block and one card group per category.
        /// All view work is marshalled to the main thread. Every exception is logged and swallowed,
        /// so on any failure the spinner simply keeps running.
        /// </summary>
        private async void GetData()
        {
            // StartNew with an async lambda returns a Task<Task>. Awaiting it only waits until the
            // lambda hits its first await, not until the fetch and the UI build have finished.
            await Task.Factory.StartNew(async () =>
            {
                // This outer try covers the network call and the queuing of the main-thread work.
                // Exceptions raised inside the queued callback happen after this block has already
                // finished, so that callback has its own try.
                try
                {
                    // Awaited inside the lambda. Any exception from the client lands in the outer
                    // catch below, which logs the Id and the stack trace.
                    var response = await _dependencyContainer.Client.GetFirmAudit(Id);
                    // Both conditions must hold. A call that reports success but carries a null
                    // Response takes the else branch and only logs a generic error.
                    if (response.WasSuccessful && response.Response != null)
                    {
                        // The continuation after the network call may run on a pool thread.
                        // Xamarin.Forms views must be created and changed on the main thread, so
                        // all view building happens inside this callback.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Needed because the callback runs later on the main thread, outside
                            // the reach of the outer try.
                            try
                            {
                                // If the response is flagged invalid, the method returns here.
                                // MainContent then stays hidden with opacity 0.
                                if(!ValidResponseChecker.Check(response.Response.valid, response.Response.text,
                                    ActivityIndicator))
                                {
                                    // On this path nothing is logged, the status block and
                                    // categories are not built, and the spinner-hiding lines at
                                    // the end are skipped.
                                    return;
                                }
                                // When alapadatok is null, the status label and icon keep whatever
                                // the XAML gives them, and category building still goes ahead.
                                if (response.Response.alapadatok != null)
                                {
                                // Covers two cases: a missing cegallapot object, and one whose
                                // megnevezes is null. In the second case the whole object is
                                // replaced, so any szinezes it carried is dropped and the colour
                                // becomes Coloring.szurke.
                                if (response.Response.alapadatok.cegallapot == null || response.Response.alapadatok.cegallapot.megnevezes == null)
                                {
                                    // A missing status is replaced by a localized placeholder in
                                    // grey, so the lines below always have a name and a colour to
                                    // show.
                                    response.Response.alapadatok.cegallapot = new Cegallapot()
                                    {
                                        megnevezes = AppResources.MissingCompanyStatus,
                                        szinezes = Coloring.szurke
                                    };
                                }
                                // After the replacement above, megnevezes is never null here.
                                CegAllapot.Text = response.Response.alapadatok.cegallapot.megnevezes;
                                // The "!" only silences the nullable warning. It adds no runtime
                                // check.
                                CegAllapot.TextColor = ColoringHelper.GetColor(response.Response.alapadatok.cegallapot!.szinezes);
                                // The status text and its icon always share one colour, because
                                // both are derived from the same szinezes.
                                CegAllapotIcon.TextColor = ColoringHelper.GetColor(response.Response.alapadatok.cegallapot!.szinezes);
                                // The header icon glyph is chosen from the status colour, not from
                                // the status text.
                                CegAllapotIcon.Text = IconHelper.GetCegMukodikIconByColor(response.Response.alapadatok.cegallapot!.szinezes);
                                }

                                // With a null kategoriak only the status block is shown, but the
                                // spinner is still hidden and the content still revealed below.
                                if (response.Response.kategoriak != null)
                                {
                                    // Categories are appended to the end of MainContent one after
                                    // another, so on screen they appear in the order of the list.
                                    foreach (Kategoria kategoria in response.Response.kategoriak)
                                    {
                                        // A category with a null name gets no title, but its cards
                                        // are still rendered. ToUpper uses the current culture's
                                        // casing rules.
                                        if (kategoria.megnevezes != null)
                                        {
                                            // The category title is added only when it has a name.
                                            // Its cards below are added independently of the
                                            // title.
                                            Label StatusKategoriaLabel = new Label()
                                            {
                                                Text = kategoria.megnevezes.ToUpper(),
                                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                TextColor = (Color)Application.Current.Resources["CheckBoxCheckedColor"],
                                            };
                                            // The title is added before the category's stack, so
                                            // it sits above its cards.
                                            MainContent.Children.Add(StatusKategoriaLabel);
                                        }

                                        // A category with null or empty elemek contributes at most
                                        // its title. No stack, button or trailing spacer is added
                                        // for it, so its title runs straight into the next
                                        // category.
                                        if (kategoria.elemek != null && kategoria.elemek.Count > 0)
                                        {
                                            // Cards inside the stack are separated by 5 units.
                                            StackLayout StackLayout = new StackLayout()
                                            {
                                                Spacing = 5,
                                                VerticalOptions = LayoutOptions.FillAndExpand,
                                                HorizontalOptions = LayoutOptions.FillAndExpand
                                            };
                                            // The card stack is kept on the category so
                                            // LoadMoreButtonClicked can append to this same stack
                                            // later.
                                            kategoria.ViewLayout = StackLayout;
                                            // index is the position of the first element not yet
                                            // rendered. It is set to 10 even when there are fewer
                                            // elements. For example, with 4 elements it is still
                                            // 10, but the button below is never created, so the
                                            // value is not used.
                                            kategoria.index = 10;
                                            // Only the first page is rendered. For 25 elements
                                            // that is GetRange(0, 10); for 4 elements it is
                                            // GetRange(0, 4). Min keeps GetRange inside the list.
                                            foreach (KovetelesAndEgyeb statusCard in kategoria.elemek.GetRange(0, Math.Min(10, kategoria.elemek.Count)))
                                            {
                                                // Outer shell of one card: a shadowed border with
                                                // 7-unit rounded corners, 10 units of padding and
                                                // the page background colour.
                                                SfBorder StatusBoxBorder = new SfBorder()
                                                {
                                                    BorderColor = (Color)Application.Current.Resources!["HeaderBackgroundColor"],
                                                    BackgroundColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                                    BorderWidth = 0,
                                                    CornerRadius = new Thickness(7, 7, 7, 7),
                                                    HasShadow = true,
                                                    Padding = new Thickness(10)
                                                };
                                                // Two-column grid: the icon circle goes on the left
                                                // and the text lines on the right.
                                                Grid StatusBoxContainer = new Grid()
                                                {
                                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                                    HorizontalOptions = LayoutOptions.FillAndExpand
                                                };
                                                // Column 0 is a fixed 30-unit icon column and column
                                                // 1 takes the rest. The card text goes in row 0.
                                                StatusBoxContainer.ColumnDefinitions.Add(new ColumnDefinition()
                                                {
                                                    Width = new GridLength(30)
                                                });
                                                // With no width given, this column defaults to star
                                                // sizing and takes all the width left after the
                                                // fixed 30-unit icon column.
                                                StatusBoxContainer.ColumnDefinitions.Add(new ColumnDefinition());
                                                // Two equal star rows are defined, but only row 0
                                                // receives children.
                                                StatusBoxContainer.RowDefinitions.Add(new RowDefinition()
                                                {
                                                    Height = new GridLength(1, GridUnitType.Star),
                                                });
                                                // Row 1 shares the star height with row 0 while
                                                // holding no content.
                                                StatusBoxContainer.RowDefinitions.Add(new RowDefinition()
                                                {
                                                    Height = new GridLength(1, GridUnitType.Star),
                                                });
                                                // Fixed 30×30 box, so the icon column width and the
                                                // circle size match.
                                                Grid ImageContainer = new Grid()
                                                {
                                                    WidthRequest = 30,
                                                    HeightRequest = 30,
                                                    ColumnSpacing=0,
                                                    RowSpacing = 0
                                                };
                                                // The first row is a fixed 30, equal to the
                                                // container's height request. With zero row spacing,
                                                // that leaves the second star row no height of its
                                                // own.
                                                ImageContainer.RowDefinitions.Add(new RowDefinition()
                                                {
                                                    Height = new GridLength(30),
                                                });
                                                ImageContainer.RowDefinitions.Add(new RowDefinition());
                                                
                                                 // A corner radius of 15 on a 30×30 border draws a
                                                 // filled circle behind the icon. Its colour follows
                                                 // the element's negativitas.
                                                 var BackgroundBorder = new Syncfusion.XForms.Border.SfBorder()
                                                 {
                                                     BorderColor = (Color)Application.Current.Resources!["HeaderBackgroundColor"],
                                                     BackgroundColor = ColoringHelper.GetColorByPozNeg(statusCard.negativitas),
                                                     BorderWidth = 0,
                                                     CornerRadius = new Thickness(15, 15, 15, 15),
                                                     WidthRequest = 30,
                                                     HeightRequest = 30,
                                                 };

                                                 // Reads the MaterialFontFamily resource into a
                                                 // local. The icon label below names its font family
                                                 // directly.
                                                 var iconFont = Application.Current.Resources["MaterialFontFamily"];

                                                // The font is picked by platform: on iOS by family
                                                // name, elsewhere by asset file name followed by
                                                // '#'. The glyph and its colour are chosen from
                                                // negativitas by the helpers.
                                                BackgroundBorder.Content = new Label()
                                                {
                                                    FontFamily = Device.RuntimePlatform == "iOS" ? "Material Design Icons" : "materialdesignicons-webfont.ttf#",
                                                    Text = IconHelper.GetIconByPozNeg(statusCard.negativitas),
                                                    TextColor = ColoringHelper.GetIconTextColorByPozNeg(statusCard.negativitas),
                                                    FontSize = 25,
                                                    VerticalTextAlignment = TextAlignment.Center,
                                                    HorizontalTextAlignment = TextAlignment.Center,
                                                    WidthRequest = 30,
                                                    HeightRequest = 30,

                                                };
                                                // The circle with its icon is the only child of the
                                                // image container.
                                                ImageContainer.Children.Add(BackgroundBorder);

                                                // Zero spacing keeps the name and detail lines
                                                // tight. The 1-unit spacer further down adds the
                                                // only explicit gap.
                                                StackLayout MainCardContent = new StackLayout()
                                                {
                                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                                    Spacing = 0
                                                };

                                                // The card's first line is always the name, set in
                                                // bold and coloured from negativitas. A null
                                                // megnevezes yields an empty bold line.
                                                Label MainCardLabel = new Label()
                                                {
                                                    Text = statusCard.megnevezes,
                                                    Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                    TextColor = ColoringHelper.GetTextColorByPozNeg(statusCard.negativitas),
                                                    VerticalTextAlignment = TextAlignment.Center,
                                                    FontAttributes = FontAttributes.Bold,
                                                    LineHeight = 1
                                                };
                                                // Added unconditionally, unlike every line that
                                                // follows.
                                                MainCardContent.Children.Add(MainCardLabel);
                                                // Each optional line is added only when its value is
                                                // non-null and non-empty. Their order here sets the
                                                // order on the card.
                                                if (statusCard.kozzetetel != null && statusCard.kozzetetel != "")
                                                {
                                                    // Lines use the form "<localized prefix>: <value>".
                                                    // The prefixes come from AppResources, so their
                                                    // language follows the app's resources.
                                                    Label label = new Label()
                                                    {
                                                        Text = $"{AppResources.Disclosure}: {statusCard.kozzetetel}",
                                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        LineHeight = 1
                                                    };
                                                    // Appears right under the name when present.
                                                    MainCardContent.Children.Add(label);
                                                }

                                                // hatalyossag_vege has three cases. Text other than
                                                // "-" shows as an end-of-validity line. An empty
                                                // string shows the grey "Applicable" badge. Null or
                                                // "-" shows nothing.
                                                if (statusCard.hatalyossag_vege != null && statusCard.hatalyossag_vege != "" && statusCard.hatalyossag_vege != "-")
                                                {
                                                    // For example, a value such as a date string is
                                                    // shown after the EndOfValidity prefix, while a bare
                                                    // "-" is treated like a missing value.
                                                    Label label = new Label()
                                                    {
                                                        Text = $"{AppResources.EndOfValidity}: {statusCard.hatalyossag_vege}",
                                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        LineHeight = 1
                                                    };
                                                    // This branch and the badge below are mutually
                                                    // exclusive, so a card shows at most one of them.
                                                    MainCardContent.Children.Add(label);
                                                }
                                                else if (statusCard.hatalyossag_vege != null && statusCard.hatalyossag_vege == "")
                                                {

                                                    // HorizontalOptions.Start makes the grey badge only
                                                    // as wide as its text plus 10-unit side padding,
                                                    // instead of stretching across the card.
                                                    SfBorder border = new SfBorder()
                                                    {
                                                        BackgroundColor = (Color)Application.Current.Resources!["LightGrayColor"],
                                                        BorderWidth = 0,
                                                        CornerRadius = 3,
                                                        Padding = new Thickness(10, 1, 10, 1),
                                                        HorizontalOptions = LayoutOptions.Start
                                                    };
                                                    // The badge has no value part, only the localized
                                                    // Applicable text.
                                                    Label label = new Label()
                                                    {
                                                        Text = $"{AppResources.Applicable}",
                                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        LineHeight = 1
                                                    };
                                                    border.Content = label;
                                                    // The badge takes the place where the
                                                    // end-of-validity line would otherwise be.
                                                    MainCardContent.Children.Add(border);
                                                }

                                                // A 1-unit transparent spacer sits between the
                                                // name/validity lines and the detail lines.
                                                BoxView BoxView = new BoxView()
                                                {
                                                    BackgroundColor = Color.Transparent,
                                                    HeightRequest = 1,
                                                };
                                                // The spacer is always added, even when none of the
                                                // detail lines below are present.
                                                MainCardContent.Children.Add(BoxView);
                                                // The four remaining fields follow the same rule:
                                                // each is shown only when it is non-null and
                                                // non-empty, in the fixed order esedekesseg,
                                                // bejelentes, koveteles_osszege, osszeg.
                                                if (statusCard.esedekesseg != null && statusCard.esedekesseg != "" )
                                                {
                                                    Label label = new Label()
                                                    {
                                                        Text = $"{AppResources.Maturity}: {statusCard.esedekesseg}",
                                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        LineHeight = 1
                                                    };
                                                    MainCardContent.Children.Add(label);
                                                }
                                                // A value consisting only of spaces passes this
                                                // check and produces a line with an empty-looking
                                                // value.
                                                if (statusCard.bejelentes != null && statusCard.bejelentes != "" )
                                                {
                                                    Label label = new Label()
                                                    {
                                                        Text = $"{AppResources.Notification}: {statusCard.bejelentes}",
                                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        LineHeight = 1
                                                    };
                                                    MainCardContent.Children.Add(label);
                                                }
                                                // Both koveteles_osszege and osszeg can appear on
                                                // the same card, each with its own prefix.
                                                if (statusCard.koveteles_osszege != null && statusCard.koveteles_osszege != "" )
                                                {
                                                    Label label = new Label()
                                                    {
                                                        Text = $"{AppResources.AmountOfClaim}: {statusCard.koveteles_osszege}",
                                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        LineHeight = 1
                                                    };
                                                    MainCardContent.Children.Add(label);
                                                }
                                                // The amount is shown exactly as the API sends it,
                                                // with no number formatting applied here.
                                                if (statusCard.osszeg != null && statusCard.osszeg != "" )
                                                {
                                                    Label label = new Label()
                                                    {
                                                        Text = $"{AppResources.Amount}: {statusCard.osszeg}",
                                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        LineHeight = 1
                                                    };
                                                    MainCardContent.Children.Add(label);
                                                }
                                                // Details always come last on the card.
                                                if (statusCard.reszletek != null && statusCard.reszletek != "" )
                                                {
                                                    // On first load, details are shown as bare text with
                                                    // no label prefix.
                                                    Label label = new Label()
                                                    {
                                                        Text = $"{statusCard.reszletek}",
                                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                                        VerticalTextAlignment = TextAlignment.Center,
                                                        LineHeight = 1
                                                    };
                                                    MainCardContent.Children.Add(label);
                                                }

                                                // Card content goes in row 0. Row 1 stays empty.
                                                StatusBoxContainer.Children.Add(ImageContainer, 0, 0);
                                                // Grid.Children.Add(view, column, row) places the
                                                // text stack in column 1 and row 0, beside the icon.
                                                StatusBoxContainer.Children.Add(MainCardContent, 1, 0);
                                                // The grid becomes the single child of the rounded
                                                // border.
                                                StatusBoxBorder.Content = StatusBoxContainer;
                                                // Cards go into the category's own stack, not
                                                // straight into MainContent. This is what lets
                                                // LoadMoreButtonClicked insert later cards above the
                                                // button.
                                                StackLayout.Children.Add(StatusBoxBorder);
                                            }

                                            // The stack is added before the button, so the button
                                            // stays below the stack. Cards added later go into the
                                            // stack and therefore still appear above the button.
                                            MainContent.Children.Add(StackLayout);

                                            // A load-more button exists only for categories with
                                            // more than one page of ten.
                                            if (kategoria.elemek.Count > 10)
                                            {
                                                // BindingContext carries the category to the click
                                                // handler. That is the only link between a button
                                                // and its category's stack, index and elements.
                                                SfButton LoadMoreButton = new SfButton()
                                                {
                                                    Text = AppResources.LoadMore,
                                                    BindingContext = kategoria,
                                                    CornerRadius = 7,
                                                    BackgroundColor = (Color)Application.Current.Resources["HeadingTextColor"],
                                                    TextColor = Color.White,
                                                    FontFamily = Device.RuntimePlatform == "iOS" ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#",
                                                    FontSize = 18
                                                };
                                                // Each button gets exactly one subscription, and it
                                                // is attached when the button is created.
                                                LoadMoreButton.Clicked += LoadMoreButtonClicked;
                                                // The button is placed right after its category's
                                                // cards and before the spacer that separates
                                                // categories.
                                                MainContent.Children.Add(LoadMoreButton);
                                            }

                                            // A 5-unit transparent gap closes each category that
                                            // has cards. It follows the button when there is one.
                                            BoxView boxView = new BoxView()
                                            {
                                                HeightRequest = 5,
                                                BackgroundColor = Color.Transparent
                                            };
                                            // Added last, so the next category's title starts
                                            // below this spacer.
                                            MainContent.Children.Add(boxView);
                                        }
                                    }
                                }

                                // The spinner is hidden and the content revealed only after every
                                // category has been built.
                                ActivityIndicator.IsRunning = false;
                                // IsRunning and IsVisible are both cleared, so the indicator stops
                                // animating and takes up no space.
                                ActivityIndicator.IsVisible = false;
                                // MainContent becomes visible only once every category has been
                                // appended, so partially built content is never shown.
                                MainContent.IsVisible = true;
                                // This fades in from the Opacity="0" set in the XAML. IsVisible
                                // must be set true first, or the fade would not be seen.
                                MainContent.FadeTo(1);
                            }
                            catch (Exception e)
                            {
                                // A failure while building leaves the spinner running and the
                                // content hidden.
                                _dependencyContainer.LoggerClass.LogError($"Id: {Id}{Environment.NewLine}{e.StackTrace}");
                            }
                        });
                    }
                    else
                    {
                        // An unsuccessful or empty response leaves the spinner running.
                        _dependencyContainer.LoggerClass.LogError($"Cegellenorzo ERROR");
                    }
                }
                catch (Exception e)
                {
                    // Only the Id and the stack trace are logged; the exception message and type
                    // are not written.
                    _dependencyContainer.LoggerClass.LogError($"Id: {Id}{Environment.NewLine}{e.StackTrace}");
                }
            });
        }

        /// <summary>
        /// Appends the next page of up to ten cards to the category bound to the clicked button,
        /// then hides the button once every element is shown. Exceptions are logged and swallowed.
        /// </summary>
        private void LoadMoreButtonClicked(object sender, EventArgs e)
        {
            // Any exception in the handler is logged and swallowed. The click then leaves the
            // already shown cards and the button as they are.
            try
            {
                // The as cast yields null when the sender is not an SfButton. In that case the
                // next member access throws, and the catch below logs it.
                SfButton button = sender as SfButton;
                // The category comes from the BindingContext set when the button was created in
                // GetData.
                Kategoria kategoria = button.BindingContext as Kategoria;
                int index = kategoria.index;
                // Nothing is added once all elements are rendered, so a late repeat click does
                // nothing.
                if(kategoria.elemek.Count > kategoria.index)
                {
   
                    // Pages are taken from index onward. With 25 elements the first click takes
                    // GetRange(10, 10), and the second takes GetRange(20, 5).
                    foreach (KovetelesAndEgyeb statusCard in kategoria.elemek.GetRange(kategoria.index,Math.Min(10, kategoria.elemek.Count - kategoria.index)))
                    {
                        // This card builder repeats the one in GetData. Layout or field changes
                        // need to be made in both so loaded pages match the first page.
                        SfBorder StatusBoxBorder = new SfBorder()
                        {
                            BorderColor = (Color)Application.Current.Resources!["HeaderBackgroundColor"],
                            BackgroundColor = (Color)Application.Current.Resources["PageBackgroundColor"],
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            BorderWidth = 0,
                            CornerRadius = new Thickness(7, 7, 7, 7),
                            HasShadow = true,
                            Padding = new Thickness(10)
                        };
                        // Same two-column card grid as on the first page: a fixed 30-unit icon
                        // column and a star column for text.
                        Grid StatusBoxContainer = new Grid()
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand
                        };
                        StatusBoxContainer.ColumnDefinitions.Add(new ColumnDefinition()
                        {
                            Width = new GridLength(30)
                        });
                        // A default column definition is star-sized and fills the remaining width.
                        StatusBoxContainer.ColumnDefinitions.Add(new ColumnDefinition());
                        // Two equal star rows again, with only row 0 used.
                        StatusBoxContainer.RowDefinitions.Add(new RowDefinition()
                        {
                            Height = new GridLength(1, GridUnitType.Star),
                        });
                        StatusBoxContainer.RowDefinitions.Add(new RowDefinition()
                        {
                            Height = new GridLength(1, GridUnitType.Star),
                        });
                        // Fixed 30×30 holder for the icon circle, as on the first page.
                        Grid ImageContainer = new Grid()
                        {
                            WidthRequest = 30,
                            HeightRequest = 30,
                            ColumnSpacing = 0,
                            RowSpacing = 0
                        };
                        // The fixed 30-unit first row takes the container's whole requested
                        // height.
                        ImageContainer.RowDefinitions.Add(new RowDefinition()
                        {
                            Height = new GridLength(30),
                        });
                        ImageContainer.RowDefinitions.Add(new RowDefinition());

                        // A 30×30 border with radius 15 gives the circle, coloured by negativitas.
                        var BackgroundBorder = new Syncfusion.XForms.Border.SfBorder()
                        {
                            BorderColor = (Color)Application.Current.Resources!["HeaderBackgroundColor"],
                            BackgroundColor = ColoringHelper.GetColorByPozNeg(statusCard.negativitas),
                            BorderWidth = 0,
                            CornerRadius = new Thickness(15, 15, 15, 15),
                            WidthRequest = 30,
                            HeightRequest = 30,
                        };

                        // Reads the MaterialFontFamily resource into a local. The label below
                        // names its font family directly.
                        var iconFont = Application.Current.Resources["MaterialFontFamily"];

                        // The platform-dependent font choice and the negativitas-based glyph and
                        // colour match the first-page cards.
                        BackgroundBorder.Content = new Label()
                        {
                            FontFamily = Device.RuntimePlatform == "iOS" ? "Material Design Icons" : "materialdesignicons-webfont.ttf#",
                            Text = IconHelper.GetIconByPozNeg(statusCard.negativitas),
                            TextColor = ColoringHelper.GetIconTextColorByPozNeg(statusCard.negativitas),
                            FontSize = 25,
                            VerticalTextAlignment = TextAlignment.Center,
                            HorizontalTextAlignment = TextAlignment.Center,
                            WidthRequest = 30,
                            HeightRequest = 30,

                        };
                        // The circle is the only child of the image holder.
                        ImageContainer.Children.Add(BackgroundBorder);

                        // Unlike the first page, this content stack is also centred vertically.
                        StackLayout MainCardContent = new StackLayout()
                        {
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            Spacing = 0
                        };

                        // Bold name line, coloured from negativitas, always first on the card.
                        Label MainCardLabel = new Label()
                        {
                            Text = statusCard.megnevezes,
                            Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                            TextColor = ColoringHelper.GetTextColorByPozNeg(statusCard.negativitas),
                            VerticalTextAlignment = TextAlignment.Center,
                            FontAttributes = FontAttributes.Bold,
                            LineHeight = 1
                        };
                        MainCardContent.Children.Add(MainCardLabel);
                        // Disclosure line only when kozzetetel is non-null and non-empty.
                        if (statusCard.kozzetetel != null && statusCard.kozzetetel != "")
                        {
                            Label label = new Label()
                            {
                                Text = $"{AppResources.Disclosure}: {statusCard.kozzetetel}",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1
                            };
                            MainCardContent.Children.Add(label);
                        }

                        // The same three-way rule for hatalyossag_vege as on the first page: text
                        // other than "-" gives a line, empty gives the badge, and null or "-"
                        // gives nothing.
                        if (statusCard.hatalyossag_vege != null && statusCard.hatalyossag_vege != "" && statusCard.hatalyossag_vege != "-")
                        {
                            Label label = new Label()
                            {
                                Text = $"{AppResources.EndOfValidity}: {statusCard.hatalyossag_vege}",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1
                            };
                            MainCardContent.Children.Add(label);
                        }
                        else if (statusCard.hatalyossag_vege != null && statusCard.hatalyossag_vege == "")
                        {

                            // Grey badge sized to its text by HorizontalOptions.Start.
                            SfBorder border = new SfBorder()
                            {
                                BackgroundColor = (Color)Application.Current.Resources!["LightGrayColor"],
                                BorderWidth = 0,
                                CornerRadius = 3,
                                Padding = new Thickness(10, 1, 10, 1),
                                HorizontalOptions = LayoutOptions.Start
                            };
                            Label label = new Label()
                            {
                                Text = $"{AppResources.Applicable}",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1
                            };
                            // The localized Applicable label is the badge's only content.
                            border.Content = label;
                            MainCardContent.Children.Add(border);
                        }

                        // The 1-unit transparent gap always comes before the detail lines.
                        BoxView BoxView = new BoxView()
                        {
                            BackgroundColor = Color.Transparent,
                            HeightRequest = 1,
                        };
                        MainCardContent.Children.Add(BoxView);
                        // Each detail line is shown only for a non-null, non-empty value, in the
                        // same order as on the first page.
                        if (statusCard.esedekesseg != null && statusCard.esedekesseg != "")
                        {
                            Label label = new Label()
                            {
                                Text = $"{AppResources.Maturity}: {statusCard.esedekesseg}",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1
                            };
                            MainCardContent.Children.Add(label);
                        }
                        // The notification line follows maturity.
                        if (statusCard.bejelentes != null && statusCard.bejelentes != "")
                        {
                            Label label = new Label()
                            {
                                Text = $"{AppResources.Notification}: {statusCard.bejelentes}",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1
                            };
                            MainCardContent.Children.Add(label);
                        }
                        // The claim amount and the plain amount are independent, so both may show.
                        if (statusCard.koveteles_osszege != null && statusCard.koveteles_osszege != "")
                        {
                            Label label = new Label()
                            {
                                Text = $"{AppResources.AmountOfClaim}: {statusCard.koveteles_osszege}",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1
                            };
                            MainCardContent.Children.Add(label);
                        }
                        // The amount is shown unformatted, as received.
                        if (statusCard.osszeg != null && statusCard.osszeg != "")
                        {
                            Label label = new Label()
                            {
                                Text = $"{AppResources.Amount}: {statusCard.osszeg}",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1
                            };
                            MainCardContent.Children.Add(label);
                        }
                        // This is the one line whose text differs between the first page and later
                        // pages.
                        if (statusCard.reszletek != null && statusCard.reszletek != "")
                        {
                            // Loaded pages prefix details with the Details label.
                            Label label = new Label()
                            {
                                Text = $"{AppResources.Details}: {statusCard.reszletek}",
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                LineHeight = 1
                            };
                            MainCardContent.Children.Add(label);
                        }

                        // Icon in column 0 and text in column 1, both in row 0.
                        StatusBoxContainer.Children.Add(ImageContainer, 0, 0);
                        StatusBoxContainer.Children.Add(MainCardContent, 1, 0);
                        // The grid becomes the content of the card border.
                        StatusBoxBorder.Content = StatusBoxContainer;
                        // Cards go into the stack stored on the category, so they appear above the
                        // button.
                        kategoria.ViewLayout.Children.Add(StatusBoxBorder);
                    }

                    // index advances by the count actually added. With 25 elements it goes 10 → 20
                    // → 25.
                    kategoria.index += Math.Min(10, kategoria.elemek.Count - kategoria.index);
                    // Because the step is capped at the remaining count, index ends up exactly
                    // equal to Count on the last page, and this check then hides the button.
                    if (kategoria.index >= kategoria.elemek.Count)
                    {
                        // At 25 of 25 the button is hidden. It is only hidden, not removed, and
                        // its handler stays attached.
                        button.IsVisible = false;
                    }

                }


            }
            catch (Exception ex)
            {
                // Prefixed with "LoadMore exception" so these entries can be told apart from fetch
                // and build errors for the same Id.
                _dependencyContainer.LoggerClass.LogError($"LoadMore exception Id: {Id}{Environment.NewLine}{ex.StackTrace}");
            }
        }
    }
}
