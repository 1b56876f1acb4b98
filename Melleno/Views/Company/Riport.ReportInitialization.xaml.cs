/*
 * Loads a company's report summary for the chosen date range, wires the back and report-download
 * buttons, then shows two signed totals. The button handlers are attached before the summary
 * response is checked, so they are in place even when the summary request fails.
 */
using Melleno.Models.ApiModels;
using Melleno.Views.Popups;
using Plugin.FirebaseAnalytics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Riport : ContentView
    {
        async void Initialized()
        {
            // Both date pickers' values are cast to DateTime and sent as yyyy-MM-dd.
            ApiResponse<ReportResponse> response = await App.RestService.PostAsync(App.CurrentCegId, new FormItem<dynamic>
            {
                page = "RiportOf",
                data = new
                {
                    Ceg_Id = App.CurrentCegId,
                    FromDate = ((DateTime)_FromDate.Value).ToString("yyyy-MM-dd"),
                    ToDate = ((DateTime)_ToDate.Value).ToString("yyyy-MM-dd"),
                }
            });

            _backButton.Clicked += (_s, _e) =>
            {
                Navigation.Remove(this);
            };

            _viewRiportButton.Clicked += async (_s, _e) =>
            {
                await ViewPopUp.messageAsync(App.Translate("tolt"));
                // The process handle is stopped on every exit path below: null response, failure
                // flag, or after the file is opened.
                var _msp = Messenger.Process("getRiport");

                var responseRiport = await App.RestService.PostAsync(App.CurrentCegId, new FormItem<dynamic>
                {
                    page = "GetRiport",
                    data = new
                    {
                        Ceg_Id = App.CurrentCegId,
                        FromDate = ((DateTime)_FromDate.Value).ToString("yyyy-MM-dd"),
                        ToDate = ((DateTime)_ToDate.Value).ToString("yyyy-MM-dd"),
                        Special = App.Translate("yrtakWWD")
                    }
                });

                if (responseRiport == null)
                {
                    _msp.Stop();
                    await ViewPopUp.errorAsync(App.Translate("servererror"));
                    return;
                }

                // A success flag of 0 marks a failure, and its server-supplied message is shown to
                // the user.
                if (responseRiport.success == 0)
                {
                    _msp.Stop();
                    await ViewPopUp.errorAsync(responseRiport.message);
                    return;
                }

                // The dynamic data's _Path is turned into a string and handed to the platform file
                // opener.
                App.DependencyServices.OpenFile(responseRiport.data._Path.ToString());
                _msp.Stop();
            };

            if (response == null)
            {
                await ViewPopUp.errorAsync(App.Translate("servererror"));
                return;
            }

            if (response.success == 0)
            {
                await ViewPopUp.errorAsync(response.message);
                return;
            }

            // Signed sum over table 1 rows: an irany of 0 adds ertek, and any other value
            // subtracts it. For example, 100 with irany 0 and 30 with irany 1 give 70.
            var _l = ((List<Vtulaj>)response.data.Wtulaj)
                .Where(i => i.tablazat == 1)
                .Sum(i => i.ertek * (i.irany == 0 ? 1 : -1));

            // The "hu" culture gives a comma decimal separator, with at most four decimals shown.
            _1.Text = _l.ToString("# ##0.####", new System.Globalization.CultureInfo("hu"));

            _l = ((List<Vtulaj>)response.data.Wtulaj)
                .Where(i => i.tablazat == 2)
                .Sum(i => i.ertek * (i.irany == 0 ? 1 : -1));

            _2.Text = _l.ToString("# ##0.####", new System.Globalization.CultureInfo("hu"));

            // Reached only when both response checks pass.
            _loading.IsVisible = false;
        }
    }
}
