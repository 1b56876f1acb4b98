// Left out of the build: these members of Idovonal_settings repeat the handlers that
// Idovonal_settings.xaml.cs holds (ApplyClicked, Datepicker_DateSelected and the check-box handlers)
// and belong to another program (DateformatHelper in Melleno.Helpers, which no part of this app
// has). Moved here unchanged from Idovonal_settings.Layout.xaml.cs, whose code-built page is kept.
using Melleno.Helpers;
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace Melleno.Pages.Company
{
    public partial class Idovonal_settings
    {

        /// <summary>
        /// Checks the two date entries before closing the popup; an entry counts as unset while it
        /// shows the SelectDate prompt. If both entries are set, both must parse in the current
        /// format, and each one that fails is highlighted. Only when every check passes are the
        /// colours reset and PopupClosing raised.
        /// </summary>
        void ApplyClicked(System.Object sender, System.EventArgs e)
        {
            // Both backgrounds are reset first, so a highlight left by an earlier failed Apply
            // does not stay.
            EndDateEntry.BackgroundColor = (Color)Application.Current.Resources["LightTextColor"];
            StartDateEntry.BackgroundColor = (Color)Application.Current.Resources["LightTextColor"];
            bool isError = false;
            // A set start with an empty end, or the reverse in the next check, returns without
            // highlighting either entry.
            if (StartDateEntry.Text != Resx.AppResources.SelectDate && string.IsNullOrEmpty(EndDateEntry.Text))
            {
                isError = true;
            }

            if (EndDateEntry.Text != Resx.AppResources.SelectDate && string.IsNullOrEmpty(StartDateEntry.Text))
            {
                isError = true;
            }
             
            if (isError)
            {
                return;
            }

            // Parsing runs only when neither entry shows the prompt; if both still show it,
            // parsing is skipped and the popup closes without a date range.
            if (StartDateEntry.Text != Resx.AppResources.SelectDate && EndDateEntry.Text != Resx.AppResources.SelectDate)
            {
                // Both entries are parsed before the single return below, so two bad entries are
                // highlighted together.
                if (!DateTime.TryParseExact(StartDateEntry.Text, DateformatHelper.GetCurrentFormat(), CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal, out DateTime start_date))
                {
                    StartDateEntry.BackgroundColor = (Color)Application.Current.Resources["HighLightColor"];
                    isError = true;
                }
                if (!DateTime.TryParseExact(EndDateEntry.Text, DateformatHelper.GetCurrentFormat(), CultureInfo.CurrentCulture, DateTimeStyles.AdjustToUniversal, out DateTime end_date))
                {
                    EndDateEntry.BackgroundColor = (Color)Application.Current.Resources["HighLightColor"];
                    isError = true;
                }
                if (isError)
                {
                    return;
                }
            }

            StartDateEntry.BackgroundColor = (Color)Application.Current.Resources["LightTextColor"];
            EndDateEntry.BackgroundColor = (Color)Application.Current.Resources["LightTextColor"];
            // PopupClosing is raised with null event arguments; with no subscriber, nothing
            // closes.
            PopupClosing?.Invoke(this, null);
        }
        /// <summary>
        /// While true, the check-box handlers below return at once, so check boxes can be set
        /// without unchecking their partners.
        /// </summary>
        private bool _isload = false;

        /// <summary>
        /// When set, the next date selection leaves field unchanged once and clears the flag.
        /// </summary>
        bool isViaEvent = false;

        /// <summary>
        /// The chosen date is written to field in the current format, and the picker closes in
        /// every case, even when no date came with the event.
        /// </summary>
        void Datepicker_DateSelected(System.Object sender, Syncfusion.XForms.Pickers.DateChangedEventArgs e)
        {
            if (e != null && e.NewValue.HasValue)
            {
                if (isViaEvent == false)
                {
                    field.Text = e.NewValue.Value.ToString(DateformatHelper.GetCurrentFormat());
                }
                else
                {
                    isViaEvent = false;
                }
            }
            datepicker.IsOpen = false;
        }

        /// <summary>
        /// Positive and negative information exclude each other: checking one unchecks the other,
        /// and unchecking does nothing; the owner and financial pair below works the same way.
        /// </summary>
        void PositiveInformationClicked(System.Object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (_isload)
            {
                return;
            }

            if (e.IsChecked)
            {
                NegativeInformationCheckbox.IsChecked = false;
            }
        }

        /// <summary>
        /// When the page disappears, the entry texts, including the prompt text of an unset entry,
        /// and the four check states are copied into settings and saved.
        /// </summary>
        void Idovonal_settings_Disappearing(System.Object sender, System.EventArgs e)
        {
            settings.mi_seconds_start_date = StartDateEntry.Text;
            settings.mi_seconds_end_date = EndDateEntry.Text;
            settings.mi_can_send_starting = PositiveInformationCheckbox.IsChecked;
            settings.mi_can_send_ending = NegativeInformationCheckbox.IsChecked;
            settings.mi_can_send_owner_examinate = OwnerConnectionsCheckbox.IsChecked;
            settings.mi_can_send_financial = FinancialDataCheckbox.IsChecked;
            settings.SaveSettings();
        }

        void NegativeInformationClicked(System.Object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (_isload)
            {
                return;
            }
            if (e.IsChecked)
            {
                PositiveInformationCheckbox.IsChecked = false;
            }
        }

        void OwnerConnectionsClicked(System.Object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (_isload)
            {
                return;
            }
            if (e.IsChecked)
            {
                FinancialDataCheckbox.IsChecked = false;
            }
        }

        void FinancialDataClicked(System.Object sender, Syncfusion.XForms.Buttons.StateChangedEventArgs e)
        {
            if (_isload)
            {
                return;
            }
            if (e.IsChecked)
            {
                OwnerConnectionsCheckbox.IsChecked = false;
            }
        }
    }
}
