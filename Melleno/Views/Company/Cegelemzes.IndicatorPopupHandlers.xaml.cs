/*
 * Sets a new CegelemzesViewModel as the binding context and routes control events. Image taps open
 * a MutatoInfoPopup showing the tapped item's help text. Expander and list-item events go to a
 * VBMutatoElemzesViewModel kept in the view's resources.
 */
using System;
using Xamarin.Forms;
using Melleno.ViewModels.Elemzes;
using Xamarin.Essentials;
using Melleno.Views.Popups;
using Syncfusion.XForms.Buttons;
using Melleno.Models;
using Syncfusion.XForms.Expander;
using Syncfusion.Licensing;
using Syncfusion.SfGauge.XForms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegelemzes : ContentView
    {
        public Cegelemzes()
        {
            InitializeComponent();

            BindingContext = new CegelemzesViewModel();
        }

        private async void Valtozo_Tapped(object sender, EventArgs e)
        {
            // The sender must be an Image whose BindingContext is a HelpPopupModel, or this line
            // throws instead of opening the popup.
            var popupResult = await Navigation.ShowPopupAsync(new MutatoInfoPopup(((HelpPopupModel)(sender as Image).BindingContext).Text));
        }

        /// <summary>
        /// Each handler looks up the view model by key when the event fires, so the key must match
        /// the resource name in the XAML.
        /// </summary>
        private async void Mutato_ExpandedChanged(object sender, ExpandedChangedEventArgs e) => await ((VBMutatoElemzesViewModel)Resources["VBMutatoElemzesViewModel"]).OnMutato_ExpandedChanged(sender, e);

        private async void ParmutatoView_ItemTapped(object sender, ItemTappedEventArgs e) => await ((VBMutatoElemzesViewModel)Resources["VBMutatoElemzesViewModel"]).OnParmutatoView_ItemTapped(sender, e);

        private async void CegPozicioja_ItemTapped(object sender, ItemTappedEventArgs e) => await ((VBMutatoElemzesViewModel)Resources["VBMutatoElemzesViewModel"]).OnCegPozicioja_ItemTapped(sender, e);
    }
}
