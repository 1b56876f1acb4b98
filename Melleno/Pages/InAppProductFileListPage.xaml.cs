/*
 * Shows the list of purchased product files passed in at construction, lets the user open or share
 * each file, and can swap the header for a search bar. The list is bound once, on first
 * appearance. Row taps and open buttons both go to OpenLogic, and share labels go to ShareLogic.
 * Each hands the file's name, extension and index, plus the purchase id, to
 * PurchasedDocumentHelper on a background task. Search text goes to SearchCompany.QuickSearch with
 * the shared dependency container and navigation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InAppProductFileListPage : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        private List<PurchasedProductFile> _productlist;

        private int _purchaseid;
        public InAppProductFileListPage(DependencyContainer dependencyContainer, List<PurchasedProductFile> productlist, int purchaseid)
        {
            _dependencyContainer = dependencyContainer;
            _productlist = productlist;
            _purchaseid = purchaseid;
            
            InitializeComponent();

        }

        /// <summary>
        /// Set on first appearance so ItemsSource is assigned only once, not again each time the
        /// page reappears after another page is popped.
        /// </summary>
        bool pageLoaded;

        protected override void OnAppearing()
        {
            if (pageLoaded)
                return;
            pageLoaded = true;

            listView.ItemsSource = _productlist;
           

            
        }

        void SearchButtonClicked(object sender, EventArgs e)
        {
            // Hides the normal header and shows the search bar in its place, and Cancel reverses
            // both.
            DefaultHeaderLayout.IsVisible = false;
            SearchLayout.IsVisible = true;
            SearchEntry.Focus();
        }


        private void Cancel(object sender, EventArgs e)
        {

            SearchLayout.IsVisible = false;
            DefaultHeaderLayout.IsVisible = true;

        }

        private async void SearchEntry_OnCompleted(object sender, EventArgs e)
        {
            await SearchCompany.QuickSearch(_dependencyContainer, Navigation, this, SearchEntry.Text, true);
        }

        private async void listView_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            try
            {
                var file = e.ItemData as PurchasedProductFile;


                OpenLogic(file);



            }
            catch (Exception ex)
            {

            }
        }

        private void OpenProduct(object sender, EventArgs e)
        {
            try
            {
                // The button's BindingContext is the row's item, which tells which file to open.
                var file = (sender as Button).BindingContext as PurchasedProductFile;

                OpenLogic(file);



            }
            catch (Exception ex)
            {

            }
        }

        private async void OpenLogic(PurchasedProductFile file)
        {
            // The helper call runs on a thread-pool task, and the page itself is passed along with
            // the purchase id and file index.
            await Task.Factory.StartNew(async () =>
            {
                PurchasedDocumentHelper.Open(file.filename, file.extension, _dependencyContainer, _purchaseid, file.file_index, this);
            });
        }

        private void ShareButtonClicked(object sender, EventArgs e)
        {
            try
            {
               

                // The share control is a Label, so the sender is cast to Label rather than Button.
                var file = (sender as Label).BindingContext as PurchasedProductFile;

                
                ShareLogic(file);


            }
            catch (Exception ex)
            {

            }
        }

        private async void ShareLogic(PurchasedProductFile file)
        {
            await Task.Factory.StartNew(async () =>
            {
                // Takes the same arguments as the open path, so a file is identified by the
                // purchase id together with its file_index.
                PurchasedDocumentHelper.ShareDocument(file.filename, file.extension, _dependencyContainer, _purchaseid, file.file_index, this);
            });

        }

     
       

       
    }
}
