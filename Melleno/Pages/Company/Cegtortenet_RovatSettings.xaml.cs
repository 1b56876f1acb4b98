/*
 * A settings page where the user toggles which rovat entries are selected, editing the view
 * model's own item objects in place. The constructor saves each item's Selected flag by Name.
 * Ready keeps the edits, while Cancel and the back button restore the saved flags before leaving.
 * A select-all checkbox sets every item at once.
 */
using System;
using System.Collections.Generic;
using Melleno.Models.ViewModels;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegtortenet_RovatSettings : ContentPage
    {
        #region fields

        /// <summary>
        /// Holds the same list object as model.Rovats, so changes here reach the caller's view
        /// model.
        /// </summary>
        private List<SelectedRovatsModel> itemSource;

        private Dictionary<string, bool> backupList;

        #endregion fields

        public Cegtortenet_RovatSettings(CegtortenetCegkivonatBaseViewModel model)
        {
            itemSource = model.Rovats;
            InitializeComponent();
            listView.ItemsSource = itemSource;
            backupList = new Dictionary<string, bool>();
            try
            {
                foreach (var i in itemSource)
                {
                    // A duplicate Name makes Add throw, and the empty catch then ends the copy at
                    // that item.
                    backupList.Add(i.Name, i.Selected);
                }
            }
            catch (Exception)
            {
            }
        }

        #region events

        private async void ReadyClicked(object sender, EventArgs e)            //Close
        {
            // Pops without restoring, so edits stay on the shared items.
            await Navigation.PopAsync();
        }

        private async void Cancel(object sender, EventArgs e)          //Cancel
        {
            foreach (var i in itemSource)
            {
                // Restores by Name from the snapshot taken in the constructor.
                i.Selected = backupList[i.Name];
            }
            await Navigation.PopAsync();
        }

        //Handle hw back button and back navigation Backgestures
        protected override bool OnBackButtonPressed()
        {
            foreach (var i in itemSource)
            {
                i.Selected = backupList[i.Name];
            }
            // Restores first so that back navigation discards edits, the same as Cancel.
            return base.OnBackButtonPressed();
        }

        //OnTaped
        private void listView_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
        }

        //Select all funtion
        private void SelectAllCheckBoxChanged(object sender, StateChangedEventArgs e)
        {
            try
            {
                // Only a checked state selects all items, and any other state clears every item.
                if (e.IsChecked == true)
                {
                    foreach (var i in itemSource)
                    {
                        i.Selected = true;
                    }
                }
                else
                {
                    foreach (var i in itemSource)
                    {
                        i.Selected = false;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion events
    }
}
