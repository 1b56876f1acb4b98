/*
 * Lets the user change which items of a shared view-model list are selected, and undo those
 * changes. The constructor saves each item's Selected flag by Name before any edit. Cancel and the
 * hardware back button write those saved flags back before leaving. Ready leaves the edits in
 * place, and the select-all box sets every item at once.
 */
using System;
using System.Collections.Generic;
using Melleno.Models.ViewModels;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegkivonat_RovatSettings
    {
        /// <summary>
        /// This is the same list object as model.Rovats, so toggles change the caller's items
        /// directly.
        /// </summary>
        private List<SelectedRovatsModel> itemSource;
        private Dictionary<string, bool> backupList;

        public Cegkivonat_RovatSettings(CegtortenetCegkivonatBaseViewModel model)
        {
            itemSource = model.Rovats;
            InitializeComponent();
            listView.ItemsSource = itemSource;
            backupList = new Dictionary<string, bool>();
            try
            {
                foreach (var rovat in itemSource)
                {
                    // A duplicate Name makes Add throw, and the catch then ends the snapshot at
                    // that item.
                    backupList.Add(rovat.Name, rovat.Selected);
                }
            }
            catch (Exception e)
            {
            }
        }

        private async void ReadyClicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        private async void Cancel(object sender, EventArgs e)
        {
            foreach (var model in itemSource)
            {
                // Every item's Name must be in the snapshot, or the lookup throws.
                model.Selected = backupList[model.Name];
            }

            await Navigation.PopAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            foreach (var model in itemSource)
            {
                model.Selected = backupList[model.Name];
            }
            return base.OnBackButtonPressed();
        }


        private void listView_OnItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {

        }

        private void SelectAllCheckBoxChanged(object sender, StateChangedEventArgs e)
        {
            try
            {
                // IsChecked is nullable, so an indeterminate (null) state falls to the else branch
                // and clears every item.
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
            catch (Exception ex)
            {
            }
        }
    }
}
