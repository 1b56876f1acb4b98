/*
 * Fills the favourites and search history lists when the page loads, and builds the tappable
 * header shown above the history. Handle_Loaded binds the two static lists to favouriteList and
 * historyList, hiding the history when it is empty and cutting it to five entries.
 * CreateSearchHistoryHeaderTemplate gets its colours, fonts and styles through FindResource, which
 * checks the page's resources before the application's. The lists are static, so all instances
 * share them, and this code only reads them.
 */
using System;
using System.Collections.Generic;
using Melleno.Pages;
using Melleno.Resx;
using Melleno.Services;
using Melleno.Views;
using Syncfusion.SfDataGrid.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainSearchPage : ContentPage
    {

        #region Page Loaded Event
        /// <summary>
        /// Loaded Event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Handle_Loaded(object sender, EventArgs e)
        {
            // Any exception while binding is caught and discarded, so the lists may end up partly
            // bound with no error shown.
            try
            {
                //adding list to the listview
                favouriteList.ItemsSource = favourite;
                // Bindings in the page's markup resolve against the page itself.
                this.BindingContext = this;
                // The history list is hidden when Alltransaction is null or empty, so it shows only once
                // past searches exist.
                historyList.IsVisible = null != Alltransaction && Alltransaction.Count > 0 ? true : false;

                // The history is trimmed to its first five entries. With 8 entries, RemoveRange(5,
                // 3) drops indices 5 to 7. With exactly 5 entries, nothing is removed.
                if (null != Alltransaction && Alltransaction.Count >= 5)
                {
                    // The trim changes the shared static list in place, so other readers of
                    // Alltransaction also see only five entries.
                    Alltransaction.RemoveRange(5, Alltransaction.Count - 5);
                }
                //adding list to the list view
                historyList.ItemsSource = Alltransaction;

            }
            catch (Exception exception)
            {
            }
        }

        #endregion Page Loaded Event
        #region Global Variables 

        /// <summary>
        /// all the transaction list 
        /// </summary>
        public static List<SearchHistoryModel> Alltransaction { get; set; }

        /// <summary>
        /// List that contain the Favourites database query result 
        /// </summary>
        public static List<SearchHistoryModel> favourite { get; set; }

        #endregion Global Variables

        #region Constructor
        public MainSearchPage()
        {
            // This creates the named controls from the markup, such as favouriteList and
            // historyList. Without it, Handle_Loaded would find them null.
            this.InitializeComponent();
        }

        #endregion Constructor

        #region Search History Header Template
        /// <summary>
        /// Header template of the search history, tapping it opens the whole history
        /// </summary>
        /// <returns>the header template</returns>
        DataTemplate CreateSearchHistoryHeaderTemplate()
        {
            // The factory runs each time the template is instantiated, so every header gets its
            // own layouts and tap recognizer.
            return new DataTemplate(() =>
            {
                var headerLayout = new StackLayout
                {
                    Spacing = 0,
                    BackgroundColor = (Color)FindResource("HeaderBackgroundColor"),
                    Padding = new Thickness(20, 0, 0, 0),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HeightRequest = 40
                };

                var rowLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // The tap is attached to the whole row, so tapping the icons or the title calls
                // CompanySearchHistoryClicked.
                var tapGesture = new TapGestureRecognizer();
                tapGesture.Tapped += CompanySearchHistoryClicked;
                rowLayout.GestureRecognizers.Add(tapGesture);

                //history icon
                var historyIcon = new Label
                {
                    FontFamily = (string)FindResource("MaterialFontFamily"),
                    Text = "\uF2DA",
                    TextColor = (Color)FindResource("HeadingTextColor"),
                    FontSize = 25,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                rowLayout.Children.Add(historyIcon);

                var titleLabel = new Label
                {
                    Text = AppResources.AllHistory,
                    Style = (Style)FindResource("LabelNormalStyle"),
                    VerticalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                rowLayout.Children.Add(titleLabel);

                //more icon
                var moreIcon = new Label
                {
                    FontFamily = (string)FindResource("MaterialFontFamily"),
                    Text = "\uF142",
                    TextColor = (Color)FindResource("HeadingTextColor"),
                    FontSize = 35,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.End,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                // EndAndExpand takes the leftover width, which keeps this icon at the right edge
                // of the row.
                rowLayout.Children.Add(moreIcon);

                headerLayout.Children.Add(rowLayout);
                return headerLayout;
            });
        }

        /// <summary>
        /// Looks up a resource in the page and then in the application
        /// </summary>
        /// <param name="key">resource key</param>
        /// <returns>the resource value</returns>
        object FindResource(string key)
        {
            object value;
            // The page's dictionary is checked first, so a page resource overrides an application
            // resource with the same key.
            if (null != this.Resources && this.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            // If the key is not in the page's dictionary, the application-wide resources are tried
            // next.
            if (null != Application.Current && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            // Returning null for a missing key makes the casts at the call sites behave
            // differently. (string) and (Style) give null, while (Color) throws, because null
            // cannot be unboxed to a struct.
            return null;
        }

        #endregion Search History Header Template

    }
}
