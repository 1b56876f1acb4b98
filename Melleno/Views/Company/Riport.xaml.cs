/*
 * Builds and drives a company report view: the constructor stores the company id and container,
 * logs the screen, builds the XAML and starts an asynchronous fetch whose result replaces res.
 * Back on the main thread, that result fills the view, and for each chart section the tokens in
 * res.nincsjog decide between loading a web-view graph and showing a RiportPremium placeholder.
 * OrientationChanged repeats those section decisions and resizes the financial table, but only
 * after OnParentSet has set pageLoaded. Tap handlers expand accordions and send MessagingCenter
 * messages as the static CompanyPage.myCompanyPage, or call its LoadKapcsHalo. Load-more handlers
 * page lists held in res ten at a time, keeping their cursors inside res.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfGauge.XForms;
using System.Linq;
using System.Collections.Generic;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.Expander;
using System.Data;
using Xamarin.Essentials;
using Melleno.Resx;
using Melleno.Logic.Firebase;
using Melleno.Logic;

namespace Melleno.Views.Company
{
    /*
   * Class: Riport
   * 
   * Description: Riport page xaml.cs file
   * 
   */
    public partial class Riport : ContentView
    {
        /// <summary>
        /// Supplies Client, LoggerClass and the rest, and is passed on to each RiportPremium
        /// placeholder and to every GraphLoaderHybrid.LoadGraph call.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        private Page page;
        /// <summary>
        /// Shared report state: an empty ReportResponse until GetData succeeds, then the server
        /// response; OrientationChanged and every load-more handler read it, and the load-more
        /// handlers also write their paging cursors back into it.
        /// </summary>
        private ReportResponse res;
        /// <summary>
        /// Stays false until OnParentSet runs, so OrientationChanged does nothing while the view is
        /// not yet attached to a parent.
        /// </summary>
        private bool pageLoaded;
        /// <summary>
        /// Points to the most recently constructed instance, so a newer Riport replaces the
        /// reference held by any earlier one.
        /// </summary>
        public static Riport myRiportPage;
        /// <summary>
        /// Company identifier passed to GetReport and to every graph load, and prefixed to logged
        /// stack traces so errors can be matched to a company.
        /// </summary>
        private String Id = "";
        private string _iBuildInfo = "";

        /// <summary>
        /// Grows by at most ten rows per click of LoadMoreEligibleForRegistrationListButtonClicked,
        /// in the order of res.tulajvez.cegjog.
        /// </summary>
        private ObservableCollection<CegjegyzesreJogosultViewModel> CegjegyzesreJogosultItemSource = new ObservableCollection<CegjegyzesreJogosultViewModel>();
        /// <summary>
        /// Appended by LoadMoreOwnersListButtonClicked, ten owners per click at most.
        /// </summary>
        private ObservableCollection<TulajdonosokViewModel> TulajdonosokItemSource = new ObservableCollection<TulajdonosokViewModel>();
        /// <summary>
        /// Appended by LoadMoreZrtOwnersListButtonClicked, ten rows per click at most.
        /// </summary>
        private ObservableCollection<ZrtTulajdonosokViewModel> ZrtTulajdonosokItemSource = new ObservableCollection<ZrtTulajdonosokViewModel>();
        /// <summary>
        /// Filled through AddVtulajElem, which LoadMoreVegsoTulajdonosokListButtonClicked calls for
        /// each entry of res.vtulaj whose tablazat is 1.
        /// </summary>
        private ObservableCollection<VtulajViewModel> VtulajItemSource = new ObservableCollection<VtulajViewModel>();
        /// <summary>
        /// Second final-owner collection, filled only through AddVtulajElem2.
        /// </summary>
        private ObservableCollection<VtulajViewModel> VtulajItemSource2 = new ObservableCollection<VtulajViewModel>();

        /* Function: Riport
         * 
         * Description: Ez az objektum létrehozásakor meghívódó függvény
         *              inicializálja a page-t
         *  
         *  Parameters param: dependencyContainer (a commoncban megtalálhatóak)
         *                    p (a szülő page ami alapján azonosítani lehet)
         *                    id - a cég identifikációs neve, ami alapján az adatokat betöltjük
         *  Returns: none
         * 
         */
        public Riport(DependencyContainer dependencyContainer, Xamarin.Forms.Page p, String id)
        {
            // The container must be stored before GetData runs, because both its background work
            // and its logging go through it.
            _dependencyContainer = dependencyContainer;

            Id = id;

            page = p;
            // Publishes this instance through the static field as soon as construction starts.
            myRiportPage = this;

            // Records the screen name first and then a "PageLoaded" event on every construction.
            Analytics.SetCurrentScreen("Riport");
            Analytics.LogEvent("PageLoaded");

            // Placeholder report so that code reading res before the fetch finishes works on an
            // empty object rather than on null.
            res = new ReportResponse();

            // Must come before GetData, because the callback GetData queues to the main thread
            // touches the named XAML elements this call creates.
            InitializeComponent();

            // Not awaited: the constructor returns at once and the report arrives later through a
            // main-thread callback.
            GetData();


        }

        protected override void OnParentSet()
        {
            base.OnParentSet();


            // From here on OrientationChanged is allowed to resize and reload; any orientation
            // change before this point is ignored.
            pageLoaded = true;

        }

        /* Function: OrientationChanged
         * 
         * 
         * Description: Ha orientációt vált akkor meghívódó függvény, 
         *              itt tudunk kezelni rekeszeket ha az orientációtól függ
         *              pl. grafikon méret
         *  
         *  Parameters: none
         *  Returns: none
         * 
         */
        public void OrientationChanged()
        {
            // Guard against rotation events arriving before the view has a parent, when the named
            // layouts may not be laid out yet.
            if (!pageLoaded)
                return;

            try
            {
                // Shrinks the table only when all of its columns fit on screen; width is compared
                // in device-independent units, i.e. pixels divided by density. Example: 4 columns
                // × 80 = 320 < 1170 / 3 = 390, so the table and its border are set to 320 and
                // centred. If 320 were wider than 390, the sizes set earlier would be left as they
                // are.
                if (((DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count * (PenzugyiAdatokTablazat.DefaultColumnWidth) < (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density))
                {
                    // Table and border get the same width so the border wraps exactly the columns.
                    PenzugyiAdatokTablazat.WidthRequest = ((DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count * (PenzugyiAdatokTablazat.DefaultColumnWidth);
                    PenzugyiAdatokTablazatBorder.HorizontalOptions = LayoutOptions.Center;
                    PenzugyiAdatokTablazatBorder.WidthRequest = ((DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count * (PenzugyiAdatokTablazat.DefaultColumnWidth);
                }
            }
            catch (Exception) { }

            // Each chart section has its own try block, so a failure in one section hides only
            // that section and the others still load.
            try
            {
                // An "arbevaee" token in res.nincsjog means the user may not see this chart, so
                // the graph area is replaced by a RiportPremium placeholder instead of a web view.
                if (res.nincsjog != null && res.nincsjog.Contains("arbevaee"))
                {
                    ArbevetelEsAdozasElottiJovedelemContent.Children.Clear();
                    ArbevetelEsAdozasElottiJovedelemContent.Children.Add(new RiportPremium(_dependencyContainer));
                }
                else
                {
                    // Reloads the revenue graph into its web view on every orientation change, so
                    // the graph is drawn again for the new size.
                    GraphLoaderHybrid.LoadGraph(_dependencyContainer, ArbevetelEsAdozasElottiJovedelemWebView, Id, GraphType.arbevk);
                }
            }
            catch (Exception ex)
            {
                // Logs the company id with the stack trace under the method name, then hides the
                // whole revenue section rather than leaving it half built.
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace,
                        "OrientationChanged");

                // Hiding the outer layout removes both the title and the content of the failed
                // section.
                ArbevetelEsAdozasElottiJovedelemLayout.IsVisible = false;
            }

            try
            {
                if (res.nincsjog != null && res.nincsjog.Contains("sjtoke"))
                {
                    SajatEsJegyzettTokeContent.Children.Clear();
                    SajatEsJegyzettTokeContent.Children.Add(new RiportPremium(_dependencyContainer));
                }
                else
                {
                    GraphLoaderHybrid.LoadGraph(_dependencyContainer, SajatEsJegyzettTokeWebView, Id, GraphType.tokek);
                }
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace,
                                    "OrientationChanged");

                SajatEsJegyzettTokeLayout.IsVisible = false;
            }

            // Screen width in device-independent units. Example: 1080 px at density 2.75 gives
            // about 392.7.
            double displayWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

            try
            {
                if (res.nincsjog != null && res.nincsjog.Contains("letszam"))
                {
                    AlkalmazottiLetszamReszletekContent.Children.Clear();
                    AlkalmazottiLetszamReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                }
                else
                {
                    // Every orientation and platform combination sets the height to displayWidth /
                    // 1.3. Example: width 390 gives a height request of 300.
                    if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                    {
                        if (Device.RuntimePlatform == "iOS")
                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                        else
                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                    else
                    {
                        if (Device.RuntimePlatform == "iOS")
                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                        else
                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }

                    // Loaded after the height is set, so the graph renders into the new size.
                    GraphLoaderHybrid.LoadGraph(_dependencyContainer, AlkalmazottiLetszamReszletekWebView, Id, GraphType.letszamgraph);
                }
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace,
                                    "OrientationChanged");


                AlkalmazottiLetszamReszletekLayout.IsVisible = false;
            }

            // Only Android in landscape gets this adjustment.
            if (Device.RuntimePlatform == "Android")
            {
                if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                {
                    // Adds 20 to the BoxView's current rendered Height, so the new request depends
                    // on the layout as it stands at the moment of the call.
                    LoadMoreEligibleForRegistrationBoxView.HeightRequest = LoadMoreEligibleForRegistrationBoxView.Height + 20;
                }
            }
        }

        /* Function: GetData
         * 
         * Description: Aszinkron módon lekéri adatokat
         *  
         *  Parameters: none
         *  Returns: none
         * 
         */
        private async void GetData()
        {
            // Runs the fetch on a background task; every UI change inside it is sent back to the
            // main thread with BeginInvokeOnMainThread.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    // Network call for the report of this company id.
                    var response = await _dependencyContainer.Client.GetReport(Id);
                    // A failed call or a null payload leaves res as the empty placeholder and only
                    // logs; the view stays unfilled.
                    if (response.WasSuccessful && response.Response != null)
                    {
                        // Assigned on the background thread before the UI callback is queued, so
                        // the callback and later handlers all read the new report.
                        res = response.Response;
                        // Xamarin.Forms elements may only be changed on the main thread, so
                        // everything that follows is queued there.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Receives the full API response and runs before the section rules
                            // below, which then change visibility or content of the parts it has
                            // filled.
                            FillReport(response);
                            #region Labelek beállítása

                            try
                            {
                                // A "nemjogosult" token hides every analytic section: both the
                                // detail layouts and their accordion items, which are disabled as
                                // well as made invisible.
                                if (res.nincsjog != null && res.nincsjog.Contains("nemjogosult"))
                                {
                                    ArbevetelEsAdozasElottiJovedelemLayout.IsVisible = false;
                                    SajatEsJegyzettTokeLayout.IsVisible = false;
                                    TokeArvaltozasLayout.IsVisible = false;
                                    KereskedelmiHitelkeretReszletekLayout.IsVisible = false;
                                    KockazatiBesorolasReszletekLayout.IsVisible = false;
                                    CeginformaciosPontszamReszletekLayout.IsVisible = false;
                                    PozitivNegativReszletekLayout.IsVisible = false;
                                    PenzugyiAdatokReszletekLayout.IsVisible = false;
                                    EsgIndexReszletekLayout.IsVisible = false;
                                    ExportIndexReszletekLayout.IsVisible = false;

                                    // Each accordion item is both disabled and made invisible, so
                                    // it can neither be seen nor expanded.
                                    accordionItemArbevetelEsAdozasElottiJovedelem.IsEnabled = false;
                                    accordionItemArbevetelEsAdozasElottiJovedelem.IsVisible = false;

                                    accordionItemSajatToke.IsEnabled = false;
                                    accordionItemSajatToke.IsVisible = false;

                                    accordionItemTokeArvaltozas.IsEnabled = false;
                                    accordionItemTokeArvaltozas.IsVisible = false;

                                    accordionItemKereskedelmiHitelkeretReszletek.IsEnabled = false;
                                    accordionItemKereskedelmiHitelkeretReszletek.IsVisible = false;

                                    accordionItemKockazatiBesorolasReszletek.IsEnabled = false;
                                    accordionItemKockazatiBesorolasReszletek.IsVisible = false;

                                    accordionItemCeginformaciosPontszamReszletek.IsEnabled = false;
                                    accordionItemCeginformaciosPontszamReszletek.IsVisible = false;

                                    accordionItemPozitivNegativReszletek.IsEnabled = false;
                                    accordionItemPozitivNegativReszletek.IsVisible = false;

                                    accordionItemPenzugyiAdatokReszletek.IsEnabled = false;
                                    accordionItemPenzugyiAdatokReszletek.IsVisible = false;

                                    accordionItemEsgIndexReszletek.IsEnabled = false;
                                    accordionItemEsgIndexReszletek.IsVisible = false;

                                    accordionItemExportIndexReszletek.IsEnabled = false;
                                    accordionItemExportIndexReszletek.IsVisible = false;

                                }
                                // Same per-section rule as in OrientationChanged: a permission
                                // token swaps the chart for a RiportPremium placeholder, otherwise
                                // the graph is loaded.
                                if (res.nincsjog != null && res.nincsjog.Contains("arbevaee"))
                                {
                                    ArbevetelEsAdozasElottiJovedelemContent.Children.Clear();
                                    ArbevetelEsAdozasElottiJovedelemContent.Children.Add(new RiportPremium(_dependencyContainer));
                                }
                                else
                                {
                                    GraphLoaderHybrid.LoadGraph(_dependencyContainer, ArbevetelEsAdozasElottiJovedelemWebView, Id, GraphType.arbevk);
                                }

                                if (res.nincsjog != null && res.nincsjog.Contains("sjtoke"))
                                {
                                    SajatEsJegyzettTokeContent.Children.Clear();
                                    SajatEsJegyzettTokeContent.Children.Add(new RiportPremium(_dependencyContainer));
                                }
                                else
                                {
                                    GraphLoaderHybrid.LoadGraph(_dependencyContainer, SajatEsJegyzettTokeWebView, Id, GraphType.tokek);
                                }

                                // Screen width in device-independent units, used for the
                                // staff-count chart height below.
                                double displayWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;


                                if (res.nincsjog != null && res.nincsjog.Contains("letszam"))
                                {
                                    AlkalmazottiLetszamReszletekContent.Children.Clear();
                                    AlkalmazottiLetszamReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                                }
                                else
                                {
                                    if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                                    {
                                        if (Device.RuntimePlatform == "iOS")
                                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                        else
                                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                    }
                                    else
                                    {
                                        if (Device.RuntimePlatform == "iOS")
                                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                        else
                                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                    }

                                    GraphLoaderHybrid.LoadGraph(_dependencyContainer, AlkalmazottiLetszamReszletekWebView, Id, GraphType.letszamgraph);
                                }

                            }
                            catch (Exception ex)
                            {
                                // A single try covers all three chart sections here, so an
                                // exception in any of them stops the remaining ones and hides only
                                // the staff-count section.
                                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace,
                                                    "GetData");


                                AlkalmazottiLetszamReszletekLayout.IsVisible = false;
                            }

                            if (Device.RuntimePlatform == "Android")
                            {
                                if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                                {
                                    LoadMoreEligibleForRegistrationBoxView.HeightRequest = LoadMoreEligibleForRegistrationBoxView.Height + 20;
                                }
                            }
                            #endregion
                        });
                    }
                    else
                    {
                        // Logs a fixed message without the id when the call reports failure or
                        // returns no payload.
                        _dependencyContainer.LoggerClass.LogError("Riport ERROR",
                            "GetData");
                    }
                }
                catch (Exception ex)
                {
                    // Catches exceptions thrown by GetReport itself or before the UI callback is
                    // queued; exceptions inside the queued callback happen later on the main
                    // thread and are not caught here.
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace,
                        "GetData");
                }
            });
        }

        /* Function: KockazatiBesorolasDetails
         * 
         * Description: Kockázati besorolás details ikonra kattintás
         * 
         */
        private void KockazatiBesorolasDetails(object sender, EventArgs e)
        {
            // Asks the page through MessagingCenter to scroll to the risk-rating layout;
            // subscribers registered for the "ScrollTo" message from CompanyPage receive it, with
            // the static page instance as sender.
            MessagingCenter.Send<CompanyPage, StackLayout>(CompanyPage.myCompanyPage, "ScrollTo", KockazatiBesorolasReszletekLayout);

            // Expands two accordion items, the rating details and the risk-index details, so both
            // are open where the scroll lands.
            accordionItemKockazatiBesorolasReszletek.IsExpanded = true;
            accordionItemKockazatiIndexReszletek.IsExpanded = true;

        }

        /* Function: PozNegDetails
         * 
         * Description: Poz-neg details ikonra kattintás
         * 
         */
        private void PozNegDetails(object sender, EventArgs e)
        {
            // Scrolls to the positive/negative details, then opens that accordion item.
            MessagingCenter.Send<CompanyPage, StackLayout>(CompanyPage.myCompanyPage, "ScrollTo", PozitivNegativReszletekLayout);

            accordionItemPozitivNegativReszletek.IsExpanded = true;


        }

        /* Function: KereskedelmiHitelkeretDetails
         * 
         * Description: Kereskedelmi hitelkeret details ikonra kattintás
         * 
         */
        private void KereskedelmiHitelkeretDetails(object sender, EventArgs e)
        {
            // Scrolls to the trade-credit details, then opens that accordion item.
            MessagingCenter.Send<CompanyPage, StackLayout>(CompanyPage.myCompanyPage, "ScrollTo", KereskedelmiHitelkeretReszletekLayout);

            accordionItemKereskedelmiHitelkeretReszletek.IsExpanded = true;
        }

        /* Function: PleaseAlsoSeeTheGALRALORConnectionNetworkForMoreInformation
         * 
         * Description: Kattintásra a kapcsolati háló fülre navigálunk
         * 
         */
        private void PleaseAlsoSeeTheGALRALORConnectionNetworkForMoreInformation(object sender, EventArgs e)
        {
            // Sends "ShowTab" with Kapcsolati_halo, so the page switches tabs instead of
            // scrolling.
            MessagingCenter.Send<CompanyPage, FunctionButtonIdEnum>(CompanyPage.myCompanyPage, "ShowTab", FunctionButtonIdEnum.Kapcsolati_halo);
        }


        /* Function: PleaseAlsoSeeMerlegtar
         * 
         * Description: Mérlegtárhoz irányítunk ha a user rákattint
         * 
         */
        private void PleaseAlsoSeeMerlegtar(object sender, EventArgs e)
        {
            // Same "ShowTab" message as the network link, here with the Merlegtar tab.
            MessagingCenter.Send<CompanyPage, FunctionButtonIdEnum>(CompanyPage.myCompanyPage, "ShowTab", FunctionButtonIdEnum.Merlegtar);
        }

        /* Function: PenzugyiAdatokDetails
         * 
         * Description: Pénzügyi adatok details ikonra kattintás
         * 
         */
        private void PenzugyiAdatokDetails(object sender, EventArgs e)
        {
            // Scrolls to the financial-data details, then opens that accordion item.
            MessagingCenter.Send<CompanyPage, StackLayout>(CompanyPage.myCompanyPage, "ScrollTo", PenzugyiAdatokReszletekLayout);

            accordionItemPenzugyiAdatokReszletek.IsExpanded = true;
        }

        /* Function: ESGIndexDetails
         * 
         * Description: ESG details ikonra kattintás
         * 
         */
        private void ESGIndexDetails(object sender, EventArgs e)
        {
            // Scrolls to the ESG details, then opens that accordion item.
            MessagingCenter.Send<CompanyPage, StackLayout>(CompanyPage.myCompanyPage, "ScrollTo", EsgIndexReszletekLayout);

            accordionItemEsgIndexReszletek.IsExpanded = true;
        }

        /* Function: ExportIndexDetails
         * 
         * Description: Export details ikonra kattintás
         * 
         */
        private void ExportIndexDetails(object sender, EventArgs e)
        {
            // Scrolls to the export-index details, then opens that accordion item.
            MessagingCenter.Send<CompanyPage, StackLayout>(CompanyPage.myCompanyPage, "ScrollTo", ExportIndexReszletekLayout);

            accordionItemExportIndexReszletek.IsExpanded = true;
        }

        /* Function: GoToTimeLine
         * 
         * Description: Időtengelyre irányítunk ha rákattintunk
         * 
         */
        private void GoToTimeLine(object sender, EventArgs e)
        {
            // Switches to the Idovonal tab through "ShowTab".
            MessagingCenter.Send<CompanyPage, FunctionButtonIdEnum>(CompanyPage.myCompanyPage, "ShowTab", FunctionButtonIdEnum.Idovonal);
        }

        /* Function: GoToKapcsolatiHalo
         * 
         * Description: Kapcsolati hálóra irányítunk ha rákattintunk
         * 
         */
        private void GoToKapcsolatiHalo(object sender, EventArgs e)
        {
            // Does the same as PleaseAlsoSeeTheGALRALORConnectionNetworkForMoreInformation and
            // sends the Kapcsolati_halo tab.
            MessagingCenter.Send<CompanyPage, FunctionButtonIdEnum>(CompanyPage.myCompanyPage, "ShowTab", FunctionButtonIdEnum.Kapcsolati_halo);
        }



        /* Function: IBuildInfoLinkPressed
         * 
         * Description: A linkre kattintva külső böngészőben megnyitja a hivatkozott oldalt
         * 
         */

        void IBuildInfoLinkPressed(object sender, EventArgs e)
        {
            try
            {
                if (_iBuildInfo.StartsWith("http"))
                    Browser.OpenAsync(new Uri(_iBuildInfo), BrowserLaunchMode.External);
                else
                    Browser.OpenAsync(new Uri("https://" + _iBuildInfo), BrowserLaunchMode.External);
            }
            catch (Exception)
            {
                // On failure shows a localized alert with an empty title and an OK button.
                ShowAlert.DisplayAlert("", AppResources.CannotOpenGalralorLink, "OK");
            }

        }


        /* Function: DataGrid_QueryCellStyle
         * 
         * Description: Tábla specifikus kisebb stílus beállítások
         * 
         */

        private void DataGrid_QueryCellStyle(object sender, QueryCellStyleEventArgs e)
        {
            // Row 1 and row 2 share the button background and white text; row 1 is bold with a
            // small font face, row 2 uses the regular face.
            if (e.RowIndex == 1)
            {
                e.Style.BackgroundColor = (Color)Application.Current.Resources["NormalButtonBackgroundColor"];
                e.Style.ForegroundColor = Color.White;
                e.Style.FontAttribute = FontAttributes.Bold;
                // iOS takes the font by name; Android takes the asset file name followed by "#"
                // and the font name.
                e.Style.Font = Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
            }
            else if (e.RowIndex == 2)
            {
                e.Style.BackgroundColor = (Color)Application.Current.Resources["NormalButtonBackgroundColor"];
                e.Style.ForegroundColor = Color.White;
                e.Style.FontAttribute = FontAttributes.None;
                e.Style.Font = Device.RuntimePlatform == "iOS" ? "AvenirNext-Regular" : "AvenirNext-Regular.ttf#AvenirNext-Regular";
            }
            else if (e.ColumnIndex == 0)
            {
                // Every other cell, including column 0, gets the same white background, normal
                // text colour and bold font.
                e.Style.BackgroundColor = Color.White;
                e.Style.ForegroundColor = (Color)Application.Current.Resources["NormalTextColor"];
                e.Style.FontAttribute = FontAttributes.Bold;
                e.Style.Font = Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
            }
            else
            {
                e.Style.BackgroundColor = Color.White;
                e.Style.ForegroundColor = (Color)Application.Current.Resources["NormalTextColor"];
                e.Style.FontAttribute = FontAttributes.Bold;
                e.Style.Font = Device.RuntimePlatform == "iOS" ? "AvenirNext-Bold" : "AvenirNext-Bold.ttf#AvenirNext-Bold";
            }
            // Marks every cell handled, so the grid keeps these styles instead of its defaults.
            e.Handled = true;
        }


        /* Function: DataGrid_QueryRowHeight
         * 
         * Description: Tábla specifikus kisebb stílus beállítások, cell méretezése
         * 
         */
        private void DataGrid_QueryRowHeight(object sender, QueryRowHeightEventArgs e)
        {
            // Row 0 is left unhandled and keeps the grid's default height; rows 1 and 2 get fixed
            // heights of 20 and 60.
            if (e.RowIndex == 1)
            {
                e.Height = 20;
                e.Handled = true;
            }
            else if (e.RowIndex == 2)
            {
                e.Height = 60;
                e.Handled = true;
            }
            else if (e.RowIndex != 0)
            {
                // Other rows get their measured height plus 5. Example: a measured 40 gives 45.
                e.Height = PenzugyiAdatokTablazat.GetRowHeight(e.RowIndex) + 5;
                e.Handled = true;
            }
        }

        /* Function: LoadMoreEligibleForRegistrationListButtonClicked
        * 
        * Description: Több gomb click volt
        * 
        * Parameters: Láthatatlan paraméter
        */
        private void LoadMoreEligibleForRegistrationListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                // The clicked button is hidden once the list is used up; if the sender is not an
                // SfButton, butt is null and hiding it throws, which is logged below.
                var butt = sender as Syncfusion.XForms.Buttons.SfButton;

                // Cursor res.tulajvez.cegjogIndex marks how many entries have already been added;
                // nothing happens once it reaches the count. A null tulajvez throws here and is
                // logged.
                if (res.tulajvez.cegjog.Count > res.tulajvez.cegjogIndex)
                {
                    // Takes the next page of at most ten. Example: 23 entries with the index at 20
                    // gives Math.Min(10, 3) = 3, so GetRange(20, 3).
                    foreach (var cegjogElem in res.tulajvez.cegjog.GetRange(res.tulajvez.cegjogIndex, Math.Min(10, res.tulajvez.cegjog.Count - res.tulajvez.cegjogIndex)))
                    {
                        var nev = cegjogElem.nev;
                        var anyjaneve = "";
                        // A mother's name is shown in parentheses after the localized short label
                        // only when it is non-empty; otherwise an empty string is passed.
                        if (cegjogElem.anyjaneve != null && cegjogElem.anyjaneve != "")
                        {
                            anyjaneve = "(" + AppResources.MotherNameShort + ": " + cegjogElem.anyjaneve + ")";
                        }

                        string szemelyTisztsegTipus = "";
                        if (cegjogElem.szemely_tisztseg_tipus != null)
                        {
                            szemelyTisztsegTipus = cegjogElem.szemely_tisztseg_tipus;
                        }

                        CegjegyzesreJogosultItemSource.Add(new CegjegyzesreJogosultViewModel(nev, anyjaneve, szemelyTisztsegTipus, cegjogElem.szem_kapcs_halo, cegjogElem.kapcs_halo));
                    }

                    // Moves the cursor by the same count used for GetRange; in the example it goes
                    // from 20 to 23 and the button is hidden.
                    res.tulajvez.cegjogIndex += Math.Min(10, res.tulajvez.cegjog.Count - res.tulajvez.cegjogIndex);
                    if (res.tulajvez.cegjogIndex >= res.tulajvez.cegjog.Count)
                        butt.IsVisible = false;
                }

                // Runs on every click, even when nothing was added, so the accordion re-measures
                // its expanded content.
                accordionItemTulajdonosokEsVezetok.ForceUpdateSize();
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine +
                    ex.StackTrace, "LoadMoreEligibleForRegistrationListButtonClicked");
            }
        }



        /* Function: LoadMoreOwnersListButtonClicked
        * 
        * Description: Több gomb click volt
        * 
        * Parameters: Láthatatlan paraméter
        */

        private void LoadMoreOwnersListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var butt = sender as Syncfusion.XForms.Buttons.SfButton;

                // Pages owners the same way, using res.tulajvez.tulajdonosokIndex as the cursor.
                if (res.tulajvez.tulajdonosok.Count > res.tulajvez.tulajdonosokIndex)
                {
                    foreach (var tulajElem in res.tulajvez.tulajdonosok.GetRange(res.tulajvez.tulajdonosokIndex, Math.Min(10, res.tulajvez.tulajdonosok.Count - res.tulajvez.tulajdonosokIndex)))
                    {
                        var nev = tulajElem.nev;
                        string anyjaneve = "";
                        if (tulajElem.anyjaneve != null && tulajElem.anyjaneve != "")
                        {
                            anyjaneve = "(" + AppResources.MotherNameShort + ": " + tulajElem.anyjaneve + ")";
                        }

                        string befolyasMerteke = "";
                        // A null influence value is replaced with "" in the response object
                        // itself, so later reads see "".
                        if (tulajElem.befolyas_merteke == null)
                        {
                            tulajElem.befolyas_merteke = "";
                        }

                        // Adds " %" only to non-empty values that have no percent sign yet.
                        // Example: "25" becomes "25 %", "25%" stays the same, "" stays "".
                        if (tulajElem.befolyas_merteke.Contains("%") || tulajElem.befolyas_merteke.Equals(""))
                        {
                            befolyasMerteke = tulajElem.befolyas_merteke;
                        }
                        else
                        {
                            befolyasMerteke = tulajElem.befolyas_merteke + " %";
                        }

                        string szavazatiJogMerteke = "";
                        if (tulajElem.szavazati_jog_merteke == null)
                        {
                            tulajElem.szavazati_jog_merteke = "";
                        }

                        if (tulajElem.szavazati_jog_merteke.Contains("%") || tulajElem.szavazati_jog_merteke.Equals(""))
                        {
                            szavazatiJogMerteke = tulajElem.szavazati_jog_merteke;
                        }
                        else
                        {
                            szavazatiJogMerteke = tulajElem.szavazati_jog_merteke + " %";
                        }

                        string tulajInfo = "";
                        // Joins the two figures with " / " when both exist, uses the one that
                        // exists when only one does, and leaves the text empty when neither does.
                        if (befolyasMerteke == "" && szavazatiJogMerteke == "")
                        {
                            tulajInfo = "";
                        }
                        else if (befolyasMerteke != "" && szavazatiJogMerteke != "")
                        {
                            tulajInfo = befolyasMerteke + " / " + szavazatiJogMerteke;
                        }
                        else
                            tulajInfo = befolyasMerteke + szavazatiJogMerteke;

                        // The localized heading and the source date are added only when there is
                        // some figure to show; the date is appended only when it is not null.
                        if (tulajInfo != "")
                        {
                            tulajInfo = AppResources.InfluenceNumberOfShares + System.Environment.NewLine + tulajInfo;
                            if (tulajElem.befolyas_merteke_datum != null)
                            {
                                tulajInfo = tulajInfo + " (" + AppResources.SourceDate + ": " + tulajElem.befolyas_merteke_datum + ")";
                            }
                        }

                        TulajdonosokItemSource.Add(new TulajdonosokViewModel(nev, anyjaneve, tulajInfo,
                            tulajElem.szem_kapcs_halo, tulajElem.kapcs_halo));
                    }

                    // Advances the cursor and hides the button once every owner has been added.
                    res.tulajvez.tulajdonosokIndex += Math.Min(10, res.tulajvez.tulajdonosok.Count - res.tulajvez.tulajdonosokIndex);
                    if (res.tulajvez.tulajdonosokIndex >= res.tulajvez.tulajdonosok.Count)
                        butt.IsVisible = false;

                    // Here the accordion is re-measured only when rows were actually added.
                    accordionItemTulajdonosokEsVezetok.ForceUpdateSize();
                }
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine +
                    ex.StackTrace, "LoadMoreOwnersListButtonClicked");
            }
        }



        /* Function: TulajSzemKapcsHaloClicked
        * 
        * Description: Több gomb click volt, Szem kap hálóra navigálás
        * 
        * Parameters: Láthatatlan paraméter
        */
        private void TulajSzemKapcsHaloClicked(object sender, EventArgs e)
        {
            try
            {
                // The tapped Label's BindingContext is the row; a different sender or
                // BindingContext gives null, and the resulting exception is swallowed without
                // logging.
                TulajdonosokViewModel row = (sender as Xamarin.Forms.Label).BindingContext as TulajdonosokViewModel;
                // Opens the person network of this owner through the static company page.
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Szem_kapcs_halo);

            }
            catch (Exception) { }
        }

        /* Function: TulajKapcsHaloClicked
        * 
        * Description: Több gomb click volt, cég kap hálóra navigálás
        * 
        * Parameters: Láthatatlan paraméter
        */
        private void TulajKapcsHaloClicked(object sender, EventArgs e)
        {

            try
            {
                TulajdonosokViewModel row = (sender as Xamarin.Forms.Label).BindingContext as TulajdonosokViewModel;
                // Same row lookup, but opens the company network value instead of the person one.
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Kapcs_halo);

            }
            catch (Exception) { }
        }

        /* Function: CegjogSzemKapcsHaloClicked
        * 
        * Description: Több gomb click volt, Szem kap hálóra navigálás
        * 
        * Parameters: Láthatatlan paraméter
        */
        private void CegjogSzemKapcsHaloClicked(object sender, EventArgs e)
        {
            try
            {
                // Same lookup for the registration-eligible list, opening the person network of
                // the row.
                CegjegyzesreJogosultViewModel row = (sender as Xamarin.Forms.Label).BindingContext as CegjegyzesreJogosultViewModel;
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Szem_kapcs_halo);

            }
            catch (Exception) { }
        }

        /* Function: CegjogKapcsHaloClicked
        * 
        * Description: Több gomb click volt, cég kap hálóra navigálás
        * 
        * Parameters: Láthatatlan paraméter
        */
        private void CegjogKapcsHaloClicked(object sender, EventArgs e)
        {

            try
            {
                CegjegyzesreJogosultViewModel row = (sender as Xamarin.Forms.Label).BindingContext as CegjegyzesreJogosultViewModel;
                // Opens the company network of the registration-eligible row.
                CompanyPage.myCompanyPage.LoadKapcsHalo(row.Kapcs_halo);

            }
            catch (Exception) { }
        }

        /* Function: AddVtulajElem
        * 
        * Description: vtulaj elem hozzáadása az observable collectionhoz
        * 
        * Parameters: Láthatatlan paraméter
        */
        private void AddVtulajElem(Vtulaj item)
        {
            // Copies eight Vtulaj fields into a view model appended to VtulajItemSource.
            VtulajItemSource.Add(new VtulajViewModel(item.nev, item.anyja, item.cim, item.orsz, item.bef, item.ugras,
                    item.szem_kapcs_halo, item.kapcs_halo));
        }
        private void AddVtulajElem2(Vtulaj item)
        {
            // Same mapping as AddVtulajElem, appended to VtulajItemSource2 instead.
            VtulajItemSource2.Add(new VtulajViewModel(item.nev, item.anyja, item.cim, item.orsz, item.bef, item.ugras,
                    item.szem_kapcs_halo, item.kapcs_halo));
        }
        /* Function: LoadMoreZrtOwnersListButtonClicked
        * 
        * Description: Több gomb click volt
        * 
        * Parameters: Láthatatlan paraméter
        */

        private void LoadMoreZrtOwnersListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var butt = sender as Syncfusion.XForms.Buttons.SfButton;

                // Pages the closed-company owner list using res.tulajvez.zrttulajdonosokIndex as
                // the cursor.
                if (res.tulajvez.zrttulajdonosok.Count > res.tulajvez.zrttulajdonosokIndex)
                {
                    foreach (var zrtTulajElem in res.tulajvez.zrttulajdonosok.GetRange(res.tulajvez.zrttulajdonosokIndex, Math.Min(10, res.tulajvez.zrttulajdonosok.Count - res.tulajvez.zrttulajdonosokIndex)))
                    {
                        var nev = zrtTulajElem.nev;
                        var cim = "";
                        // A null or empty address becomes "".
                        if (zrtTulajElem.cim != null && zrtTulajElem.cim != "")
                        {
                            cim = zrtTulajElem.cim;
                        }
                        else
                        {
                            cim = "";
                        }

                        var befolyas = "";
                        if (zrtTulajElem.befolyas != null || zrtTulajElem.befolyas != "")
                        {
                            befolyas = zrtTulajElem.befolyas;
                        }
                        else
                        {
                            befolyas = "";
                        }
                        // Each row carries only name, address and influence, with no network
                        // links.
                        ZrtTulajdonosokItemSource.Add(new ZrtTulajdonosokViewModel(nev, cim, befolyas));
                    }
                    // Same advance-and-hide step as the other lists, ten per page.
                    res.tulajvez.zrttulajdonosokIndex += Math.Min(10, res.tulajvez.zrttulajdonosok.Count - res.tulajvez.zrttulajdonosokIndex);
                    if (res.tulajvez.zrttulajdonosokIndex >= res.tulajvez.zrttulajdonosok.Count)
                        butt.IsVisible = false;
                }


                accordionItemTulajdonosokEsVezetok.ForceUpdateSize();
            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine +
                    ex.StackTrace, "LoadMoreZrtOwnersListButtonClicked");
            }
        }

        /* Function: LoadMoreVegsoTulajdonosokListButtonClicked
        * 
        * Description: Több gomb click volt
        * 
        * Parameters: Láthatatlan paraméter
        */

        private void LoadMoreVegsoTulajdonosokListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var butt = sender as Syncfusion.XForms.Buttons.SfButton;


                // Rebuilt on every click from res.vtulaj, keeping only entries whose tablazat is
                // 1; res.vtulajIndex counts positions in this filtered list, not in res.vtulaj.
                List<Vtulaj> filteredVsetTulaj = res.vtulaj.Where((i) => i.tablazat == 1).ToList<Vtulaj>();

                // Example: 12 filtered entries with the index at 10 adds entries 10 and 11, moves
                // the index to 12 and hides the button.
                if (filteredVsetTulaj.Count > res.vtulajIndex)
                {
                    foreach (var vtulajElem in filteredVsetTulaj.GetRange(res.vtulajIndex, Math.Min(10, filteredVsetTulaj.Count - res.vtulajIndex)))
                    {
                        AddVtulajElem(vtulajElem);
                    }

                    res.vtulajIndex += Math.Min(10, filteredVsetTulaj.Count - res.vtulajIndex);
                    if (res.vtulajIndex >= filteredVsetTulaj.Count)
                        butt.IsVisible = false;
                }

                // Re-measures the final-owners accordion, not the owners-and-leaders one used by
                // the other lists.
                accordionItemVegsoTulajdonosok.ForceUpdateSize();

            }
            catch (Exception ex)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine +
                    ex.StackTrace, "LoadMoreVegsoTulajdonosokListButtonClicked");
            }
        }
    }
}
