/*
 * Shows a page of product sections that, each time it appears, logs the screen to analytics and
 * scrolls to the section whose StyleId equals the store id given to the constructor. Its header
 * switches between a default layout and a search field, and finishing a search passes the entered
 * text to SearchCompany.QuickSearch.
 */
using System;
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Microsoft.AppCenter.Crashes;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ProductInformation : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        private string _storeId;

        public ProductInformation(DependencyContainer dependencyContainer, string storeId)
        {
            _dependencyContainer = dependencyContainer;
            _storeId = storeId;
            InitializeComponent();
        }




        protected override void OnAppearing()
        {
            Analytics.SetCurrentScreen("TermékInformáció");
            Analytics.LogEvent("PageLoaded");
            //If store id was given, jump the scrollview to the specific product
            Element targetelement = null;
            // The loop does not stop at the first match, so if several children share the id the
            // last one wins; with no match nothing scrolls.
            foreach (View child in scrollelements.Children)
            {
                if (child.StyleId == _storeId)
                {
                   targetelement = child;
                }
            }

            if (targetelement != null)
            {
                // The scroll is not awaited, so OnAppearing returns before the animation ends.
                scrollview.ScrollToAsync(targetelement, ScrollToPosition.Start, true);
            }

        }

        private void SearchButtonClicked(object sender, EventArgs e)
        {
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            // Focus is requested after the search layout is made visible.
            SearchEntry.Focus();
        }

        private void Cancel(object sender, EventArgs e)
        {
            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;
        }

        private async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, false);
        }
    }
}
