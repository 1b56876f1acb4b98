/*
 * Fetches an incorporation history for one firm id off the UI thread and renders each of its
 * sections (rovatok) as an Expander in MainContent. Each section's rows (alrovatok) are added ten
 * at a time, with a load-more button for the rest. The constructor starts the fetch; GetData
 * caches the valid response in RovatList and hands it to ReloadPage, which rebuilds the whole view
 * on the main thread. The same rebuild runs again on a "ReloadPage" message or an orientation
 * change. Before an orientation rebuild, the StyleIds of open expanders are saved in
 * ExpandersToExpand so those sections reopen.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegkivonat : ContentView
    {
        /// <summary>
        /// Supplies the API client used by GetData and the logger that every catch block writes to.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        private Page page;
        /// <summary>
        /// Holds the most recently constructed instance; each constructor call overwrites it.
        /// </summary>
        public static Cegkivonat myCegkivonatPage;

        /// <summary>
        /// Last response that passed the validity check. Later rebuilds reuse it without another
        /// API call, so it stays null until GetData succeeds.
        /// </summary>
        public ApiResponse<HistoryResponse> RovatList;
        /// <summary>
        /// Firm id sent in the HistoryRequest and included in every logged error.
        /// </summary>
        private string Id = "";

        /// <summary>
        /// Set once the view gains a parent; until then OrientationChanged does nothing.
        /// </summary>
        private bool pageLoaded = false;

        /// <summary>
        /// Row ids, as strings, of the sections that should start expanded on the next rebuild.
        /// They are matched against each Expander's StyleId.
        /// </summary>
        private List<string> ExpandersToExpand;

        /// <summary>
        /// Stores the dependencies, records the screen in analytics, and registers this instance
        /// for messages. It then sends MainContent to the company page and starts the asynchronous
        /// load without waiting for it.
        /// </summary>
        public Cegkivonat(DependencyContainer dependencyContainer, Page p, string id)
        {
            _dependencyContainer = dependencyContainer;
            Id = id;
            page = p;
            Logic.Firebase.Analytics.SetCurrentScreen("Cégkivonat");
            Logic.Firebase.Analytics.LogEvent("PageLoaded");
            myCegkivonatPage = this;
            // InitializeComponent must run before MainContent is used in the Send call below and
            // before any rebuild touches it.
            InitializeComponent();
            RegisterMessages();
            // Must exist before GetData's rebuild reads it, otherwise Contains would be called on
            // null.
            ExpandersToExpand = new List<string>();
            MessagingCenter.Send(CompanyPage.myCompanyPage, "SetAccordion", MainContent);
            GetData();
        }

        /// <summary>
        /// Unsubscribing before subscribing keeps a repeated call from registering this instance's
        /// handler twice. The handler ignores the message argument and always rebuilds from the
        /// cached RovatList.
        /// </summary>
        private void RegisterMessages()
        {
            //ReloadPage if it receives the ReloadPage message
            MessagingCenter.Unsubscribe<Cegkivonat, CegtortenetCegkivonatBaseViewModel>(this, "ReloadPage");

            MessagingCenter.Subscribe<Cegkivonat, CegtortenetCegkivonatBaseViewModel>(this, "ReloadPage", (sender, arg) =>
            {
                ReloadPage(RovatList);
            });
        }

        /// <summary>
        /// When the view is detached (Parent becomes null) the message subscription is dropped.
        /// When it is attached, the page counts as loaded.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();

            if (Parent == null) MessagingCenter.Unsubscribe<Cegkivonat, CegtortenetCegkivonatBaseViewModel>(this, "ReloadPage");
            else pageLoaded = true;
        }

        /// <summary>
        /// Before the rebuild, records which expanders are open. ReloadPage creates new Expander
        /// objects, and this list is the only way their open state survives.
        /// </summary>
        public void OrientationChanged()
        {
            //If the page is not loaded, don't change orientation
            if (!pageLoaded) return;

            // A fresh list each time, so sections closed since the last rebuild are not reopened.
            ExpandersToExpand = new List<string>();
            foreach (View child in MainContent.Children)
            {
                if (child is Expander)
                {
                    Expander current = child as Expander;
                    if (current.IsExpanded) ExpandersToExpand.Add(current.StyleId);
                }
            }
            ReloadPage(RovatList);
        }

        /// <summary>
        /// Runs the API call through Task.Factory.StartNew so the request starts off the UI thread.
        /// Any exception is caught and logged with the firm id.
        /// </summary>
        private async void GetData()
        {
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    ApiResponse<HistoryResponse> response = await _dependencyContainer.Client.Incorporation(new HistoryRequest()
                    {
                        firmId = Id
                    });

                    // A failed call or an empty body is only logged. The activity indicator is
                    // left as it is and no rebuild happens.
                    if (response.WasSuccessful && response.Response != null)
                    {
                        // ValidResponseChecker receives the indicator along with the valid flag
                        // and text. The cache and the settings view model are filled only when it
                        // returns true.
                        if (ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                        {
                            RovatList = response;
                            // Registers the sections with the shared settings view model, whose
                            // Rovats entries ReloadPage later checks to decide what to hide.
                            Cegkivonat_settings.viewModel.AddRovats(response.Response.rovatok);
                            ReloadPage(response);
                        }
                    }
                    else
                    {
                        _dependencyContainer.LoggerClass.LogError("Incorporation (Cegkivonat) api call ERROR");
                    }
                }
                catch (Exception ex)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Clears MainContent and rebuilds it on the main thread. Sections are processed in order
        /// with a 1-based index. Any section that has a settings entry whose Selected is false is
        /// skipped, but a subtitle at its index is still inserted, hidden. Every other section
        /// first reveals the last pending subtitle and then gets its expander. For example, with
        /// subtitle index 2 and section 3 deselected, the label after section 2 stays hidden until
        /// section 4 is shown.
        /// </summary>
        private void ReloadPage(ApiResponse<HistoryResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    MainContent.Children.Clear();
                    // Runs the validity check again, because this method is also reached through
                    // messages and orientation changes, not only through GetData.
                    if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator)) return;

                    if (response.Response.rovatok != null && response.Response.rovatok.Count > 0)
                    {
                        // A placeholder that is never added to MainContent, so setting IsVisible
                        // on it before any real subtitle exists has no visible effect.
                        Label pendingSubtitleLabel = new Label();
                        int rovatIndex = 0;
                        foreach (Rovat rovat in response.Response.rovatok)
                        {
                            rovatIndex++;
                            // A section with no entry in the settings view model is treated like a
                            // selected one and shown.
                            SelectedRovatsModel selectedRovat = Cegkivonat_settings.viewModel.Rovats.FirstOrDefault(r => r.Id == rovat.rowid);
                            if (selectedRovat != null && !selectedRovat.Selected)
                            {
                                if (response.Response.subtitles != null)
                                {
                                    // A subtitle whose index equals a section's 1-based position
                                    // is placed directly after that section. Here the section
                                    // itself is hidden, so the label is still added but stays
                                    // invisible.
                                    SubTitle subtitle = response.Response.subtitles.FirstOrDefault(X => X.index == rovatIndex);
                                    if (subtitle != null)
                                    {
                                        Label label = new Label()
                                        {
                                            Text = subtitle.text,
                                        };
                                        label.Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"];
                                        label.VerticalTextAlignment = TextAlignment.Center;
                                        label.Margin = new Thickness(20, 10, 0, 10);
                                        // Starts hidden and becomes visible only when a later
                                        // section is displayed, so a subtitle followed only by
                                        // deselected sections never shows.
                                        label.IsVisible = false;
                                        pendingSubtitleLabel = label;
                                        MainContent.Children.Add(label);
                                    }
                                }
                            }
                            else
                            {
                                pendingSubtitleLabel.IsVisible = true;
                                // StyleId carries the row id so OrientationChanged and
                                // LoadMoreButtonClicked can find this expander again. IsExpanded
                                // restores the state saved before the rebuild.
                                Expander expander = new Expander() { StyleId = rovat.rowid.ToString(), IsExpanded = ExpandersToExpand.Contains(rovat.rowid.ToString()) };

                                // Column 0 takes the remaining width and column 1 is a fixed 30
                                // units for the state icons.
                                Grid headerGrid = new Grid();
                                headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                                headerGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(30) });

                                // Produces text such as "3. Title" when the section has an id, or
                                // just the title when it does not.
                                Label heading = new Label()
                                {
                                    Text = (rovat.id != null ? rovat.id + ". " : "") + rovat.title,
                                };
                                heading.Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"];
                                // The heading spans both columns, and the 30-unit right margin
                                // keeps its text clear of the icon column.
                                heading.Margin = new Thickness(20, 3, 30, 3);
                                heading.MaxLines = 10;
                                heading.HorizontalOptions = LayoutOptions.Start;
                                heading.VerticalTextAlignment = TextAlignment.Center;
                                headerGrid.Children.Add(heading, 0, 0);
                                Grid.SetColumnSpan(heading, 2);

                                // Bound to the expander itself, so its IsVisible follows the
                                // expander's IsExpanded through the binding below.
                                Label expandedIcon = new Label()
                                {
                                    BindingContext = expander,
                                    FontFamily = Device.RuntimePlatform == Device.iOS ? "Material Design Icons" : "materialdesignicons-webfont.ttf#",
                                    Text = "\uF143",
                                    TextColor = (Color)Application.Current.Resources["HeadingTextColor"],
                                    VerticalOptions = LayoutOptions.Center,
                                    VerticalTextAlignment = TextAlignment.Center,
                                    FontSize = 25,
                                };
                                expandedIcon.SetBinding(IsVisibleProperty, "IsExpanded");
                                headerGrid.Children.Add(expandedIcon, 1, 0);

                                Label collapsedIcon = new Label()
                                {
                                    BindingContext = expander,
                                    FontFamily = Device.RuntimePlatform == Device.iOS ? "Material Design Icons" : "materialdesignicons-webfont.ttf#",
                                    Text = "\uF140",
                                    TextColor = (Color)Application.Current.Resources["HeadingTextColor"],
                                    VerticalOptions = LayoutOptions.Center,
                                    VerticalTextAlignment = TextAlignment.Center,
                                    FontSize = 25,
                                };
                                collapsedIcon.SetBinding(IsVisibleProperty, "IsExpanded");
                                // This trigger sets collapsedIcon visible while the panel is collapsed,
                                // so it covers the collapsed state.
                                DataTrigger dataTrigger = new DataTrigger(typeof(Label))
                                {
                                    Binding = new Binding()
                                    {
                                        Source = expander,
                                        Path = "IsExpanded"
                                    },
                                    Value = false,
                                };

                                Xamarin.Forms.Setter visiblitySetter = new Xamarin.Forms.Setter() { Property = Label.IsVisibleProperty, Value = true };
                                dataTrigger.Setters.Add(visiblitySetter);
                                collapsedIcon.Triggers.Add(dataTrigger);
                                headerGrid.Children.Add(collapsedIcon, 1, 0);

                                expander.Header = headerGrid;
                                // An expander is added only for sections with at least one row. A
                                // section without rows still reveals the pending subtitle above
                                // and can add its own.
                                if (rovat.alrovatok != null && rovat.alrovatok.Count > 0)
                                {
                                    //Content of the expander
                                    StackLayout contentStackLayout = new StackLayout()
                                    {
                                        Spacing = 0,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                    };

                                    StackLayout alRovatContainer = new StackLayout()
                                    {
                                        Spacing = 0,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                    };

                                    // The row container and the count of rows rendered so far are
                                    // stored on the Rovat, and the load-more handler reads both.
                                    // Because the Rovat objects come from the cached response,
                                    // each rebuild resets paging to the first page.
                                    rovat.ViewLayout = alRovatContainer;
                                    rovat.index = 10;
                                    if (rovat.alrovatok.Count > 0)
                                    {
                                        int i = 0;
                                        // Renders at most the first ten rows. Before each row,
                                        // AddSubtitleToAlrovat inserts any section subtitle whose
                                        // 0-based index matches that row's position.
                                        foreach (Alrovat sor in rovat.alrovatok.GetRange(0, Math.Min(10, rovat.alrovatok.Count)))
                                        {
                                            AddSubtitleToAlrovat(rovat, alRovatContainer, i);
                                            i++;
                                            AddAlrovat(sor, rovat, alRovatContainer);
                                        }
                                    }
                                    contentStackLayout.Children.Add(alRovatContainer);
                                    // The button exists only when rows remain beyond the first
                                    // ten. Its BindingContext is the Rovat, so the shared click
                                    // handler knows which section to extend.
                                    if (rovat.alrovatok.Count > 10)
                                    {
                                        SfButton button = new SfButton()
                                        {
                                            BindingContext = rovat,
                                            Text = AppResources.LoadMore,
                                            BackgroundColor = (Color)Application.Current.Resources["HeadingTextColor"],
                                            TextColor = Color.White,
                                            FontSize = 18,
                                            FontFamily = Device.RuntimePlatform == Device.iOS ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#",
                                        };
                                        button.Clicked += LoadMoreButtonClicked;
                                        contentStackLayout.Children.Add(button);
                                    }
                                    expander.Content = contentStackLayout;
                                    MainContent.Children.Add(expander);
                                }

                                // Same subtitle lookup as in the hidden branch; the label goes
                                // after this section's expander and waits for a later shown
                                // section.
                                if (response.Response.subtitles != null)
                                {
                                    SubTitle subtitle = response.Response.subtitles.FirstOrDefault(X => X.index == rovatIndex);
                                    if (subtitle != null)
                                    {
                                        Label label = new Label()
                                        {
                                            Text = subtitle.text,
                                        };
                                        label.Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"];
                                        label.VerticalTextAlignment = TextAlignment.Center;
                                        label.Margin = new Thickness(20, 10, 0, 10);
                                        label.IsVisible = false;
                                        pendingSubtitleLabel = label;
                                        MainContent.Children.Add(label);
                                    }
                                }
                            }
                        }
                    }

                    // Hides the indicator and fades MainContent in after the rebuild. A section
                    // list that is null or empty still reaches these lines, leaving MainContent
                    // empty.
                    ActivityIndicator.IsRunning = false;
                    ActivityIndicator.IsVisible = false;
                    MainContent.IsVisible = true;
                    MainContent.FadeTo(1, 250);
                }
                catch (Exception ex)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Appends the next batch of up to ten rows to the section's stored container, continuing
        /// the 0-based subtitle numbering from rovat.index. With 25 rows, the first click adds rows
        /// 10–19 and sets index to 20. The second adds rows 20–24, sets index to 25 and hides the
        /// button.
        /// </summary>
        private void LoadMoreButtonClicked(object sender, EventArgs e)
        {
            try
            {
                SfButton button = sender as SfButton;
                Rovat rovat = button.BindingContext as Rovat;

                if (rovat.alrovatok.Count > rovat.index)
                {
                    int i = rovat.index;
                    foreach (Alrovat sor in rovat.alrovatok.GetRange(rovat.index, Math.Min(10, rovat.alrovatok.Count - rovat.index)))
                    {
                        AddSubtitleToAlrovat(rovat, rovat.ViewLayout, i);
                        i++;
                        AddAlrovat(sor, rovat, rovat.ViewLayout);
                    }
                    // Advances by the number of rows just added, so index never exceeds the row
                    // count.
                    rovat.index = rovat.index + Math.Min(10, rovat.alrovatok.Count - rovat.index);
                    if (rovat.index >= rovat.alrovatok.Count)
                    {
                        button.IsVisible = false;
                    }
                }

                // The expander does not grow by itself when content is added after layout, so the
                // one whose StyleId matches this section's row id is asked to re-measure.
                foreach (View child in MainContent.Children)
                {
                    if (child is Expander)
                    {
                        Expander expander = (child as Expander);
                        if (expander.StyleId.Equals(rovat.rowid.ToString()))
                        {
                            expander.ForceUpdateSize();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds one row as a two-column grid: an Auto-width label with the combined id, and a
        /// Star-width stack of the row's blocks, appended to the given container. Only grid row 0
        /// is filled.
        /// </summary>
        private void AddAlrovat(Alrovat alrovat, Rovat rovat, StackLayout contentStackLayout)
        {
            //AlRovat Content
            Grid alRovatGrid = new Grid()
            {
                BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
                Padding = new Thickness(20, 0, 20, 10),
                ColumnSpacing = 0,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            //Row definitions
            alRovatGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
            alRovatGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });

            //Column definitions
            alRovatGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });
            alRovatGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            // For a section id "5" and row id "3" this yields "5/3   ". When the row has no id,
            // the label is a single space plus padding. The three trailing spaces keep the block
            // column from touching the label.
            string text = rovat.id;
            if (alrovat.id != null && alrovat.id != "")
            {
                text += "/" + alrovat.id;
            }
            else
            {
                text = " ";
            }
            text += "   ";
            Label label = new Label()
            {
                Text = text,
            };
            label.Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"];
            label.Margin = new Thickness(0, 5, 0, 5);
            alRovatGrid.Children.Add(label, 0, 0);

            if (alrovat.blocks != null && alrovat.blocks.Count > 0)
            {
                StackLayout blocksStack = new StackLayout()
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 5, 0, 5)
                };
                // The isFirst flag is true only for the first block, so AddBlockToLayout can lay
                // out the first block of a row differently from the rest.
                bool isFirst = true;
                foreach (Blokk blokk in alrovat.blocks)
                {
                    AddBlockToLayout.AddBlock(blokk, blocksStack, isFirst, Cegkivonat_settings.viewModel, rovat.rowid);
                    isFirst = false;
                }
                alRovatGrid.Children.Add(blocksStack, 1, 0);
            }

            contentStackLayout.Children.Add(alRovatGrid);
        }

        /// <summary>
        /// Adds the section-level subtitle whose index equals i, if there is one, before the row at
        /// that position. It is indented 40 units and uses the detail text color, so it reads as
        /// subordinate to the top-level subtitles.
        /// </summary>
        private void AddSubtitleToAlrovat(Rovat rovat, StackLayout contentStackLayout, int i)
        {
            if (rovat.subtitles != null)
            {
                SubTitle subtitle = rovat.subtitles.FirstOrDefault(X => X.index == i);
                if (subtitle != null)
                {
                    Label subtitleLabel = new Label()
                    {
                        Text = subtitle.text,
                    };
                    subtitleLabel.Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"];
                    subtitleLabel.TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"];
                    subtitleLabel.VerticalTextAlignment = TextAlignment.Center;
                    subtitleLabel.Margin = new Thickness(40, 10, 0, 10);
                    contentStackLayout.Children.Add(subtitleLabel);
                }
            }
        }
    }
}
