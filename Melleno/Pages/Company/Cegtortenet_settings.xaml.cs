/*
 * Edits a static view model in place, bound as the page's binding context, and lets the user apply
 * or discard the edits. The constructor snapshots the model with Clone and records each Rovat's
 * Selected flag by name. Back and cancel put the snapshot into the static field and reapply those
 * flags before leaving. Apply closes the page and sends the current model as "ReloadPage" so the
 * Cegtortenet page can reload.
 */
using System;
using System.Collections.Generic;
using Melleno.Models.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Melleno.Views;
using Melleno.Views.Company;
using Melleno.Logic.Helpers;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegtortenet_settings : ContentPage
    {
        /// <summary>
        /// Static, so it is shared across instances of this page, and the same object is handed to
        /// the rovat selection page.
        /// </summary>
        public static CegtortenetCegkivonatBaseViewModel viewModel = new CegtortenetCegkivonatBaseViewModel();
        private DependencyContainer _dependencyContainer;
        private Dictionary<string, bool> backupList;
        private CegtortenetCegkivonatBaseViewModel backupModel = new CegtortenetCegkivonatBaseViewModel();
        bool init = true;

        public Cegtortenet_settings(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
            InitializeComponent();

            backupModel = (CegtortenetCegkivonatBaseViewModel)viewModel.Clone();
            backupList = new Dictionary<string, bool>();

            // A duplicate Name makes Add throw, and the catch ends recording there, so later
            // rovats get no saved flag.
            try
            {
                foreach (var item in viewModel.Rovats)
                {
                    backupList.Add(item.Name, item.Selected);
                }
            }
            catch (Exception)
            {

            }

            this.BindingContext = viewModel;
            init=false;
        }

        protected override bool OnBackButtonPressed()
        {
            viewModel = backupModel;

            // Every rovat name must be in backupList, or the indexer throws KeyNotFoundException.
            foreach (var item in viewModel.Rovats)
            {
                item.Selected = backupList[item.Name];
            }

            return base.OnBackButtonPressed();
        }

        void CancelButtonClicked(object sender, EventArgs e)
        {
            viewModel = backupModel;

            foreach (var item in viewModel.Rovats)
            {
                item.Selected = backupList[item.Name];
            }

            this.Navigation.PopAsync();
        }

        void ApplyClicked(object sender, EventArgs e)
        {
            MainContent.IsVisible = false;
            ActivityIndicator.IsVisible = true;
            ActivityIndicator.IsRunning = true;

            this.Navigation.PopAsync();
            // Carries the edited model, not the snapshot, and is sent after the pop has started.
            MessagingCenter.Send<Cegtortenet, CegtortenetCegkivonatBaseViewModel>(Cegtortenet.myCegtortenetPage, "ReloadPage", viewModel);
        }

        void SelectRovatsClicked(object sender, EventArgs e)
        {
            this.Navigation.PushAsync(new Cegtortenet_RovatSettings(viewModel));
        }
    }
}
