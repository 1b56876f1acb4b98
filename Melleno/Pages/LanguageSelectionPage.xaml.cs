/*
 * Lets the user pick one of three display languages and applies the choice across the app. The
 * list's Selected flags are the only shared state: the constructor sets the initial flag from the
 * stored language, and the tap handler keeps a single entry selected. The save handler reads that
 * flag, stores the language, switches the resource culture and the API client's language, then
 * rebuilds the main search page under the new culture. The header can also swap into a search
 * field whose text goes to a company quick search.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Melleno.Logic.Api.Interfaces;
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Models.SharedPreferences;

using Melleno.Models.ViewModels;

using Newtonsoft.Json;



using Xamarin.CommunityToolkit.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Resx;
using Task = System.Threading.Tasks.Task;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageSelectionPage : ContentPage
    {
        /// <summary>
        /// Passed on to the new main search page and to the quick search, and used for the API
        /// client and the logger.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// The Selected flags on these three objects are the only record of the user's choice until
        /// SaveLanguage reads them.
        /// </summary>
        private ObservableCollection<LanguageListModel> itemSource;

        public LanguageSelectionPage(DependencyContainer dependencyContainer)
        {
            Analytics.SetCurrentScreen("Nyelvválasztás");
            Analytics.LogEvent("PageLoaded");
            InitializeComponent();
            _dependencyContainer = dependencyContainer;

            itemSource = new ObservableCollection<LanguageListModel>();
            itemSource.Add(new LanguageListModel(ProgramLanguages.HungarianLanguage, AppResources.Hungarian, false));
            itemSource.Add(new LanguageListModel(ProgramLanguages.EnglishLanguage, AppResources.English, false));
            itemSource.Add(new LanguageListModel(ProgramLanguages.GermanLanguage, AppResources.German, false));

            itemSource.FirstOrDefault(x => x.ShortId == SharedPreferences.ProgramLanguage).Selected = true;
            LanguageListView.ItemsSource = itemSource;
        }

        /// <summary>
        /// Any ShortId outside the three known constants falls through to the default branch and is
        /// treated as English for both the culture and the client.
        /// </summary>
        private async void SaveLanguage(object sender, EventArgs e)
        {
            SearchBusyIndicator.IsRunning = true;
            SharedPreferences.ProgramLanguage = itemSource.FirstOrDefault(l => l.Selected).ShortId;
            switch (SharedPreferences.ProgramLanguage)
            {
                case ProgramLanguages.HungarianLanguage:
                    AppResources.Culture = new CultureInfo("hu");
                    _dependencyContainer.Client.SetLanguage(DisplayLanguage.hu);
                    break;
                case ProgramLanguages.EnglishLanguage:
                    AppResources.Culture = new CultureInfo("en");
                    _dependencyContainer.Client.SetLanguage(DisplayLanguage.en);
                    break;
                case ProgramLanguages.GermanLanguage:
                    AppResources.Culture = new CultureInfo("de");
                    _dependencyContainer.Client.SetLanguage(DisplayLanguage.de);
                    break;
                default:
                    AppResources.Culture = new CultureInfo("en");
                    _dependencyContainer.Client.SetLanguage(DisplayLanguage.en);
                    break;
            }
            try
            {
                // Built only after the culture is set, so its resources load in the new language.
                // It goes under the current root, the loop polls every 500 ms until it is index 0,
                // and PopToRootAsync then discards every page above it, this one included.
                // Failures are logged rather than left to escape the async void handler.
                var newMainPage = new Melleno.Pages.MainSearchPage(_dependencyContainer);
                Navigation.InsertPageBefore(newMainPage, Navigation.NavigationStack[0]);
                await Task.Delay(500);
                while ( Navigation.NavigationStack[0] != newMainPage)
                {
                    await Task.Delay(500);
                }
                await Task.Delay(250);
                await Navigation.PopToRootAsync();
            }
            catch (Exception exception)
            {
                _dependencyContainer.LoggerClass.LogError("Cannot reload mainpage after langauge change: " + exception.Message + " " + exception.StackTrace, "SaveLanguage", "C:\\DEV\\Xamarin\\Melleno\\Melleno\\Melleno\\Pages\\LanguageSelectionPage.xaml.cs", 90);
            }
        }

        /// <summary>
        /// Tapping the entry that is already selected changes nothing. Tapping any other entry
        /// clears every flag first, so one entry stays selected.
        /// </summary>
        private void LanguageListView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as LanguageListModel;
            if (!item.Selected)
            {
                foreach (var itemSourceItem in itemSource)
                {
                    itemSourceItem.Selected = false;
                }
                item.Selected = true;
            }
        }

        private void SearchButtonClicked(object sender, EventArgs e)
        {
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            SearchEntry.Focus();
        }
        /// <summary>
        /// Only swaps the layouts back; the text in SearchEntry is kept.
        /// </summary>
        private void Cancel(object sender, EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        /// <summary>
        /// Runs when the entry is submitted, passing its current text and this page's navigation to
        /// the shared search helper.
        /// </summary>
        private async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, false);
        }
    }
}
