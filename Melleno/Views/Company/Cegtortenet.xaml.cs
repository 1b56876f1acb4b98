/*
 * Builds a list of collapsible firm-history sections from an API response and keeps it in step
 * with which sections the settings view model marks as hidden. The constructor starts GetData,
 * which fetches the history for Id on a background task, caches the response in RovatList,
 * registers its sections with Cegtortenet_settings.viewModel and calls ReloadPage. ReloadPage runs
 * its work on the main thread, clears MainContent and rebuilds each shown section that has
 * subsections as an Expander holding its first ten subsections. LoadMoreButtonClicked appends
 * further pages of ten to a section's stored layout. A "ReloadPage" message or an orientation
 * change rebuilds from the cached response, and an orientation change first records which
 * expanders were open so they reopen.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Syncfusion.XForms.Buttons;
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using Melleno.Logic.Firebase;
using Expander = Xamarin.CommunityToolkit.UI.Views.Expander;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegtortenet : ContentView
    {
        /// <summary>
        /// Supplies the API client used by GetData and the logger that every catch block writes to.
        /// </summary>
        DependencyContainer _dependencyContainer;
        /// <summary>
        /// Firm identifier sent in the history request and prefixed to each logged stack trace.
        /// </summary>
        private string Id = "";
        private Page page;
        /// <summary>
        /// Holds the most recently constructed instance; each new view overwrites it.
        /// </summary>
        public static Cegtortenet myCegtortenetPage;
        /// <summary>
        /// Last successful history response, kept so later rebuilds can reuse it without fetching
        /// again.
        /// </summary>
        public ApiResponse<HistoryResponse> RovatList;
        /// <summary>
        /// Set once the view is attached to a parent; until then OrientationChanged does nothing.
        /// </summary>
        bool pageLoaded = false;
        /// <summary>
        /// StyleIds (section rowid strings) of expanders that ReloadPage should create already
        /// expanded.
        /// </summary>
        List<string> ExpandersToExpand;

        /// <summary>
        /// The order matters: MainContent exists only after InitializeComponent, and
        /// ExpandersToExpand must exist before GetData, because ReloadPage reads it when the data
        /// arrives.
        /// </summary>
        public Cegtortenet(DependencyContainer dependencyContainer, Page p, string id)
        {
            _dependencyContainer = dependencyContainer;
            Id = id;
            page = p;
            Analytics.SetCurrentScreen("Cégtörténet");
            Analytics.LogEvent("PageLoaded");
            myCegtortenetPage = this;
            InitializeComponent();
            // Hands this view's MainContent to the company page through MessagingCenter, using the
            // static company page instance as sender.
            MessagingCenter.Send(CompanyPage.myCompanyPage, "SetAccordion", MainContent);
            RegisterMessages();
            ExpandersToExpand = new List<string>();
            GetData();
        }

        /// <summary>
        /// Unsubscribing first keeps a second call from adding a duplicate handler, which would
        /// rebuild the page twice per message.
        /// </summary>
        private void RegisterMessages()
        {
            MessagingCenter.Unsubscribe<Cegtortenet, CegtortenetCegkivonatBaseViewModel>(this, "ReloadPage");
            // Only messages sent with a Cegtortenet sender and a
            // CegtortenetCegkivonatBaseViewModel argument reach this handler; the argument is
            // ignored, and the page is rebuilt from the cached RovatList.
            MessagingCenter.Subscribe<Cegtortenet, CegtortenetCegkivonatBaseViewModel>(this, "ReloadPage", (sender, arg) =>
            {
                ReloadPage(RovatList);

            });
        }

        /// <summary>
        /// Attaching marks the view as loaded; detaching drops the "ReloadPage" subscription so the
        /// messaging center stops calling this instance.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (Parent != null)
            {
                pageLoaded = true;
            }
            else
            {
                MessagingCenter.Unsubscribe<Cegtortenet, CegtortenetCegkivonatBaseViewModel>(this, "ReloadPage");
            }
        }

        /// <summary>
        /// Records which sections are open before rebuilding, because ReloadPage clears MainContent
        /// and creates new Expander objects that would otherwise all start collapsed.
        /// </summary>
        public void OrientationChanged()
        {
            if (!pageLoaded)
                return;
            ExpandersToExpand = new List<string>();
            foreach (var expander in MainContent.Children)
            {
                // MainContent also holds subtitle labels, so only Expander children are inspected.
                if (expander is Expander)
                {
                    var myExpander = (expander as Expander);
                    if (myExpander.IsExpanded)
                    {
                        ExpandersToExpand.Add(myExpander.StyleId);
                    }
                }
            }

            // ReloadPage matches the recorded StyleIds against each section's rowid to restore the
            // expanded state.
            ReloadPage(RovatList);
        }

        private async void GetData()
        {
            
                // The request runs on a thread-pool task; UI changes happen only inside
                // ReloadPage, which marshals them to the main thread.
                await Task.Factory.StartNew(async () =>
                {
                    try
                    {
                        var response = await _dependencyContainer.Client.History(new HistoryRequest
                        {
                            firmId = Id,
                        });

                        if (response.WasSuccessful && response.Response != null)
                        {
                            // When ValidResponseChecker.Check returns false, nothing is cached or
                            // rendered.
                            if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                                return;
                            // Cached before rendering so later orientation changes and reload
                            // messages can rebuild from it.
                            RovatList = response;
                            // The sections are registered with the settings view model first,
                            // because ReloadPage looks each one up there to decide whether it is
                            // hidden.
                            Cegtortenet_settings.viewModel.AddRovats(response.Response.rovatok);
                            ReloadPage(response);
                        }
                        else
                        {
                            // An unsuccessful call or an empty payload is only logged; the view is
                            // not rebuilt.
                            _dependencyContainer.LoggerClass.LogError("History (Cegtörténet) api call ERROR");
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                    }
                });
            
        }

        private void ReloadPage(ApiResponse<HistoryResponse> response)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Clearing first means each call rebuilds the whole list; the validity check
                    // below can leave it empty.
                    MainContent.Children.Clear();
                    if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                        return;
                    if (response.Response.rovatok != null && response.Response.rovatok.Count > 0)
                    {
                        Label pendingSubtitleLabel = new Label();
                        // One-based position of the current section, matched against the index of
                        // the response-level subtitles.
                        int rovatIndex = 0;
                        foreach (var rovat in response.Response.rovatok)
                        {
                            rovatIndex++;
                            // A section is skipped only when the settings model has it and it is
                            // not Selected; a section the model does not know is still shown.
                            SelectedRovatsModel selectedRovat = Cegtortenet_settings.viewModel.Rovats.FirstOrDefault(r => r.Id == rovat.rowid);
                            if (selectedRovat != null && !selectedRovat.Selected)
                            {
                                // A subtitle whose index equals this position is still added,
                                // hidden, so that a later shown section can reveal it. Example:
                                // with a subtitle at index 2, it is added after section 2 and
                                // becomes visible when section 3 is shown; if section 3 is hidden
                                // too, a subtitle at index 3 takes over as the pending label and
                                // the first one stays hidden.
                                if (response.Response.subtitles != null)
                                {
                                    var subtitle = response.Response.subtitles.FirstOrDefault(X => X.index == rovatIndex);
                                    if (subtitle != null)
                                    {
                                        var subtitleLabel = new Label
                                        {
                                            Text = subtitle.text,
                                            Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                                            VerticalTextAlignment = TextAlignment.Center,
                                            Margin = new Thickness(20, 10, 0, 10),
                                            IsVisible = false,
                                        };
                                        pendingSubtitleLabel = subtitleLabel;
                                        MainContent.Children.Add(subtitleLabel);
                                    }
                                }
                            }
                            else
                            {
                                // Subtitle labels are created invisible and shown only here, so a
                                // subtitle appears only when a later section is actually shown.
                                // pendingSubtitleLabel starts as a detached Label, so this is harmless before
                                // any subtitle exists.
                                pendingSubtitleLabel.IsVisible = true;
                 
                                // StyleId carries the rowid so OrientationChanged and
                                // LoadMoreButtonClicked can find this expander again.
                                Expander expander = new Expander() { StyleId = rovat.rowid.ToString(), IsExpanded = ExpandersToExpand.Contains(rovat.rowid.ToString()) };


                                // A star column for the title and a fixed 30-unit column for the
                                // state icon.
                                Grid myGrid = new Grid();
                                myGrid.ColumnDefinitions.Add(new ColumnDefinition()
                                {
                                    Width = new GridLength(1, GridUnitType.Star)
                                });
                                myGrid.ColumnDefinitions.Add(new ColumnDefinition()
                                {
                                    Width = new GridLength(30)
                                });
                                var cim = new Label()
                                {
                                    Text = (rovat.id == null ? "" : rovat.id + ". ") + rovat.title,
                                    Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                                    Margin = new Thickness(20, 3, 30, 3),
                                    MaxLines = 10,
                                    HorizontalOptions = LayoutOptions.Start,
                                    VerticalTextAlignment = TextAlignment.Center
                                };
                                myGrid.Children.Add(cim,0,0);
                                // The title spans both columns, and its right margin of 30 keeps
                                // its text clear of the icon column.
                                Grid.SetColumnSpan(cim, 2);

                                Label expandedIcon = new Label()
                                {
                                    BindingContext = expander,
                                    FontFamily = Device.RuntimePlatform == "iOS" ? "Material Design Icons" : "materialdesignicons-webfont.ttf#",
                                    Text = "\uF143",
                                    TextColor = (Color)Application.Current.Resources["HeadingTextColor"],
                                    VerticalOptions = LayoutOptions.Center,
                                    VerticalTextAlignment = TextAlignment.Center,
                                    FontSize = 25
                                };

                                // The expanded icon shows exactly while its expander's IsExpanded
                                // is true.
                                expandedIcon.SetBinding(IsVisibleProperty, "IsExpanded");
                                myGrid.Children.Add(expandedIcon, 1, 0);

                                Label collapsedIcon = new Label()
                                {
                                    BindingContext = expander,
                                    FontFamily = Device.RuntimePlatform == "iOS" ? "Material Design Icons" : "materialdesignicons-webfont.ttf#",
                                    Text = "\uF140",
                                    TextColor = (Color)Application.Current.Resources["HeadingTextColor"],
                                    VerticalOptions = LayoutOptions.Center,
                                    VerticalTextAlignment = TextAlignment.Center,
                                    FontSize = 25
                                };

                                collapsedIcon.SetBinding(IsVisibleProperty, "IsExpanded");

                                // While the expander is collapsed, this trigger sets the collapsed
                                // icon's IsVisible to true.
                                DataTrigger onCollapsedTrigger = new DataTrigger(typeof(Label))
                                {
                                    Binding = new Binding
                                    {
                                        Source = expander,
                                        Path = "IsExpanded"
                                    },
                                    Value = false
                                };

                                onCollapsedTrigger.Setters.Add(new Setter()
                                {
                                    Property = IsVisibleProperty,
                                    Value = true
                                });

                                collapsedIcon.Triggers.Add(onCollapsedTrigger);
                                myGrid.Children.Add(collapsedIcon, 1, 0);

                                expander.Header = myGrid;

                                // The expander is added to MainContent only when the section has
                                // subsections.
                                if (rovat.alrovatok != null && rovat.alrovatok.Count > 0)
                                {
                                    // The outer layout holds the subsection rows and, below them,
                                    // the optional load-more button.
                                    var rovatLayout = new StackLayout
                                    {
                                        Spacing = 0,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                    };

                                    var contentStackLayout = new StackLayout
                                    {
                                        Spacing = 0,
                                        VerticalOptions = LayoutOptions.FillAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
                                    };

                                    // Stored on the section so LoadMoreButtonClicked can append
                                    // rows to this same layout later.
                                    rovat.ViewLayout = contentStackLayout;
                                    // Counts the subsections rendered so far, starting with the
                                    // first page of ten; every rebuild resets it, so a rebuilt
                                    // section shows only its first ten again.
                                    rovat.index = 10;
                                    if (rovat.alrovatok.Count > 0)
                                    {
                                        int i = 0;
                                        // Renders at most the first ten subsections, e.g. 4 of 4
                                        // or 10 of 25.
                                        foreach (Alrovat alrovat in rovat.alrovatok.GetRange(0, Math.Min(rovat.index, rovat.alrovatok.Count)))
                                        {
                                            // The zero-based counter puts a subtitle whose index
                                            // is i just above subsection i.
                                            AddSubtitleToAlrovat(rovat, contentStackLayout, i);
                                            i++;
                                            AddAlrovat(alrovat, rovat, contentStackLayout);
                                        }
                                    }
                                    rovatLayout.Children.Add(contentStackLayout);

                                    // The button appears only when more than the first page
                                    // exists.
                                    if (rovat.alrovatok.Count > 10)
                                    {
                                        // The section is the button's binding context so the click
                                        // handler can tell which section to extend.
                                        SfButton button = new SfButton
                                        {
                                            BindingContext = rovat,
                                            Text = Resx.AppResources.LoadMore,
                                            BackgroundColor = (Color)Application.Current.Resources["HeadingTextColor"],
                                            TextColor = Color.White,
                                            FontSize = 18,
                                            FontFamily = Device.RuntimePlatform == "iOS" ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#",
                                        };
                                        button.Clicked += LoadMoreButtonClicked;
                                        rovatLayout.Children.Add(button);

                                    }

                                    expander.Content = rovatLayout;
                                    MainContent.Children.Add(expander);
                                }
                                // The subtitle for this position is added hidden after the
                                // section; the next shown section reveals it.
                                if (response.Response.subtitles != null)
                                {

                                    var subtitle = response.Response.subtitles.FirstOrDefault(X => X.index == rovatIndex);
                                    if (subtitle != null)
                                    {
                                        var subtitleLabel = new Label
                                        {
                                            Text = subtitle.text,
                                            Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                                            VerticalTextAlignment = TextAlignment.Center,
                                            Margin = new Thickness(20, 10, 0, 10),
                                            IsVisible = false,
                                        };
                                        pendingSubtitleLabel = subtitleLabel;
                                        MainContent.Children.Add(subtitleLabel);
                                    }
                                }
                            }
                        }
                    }
                    // Reached also when the response has no sections, so the spinner stops and the
                    // empty content fades in.
                    ActivityIndicator.IsRunning = false;
                    ActivityIndicator.IsVisible = false;
                    MainContent.IsVisible = true;
                    MainContent.FadeTo(1, 250);

                }catch (Exception ex)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                }
            });
        }

        /// <summary>
        /// Appends the next page of up to ten subsections. Example with 25: the first click renders
        /// items 10 to 19 and sets index to 20; the second renders 20 to 24, sets index to 25 and
        /// hides the button.
        /// </summary>
        private void LoadMoreButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var btn = sender as SfButton;
                Rovat rovat = btn.BindingContext as Rovat;
                if (rovat.alrovatok.Count > rovat.index)
                {
                    int i = rovat.index;
                    // The counter continues from index, so subsection subtitles keep the same
                    // numbering as in the first page.
                    foreach (Alrovat alrovat in rovat.alrovatok.GetRange(rovat.index, Math.Min(10, rovat.alrovatok.Count - rovat.index)))
                    {
                        AddSubtitleToAlrovat(rovat, rovat.ViewLayout, i);
                        i++;
                        AddAlrovat(alrovat, rovat, rovat.ViewLayout);
                    }
                    rovat.index += Math.Min(10, rovat.alrovatok.Count - rovat.index);
                    // Once every subsection is rendered, the button is hidden.
                    if (rovat.index >= rovat.alrovatok.Count)
                        btn.IsVisible = false;

                }
                // The expander whose StyleId matches the section's rowid is resized so its open
                // content fits the newly added rows.
                foreach (var expander in MainContent.Children)
                {
                    if (expander is Expander)
                    {
                        var myExpander = (expander as Expander);
                        if (myExpander.StyleId.Equals(rovat.rowid.ToString()))
                        {
                            myExpander.ForceUpdateSize();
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
        /// Builds one subsection row: a number label in the auto-width column and the subsection's
        /// blocks in the star column, then appends the row to the given layout.
        /// </summary>
        private void AddAlrovat(Alrovat alrovat, Rovat rovat, StackLayout contentStackLayout)
        {

            Grid grid = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["HeaderBackgroundColor"],
                Padding = new Thickness(20, 0, 20, 10),
                ColumnSpacing = 0,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(1, GridUnitType.Auto)
            });
            grid.RowDefinitions.Add(new RowDefinition
            {
                Height = new GridLength(1, GridUnitType.Auto)
            });
            grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Auto)
            });
            grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star)
            });

            // Combines section and subsection numbers, e.g. "3" and "2" give "3/2".
            string rovatSzam = rovat.id;
            if (alrovat.id != null && alrovat.id != "")
            {
                rovatSzam += '/' + alrovat.id;
            }
            else
            {
                // Without a subsection id the number column shows only blank space.
                rovatSzam = " ";
            }
            // Trailing spaces leave a gap between the number and the block content.
            rovatSzam += "   ";
            Label rovatSzamLabel = new Label()
            {
                Text = rovatSzam,
                Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                Margin = new Thickness(0, 5, 0, 5)
            };
            grid.Children.Add(rovatSzamLabel, 0, 0);

            if (alrovat.blocks != null && alrovat.blocks.Count > 0)
            {
                var datalayout = new StackLayout
                {
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0, 5, 0, 5),
                };
                // AddBlockToLayout.AddBlock receives true for the first block of the subsection
                // only.
                bool first = true;
                foreach (Blokk blokk in alrovat.blocks)
                {
                    AddBlockToLayout.AddBlock(blokk, datalayout, first, Cegtortenet_settings.viewModel, rovat.rowid);
                    first = false;
                }
                grid.Children.Add(datalayout, 1, 0);
            }

            contentStackLayout.Children.Add(grid);
        }

        /// <summary>
        /// Adds the subtitle whose zero-based index equals i, if any, to the given layout; a
        /// section without subtitles adds nothing.
        /// </summary>
        private void AddSubtitleToAlrovat(Rovat rovat, StackLayout contentStackLayout, int i)
        {
            if(rovat.subtitles != null)
            {
                var subtitle = rovat.subtitles.FirstOrDefault(X => X.index == i);
                if (subtitle != null)
                {
                    // Indented 40 rather than the section subtitles' 20, and drawn in the detail
                    // text color, so it reads as nested under its section.
                    var subtitleLabel = new Label
                    {
                        Text = subtitle.text,
                        Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                        TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                        VerticalTextAlignment = TextAlignment.Center,
                        Margin = new Thickness(40, 10, 0, 10),
                    };
                    contentStackLayout.Children.Add(subtitleLabel);
                }
            }
        }
    }
}
