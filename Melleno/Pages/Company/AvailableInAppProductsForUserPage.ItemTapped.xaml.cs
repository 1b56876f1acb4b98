/*
 * Handles a tap on the product list by passing the tapped item to OpenLogic and ignoring any
 * exception raised.
 */
using System;
using Melleno.Models;
using Melleno.Models.ApiModels;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    public partial class AvailableInAppProductsForUserPage : ContentPage
    {

        async void listView_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            try
            {
                // The as cast yields null when the tapped item isn't a PurchasedProduct, so
                // OpenLogic can receive null.
                PurchasedProduct purchasedProduct = e.ItemData as PurchasedProduct;

                OpenLogic(purchasedProduct);
            }
            catch (Exception)
            {
            }
        }

    }
}
