/*
 * Fetches the analysis for the currently expanded company and fills this view with it. LoadData
 * shows the loading indicator and awaits the API call. It then binds the grouped list on the main
 * thread, passes the items coded "4" to "7" to their section refresh methods and reveals Grid1.
 * Fetch and UI failures both stop the indicator and are reported to App Center, and IsRefresh is
 * cleared either way.
 */
namespace Melleno.Views.Company
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Melleno.Models.ApiModels;
    using Microsoft.AppCenter.Crashes;
    using Syncfusion.SfDataGrid.XForms;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using Application = Xamarin.Forms.Application;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegelemzes : ContentView
    {
        public async Task LoadData()
        {
            try
            {
                Views.Application.CurrentPage.StartLoading();
                // The request is keyed by the registration number of Cegreszletek.ExpandedCeg, so
                // that company must be set before this runs.
                var response = await ApiService.CegAnalysis(Views.Company.Cegreszletek.ExpandedCeg.Cegjegyzekszam);

                Device.BeginInvokeOnMainThread(() =>
                {
                  // Exceptions inside this queued callback never reach the outer catch, hence its
                  // own try.
                  try
                  {
                    listViewLeiras3.ItemsSource = AnalysisGroupTab(response);

                    // Each section gets the first item whose leiras equals its code, or null when
                    // none matches; "6" and "7" share Refrest67, told apart by their first
                    // argument.
                    if (response.data.FirstOrDefault(i => i.leiras == "4") == null)
                        RefrestRight(null);
                    else
                        RefrestRight(response.data.FirstOrDefault(i => i.leiras == "4"));

                    if (response.data.FirstOrDefault(i => i.leiras == "5") == null)
                        RefreshNice(null);
                    else
                        RefreshNice(response.data.FirstOrDefault(i => i.leiras == "5"));

                    if (response.data.FirstOrDefault(i => i.leiras == "6") == null)
                        Refrest67("6", null);
                    else
                        Refrest67("6", response.data.FirstOrDefault(i => i.leiras == "6"));

                    if (response.data.FirstOrDefault(i => i.leiras == "7") == null)
                        Refrest67("7", null);
                    else
                        Refrest67("7", response.data.FirstOrDefault(i => i.leiras == "7"));

                    Grid1.IsVisible = true;
                    Views.Application.CurrentPage.StopLoading();
                  }
                  catch (Exception uiEx)
                  {
                    Views.Application.CurrentPage.StopLoading();
                    Crashes.TrackError(uiEx);
                  }
                });
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Views.Application.CurrentPage.StopLoading();
                    Crashes.TrackError(ex);
                });
            }
            finally
            {
                // Runs once the UI work is queued, not necessarily after it has finished.
                IsRefresh = false;
            }
        }
    }
}
