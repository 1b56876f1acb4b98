/*
 * Fetches the company card for Id through Client.Light on a background task started from the
 * constructor. The labels are filled on the UI thread, and then the content fades in. A response
 * that passes the validity check hides the activity indicator and shows MainContent. An
 * unsuccessful call or a null response changes nothing on screen. An exception is logged together
 * with the Id.
 */
using System;
using System.Threading.Tasks;
using Melleno.Logic.Helpers;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    /// <summary>
    /// The report for users without premium: the company card the API's Light call gives.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Riport_light : ContentView
    {
        private DependencyContainer _dependencyContainer;
        /// <summary>
        /// Starts as an empty string, and the constructor replaces it before GetData runs.
        /// </summary>
        private readonly string Id = "";

        public Riport_light(DependencyContainer dependencyContainer, CompanyPage page, string id, CompanyListModel company)
        {
            _dependencyContainer = dependencyContainer;
            Id = id;
            InitializeComponent();
            // GetData is called after InitializeComponent so that the labels it fills already
            // exist.
            GetData();
        }

        private async void GetData()
        {
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    var response = await _dependencyContainer.Client.Light(Id);
                    if (response.WasSuccessful && response.Response != null)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The activity indicator is passed to the check; when the check fails,
                            // MainContent stays hidden.
                            if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                                return;

                            var res = response.Response;
                            CegNeve.Text = res.HosszuNev;
                            Szekhely.Text = res.Szekhely;
                            Cegjegyzekszam.Text = res.Cegjegyzekszam;
                            CegAdoszam.Text = res.Adoszam;
                            Fotevekenyseg.Text = res.Fotevekenyseg;
                            // When Ev is null the header is just the NetIncome text; otherwise
                            // Ev's value is added in parentheses, so Ev "X" gives "<NetIncome>
                            // (X)".
                            NettoArbevetelHeader.Text = res.Ev == null ? AppResources.NetIncome : AppResources.NetIncome + " (" + res.Ev + ")";
                            NettoArbevetel.Text = res.Arbevetel;
                            Web.Text = res.Web;

                            ActivityIndicator.IsVisible = false;
                            MainContent.IsVisible = true;
                            // MainContent is made visible first; FadeTo then animates its Opacity
                            // up to 1 over 250 ms.
                            MainContent.FadeTo(1, 250);
                        });
                    }
                }
                catch (Exception ex)
                {
                    // The log entry includes the Id, so a failing company can be found.
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                }
            });
        }
    }
}
