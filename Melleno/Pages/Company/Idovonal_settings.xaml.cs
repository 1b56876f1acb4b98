/*
 * Lets the user edit the Idovonal settings of a company: four category checkboxes and a start and
 * end date. The constructor takes the view model from CompanyPage and clones it as a backup. It
 * then seeds the checkboxes while the init flag keeps their change handlers idle. Each checkbox
 * handler checks a user right; without that right, ticking the box opens PremiumPromotionPage and
 * the box goes back to its backup value. Back and Cancel copy the backup onto the shared object,
 * while Apply checks the dates, stores them, closes the page and sends a "ReloadIdovonal" message
 * with the view model to CompanyPage.myCompanyPage.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Pages.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Idovonal_settings : ContentPage
    {
        /// <summary>
        /// Passed on to each PremiumPromotionPage this page opens.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        //konstruktor

        private readonly Idovonal_SettingsViewModel backupModel = new Idovonal_SettingsViewModel();
        /// <summary>
        /// Start date text as it was when the page opened; ClearStartDateInputClicked puts it back
        /// into the label.
        /// </summary>
        private readonly string StartDateBackup;
        public Idovonal_settings(DependencyContainer dependencyContainer)
        {
            _dependencyContainer = dependencyContainer;
            // The page edits the object CompanyPage hands over rather than a copy, so only the
            // backup below makes undoing possible.
            viewModel = CompanyPage.IdovonalSettingsViewModelTemp;
            InitializeComponent();
            // The clone is taken before the rights check below, so it keeps the flags as they
            // arrived, including any that the check then clears.
            backupModel = (Idovonal_SettingsViewModel)viewModel.Clone();
            BindingContext = viewModel;

            // Without the IdoVonalPoz right, both the positive and negative flags are forced off.
            if (!App.CurrentUser.Rights.Contains(Models.ApiModels.Rights.IdoVonalPoz))
            {
                viewModel.PositiveInformation = false;
                viewModel.NegativeInformation = false;
            }

            // Setting IsChecked here raises the state-changed handlers, which do nothing while
            // init is still true.
            FinancialDataCheckbox.IsChecked = viewModel.FinancialData;
            PositiveInformationCheckbox.IsChecked = viewModel.PositiveInformation;
            NegativeInformationCheckbox.IsChecked = viewModel.NegativeInformation;
            OwnerConnectionsCheckbox.IsChecked = viewModel.OwnerConnections;
            StartDateBackup = viewModel.StartDate;

            // From here on, checkbox changes come from the user and the handlers act on them.
            init = false;
        }
        private bool pageLoaded;
        protected override void OnAppearing()
        {
            // Only the first appearance sets the flag; later appearances, such as coming back from
            // PremiumPromotionPage, return early.
            if (pageLoaded)
            {
                return;
            }

            pageLoaded = true;

        
        }

        /// <summary>
        /// The hardware back button is handled the same way as Cancel.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Copies the values from page open back onto the shared object.
            RestoreBackup();
            return base.OnBackButtonPressed();
        }
        bool init = true;

        /// <summary>
        /// Checkbox edits reach the view model at once and Apply may have stored dates, so all six
        /// fields are written back.
        /// </summary>
        private void RestoreBackup()
        {
            viewModel.FinancialData = backupModel.FinancialData;
            viewModel.PositiveInformation = backupModel.PositiveInformation;
            viewModel.NegativeInformation = backupModel.NegativeInformation;
            viewModel.OwnerConnections = backupModel.OwnerConnections;
            viewModel.StartDate = backupModel.StartDate;
            viewModel.EndDate = backupModel.EndDate;
        }

        private void CancelButtonClicked(object sender, System.EventArgs e)
        {
            RestoreBackup();
            Navigation.PopAsync();
        }

        private void ApplyClicked(object sender, System.EventArgs e)
        {
            // check data
            try
            {
                // The text must be three hyphen-separated integers (year-month-day, as the picker
                // writes them); a missing part, a non-number or an impossible date throws and
                // lands in the catch.
                string[] sd_temp = StartDateEntry.Text.Split('-');
                DateTime SD = new DateTime(int.Parse(sd_temp[0]), int.Parse(sd_temp[1]), int.Parse(sd_temp[2]));
                string[] ed_temp = EndDateEntry.Text.Split('-');
                DateTime ED = new DateTime(int.Parse(ed_temp[0]), int.Parse(ed_temp[1]), int.Parse(ed_temp[2]));

                // Equal dates are rejected too, so the range must be at least one day long.
                if (SD >= ED)
                {
                    ShowAlert.DisplayAlert(Resx.AppResources.ErrorMessage, Resx.AppResources.EndDateCannotBeBiggerThanStartDate, "OK");
                    return;
                }
                // nem lehet nagyobb az időszak vége az aktuális napnál
                if (ED > DateTime.Now.Date)
                {
                    ShowAlert.DisplayAlert(Resx.AppResources.ErrorMessage, Resx.AppResources.EndDateCannotBeBiggerThanToday, "OK");
                    return;
                }
            }
            catch (Exception)
            {
                // Any parse failure reuses the start/end order message.
                ShowAlert.DisplayAlert(Resx.AppResources.ErrorMessage, Resx.AppResources.EndDateCannotBeBiggerThanStartDate, "OK");
                return;
        }

            //Initialize viewModel

            viewModel.StartDate = StartDateEntry.Text;
            // The checkbox values are already in viewModel from the handlers, so only the dates
            // are copied here.
            viewModel.EndDate = EndDateEntry.Text;

            //Content Show
            MainContent.IsVisible = false;
            // Swaps the form for a spinner while the page closes.
            ActivityIndicator.IsVisible = true;
            ActivityIndicator.IsRunning = true;

            // PopAsync is not awaited, so the message goes out as the page starts closing;
            // subscribers to "ReloadIdovonal" from CompanyPage receive the edited view model.
            Navigation.PopAsync();
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ReloadIdovonal", viewModel);
        }

        private void StartDateInputClicked(object sender, System.EventArgs e)
        {
            // Opening the picker does not wait for a choice: the label is filled at once with the
            // picker's current date, with month 3 written as "03" through D2. A later selection
            // overwrites it through tempDateInput.
            datepicker.IsOpen = true;

            StartDateEntry.Text = datepicker.Date.Year.ToString("D4") + "-" + datepicker.Date.Month.ToString("D2") + "-" + datepicker.Date.Day.ToString("D2");
            StartDateEntry.TextColor = (Color)Application.Current.Resources["NormalTextColor"]; ;

            // Sends the next Datepicker_DateSelected result to the start label.
            tempDateInput = StartDateEntry;
        }

        private void ClearStartDateInputClicked(object sender, EventArgs e)
        {
            // Restores the start date from page open and switches back to the unfocused text
            // colour.
            StartDateEntry.Text = StartDateBackup;
            StartDateEntry.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
        }

        /// <summary>
        /// Target of picker selections; until a date label is tapped, it is a label that is not on
        /// the page, so a selection changes nothing visible.
        /// </summary>
        private Label tempDateInput = new Label();
        private void Datepicker_DateSelected(object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            DateTime temp = (DateTime)e.NewValue;

            // Writes the same year-month-day form that ApplyClicked parses, with month and day
            // padded to two digits.
            tempDateInput.Text = temp.Year.ToString() + "-" + temp.Month.ToString("D2") + "-" + temp.Day.ToString("D2");
            tempDateInput.TextColor = (Color)Application.Current.Resources["NormalTextColor"]; ;
        }

        private void EndDateInputClicked(object sender, System.EventArgs e)
        {
            datepicker.IsOpen = true;

            EndDateEntry.Text = datepicker.Date.Year.ToString("D4") + "-" + datepicker.Date.Month.ToString("D2") + "-" + datepicker.Date.Day.ToString("D2");
            EndDateEntry.TextColor = (Color)Application.Current.Resources["NormalTextColor"];

            // Sends the next picker selection to the end label.
            tempDateInput = EndDateEntry;
        }

        private void ClearEndDateInputClicked(object sender, EventArgs e)
        {
            DateTime tempNow = DateTime.Now;

            // Clearing the end date sets it to today, which is the latest end date ApplyClicked
            // accepts.
            EndDateEntry.Text = tempNow.Date.Year.ToString("D4") + "-" + tempNow.Date.Month.ToString("D2") + "-" + tempNow.Date.Day.ToString("D2");
            EndDateEntry.TextColor = (Color)Application.Current.Resources["InputTextColorUnFocused"];
        }


        /// <summary>
        /// The positive category needs the IdoVonalPoz right; with it, the box value goes straight
        /// into viewModel, and an indeterminate (null) state counts as checked.
        /// </summary>
        private void PositiveInformationClicked(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (!init)
            {
                if (!App.CurrentUser.Rights.Contains(Models.ApiModels.Rights.IdoVonalPoz))
                {
                    try
                    {
                        // IsChecked is nullable; an exception here, for example from casting null,
                        // is swallowed so that the reset below still runs.
                        if ((bool)e.IsChecked)
                            Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
                    }
                    catch (Exception)
                    {
                    }
                    viewModel.PositiveInformation = backupModel.PositiveInformation;
                    // Setting the checkbox raises this handler again with the backup value, which
                    // applies the same reset once more.
                    PositiveInformationCheckbox.IsChecked = backupModel.PositiveInformation;


                }
                else
                    viewModel.PositiveInformation = PositiveInformationCheckbox.IsChecked ?? true;

            }



        }
        /// <summary>
        /// The negative category is gated by IdoVonalNeg, a different right from the IdoVonalPoz
        /// right that the constructor checks.
        /// </summary>
        private void NegativeInformationClicked(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (!init)
            {
                if (!App.CurrentUser.Rights.Contains(Models.ApiModels.Rights.IdoVonalNeg))
                {
                    try
                    {
                        if ((bool)e.IsChecked)
                            Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
                    }
                    catch (Exception)
                    {
                    }
                    viewModel.NegativeInformation = backupModel.NegativeInformation;
                    NegativeInformationCheckbox.IsChecked = backupModel.NegativeInformation;
                }
                else
                    viewModel.NegativeInformation = NegativeInformationCheckbox.IsChecked ?? true;
            }

        }

        /// <summary>
        /// The owner-connections category is gated by the IdoVonalTul right and follows the same
        /// revert-and-promote pattern.
        /// </summary>
        private void OwnerConnectionsClicked(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (!init)
            {
                if (!App.CurrentUser.Rights.Contains(Models.ApiModels.Rights.IdoVonalTul))
                {
                    try
                    {
                        if ((bool)e.IsChecked)
                            Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
                    }
                    catch (Exception)
                    {
                    }
                    viewModel.OwnerConnections = backupModel.OwnerConnections;
                    OwnerConnectionsCheckbox.IsChecked = backupModel.OwnerConnections;

                }
                else

                    viewModel.OwnerConnections = OwnerConnectionsCheckbox.IsChecked ?? true;
                ;
            }

        }

        /// <summary>
        /// The financial-data category is gated by the IdoVonalPenz right.
        /// </summary>
        private void FinancialDataClicked(object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (!init)
            {
                
                if (!App.CurrentUser.Rights.Contains(Models.ApiModels.Rights.IdoVonalPenz))
                {
                    try
                    {
                        if ((bool)e.IsChecked)
                            Navigation.PushAsync(new PremiumPromotionPage(_dependencyContainer));
                    }
                    catch (Exception)
                    {
                    }
                    viewModel.FinancialData = backupModel.FinancialData;
                    FinancialDataCheckbox.IsChecked = backupModel.FinancialData;
                }
                else
                {
                    // A null (indeterminate) checkbox counts as checked.
                    viewModel.FinancialData = FinancialDataCheckbox.IsChecked ?? true;
                }
            }

        }

        /// <summary>
        /// Static and replaced by CompanyPage.IdovonalSettingsViewModelTemp each time the page is
        /// built, so edits land on the object CompanyPage handed over.
        /// </summary>
        public static Idovonal_SettingsViewModel viewModel;
    }
}
