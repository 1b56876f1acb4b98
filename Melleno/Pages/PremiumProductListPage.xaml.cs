/*
 * Lets the user toggle which premium products are selected, working directly on the collection the
 * caller passes in. On open, each product's Selected value is recorded by name. Cancel writes
 * those values back before leaving. Ready refreshes the promotion page's chips, stores each
 * product's selection in SharedPreferences by position, then pops the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melleno.Logic.Firebase;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PremiumProductListPage : ContentPage
    {
        
        private ObservableCollection<SelectedPremiumProductListModel> products;
        /// <summary>
        /// Product name mapped to its Selected value when the page opened; Cancel reads it back.
        /// </summary>
        private Dictionary<string, bool> backupList;
        public PremiumProductListPage(ObservableCollection<SelectedPremiumProductListModel> productsValue)
        {
            Analytics.SetCurrentScreen("Prémium előfizetés terméklista");
            Analytics.LogEvent("PageLoaded");
            InitializeComponent();
            products = productsValue;
            backupList = new Dictionary<string, bool>();
            // A duplicate name makes Add throw, which ends the loop, so later items get no entry.
            try
            {
                foreach (var item in products)
                {
                    backupList.Add(item.Name, item.Selected);
                }
            }
            catch (Exception)
            {
            }
            // The list shows the caller's own item objects, so Cancel and SaveSelectedProducts
            // read the same items the list displays.
            listView.ItemsSource = products;
        }

        private async void ReadyClicked(object sender, EventArgs e)
        {
            // The chips are refreshed through the promotion page's static instance before the
            // preferences are written.
            PremiumPromotionPage.myPremiumPromotionPagePage.UpdateProductListChips();
            SaveSelectedProducts();
            await Navigation.PopAsync();
        }

        private void SaveSelectedProducts()
        {
            // Mapping is by position, so the collection needs at least ten items in this order;
            // index 0 feeds ProductReport and index 9 ProductContact.
            SharedPreferences.ProductReport = products[0].Selected;
            SharedPreferences.ProductConnectionNetwork = products[1].Selected;
            SharedPreferences.ProductCompanyAnalysis = products[2].Selected;
            SharedPreferences.ProductCertificateOfIncorporation = products[3].Selected;
            SharedPreferences.ProductCompanyHistory = products[4].Selected;
            SharedPreferences.ProductBalance = products[5].Selected;
            SharedPreferences.ProductCompanyInspector = products[6].Selected;
            SharedPreferences.ProductDocumentList = products[7].Selected;
            SharedPreferences.ProductTimeline = products[8].Selected;
            SharedPreferences.ProductContact = products[9].Selected;
        }
        
        private async void Cancel(object sender, EventArgs e)
        {
            foreach (var item in products)
            {
                // Lookup is by name, so each item must have an entry from the constructor.
                item.Selected = backupList[item.Name];
            }
            await Navigation.PopAsync();
        }
        
        /// <summary>
        /// Empty handler: a tap triggers no extra action here.
        /// </summary>
        private void listView_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
        }

    }
}
