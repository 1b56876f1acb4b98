/*
 * Edits the Rovats selections of a shared static view model and snapshots them on construction, so
 * that back or cancel can restore them. Apply hides the content, starts the busy indicator, pops
 * the page and sends a "ReloadPage" message that carries the view model.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegkivonat_settings : ContentPage
    {
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Static, so the sub-page and the message receiver work on this same instance.
        /// </summary>
        public static CegtortenetCegkivonatBaseViewModel viewModel = new CegtortenetCegkivonatBaseViewModel();
        CegtortenetCegkivonatBaseViewModel backupModel = new CegtortenetCegkivonatBaseViewModel();
        private Dictionary<string, bool> backupList;
        private bool init = true;
        public Cegkivonat_settings(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
            InitializeComponent();
            // The snapshot is taken before any edit can happen.
            backupModel = (CegtortenetCegkivonatBaseViewModel)viewModel.Clone();
            backupList = new Dictionary<string, bool>();
            try
            {
                // A duplicate Name makes Add throw. The catch swallows it and keeps only the
                // entries added before it.
                foreach (var item in viewModel.Rovats)
                {
                    backupList.Add(item.Name, item.Selected);
                }
            }
            catch (Exception)
            {
                
            }
            BindingContext = viewModel;
            init = false;
        }
        protected override bool OnBackButtonPressed()
        {
            // Swaps in the snapshot, then reapplies the recorded flags by Name.
            viewModel = backupModel;
            foreach (var item in viewModel.Rovats)
            {
                item.Selected = backupList[item.Name];
            }
            return base.OnBackButtonPressed();
        }
        private void CancelButtonClicked(object sender, EventArgs e)
        {
            viewModel = backupModel;
            
            // Same restore as the back button.
            foreach (var item in viewModel.Rovats)
            {
                item.Selected = backupList[item.Name];
            }
            Navigation.PopAsync();
            
        }
        private void ApplyClicked(object sender, EventArgs e)
        {
            MainContent.IsVisible = false;
            ActivityIndicator.IsVisible = true;
            ActivityIndicator.IsRunning = true;
            Navigation.PopAsync();
            MessagingCenter.Send(Views.Company.Cegkivonat.myCegkivonatPage, "ReloadPage", viewModel);
        }
        private void SelectRovatsClicked(object sender, EventArgs e)
        {
            // Hands over the live instance, so edits there change viewModel directly.
            Navigation.PushAsync(new Cegkivonat_RovatSettings(viewModel));
        }
        
    }
}
