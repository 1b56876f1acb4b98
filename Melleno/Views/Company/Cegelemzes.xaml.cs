/*
 * Shows one company's analysis and keeps its layout in line with the device. The constructor calls
 * GetData, which fetches the analysis for Id off the UI thread. A single main-thread callback then
 * sets the binding context, hides sections whose data is missing, fills labels, and seeds each
 * paged collection with at most ten items. The response stays in res: the LoadMore handlers read
 * its lists and store their paging indexes on it, and OrientationChanged rebuilds the
 * linked-company HTML from it. OrientationChanged, active once OnParentSet has run, resizes tables
 * and graph containers and reloads the graphs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Melleno.Logic.Firebase;
using Melleno.Logic.Helpers;
using Melleno.Logic.Localization;
using Melleno.Models.ApiModels;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Newtonsoft.Json;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Essential = Xamarin.Essentials;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Cegelemzes : ContentView
    {
        /// <summary>
        /// Supplies the API client that GetData calls, the logger that every catch block in this
        /// class writes to, and the container handed to GraphLoaderHybrid.LoadGraph. It must be set
        /// before GetData starts, because the background task reads it.
        /// </summary>
        private DependencyContainer _dependencyContainer;
        private Page page;
        /// <summary>
        /// The analysis this view shows. GetData swaps in the server response, and the paging
        /// indexes (euIndex, certificationIndex and the others) are written onto that object. The
        /// list paging state therefore lives on the response, not in fields of the view.
        /// </summary>
        private AnalysisResponse res;
        /// <summary>
        /// False until OnParentSet runs. No code in this class sets it back to false, so once the
        /// view has had a parent, every later rotation is handled.
        /// </summary>
        private bool pageLoaded;
        /// <summary>
        /// Static, so it outlives any single instance. Each new Cegelemzes overwrites it, which
        /// leaves it pointing at the most recently built view, not necessarily the one on screen.
        /// </summary>
        public static Cegelemzes myCegelemzesPage;
        /// <summary>
        /// Identifier of the company whose analysis is shown. It is sent to GetAnalysis and
        /// prefixed to every logged error.
        /// </summary>
        private string Id = "";
        /// <summary>
        /// Each collection below starts with the first ten items of its list, and the LoadMore
        /// handlers append further pages of up to ten.
        /// </summary>
        private ObservableCollection<MinositesekViewModel> MinositesekItemSource = new ObservableCollection<MinositesekViewModel>();
        /// <summary>
        /// Filled from palyazatok.eu. LoadMoreEuCompetitionsListButtonClicked appends to it and
        /// keeps its position in palyazatok.euIndex.
        /// </summary>
        private ObservableCollection<PalyazatokViewModel> EuCompetitionsItemSource = new ObservableCollection<PalyazatokViewModel>();
        /// <summary>
        /// Filled from palyazatok.kozbeszerzesi, with its position in kozbeszerzesiIndex. Both
        /// competition lists use PalyazatokViewModel but pass different source fields into it.
        /// </summary>
        private ObservableCollection<PalyazatokViewModel> PublicCompetitionsItemSource = new ObservableCollection<PalyazatokViewModel>();
        /// <summary>
        /// Filled from alapinfo.adozas_info and paged by LoadMoreAdozasInfoListButtonClicked
        /// through adozas_infoIndex.
        /// </summary>
        private ObservableCollection<AdozasInfoViewModel> AdozasInfoItemSource = new ObservableCollection<AdozasInfoViewModel>();
        /// <summary>
        /// Filled from egyeb_info.jovedeki. Its index, jovedekiIndex, is stored on egyeb_info
        /// rather than on alapinfo, unlike the certification and tax indexes.
        /// </summary>
        private ObservableCollection<JovedekiViewModel> JovedekiItemSource = new ObservableCollection<JovedekiViewModel>();
        /// <summary>
        /// Seeded in GetData with up to ten authorised signatories. Its paging index is
        /// CegjegyzesreJogosultIndex on the hitelesadatok block.
        /// </summary>
        private ObservableCollection<CegjegyzesreJogosultViewModel> CegjegyzesreJogosultItemSource = new ObservableCollection<CegjegyzesreJogosultViewModel>();
        /// <summary>
        /// The one collection that is not paged: GetData clears it and then adds every owner in the
        /// hiteles owner list, however many there are.
        /// </summary>
        private ObservableCollection<TulajdonosokViewModel> TulajdonosokItemSource = new ObservableCollection<TulajdonosokViewModel>();
        /// <summary>
        /// Built from the same owner list as TulajdonosokItemSource but limited to its first ten
        /// entries. Its position is kept in TulajdonosokIndex on the tulajdon block.
        /// </summary>
        private ObservableCollection<ZrtTulajdonosokViewModel> ZrtTulajdonosokItemSource = new ObservableCollection<ZrtTulajdonosokViewModel>();
        /// <summary>
        /// Filled from tulajdon.vtulaj only when the tulajdon block exists. VtulajIndex tracks how
        /// far it has been paged.
        /// </summary>
        private ObservableCollection<VtulajViewModel> VtulajItemSource = new ObservableCollection<VtulajViewModel>();
        /// <summary>
        /// Same item type as VtulajItemSource but filled from tulajdon.vtulaj2, with its own index
        /// VtulajIndex2, so the two lists page independently.
        /// </summary>
        private ObservableCollection<VtulajViewModel> VtulajItemSource2 = new ObservableCollection<VtulajViewModel>();

        /// <summary>
        /// Builds the view and starts loading at once. GetData runs without being awaited, so the
        /// constructor returns before any data arrives.
        /// </summary>
        public Cegelemzes(DependencyContainer dependencyContainer, Page p, string id)
        {
            _dependencyContainer = dependencyContainer;
            // Set before GetData runs, because GetData sends it to GetAnalysis and every error log
            // in this class starts with it.
            Id = id;
            page = p;
            // Stores this instance in a shared field so other code can reach the current analysis
            // view.
            myCegelemzesPage = this;
            // The analytics calls come before InitializeComponent, so the screen name and the
            // PageLoaded event are recorded even if building the XAML then throws.
            Melleno.Logic.Firebase.Analytics.SetCurrentScreen("Cégelemzés");
            Melleno.Logic.Firebase.Analytics.LogEvent("PageLoaded");
            // An empty response stands in until GetData replaces it, so the handlers that read res
            // never see null before loading finishes.
            res = new AnalysisResponse();
            // Must run before GetData. The main-thread callback there writes to the named XAML
            // controls, and those fields exist only after InitializeComponent.
            InitializeComponent();
            // Called without await. GetData is async void, so control comes back here at its first
            // await, and the constructor finishes while the request is still running.
            GetData();
        }

        /// <summary>
        /// The view counts as loaded once it has a parent. OrientationChanged does nothing before
        /// that.
        /// </summary>
        protected override void OnParentSet()
        {
            // This override runs when the view is attached to a parent and also when it is
            // detached.
            base.OnParentSet();
            // Set without looking at the new Parent value, so a detach also leaves the view marked
            // as loaded.
            pageLoaded = true;
        }

        /// <summary>
        /// Recomputes sizes and reloads every graph after a rotation. Each section has its own try
        /// block, so one failing section only hides itself and logs the error, and the rest still
        /// update.
        /// </summary>
        public void OrientationChanged()
        {
            // A rotation before attachment does nothing at all: no table, height or graph is
            // touched, and nothing is queued to run later.
            if (pageLoaded == false) { return; }
            // The display width in device-independent units is the base for the graph heights
            // below. For example, 1080 px at density 2.75 gives about 392.7, and 392.7 / 1.3 gives
            // about 302.
            var displayWidth = Essential.DeviceDisplay.MainDisplayInfo.Width /
                         Essential.DeviceDisplay.MainDisplayInfo.Density;

            // If ItemsSource is not a DataTable, the as cast yields null and the Columns access
            // throws into the catch, so the table keeps its size. Only the narrow case writes
            // WidthRequest, so a width set on an earlier call stays when the new screen is
            // narrower than the table.
            try
            {
                // A table narrower than the screen is shrunk to its exact width and centred. For
                // example, 4 columns × 100 = 400, which is less than 411, so the table becomes 400
                // wide. A wider table keeps its size.
                if ((PenzugyiReszesedesTablazatNationWide.ItemsSource as System.Data.DataTable).Columns.Count *
                    PenzugyiReszesedesTablazatNationWide.DefaultColumnWidth <
                    Essential.DeviceDisplay.MainDisplayInfo.Width /
                    Essential.DeviceDisplay.MainDisplayInfo.Density)
                {
                    // Columns.Count times DefaultColumnWidth is the table's width when every
                    // column keeps the default width. For example, 3 columns at 120 give 360.
                    PenzugyiReszesedesTablazatNationWide.WidthRequest =
                        (PenzugyiReszesedesTablazatNationWide.ItemsSource as System.Data.DataTable).Columns.Count *
                        PenzugyiReszesedesTablazatNationWide.DefaultColumnWidth;
                    // The border gets the same width as the grid so the frame hugs the table
                    // instead of spanning the screen.
                    PenzugyiReszesedesTablazatNationWideBorder.HorizontalOptions = LayoutOptions.Center;
                    // Uses the same product as the grid, so the grid and its border always receive
                    // equal WidthRequest values.
                    PenzugyiReszesedesTablazatNationWideBorder.WidthRequest =
                        (PenzugyiReszesedesTablazatNationWide.ItemsSource as System.Data.DataTable).Columns.Count *
                        PenzugyiReszesedesTablazatNationWide.DefaultColumnWidth;
                }
            }
            catch (Exception e)
            {
                // Only the Id and the stack trace are logged, under the name OrientationChanged.
                // The table keeps whatever size it had, and the next section still runs.
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,
               
                    "OrientationChanged");

            }
            try
            {
                // Same rule as the nationwide table. For example, 3 columns at a default width of
                // 120 give 360, which is below a screen of about 392.7, so the table and its
                // border both become 360 wide.
                if ((PenzugyiReszesedesTablazatCounty.ItemsSource as System.Data.DataTable).Columns.Count *
                    PenzugyiReszesedesTablazatCounty.DefaultColumnWidth <
                    Essential.DeviceDisplay.MainDisplayInfo.Width /
                    Essential.DeviceDisplay.MainDisplayInfo.Density)
                {
                    PenzugyiReszesedesTablazatCounty.WidthRequest =
                        (PenzugyiReszesedesTablazatCounty.ItemsSource as System.Data.DataTable).Columns.Count *
                        PenzugyiReszesedesTablazatCounty.DefaultColumnWidth;
                    // The county border is centred before its width is set, the same as the
                    // nationwide border, so the narrowed frame sits in the middle of the screen.
                    PenzugyiReszesedesTablazatCountyBorder.HorizontalOptions = LayoutOptions.Center;
                    PenzugyiReszesedesTablazatCountyBorder.WidthRequest =
                        (PenzugyiReszesedesTablazatCounty.ItemsSource as System.Data.DataTable).Columns.Count *
                        PenzugyiReszesedesTablazatCounty.DefaultColumnWidth;
                }
            }
            catch (Exception e)
            {
                // A failure here leaves the county table unchanged and does not stop the graph
                // sections that follow.
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,
               
                    "OrientationChanged");

            }

            // The graph sections share one pattern: request a height where needed, load the graph,
            // and on any exception log it and hide that section's outer layout.
            try
            {
                // Reloads the chart for this Id into the web view. The GraphType value selects
                // which chart is requested, so each section passes its own value.
                GraphLoaderHybrid.LoadGraph(_dependencyContainer, ArbevetelEsAdozasElottiJovedelemWebView,
                   Id, GraphType.arbevk);
            }
            catch (Exception e)
            {
                // Every section logs under the same method name, so the stack trace is what tells
                // the entries apart.
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,
               
                    "OrientationChanged");

                // Hidden, not retried. Nothing in this class sets this layout visible again, so
                // after one failure the section stays hidden for the life of the view.
                ArbevetelEsAdozasElottiJovedelemLayout.IsVisible = false;
            }

            try
            {
                // Same as the revenue graph, with GraphType.tokek selecting the capital chart.
                GraphLoaderHybrid.LoadGraph(_dependencyContainer, SajatEsJegyzettTokeWebView,
                   Id, GraphType.tokek);
            }
            catch (Exception e)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,
               
                    "OrientationChanged");

                // As with the revenue graph, a capital section hidden after a failure stays
                // hidden.
                SajatEsJegyzettTokeLayout.IsVisible = false;
            }

            try
            {
                // Every branch sets the same value, so the height depends only on the display
                // width, not on orientation or platform.
                if (Essential.DeviceDisplay.MainDisplayInfo.Orientation == Essential.DisplayOrientation.Landscape)
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                    else
                    {
                        ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                }
                else
                {
                    ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                }
                // The chart loads only after the height request has been made. A throw from either
                // step hides the whole results layout, not just the web view.
                GraphLoaderHybrid.LoadGraph(_dependencyContainer,
                    ArbevetelEsAdozasElottiEredmenyReszletekWebView, Id, GraphType.arbevgraph);
            }
            catch (Exception e)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,

                    "OrientationChanged");

                // Hides ArbevetelEsAdozasElottiEredmenyReszletekLayout rather than the stack
                // layout that received the height request.
                ArbevetelEsAdozasElottiEredmenyReszletekLayout.IsVisible = false;
            }

            try
            {
                // Same sizing as the results graph: the orientation and platform checks lead to
                // one value in every branch, the display width divided by 1.3.
                if (Essential.DeviceDisplay.MainDisplayInfo.Orientation == Essential.DisplayOrientation.Landscape)
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                    else
                    {
                        SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                }
                else
                {
                    SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                }
                // GraphType.tokegraph selects the capital details chart, loaded into the container
                // just resized.
                GraphLoaderHybrid.LoadGraph(_dependencyContainer, SajatEsJegyzettTokeReszletekWebView,
                    Id, GraphType.tokegraph);
            }
            catch (Exception e)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,

                    "OrientationChanged");

                // A failure hides only the capital details layout; the sections before and after
                // are unaffected.
                SajatEsJegyzettTokeReszletekLayout.IsVisible = false;
            }

            try
            {
                // The headcount details use the same width-based height. For example, a width of
                // 360 gives about 277.
                if (Essential.DeviceDisplay.MainDisplayInfo.Orientation == Essential.DisplayOrientation.Landscape)
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                    else
                    {
                        AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                }
                else
                {
                    AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                }
                // GraphType.letszamgraph selects the headcount chart for this Id.
                GraphLoaderHybrid.LoadGraph(_dependencyContainer,
                    AlkalmazottiLetszamReszletekWebView, Id, GraphType.letszamgraph);
            }
            catch (Exception e)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,

                    "OrientationChanged");

                // A failure hides only the headcount details layout, and the following sections
                // still run.
                AlkalmazottiLetszamReszletekLayout.IsVisible = false;
            }

            try
            {
                // The company-environment details use the same width-based height as the three
                // sections before them.
                if (Essential.DeviceDisplay.MainDisplayInfo.Orientation == Essential.DisplayOrientation.Landscape)
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                    else
                    {
                        CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                    }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                }
                else
                {
                    CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                }
                // GraphType.cegkornygraph selects the company-environment chart for this Id.
                GraphLoaderHybrid.LoadGraph(_dependencyContainer,
                    CegkornyezetVizsgalatReszletekWebView, Id, GraphType.cegkornygraph);
            }
            catch (Exception e)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,

                    "OrientationChanged");

                // On failure this section hides CegkornyezetVizsgalatLayout.
                CegkornyezetVizsgalatLayout.IsVisible = false;
            }

            // This section changes accordion state as well as size, in the order: collapse, set
            // the height, load the graph, then re-expand about two seconds later.
            try
            {
                // An expanded accordion item is collapsed now and reopened after 2000 ms, so it
                // lays out again at the new size.
                if (accordionItemPenzugyiMutatokReszletek.IsExpanded)
                {
                    // Only an expanded item is collapsed and scheduled to reopen. An item the user
                    // left collapsed stays collapsed.
                    accordionItemPenzugyiMutatokReszletek.IsExpanded = false;
                    // StartNew with an async lambda returns a Task<Task> that is not awaited.
                    // OrientationChanged continues at once, and the height and graph below are set
                    // well before the re-expand runs.
                    Task.Factory.StartNew(async () =>
                    {
                        // The delayed continuation may run off the UI thread, so the re-expand is
                        // posted to the main thread.
                        await Task.Delay(2000);
                        // The item is set to expanded here even if the user has collapsed or
                        // expanded it during the two-second wait.
                        Device.BeginInvokeOnMainThread(() => { accordionItemPenzugyiMutatokReszletek.IsExpanded = true; });
                    });
                }

                // This section uses fixed heights per orientation and platform instead of the
                // width-based formula.
                if (Essential.DeviceDisplay.MainDisplayInfo.Orientation == Essential.DisplayOrientation.Landscape)
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        // Landscape iOS uses the tallest of the four values. GetData repeats all
                        // four numbers, so a change here must be made there too.
                        PenzugyiMutatokReszletekStackLayout.HeightRequest = 7100;
                    }
                    else
                    {
                        // Landscape on every platform other than iOS.
                        PenzugyiMutatokReszletekStackLayout.HeightRequest = 6500;
                    }
                else if (Device.RuntimePlatform == Device.iOS)
                {
                    // Portrait on iOS.
                    PenzugyiMutatokReszletekStackLayout.HeightRequest = 6900;
                }
                else
                {
                    // Portrait on every platform other than iOS.
                    PenzugyiMutatokReszletekStackLayout.HeightRequest = 7000;
                }

                // GraphType.pmutatok selects the financial-indicators chart.
                GraphLoaderHybrid.LoadGraph(_dependencyContainer,
                    PenzugyiMutatokReszletekWebView, Id, GraphType.pmutatok);
            }
            catch (Exception e)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,

                    "OrientationChanged");

                // A failure hides the indicators layout, but a re-expand already scheduled above
                // still runs after its delay.
                PenzugyiMutatokReszletekLayout.IsVisible = false;
            }

            // This panel shows HTML taken from res, not a chart, so it makes no call to
            // GraphLoaderHybrid.
            try
            {
                // Both orientations use 450.
                if (Essential.DeviceDisplay.MainDisplayInfo.Orientation == Essential.DisplayOrientation.Landscape)
                    KapcsoltVallalkozasInformaciokWebView.HeightRequest = 450;
                else
                    KapcsoltVallalkozasInformaciokWebView.HeightRequest = 450;

                // If res.kapcsvall is null, as it can be when a rotation arrives before GetData
                // has stored a response, reading html throws and the catch hides the panel. Each
                // rotation builds a new source object.
                var source = new HtmlWebViewSource();

                // The html field holds a JSON-encoded string. Deserializing it yields the plain
                // HTML text, and "as string" gives null for any other JSON token.
                dynamic html = JsonConvert.DeserializeObject(res.kapcsvall.html);

                source.Html = html as string;

                // Assigning Source makes the web view load the document again, so the
                // linked-company panel reloads on every rotation.
                KapcsoltVallalkozasInformaciokWebView.Source = source;
            }
            catch (Exception e)
            {
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,

                    "OrientationChanged");

                // Hidden here even if GetData showed the panel, because this catch does not look
                // at the earlier decision.
                KapcsoltVallalkozasInformaciokLayout.IsVisible = false;
            }
        }

        /// <summary>
        /// Fetches the analysis on a background task and applies every UI change inside one
        /// main-thread callback. Errors are logged, never rethrown, since an async void method has
        /// no caller to receive them.
        /// </summary>
        private async void GetData()
        {
            // Awaiting StartNew on an async lambda waits only for the outer task, which ends at
            // the lambda's first await. Nothing follows in GetData, so that early resume has no
            // visible effect.
            await Task.Factory.StartNew(async () =>
            {
                // Covers the request and the acceptance check. Errors inside the UI callback are
                // caught by that callback's own try.
                try {
                    // Runs on a thread-pool thread. The result carries WasSuccessful and Response,
                    // and both are checked before it is used.
                    var response = await _dependencyContainer.Client.GetAnalysis(Id);

                    // The response is applied only while the Cegelemzes function button is still
                    // active. A result that arrives after the user switched tabs is dropped.
                    if (((Melleno.Models.ViewModels.FunctionMenuButtonViewModel.CurrentActiveButton != null && Melleno.Models.ViewModels.FunctionMenuButtonViewModel.CurrentActiveButton.Id == Melleno.Models.ViewModels.FunctionButtonIdEnum.Cegelemzes)) &&
                        response.WasSuccessful && response.Response != null)
                        {
                        // Replaced on the background thread before the UI callback is queued. A
                        // LoadMore or rotation handler running in between already reads the new
                        // response, whose paging indexes this load has not yet set.
                        res = response.Response;

                        // Every control update happens in this one callback. An exception inside
                        // it skips all steps after the failing one, so later sections keep their
                        // XAML state.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            try
                            {
                                // Setting the binding context first lets the XAML bindings fill in
                                // before the visibility rules below run.
                                BindingContext = res;
                                // FillAnalysis receives the whole response wrapper and runs before
                                // any of the visibility rules below.
                                FillAnalysis(response);

                                // These two flags only trigger logging here; they change no
                                // visibility.
                                if (res.advices != null &&
                                    (!res.advices.hasSufficientEuCompetitions ||
                                    !res.advices.hasSufficientPublicCompetitions))
                                {
                                    // Logged once when either competitions flag is false.
                                    Melleno.Logic.Firebase.Analytics.LogEvent("Error_InsufficientData");
                                }

                                // When no risk indicator is acceptable, or the advice block is
                                // missing, every details opener is hidden. Each details panel then
                                // shows only if its own flag is set.
                                if (res.advices == null || (!res.advices.isAcceptableKockazatijelzo &&
                                                            !res.advices.isAcceptableKockazatClassification &&
                                                            !res.advices.isAcceptablePozitivNegativ &&
                                                            !res.advices.isAcceptableKereskedelmiHitelkeret &&
                                                            !res.advices.isAcceptableEsgIndex &&
                                                            !res.advices.isAcceptableExportIndex))
                                {
                                    // Uses the same event name as the competitions check above, so
                                    // one load can log it twice.
                                    Melleno.Logic.Firebase.Analytics.LogEvent("Error_InsufficientData");
                                    // In this branch the five openers are hidden unconditionally.
                                    // When the branch is not taken, they keep their XAML
                                    // visibility.
                                    KockazatiBesorolasDetailsOpenerStackLayout.IsVisible = false;
                                    PozitivNegativDetailsOpenerStackLayout.IsVisible = false;
                                    KereskedelmiHitelkeretDetailsOpenerStackLayout.IsVisible = false;
                                    EsgIndexDetailsOpenerStackLayout.IsVisible = false;
                                    ExportIndexDetailsOpenerStackLayout.IsVisible = false;
                                    if (res.advices != null && res.advices.isAcceptableKockazatClassification)
                                        KockazatiBesorolasDetailsStackLayout.IsVisible = true;
                                    else KockazatiBesorolasDetailsStackLayout.IsVisible = false;
                                    if (res.advices != null && res.advices.isAcceptablePozitivNegativ)
                                        PozitivNegativDetailsStackLayout.IsVisible = true;
                                    else PozitivNegativDetailsStackLayout.IsVisible = false;
                                    if (res.advices != null && res.advices.isAcceptableKereskedelmiHitelkeret)
                                        KereskedelmiHitelkeretDetailsStackLayout.IsVisible = true;
                                    else KereskedelmiHitelkeretDetailsStackLayout.IsVisible = false;
                                    if (res.advices != null && res.advices.isAcceptableEsgIndex)
                                        EsgIndexDetailsStackLayout.IsVisible = true;
                                    else EsgIndexDetailsStackLayout.IsVisible = false;
                                    if (res.advices != null && res.advices.isAcceptableExportIndex)
                                        ExportIndexDetailsStackLayout.IsVisible = true;
                                    else ExportIndexDetailsStackLayout.IsVisible = false;

                                    // The connection-network and Department50 advice borders are
                                    // hidden in the same case as the openers.
                                    GALRALORConnectionNetworkAdviceBorder.IsVisible = false;
                                    Department50AdviceBorder.IsVisible = false;
                                }

                                {
                                    // A null tax block hides all three borders in one chained
                                    // assignment.
                                    if (res.adozasadatok == null)
                                        vansajatkepABorder.IsVisible =
                                            vansajatkeHABorder.IsVisible = vansajatkeSrBorder.IsVisible = false;
                                    else
                                    {
                                        // The year label text is a leading space, the localized
                                        // Year word and a colon, and the year value is appended
                                        // after it.
                                        var sajatkepEv = " " + AppLocalization.TranslationStrings.Year + ": ";

                                        // A field with no value hides its label. A value is
                                        // written only when both the value and its year are
                                        // present, so the empty if-branches are intentional
                                        // no-ops.
                                        if (string.IsNullOrEmpty(res.adozasadatok.sajatkepSzemelyiAdoAlanyLetszam))
                                        {
                                            // Hides the date label and the caption together. The
                                            // value label is not part of this assignment.
                                            letszamsajSzemelyiDatum.IsVisible =
                                                DskepLetSajSzemelyiAdoAlanyLetszamLabel.IsVisible = false;
                                        }

                                        // The count and its year must both be non-empty before
                                        // either label is written. A count without a year leaves
                                        // both labels at their XAML text.
                                        if (string.IsNullOrEmpty(res.adozasadatok.sajatkepSzemelyiAdoAlanyLetszam) ||
                                            string.IsNullOrEmpty(res.adozasadatok.sajatkepSzemelyiAdoAlanyLetszamEv))
                                        {
                                        }
                                        else
                                        {
                                            DSLetSajSzemelyiAdoAlanyLetszamValueLabel.Text =
                                                res.adozasadatok.sajatkepSzemelyiAdoAlanyLetszam;
                                            // The year value is appended to the prefix built
                                            // above, not placed before it as the hiteles date
                                            // labels do.
                                            letszamsajSzemelyiDatum.Text = sajatkepEv +
                                                                           res.adozasadatok
                                                                               .sajatkepSzemelyiAdoAlanyLetszamEv;
                                        }

                                        // An empty registrar value hides only its caption label.
                                        if (string.IsNullOrEmpty(res.adozasadatok.sajatkepNyilvantarto))
                                        {
                                            DskepNyilvantartoLabel.IsVisible = false;
                                        }

                                        // The same pair rule: the value and its year must both be
                                        // present before anything is written.
                                        if (string.IsNullOrEmpty(res.adozasadatok.sajatkepNyilvantarto) ||
                                            string.IsNullOrEmpty(res.adozasadatok.sajatkepNyilvantartoEv))
                                        {
                                        }
                                        else
                                        {
                                            DSLetNyilvantartoValueLabel.Text = res.adozasadatok.sajatkepNyilvantarto;
                                            DSLetNyilvantartoDatum.Text = sajatkepEv +
                                                                          res.adozasadatok.sajatkepNyilvantartoEv;
                                        }

                                        // This border hides only when both sub-values are exactly
                                        // null. Empty strings keep it visible, with the inner
                                        // labels hidden individually.
                                        if (res.adozasadatok.sajatkepNyilvantarto == null &&
                                            res.adozasadatok.sajatkepSzemelyiAdoAlanyLetszam == null)
                                        {
                                            vansajatkepABorder.IsVisible = false;
                                        }

                                        // The parent-company border hides only when both of its
                                        // fields are null. Otherwise the branch below fills its
                                        // lines, each hidden on its own when empty.
                                        if (res.adozasadatok.jegyzettkepAnyavallalatLetszam == null &&
                                            res.adozasadatok.jegyzettkepAnyavallalat == null)
                                        {
                                            vansajatkeHABorder.IsVisible = false;
                                        }
                                        else
                                        {
                                            // Built the same way as sajatkepEv above, with the
                                            // localized Year word between a space and a colon.
                                            var jegyzettkepheader = " " +
                                                                             AppLocalization
                                                                                 .TranslationStrings.Year + ": ";

                                            // An empty parent-company count hides both its value
                                            // label and its caption.
                                            if (string.IsNullOrEmpty(res.adozasadatok.jegyzettkepAnyavallalatLetszam))
                                            {
                                                DSLetAnyavallalatLetszamValueLabel.IsVisible =
                                                    DskepLetAnyavallalatLetszamLabel.IsVisible = false;
                                            }

                                            // The count and its year must both be non-empty before
                                            // the value and year text are written.
                                            if (string.IsNullOrEmpty(
                                                    res.adozasadatok.jegyzettkepAnyavallalatLetszam) ||
                                                string.IsNullOrEmpty(
                                                    res.adozasadatok.jegyzettkepAnyavallalatLetszamEv))
                                            {
                                            }
                                            else
                                            {
                                                DSLetAnyavallalatLetszamValueLabel.Text =
                                                    res.adozasadatok.jegyzettkepAnyavallalatLetszam;
                                                // The year text goes to
                                                // DskepLetAnyavallalatLetszamSzam, after the
                                                // localized prefix.
                                                DskepLetAnyavallalatLetszamSzam.Text = jegyzettkepheader +
                                                    res.adozasadatok.jegyzettkepAnyavallalatLetszamEv;
                                            }

                                            // An empty parent-company value hides only its
                                            // caption.
                                            if (string.IsNullOrEmpty(res.adozasadatok.jegyzettkepAnyavallalat))
                                            {
                                                DskepAnyavallalatLabel.IsVisible = false;
                                            }

                                            // Same pair rule for the parent-company value and its
                                            // year.
                                            if (string.IsNullOrEmpty(res.adozasadatok.jegyzettkepAnyavallalat) ||
                                                string.IsNullOrEmpty(res.adozasadatok.jegyzettkepAnyavallalatEv))
                                            {
                                            }
                                            else
                                            {
                                                DskepAnyavallalatValueLabel.Text =
                                                    res.adozasadatok.jegyzettkepAnyavallalat;
                                                DskepAnyavallalatSzam.Text = jegyzettkepheader +
                                                                              res.adozasadatok
                                                                                  .jegyzettkepAnyavallalatEv;
                                            }

                                            if (res.adozasadatok.jegyzettkepAnyavallalatLetszam == null &&
                                                res.adozasadatok.jegyzettkepAnyavallalat == null)
                                            {
                                                vansajatkeHABorder.IsVisible = false;
                                            }
                                        }

                                        // The third border follows the same both-null rule, but
                                        // its two fields are objects that each hold a value and a
                                        // year.
                                        if (res.adozasadatok.sroptennyilvanosletszamAdat == null &&
                                            res.adozasadatok.sroptennyilvanosAdat == null)
                                        {
                                            vansajatkeSrBorder.IsVisible = false;
                                        }
                                        else
                                        {
                                            // The same localized prefix as the two blocks above.
                                            var sroptenheader = " " + AppLocalization.TranslationStrings.Year +
                                                                         ": ";

                                            // Reaching this branch means only that one of the two
                                            // sub-objects is non-null. The member accesses here
                                            // allow for either of them being null.
                                            if (string.IsNullOrEmpty(
                                                res.adozasadatok.sroptennyilvanosletszamAdat?.sroptennyilvanosAlanyLetszam))
                                            {
                                                DSLetSrGalralorLetszamValueLabel.IsVisible =
                                                    DskepLetSrGalralorLetszamLabel.IsVisible = false;
                                            }

                                            // The first test uses ?. and || stops when it is true,
                                            // so the plain member access in the second test runs
                                            // only when sroptennyilvanosletszamAdat is non-null.
                                            if (string.IsNullOrEmpty(res.adozasadatok.sroptennyilvanosletszamAdat
                                                                         ?.sroptennyilvanosAlanyLetszam) ||
                                                string.IsNullOrEmpty(res.adozasadatok.sroptennyilvanosletszamAdat
                                                    .sroptennyilvanosAlanyLetszamDatum))
                                            {
                                            }
                                            else
                                            {
                                                // Reached only when both the count and its date are
                                                // present.
                                                DSLetSrGalralorLetszamValueLabel.Text =
                                                    res.adozasadatok.sroptennyilvanosletszamAdat
                                                        .sroptennyilvanosAlanyLetszam;
                                                DskepLetSrGalralorLetszamSzam.Text =
                                                    sroptenheader + res.adozasadatok.sroptennyilvanosletszamAdat
                                                        .sroptennyilvanosAlanyLetszamDatum;
                                            }

                                            // A null sroptennyilvanosAdat reads as empty here,
                                            // which hides both of its labels.
                                            if (string.IsNullOrEmpty(res.adozasadatok.sroptennyilvanosAdat
                                                ?.sroptennyilvanos))
                                            {
                                                DSLetSrGalralorValueLabel.IsVisible =
                                                    DskepLetSrSzamRogzitoLabel.IsVisible = false;
                                            }

                                            // Same short-circuit as the count test: the second
                                            // read happens only when sroptennyilvanosAdat is
                                            // non-null.
                                            if (string.IsNullOrEmpty(res.adozasadatok.sroptennyilvanosAdat
                                                                         ?.sroptennyilvanos) ||
                                                string.IsNullOrEmpty(res.adozasadatok.sroptennyilvanosAdat
                                                    .sroptennyilvanosEv))
                                            {
                                            }
                                            else
                                            {
                                                DSLetSrGalralorValueLabel.Text =
                                                    res.adozasadatok.sroptennyilvanosAdat.sroptennyilvanos;
                                                DSLetSrGalralorDatum.Text =
                                                    sroptenheader + res.adozasadatok.sroptennyilvanosAdat
                                                        .sroptennyilvanosEv;
                                            }
                                        }
                                    }
                                }

                                //hitelesadatok
                                {
                                    // Every field below is read from this block. When hasData is
                                    // false, the whole database-information area and its advice
                                    // are hidden.
                                    var hitelesadatok = res.alapinfo.hitelesadatok;
                                    // hasData alone decides the whole area. When it is false, none
                                    // of the name, year, owner or signatory fields below are read.
                                    if (!hitelesadatok.hasData)
                                    {
                                        // The data border and its advice border are hidden
                                        // together.
                                        cegadatbaInformaciokBorder.IsVisible = false;
                                        AdatbazisInformaciokAdviceBorder.IsVisible = false;
                                    }
                                    else
                                    {
                                        // Four strings with the same text, one for each date label
                                        // below, so the labels can be changed one at a time.
                                        var uzletiakvev = " " + AppLocalization.TranslationStrings.Year + ": ";
                                        var letszamakv = " " + AppLocalization.TranslationStrings.Year + ": ";
                                        var tulajdonakv = " " + AppLocalization.TranslationStrings.Year + ": ";
                                        var megkezdakv = " " + AppLocalization.TranslationStrings.Year + ": ";

                                        // Each name and year list is read at index 0, so it needs
                                        // at least one element.
                                        if (string.IsNullOrEmpty(
                                            hitelesadatok.nations.names[0]))
                                        {
                                            // An empty nation name hides both its caption and its
                                            // value label.
                                            HitelesAdatbazisTEADORLabel.IsVisible =
                                                HitelesAdatbazisTEADORValueLabel.IsVisible = false;
                                        }

                                        // The nations name and year are read at index 0 of two
                                        // parallel lists, so the first name pairs with the first
                                        // year.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.nations.names[0]) ||
                                            string.IsNullOrEmpty(
                                                hitelesadatok.nations.years[0]))
                                        {
                                        }
                                        else
                                        {
                                            // The year comes before the localized " Year: " suffix
                                            // in these date labels.
                                            TEADORDatum.Text = hitelesadatok.nations.years[0] + letszamakv;
                                            HitelesAdatbazisTEADORValueLabel.Text = hitelesadatok.nations.names[0];
                                        }

                                        // Regions follow the same pattern as nations: an empty
                                        // name hides the pair, and a name with a year fills both.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.regions.names[0]))
                                        {
                                            HitelesAdatbazisTEOR08Label.IsVisible =
                                                HitelesAdatbazisTEOR08ValueLabel.IsVisible = false;
                                        }

                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.regions.names[0]) ||
                                            string.IsNullOrEmpty(
                                                hitelesadatok.regions.years[0]))
                                        {
                                        }
                                        else
                                        {
                                            // Uses uzletiakvev, whose text is the same as the
                                            // other three prefixes.
                                            HitelesAdatbazisTEOTDatum.Text = hitelesadatok.regions.years[0] + uzletiakvev;
                                            HitelesAdatbazisTEOR08ValueLabel.Text =
                                                hitelesadatok.regions.names[0];
                                        }

                                        // Counties follow the same pattern, with megkezdakv as the
                                        // year suffix.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.counties.names[0]))
                                        {
                                            HitelesAdatbazisFEORLabel.IsVisible =
                                                HitelesAdatbazisFEORValueLabel.IsVisible = false;
                                        }

                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.counties.names[0]) ||
                                            string.IsNullOrEmpty(
                                                hitelesadatok.counties.years[0]))
                                        {
                                        }
                                        else
                                        {
                                            HitelesAdatbazisFEORValueLabel.Text =
                                                hitelesadatok.counties.names[0];
                                            HitelesAdatbazisFEORDatum.Text = hitelesadatok.counties.years[0] + megkezdakv;
                                        }

                                        // A missing letszam hides its border; the reads that
                                        // follow allow for it.
                                        if (hitelesadatok.letszam == null)
                                        {
                                            HitelesAdatbazisVallalkozasLetszamBorder.IsVisible = false;
                                        }

                                        // With a null letszam, ?. yields null, so the percentage
                                        // value and its caption are hidden as well.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.letszam?.szazalek))
                                        {
                                            HitelesAdatbazisVallalkozasLetszamValueLabel.IsVisible =
                                                HitelesAdatbazisVallalkozasLetszamLabel.IsVisible = false;
                                        }

                                        // As in the tax block, || means the plain access to
                                        // kategoria runs only when letszam is non-null.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.letszam?.szazalek) ||
                                            string.IsNullOrEmpty(
                                                hitelesadatok.letszam.kategoria))
                                        {
                                        }
                                        else
                                        {
                                            // The percentage and the category go to separate
                                            // labels, and both are written only when both are
                                            // present.
                                            HitelesAdatbazisVallalkozasLetszamValueLabel.Text =
                                                hitelesadatok.letszam.szazalek;
                                            HitelesAdatbazisVallalkozasLetszamKategoriaLabel.Text =
                                                hitelesadatok.letszam.kategoria;
                                        }

                                        // The date is handled apart from the percentage, so a date
                                        // can show without a percentage and the reverse.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.letszam?.datum))
                                        {
                                            HitelesAdatbazisVallalkozasLetszamDatum.IsVisible = false;
                                        }

                                        // The same test as just above, with the write placed in
                                        // its else branch.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.letszam?.datum))
                                        {
                                        }
                                        else
                                        {
                                            // The date is followed by letszamakv, the same suffix
                                            // the nation date uses.
                                            HitelesAdatbazisVallalkozasLetszamDatum.Text =
                                                hitelesadatok.letszam.datum + letszamakv;
                                        }

                                        // A null owner block hides HitelesTulajdonosok. A second
                                        // border tied to the same block is hidden further down.
                                        if (hitelesadatok.tulajdon == null)
                                        {
                                            HitelesTulajdonosok.IsVisible = false;
                                        }

                                        // The ?. on tulajdon makes a null block read as empty,
                                        // which hides both the ratio label and its caption.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.tulajdon?.tulajdonosok.jegyzettTokeArany))
                                        {
                                            HitelesAdatbazisJegyzettTokeAranylabel.IsVisible =
                                                HitelesAdatbazisJegyzettTokeArany.IsVisible = false;
                                        }
                                        else
                                        {
                                            // Written only when non-empty, so an empty value
                                            // leaves the hidden label's XAML text in place.
                                            HitelesAdatbazisJegyzettTokeArany.Text =
                                                hitelesadatok.tulajdon.tulajdonosok.jegyzettTokeArany;
                                        }

                                        // Same pattern for the period of existence: empty hides
                                        // the pair, otherwise the text is set.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.tulajdon?.tulajdonosok.fennallasIdoszaka))
                                        {
                                            HitelesAdatbazisFennallasIdoszakaLabel.IsVisible =
                                                HitelesAdatbazisFennallasIdoszaka.IsVisible = false;
                                        }
                                        else
                                        {
                                            HitelesAdatbazisFennallasIdoszaka.Text =
                                                hitelesadatok.tulajdon.tulajdonosok.fennallasIdoszaka;
                                        }

                                        // Same pattern for the code of conduct.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.tulajdon?.tulajdonosok.viselkedesiKodex))
                                        {
                                            HitelesAdatbazisViselkedesiKodexLabel.IsVisible =
                                                HitelesAdatbazisViselkedesiKodex.IsVisible = false;
                                        }
                                        else
                                        {
                                            HitelesAdatbazisViselkedesiKodex.Text =
                                                hitelesadatok.tulajdon.tulajdonosok.viselkedesiKodex;
                                        }

                                        // Same pattern for the relationship system.
                                        if (string.IsNullOrEmpty(
                                                hitelesadatok.tulajdon?.tulajdonosok.kapcsolatiRendszer))
                                        {
                                            HitelesAdatbazisKapcsolatiRendszerLabel.IsVisible =
                                                HitelesAdatbazisKapcsolatiRendszer.IsVisible = false;
                                        }
                                        else
                                        {
                                            HitelesAdatbazisKapcsolatiRendszer.Text =
                                                hitelesadatok.tulajdon.tulajdonosok.kapcsolatiRendszer;
                                        }

                                        // The second border tied to the owner block, hidden under
                                        // the same null test as HitelesTulajdonosok.
                                        if (hitelesadatok.tulajdon == null)
                                        {
                                            HitelesAdatbazisVallalkozasTulajdonosaiBorder.IsVisible = false;
                                        }

                                        // A null block or an empty owner list hides every
                                        // owner-table control. Assignment is right-associative, so
                                        // false passes down the chain to each control.
                                        if (hitelesadatok.tulajdon?.tulajdonosok.tulajdonosok == null ||
                                            hitelesadatok.tulajdon.tulajdonosok.tulajdonosok.Count == 0)
                                        {
                                            HitelesAdatbazisVallalkozasTulajdonosaiBeszerzesForrasaLabel.IsVisible =
                                            HitelesAdatbazisVallalkozasTulajdonosaiKeszitesIdopontLabel.IsVisible =
                                                    HitelesAdatbazisVallalkozasTulajdonosaiKeszitesIdopont.IsVisible =
                                                        HitelesAdatbazisVallalkozasTulajdonosaiKepviseloMegbizasaLabel
                                                            .IsVisible =
                                                            HitelesAdatbazisVallalkozasTulajdonosaiKepviseloMegbizasa
                                                                .IsVisible =
                                                                HitelesAdatbazisVallalkozasTulajdonosaiSzavazatiArany
                                                                    .IsVisible =
                                                                    HitelesAdatbazisVallalkozasTulajdonosaiSzavazatiAranyLabel
                                                                        .IsVisible =
                                                                        HitelesAdatbazisVallalkozasTulajdonosaiSzazalekLabel
                                                                            .IsVisible =
                                                                            HitelesAdatbazisVallalkozasTulajdonosaColumn
                                                                                .IsVisible =
                                                                                HitelesAdatbazisVallalkozasTulajdonosaiSzazalekColumn
                                                                                    .IsVisible =
                                                                                    HitelesAdatbazisVallalkozasTulajdonosaiTegStackLayout
                                                                                        .IsVisible =
                                                                                        HitelesAdatbazisVallalkozasTulajdonosaTable
                                                                                            .IsVisible = false;
                                        }
                                        else
                                        {
                                            // The list is cleared before refilling, so a repeated
                                            // load does not duplicate owners.
                                            TulajdonosokItemSource.Clear();
                                            // Every owner is added here, not only the first ten;
                                            // the paged ZrtTulajdonosok list is built from the
                                            // same source further down.
                                            foreach (var item in res.alapinfo.hitelesadatok.tulajdon.tulajdonosok
                                                .tulajdonosok)
                                            {
                                                // The second argument is true for any owner equal to
                                                // the last element. The view model uses it to mark
                                                // the final row.
                                                TulajdonosokItemSource.Add(new TulajdonosokViewModel(item, item ==
                                                    res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.tulajdonosok
                                                        .Last<Tulajdonosok>()));
                                            }

                                            // The four shared owner fields are written only when
                                            // at least one owner row was added.
                                            if (TulajdonosokItemSource.Any())
                                            {
                                                // Each of the four shared fields hides its value and
                                                // caption when empty, and otherwise sets the value
                                                // text.
                                                if (string.IsNullOrEmpty(
                                                    res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.beszerzesForrasa))
                                                {
                                                    HitelesAdatbazisVallalkozasTulajdonosaiBeszerzesForrasaLabel.IsVisible =
                                                        HitelesAdatbazisVallalkozasTulajdonosaiBeszerzesForrasa
                                                            .IsVisible =
                                                            false;
                                                }
                                                else
                                                {
                                                    HitelesAdatbazisVallalkozasTulajdonosaiBeszerzesForrasa.Text =
                                                        res.alapinfo.hitelesadatok.tulajdon.tulajdonosok
                                                            .beszerzesForrasa;
                                                }

                                                if (string.IsNullOrEmpty(
                                                    res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.keszitesIdopont))
                                                {
                                                    HitelesAdatbazisVallalkozasTulajdonosaiKeszitesIdopontLabel.IsVisible =
                                                        HitelesAdatbazisVallalkozasTulajdonosaiKeszitesIdopont
                                                            .IsVisible =
                                                            false;
                                                }
                                                else
                                                {
                                                    HitelesAdatbazisVallalkozasTulajdonosaiKeszitesIdopont.Text =
                                                        res.alapinfo.hitelesadatok.tulajdon.tulajdonosok
                                                            .keszitesIdopont;
                                                }

                                                if (string.IsNullOrEmpty(
                                                    res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.kepviseloMegbizasa))
                                                {
                                                    HitelesAdatbazisVallalkozasTulajdonosaiKepviseloMegbizasa
                                                        .IsVisible =
                                                            HitelesAdatbazisVallalkozasTulajdonosaiKepviseloMegbizasaLabel
                                                                .IsVisible =
                                                                false;
                                                }
                                                else
                                                {
                                                    HitelesAdatbazisVallalkozasTulajdonosaiKepviseloMegbizasa.Text =
                                                        res.alapinfo.hitelesadatok.tulajdon.tulajdonosok
                                                            .kepviseloMegbizasa;
                                                }

                                                // The voting-ratio pair follows the same rule as the
                                                // three fields above.
                                                if (string.IsNullOrEmpty(
                                                    res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.szavazatiArany))
                                                {
                                                    HitelesAdatbazisVallalkozasTulajdonosaiSzavazatiArany.IsVisible =
                                                        HitelesAdatbazisVallalkozasTulajdonosaiSzavazatiAranyLabel
                                                            .IsVisible = false;
                                                }
                                                else
                                                {
                                                    HitelesAdatbazisVallalkozasTulajdonosaiSzavazatiArany.Text =
                                                        res.alapinfo.hitelesadatok.tulajdon.tulajdonosok
                                                            .szavazatiArany;
                                                }
                                            }
                                        }

                                        // The count is read only when the block is non-null. Zero
                                        // signatories hide the border.
                                        if (hitelesadatok.cegjegyzesreJogosultak == null ||
                                            hitelesadatok.cegjegyzesreJogosultak.cegjegyzesreJogosultak.Count < 1)
                                        {
                                            HitelesAdatbazisCegjegyzesreJogosultakBorder.IsVisible = false;
                                        }
                                        else
                                        {
                                            // When authorised signatories exist, these three
                                            // controls are hidden and the paged list below shows
                                            // the entries.
                                            HitelesAdatbazisCegJegyzesreJogosultak.IsVisible =
                                                HitelesAdatbazisCegJegyzesreJogosultakLabel.IsVisible =
                                                    HitelesAdatbazisCegJegyzesreJogosultakColumn.IsVisible = false;
                                        }
                                    }
                                }

                                // The Height values read here are those of the current layout
                                // pass, which may still be the pre-layout value, not the requests
                                // made just above.
                                ArbevetelEsAdozasElottiJovedelemWebView.HeightRequest =
                                    ArbevetelEsAdozasElottiJovedelemLayout.Height;

                                // Same pattern for the capital graph: the web view takes the
                                // layout's current Height.
                                SajatEsJegyzettTokeWebView.HeightRequest = SajatEsJegyzettTokeLayout.Height;
                                {
                                    // Repeats the sizing from OrientationChanged so the first
                                    // display matches a later rotation. Each block computes
                                    // displayWidth again in its own scope.
                                    var displayWidth = Essential.DeviceDisplay.MainDisplayInfo.Width /
                                              Essential.DeviceDisplay.MainDisplayInfo.Density;
                                    if (Essential.DeviceDisplay.MainDisplayInfo.Orientation ==
                                        Essential.DisplayOrientation.Landscape)
                                        if (Device.RuntimePlatform == Device.iOS)
                                        {
                                            ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest =
                                                displayWidth / 1.3;
                                        }
                                        else
                                        {
                                            ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest =
                                                displayWidth / 1.3;
                                        }
                                    else if (Device.RuntimePlatform == Device.iOS)
                                    {
                                        ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest =
                                            displayWidth / 1.3;
                                    }
                                    else
                                    {
                                        ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest =
                                            displayWidth / 1.3;
                                    }
                                }
                                // Before a view's first layout pass, Xamarin.Forms reports Height
                                // as -1, and a HeightRequest of -1 means no request, so an early
                                // read leaves the web view unsized.
                                ArbevetelEsAdozasElottiEredmenyReszletekWebView.HeightRequest =
                                    ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.Height;

                                {
                                    var displayWidth = Essential.DeviceDisplay.MainDisplayInfo.Width /
                                              Essential.DeviceDisplay.MainDisplayInfo.Density;
                                    if (Essential.DeviceDisplay.MainDisplayInfo.Orientation ==
                                        Essential.DisplayOrientation.Landscape)
                                        if (Device.RuntimePlatform == Device.iOS)
                                        {
                                            SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                        }
                                        else
                                        {
                                            SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                        }
                                    else if (Device.RuntimePlatform == Device.iOS)
                                    {
                                        SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                    }
                                    else
                                    {
                                        SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                    }
                                }
                                // Same width-based height and the same copy to the web view for
                                // the capital details.
                                SajatEsJegyzettTokeReszletekWebView.HeightRequest =
                                    SajatEsJegyzettTokeReszletekStackLayout.Height;

                                {
                                    var displayWidth = Essential.DeviceDisplay.MainDisplayInfo.Width /
                                              Essential.DeviceDisplay.MainDisplayInfo.Density;
                                    if (Essential.DeviceDisplay.MainDisplayInfo.Orientation ==
                                        Essential.DisplayOrientation.Landscape)
                                        if (Device.RuntimePlatform == Device.iOS)
                                        {
                                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                        }
                                        else
                                        {
                                            AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                        }
                                    else if (Device.RuntimePlatform == Device.iOS)
                                    {
                                        AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                    }
                                    else
                                    {
                                        AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                    }
                                }
                                // Same for the headcount details: a width of 392.7 requests about
                                // 302, and the web view copies the layout's current Height.
                                AlkalmazottiLetszamReszletekWebView.HeightRequest =
                                    AlkalmazottiLetszamReszletekStackLayout.Height;

                                {
                                    var displayWidth = Essential.DeviceDisplay.MainDisplayInfo.Width /
                                              Essential.DeviceDisplay.MainDisplayInfo.Density;
                                    if (Essential.DeviceDisplay.MainDisplayInfo.Orientation ==
                                        Essential.DisplayOrientation.Landscape)
                                        if (Device.RuntimePlatform == Device.iOS)
                                        {
                                            CegkornyezetVizsgalatReszletekStackLayout.HeightRequest =
                                                displayWidth / 1.3;
                                        }
                                        else
                                        {
                                            CegkornyezetVizsgalatReszletekStackLayout.HeightRequest =
                                                displayWidth / 1.3;
                                        }
                                    else if (Device.RuntimePlatform == Device.iOS)
                                    {
                                        CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                    }
                                    else
                                    {
                                        CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                    }
                                }
                                // Same for the company-environment details.
                                CegkornyezetVizsgalatReszletekWebView.HeightRequest =
                                    CegkornyezetVizsgalatReszletekStackLayout.Height;

                                {
                                    var displayWidth = Essential.DeviceDisplay.MainDisplayInfo.Width /
                                              Essential.DeviceDisplay.MainDisplayInfo.Density;
                                    // The same four fixed heights as OrientationChanged, chosen by
                                    // orientation and platform.
                                    if (Essential.DeviceDisplay.MainDisplayInfo.Orientation ==
                                        Essential.DisplayOrientation.Landscape)
                                        if (Device.RuntimePlatform == Device.iOS)
                                        {
                                            PenzugyiMutatokReszletekStackLayout.HeightRequest = 7100;
                                        }
                                        else
                                        {
                                            PenzugyiMutatokReszletekStackLayout.HeightRequest = 6500;
                                        }
                                    else if (Device.RuntimePlatform == Device.iOS)
                                    {
                                        PenzugyiMutatokReszletekStackLayout.HeightRequest = 6900;
                                    }
                                    else
                                    {
                                        PenzugyiMutatokReszletekStackLayout.HeightRequest = 7000;
                                    }
                                }
                                PenzugyiMutatokReszletekWebView.HeightRequest =
                                    PenzugyiMutatokReszletekStackLayout.Height;

                                {
                                    // The same fixed 450 that OrientationChanged uses in both
                                    // orientations.
                                    KapcsoltVallalkozasInformaciokWebView.HeightRequest = 450;
                                }

                                // Only the first page is shown. For example, with 23 items, 10
                                // appear now, the index is set to 10, and the load-more button
                                // stays visible.
                                foreach (var p in res.alapinfo.palyazatok.kozbeszerzesi.GetRange(0,
                                             Math.Min(10, res.alapinfo.palyazatok.kozbeszerzesi.Count)))
                                    PublicCompetitionsItemSource.Add(new PalyazatokViewModel(p.kozzetetel, p.targy,
                                        p.osszeg,
                                        p == res.alapinfo.palyazatok.kozbeszerzesi.Last()));
                                // With ten or fewer items there is no further page, so the button
                                // is hidden and the index is left unchanged.
                                if (res.alapinfo.palyazatok.kozbeszerzesi.Count <= 10)
                                {
                                    // Buttoncare1 belongs to the public-procurement list.
                                    Buttoncare1.IsVisible = false;
                                }
                                else
                                {
                                    // Marks ten items as shown.
                                    // LoadMorePublicCompetitionsListButtonClicked resumes from
                                    // here.
                                    res.alapinfo.palyazatok.kozbeszerzesiIndex = 10;
                                }

                                // The EU list passes tamdont and neve where the public list passes
                                // kozzetetel and targy. The last flag compares each item with the
                                // list's final element.
                                foreach (var p in res.alapinfo.palyazatok.eu.GetRange(0,
                                             Math.Min(10, res.alapinfo.palyazatok.eu.Count)))
                                    EuCompetitionsItemSource.Add(new PalyazatokViewModel(p.tamdont, p.neve, p.osszeg,
                                        p == res.alapinfo.palyazatok.eu.Last()));
                                // With exactly 10 items, Min(10, 10) shows all of them, the button
                                // hides, and euIndex keeps its previous value.
                                if (res.alapinfo.palyazatok.eu.Count <= 10)
                                {
                                    Buttoncare2.IsVisible = false;
                                }
                                else
                                {
                                    res.alapinfo.palyazatok.euIndex = 10;
                                }

                                // Certifications are wrapped whole in MinositesekViewModel rather
                                // than copied field by field.
                                foreach (var m in res.alapinfo.minositesek.GetRange(0,
                                             Math.Min(10, res.alapinfo.minositesek.Count)))
                                    MinositesekItemSource.Add(new MinositesekViewModel(m));
                                // Buttoncare3 belongs to the certification list. For example, 4
                                // certifications show all 4 and hide it.
                                if (res.alapinfo.minositesek.Count <= 10)
                                {
                                    Buttoncare3.IsVisible = false;
                                }
                                else
                                {
                                    res.alapinfo.certificationIndex = 10;
                                }

                                // Only the type name and the publication date are copied into each
                                // tax row.
                                foreach (var m in res.alapinfo.adozas_info.GetRange(0,
                                             Math.Min(10, res.alapinfo.adozas_info.Count)))
                                    AdozasInfoItemSource.Add(new AdozasInfoViewModel
                                    {
                                        Bejaltipusnev = m.bejaltipusnev,
                                        Kozzeteteldatum = m.kozzeteteldatum
                                    });
                                // Buttoncare4 belongs to the tax list; more than ten entries set
                                // adozas_infoIndex to 10.
                                if (res.alapinfo.adozas_info.Count <= 10)
                                {
                                    Buttoncare4.IsVisible = false;
                                }
                                else
                                {
                                    res.alapinfo.adozas_infoIndex = 10;
                                }

                                // Excise rows copy the type name and the text.
                                foreach (var m in res.alapinfo.egyeb_info.jovedeki.GetRange(0,
                                             Math.Min(10, res.alapinfo.egyeb_info.jovedeki.Count)))
                                    JovedekiItemSource.Add(new JovedekiViewModel
                                    {
                                        Bejaltipusnev = m.bejaltipusnev,
                                        Szoveg = m.szoveg
                                    });
                                // Buttoncare5 belongs to the excise list.
                                if (res.alapinfo.egyeb_info.jovedeki.Count <= 10)
                                {
                                    Buttoncare5.IsVisible = false;
                                }
                                else
                                {
                                    res.alapinfo.egyeb_info.jovedekiIndex = 10;
                                }

                                //cegjegyzesrejogosultak

                                if (res.alapinfo.hitelesadatok.cegjegyzesreJogosultak != null)
                                foreach (var m in res.alapinfo.hitelesadatok.cegjegyzesreJogosultak
                                             .cegjegyzesreJogosultak.GetRange(0,
                                                 Math.Min(10, res.alapinfo.hitelesadatok.cegjegyzesreJogosultak
                                                     .cegjegyzesreJogosultak.Count)))
                                    CegjegyzesreJogosultItemSource.Add(new CegjegyzesreJogosultViewModel
                                    {
                                        engedelyAzonosito = m.engedelyAzonosito,
                                        nev = m.nev,
                                        poszt = m.poszt
                                    });
                                // A null block or at most ten signatories hides Buttoncare6. For
                                // example, 12 signatories give 10 rows now and an index of 10.
                                if (res.alapinfo.hitelesadatok.cegjegyzesreJogosultak == null ||
                                    res.alapinfo.hitelesadatok.cegjegyzesreJogosultak.cegjegyzesreJogosultak
                                        .Count <=
                                    10)
                                {
                                    Buttoncare6.IsVisible = false;
                                }
                                else
                                {
                                    res.alapinfo.hitelesadatok.CegjegyzesreJogosultIndex = 10;
                                }

                                // The ?. covers a null tulajdon, so only a non-null owner list is
                                // paged.
                                if (res.alapinfo.hitelesadatok.tulajdon?.tulajdonosok.tulajdonosok != null)
                                foreach (var m in res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.tulajdonosok
                                             .GetRange(0, Math.Min(10,
                                                 res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.tulajdonosok
                                                     .Count)))
                                    ZrtTulajdonosokItemSource.Add(new ZrtTulajdonosokViewModel(m,
                                        m == res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.tulajdonosok
                                            .Last<Tulajdonosok>()));
                                // Buttoncare7 hides for a missing owner list or ten or fewer
                                // owners.
                                if (res.alapinfo.hitelesadatok.tulajdon?.tulajdonosok.tulajdonosok == null ||
                                    res.alapinfo.hitelesadatok.tulajdon.tulajdonosok.tulajdonosok.Count <= 10)
                                {
                                    Buttoncare7.IsVisible = false;
                                }
                                else
                                {
                                    res.alapinfo.hitelesadatok.tulajdon.TulajdonosokIndex = 10;
                                }

                                //vtulaj

                                if (res.alapinfo.hitelesadatok.tulajdon != null)
                                foreach (var m in res.alapinfo.hitelesadatok.tulajdon.vtulaj.GetRange(0,
                                             Math.Min(10, res.alapinfo.hitelesadatok.tulajdon.vtulaj.Count)))
                                    VtulajItemSource.Add(new VtulajViewModel
                                    {
                                        adoazonosito = m.adoazonosito,
                                        szekhely = m.szekhely,
                                        statusz = m.statusz
                                    });
                                // vtulaj is read only when tulajdon is non-null, because the left
                                // side of the || stops the test first.
                                if (res.alapinfo.hitelesadatok.tulajdon == null ||
                                    res.alapinfo.hitelesadatok.tulajdon.vtulaj.Count <= 10)
                                {
                                    // Buttoncare8 belongs to the first vtulaj list.
                                    Buttoncare8.IsVisible = false;
                                }
                                else
                                {
                                    res.alapinfo.hitelesadatok.tulajdon.VtulajIndex = 10;
                                }

                                if (res.alapinfo.hitelesadatok.tulajdon != null)
                                foreach (var m in res.alapinfo.hitelesadatok.tulajdon.vtulaj2.GetRange(0,
                                             Math.Min(10, res.alapinfo.hitelesadatok.tulajdon.vtulaj2.Count)))
                                    VtulajItemSource2.Add(new VtulajViewModel
                                    {
                                        adoazonosito = m.adoazonosito,
                                        szekhely = m.szekhely,
                                        statusz = m.statusz
                                    });
                                // Same rule for vtulaj2 and Buttoncare9.
                                if (res.alapinfo.hitelesadatok.tulajdon == null ||
                                    res.alapinfo.hitelesadatok.tulajdon.vtulaj2.Count <= 10)
                                {
                                    Buttoncare9.IsVisible = false;
                                }
                                else
                                {
                                    res.alapinfo.hitelesadatok.tulajdon.VtulajIndex2 = 10;
                                }

                                // Sections whose lists are empty are hidden after paging, so
                                // hiding a section never affects its collections.
                                if (!res.alapinfo.minositesek.Any())
                                    MinositesekBorder.IsVisible = false;

                                // An empty tax list hides its border; its collection was still
                                // seeded above, with no items.
                                if (!res.alapinfo.adozas_info.Any())
                                    AdozasInfoBorder.IsVisible = false;

                                // An empty excise list hides its border.
                                if (!res.alapinfo.egyeb_info.jovedeki.Any())
                                    JovedekiBorder.IsVisible = false;

                                // All three competition lists must be empty, including hazai,
                                // which is not put into any paged list here.
                                if (!res.alapinfo.palyazatok.hazai.Any() &&
                                    !res.alapinfo.palyazatok.eu.Any() &&
                                    !res.alapinfo.palyazatok.kozbeszerzesi.Any())
                                    PalyazatokBorder.IsVisible = false;

                                // The second condition is checked only when the name, class and
                                // headquarters data is not all null.
                                if (res.alapinfo.vallalkozasnev.name == null &&
                                    res.alapinfo.vallalkozasosztaly == null &&
                                    res.alapinfo.szekhely == null)
                                {
                                    // Hides the name, class and headquarters border when all three
                                    // values are null.
                                    BasicNameClassHeadquartersBorder.IsVisible = false;
                                }
                                else if (res.alapinfo.egyeb_info == null ||
                                         (res.alapinfo.egyeb_info.vezetoazonosito == null &&
                                          !res.alapinfo.egyeb_info.jovedeki.Any() &&
                                          !res.alapinfo.minositesek.Any()))
                                {
                                    // In this branch, a null egyeb_info or all three sources empty
                                    // hides the certification and excise border.
                                    MinositesekEsJovedekiBorder.IsVisible = false;
                                }

                                if (res.alapinfo.vallalkozasadatok == null &&
                                    res.alapinfo.letszamkategoria == null &&
                                    res.alapinfo.cegalapitas == null)
                                {
                                    // All three HR and legal-form values null hides that border,
                                    // and the competitions test below is then skipped.
                                    HRAndLegalFormBorder.IsVisible = false;
                                }

                                else if (res.alapinfo.palyazatok == null ||
                                         (!res.alapinfo.palyazatok.hazai.Any() &&
                                          !res.alapinfo.palyazatok.eu.Any() &&
                                          !res.alapinfo.palyazatok.kozbeszerzesi.Any()))
                                {
                                    // A null palyazatok or three empty lists hides the
                                    // weekly-company competitions border.
                                    HetiCegadoAdoalanyiPalyazatokBorder.IsVisible = false;
                                }

                                // The related-company panel shows only when the tax number,
                                // company identifier and name are all non-blank.
                                if (res.kapcsvall == null ||
                                    string.IsNullOrWhiteSpace(res.kapcsvall.ceg.ado) ||
                                    string.IsNullOrWhiteSpace(res.kapcsvall.ceg.cegazon) ||
                                    string.IsNullOrWhiteSpace(res.kapcsvall.ceg.nev))
                                {
                                    // Any failed check hides the panel. The null test on kapcsvall
                                    // comes first, so the ceg reads run only for a non-null block.
                                    KapcsoltVallalkozasInformaciokLayout.IsVisible = false;
                                }

                                else
                                {
                                    // The same conversion OrientationChanged performs, which also
                                    // uses 450 for this web view, so the two must stay in step.
                                    var source = new HtmlWebViewSource();

                                    dynamic html = JsonConvert.DeserializeObject(res.kapcsvall.html);

                                    source.Html = html as string;

                                    KapcsoltVallalkozasInformaciokWebView.Source = source;
                                }

                                // The antifraud border hides only when advice and alerts are empty
                                // or null and there is no declaration. The hide is queued as a
                                // further main-thread callback.
                                if (res.antifraud == null ||
                                    (res.antifraud.advice == null || res.antifraud.advice.Count == 0) &&
                                    (res.antifraud.alerts == null || res.antifraud.alerts.Count == 0) &&
                                    res.antifraud.declaration == null)
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        // Runs in a later main-thread pass, after everything else
                                        // in this callback.
                                        AntifraudBorder.IsVisible = false;
                                    });
                                }

                                // Each indicator counts as missing when null or empty. The border
                                // hides only when all five are missing.
                                if ((res.alapinfo.egyeb_info.ESRA_adosszesen_1000EUR_felett_szazalek == null ||
                                     string.IsNullOrEmpty(
                                         res.alapinfo.egyeb_info.ESRA_adosszesen_1000EUR_felett_szazalek)) &&
                                    (res.alapinfo.egyeb_info.ESRA_nemzetOSszP_1000EUR_felett_szazalek == null ||
                                     string.IsNullOrEmpty(
                                         res.alapinfo.egyeb_info.ESRA_nemzetOSszP_1000EUR_felett_szazalek)) &&
                                    (res.alapinfo.egyeb_info.foglalkoztatottak_arany == null ||
                                     string.IsNullOrEmpty(
                                         res.alapinfo.egyeb_info.foglalkoztatottak_arany)) &&
                                    (res.alapinfo.egyeb_info.foglalkoztatottak_szam == null ||
                                     string.IsNullOrEmpty(
                                         res.alapinfo.egyeb_info.foglalkoztatottak_szam)) &&
                                    (res.alapinfo.egyeb_info.GDPtarsadalmiHatekonysaga_1000EUR_felett_szazalek == null ||
                                     string.IsNullOrEmpty(
                                         res.alapinfo.egyeb_info.GDPtarsadalmiHatekonysaga_1000EUR_felett_szazalek)))
                                {
                                    // The border keeps its XAML visibility when any one of the
                                    // five indicators has a value.
                                    NonLeanerBasicBorder.IsVisible = false;
                                }

                                {
                                    // The ratio text is shown with an "x " prefix. For example,
                                    // "3x" displays as "x 3x".
                                    xkepviselo.Text ="x " + res.alapinfo.egyeb_info.meghozatal_arany;
                                }


                                // Only the values "1x" to "10x" choose a localized description.
                                // Any other value leaves the label text unchanged.
                                switch (res.alapinfo.egyeb_info.meghozatal_arany)
                                {
                                    // Matching is exact and case-sensitive, so a value such as
                                    // "1X" or " 1x" keeps the current text.
                                    case "1x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution1;
                                        break;
                                    case "2x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution2;
                                        break;
                                    case "3x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution3;
                                        break;
                                    case "4x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution4;
                                        break;
                                    case "5x":
                                        // The 5x case uses the key ending in 5a.
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution5a;
                                        break;
                                    case "6x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution6;
                                        break;
                                    case "7x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution7;
                                        break;
                                    case "8x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution8;
                                        break;
                                    case "9x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution9;
                                        break;
                                    // "10x" is the last case handled, and the switch has no
                                    // default branch.
                                    case "10x":
                                        konzervativ.Text = AppLocalization.TranslationStrings.NegyzetkilometernetDistribution10;
                                        break;
                                }

                                #region ESGIndex
                                // The first-row labels of the shown ESG tables are collected here
                                // to fill the combined advice text later.
                                var esgindtxt = new List<string>();
                                // A two-row table whose first cell is null and whose second cell
                                // is empty counts as having no ESG data for that scope.
                                if ((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                    (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null &&
                                    string.IsNullOrEmpty((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string))
                                {
                                    // An empty partner table hides its whole border.
                                    BasicEsgIndexHetipartneronBelulBorder.IsVisible = false;
                                }
                                else
                                {
                                    // When the first cell is null, only the second cell is shown.
                                    // Otherwise the label shows "first (second)".
                                    if ((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                        (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null)
                                        BasicEsgIndexHetipartneronBelul4.Text =
                                            (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string;
                                    else
                                        BasicEsgIndexHetipartneronBelul3.Text =
                                            (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] as string + " (" +
                                            (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string + ")";
                                    
                                    // The territorial labels are filled only when the partner
                                    // table has data, because this code sits in the else of the
                                    // partner test.
                                    if ((ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                        (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null)
                                        BasicEsgIndexTerulettartonBelul4.Text =
                                            (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string;
                                    else
                                        BasicEsgIndexTerulettartonBelul3.Text =
                                            (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] as string + " (" +
                                            (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string + ")";
                                }

                                // The same test as above, now filling the detail labels and
                                // collecting the advice text.
                                if ((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                    (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null &&
                                    string.IsNullOrEmpty((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string))
                                {
                                    // An empty partner table also hides its row-0 label.
                                    BasicEsgIndexHetipartneronBelul2.IsVisible = false;
                                }
                                else
                                {
                                    if ((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                        (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null)
                                        BasicEsgIndexHetipartneronBelul2.Text =
                                            (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string;
                                    else
                                        BasicEsgIndexHetipartneronBelul2.Text =
                                            (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] as string + " (" +
                                            (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string + ")";
                                    // Row 1 holds the two detail values, read as strings; a
                                    // non-string cell gives null.
                                    BasicEsgIndexHetipartneronBelul.Text =
                                        (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[1][0] as string;
                                    BasicEsgIndexHetipartneronBelul1.Text =
                                        (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[1][1] as string;
                                    // When only the second cell is filled, the first cell is null,
                                    // and null is what gets added to the list.
                                    esgindtxt.Add((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] as string);
                                }

                                if ((ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                    (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null &&
                                    string.IsNullOrEmpty((ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string))
                                {
                                    // An empty territorial table hides its row-0 label.
                                    BasicEsgIndexTerulettartonBelul2.IsVisible = false;
                                }
                                else
                                {
                                    if ((ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                        (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null)
                                        BasicEsgIndexTerulettartonBelul2.Text =
                                            (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string;
                                    else
                                        BasicEsgIndexTerulettartonBelul2.Text =
                                            (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] as string + " (" +
                                            (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string + ")";
                                    // Row 1 of the territorial table holds its two detail values.
                                    BasicEsgIndexTerulettartonBelul.Text =
                                        (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[1][0] as string;
                                    BasicEsgIndexTerulettartonBelul1.Text =
                                        (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[1][1] as string;
                                    // Adds the territorial label, in second place when the partner
                                    // label was also added.
                                    esgindtxt.Add((ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] as string);
                                }

                                // Both tables empty hides the whole ESG area. Only one empty hides
                                // that scope's advice. Otherwise the advice text is formatted from
                                // the collected labels.
                                if ((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                    (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null &&
                                    string.IsNullOrEmpty((ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string) &&
                                    (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null &&
                                    string.IsNullOrEmpty((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string))
                                {

                                    // Both tables empty hides the opener, the combined text, the
                                    // advice border and the details panel.
                                    ESGIndexDetailsOpenerStackLayout.IsVisible = false;
                                    TeSzIANDboth.IsVisible = false;
                                    BasicESGIndexAdviceBorder.IsVisible = false;
                                    EsgIndexDetailsStackLayout.IsVisible = false;
                                }
                                else if ((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                         (ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null &&
                                         string.IsNullOrEmpty((ESGIndexTEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string))
                                {
                                    // Reached when the territorial row 0 is empty and the partner
                                    // row 0 is not. Only the TSZI advice and the combined text
                                    // hide.
                                    BasicESGIndexTSZIAdviceBorder.IsVisible = false;
                                    TeSzIANDboth.IsVisible = false;
                                }
                                else if ((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows.Count == 2 &&
                                         (ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][0] == null &&
                                         string.IsNullOrEmpty((ESGIndexEORkozotti.ItemsSource as System.Data.DataTable).Rows[0][1] as string))
                                {
                                    // Reached when the partner row 0 is empty and the territorial
                                    // one is not. The ESZI advice and the combined text hide.
                                    BasicESGIndexESZIAdviceBorder.IsVisible = false;
                                    TeSzIANDboth.IsVisible = false;
                                }
                                else
                                {
                                    // The format receives one argument when only one scope
                                    // contributed a label and two when both did.
                                    if(esgindtxt.Count == 1)textBasicESGIndexTSZIAdviceBorder.Text = string.Format(AppLocalization.TranslationStrings.BasicESGIndexTSZIAdviceBorders, esgindtxt[0]);
                                    else textBasicESGIndexTSZIAdviceBorder.Text= string.Format(AppLocalization.TranslationStrings.BasicESGIndexTSZIAdviceBorders, esgindtxt[0], esgindtxt[1]);
                                }

                                #endregion

                                #region PriceQuality
                                // Replaced by the message list in the else branch below.
                                var priceQualityMsg = new List<string>();

                                // All three efficiency indicators empty hides the price-quality
                                // border.
                                if (string.IsNullOrEmpty(res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM1) &&
                                    string.IsNullOrEmpty(res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM2) &&
                                    string.IsNullOrEmpty(res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM3))
                                {
                                    BasicPriceQalityBorder.IsVisible = false;
                                }
                                else
                                {
                                    // An empty indicator is passed as -110 so all three arguments
                                    // are numbers. double.Parse uses the current culture.
                                    priceQualityMsg = AppLocalization.TranslationStrings.PriceQualityMessage(double.Parse(string.IsNullOrEmpty(res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM1) != true ? res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM1 : "-110"),
                                    double.Parse(string.IsNullOrEmpty(res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM2) != true ? res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM2 : "-110"),
                                    double.Parse(string.IsNullOrEmpty(res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM3) != true ? res.alapinfo.egyeb_info.hatekonysagi_mutatok_relativ_JM3 : "-110"));
                                    // Each item in the returned list becomes one line of the
                                    // label.
                                    textBasicPriceQalityBorder.Text = string.Join(Environment.NewLine, priceQualityMsg);
                                    // Set explicitly so the border shows whenever at least one
                                    // indicator has a value.
                                    BasicPriceQalityBorder.IsVisible = true;
                                }
                                #endregion
                            }
                            catch (Exception e)
                            {
                                // Logged under GetData with the Id. The steps after the failing
                                // one are skipped.
                                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,

                                    "GetData");
                            }
                        });
                    }
                    else
                    {
                        // A failed call, a null response or a different active tab all end here
                        // with the same message and no Id.
                        _dependencyContainer.LoggerClass.LogError("Cegelemzes (analysis) ERROR", "GetData");
                    }
                } catch (Exception e)
                {
                    // Catches exceptions from GetAnalysis and from the acceptance check before the
                    // callback is queued.
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + e.StackTrace,

                        "GetData");
                }
            });
        }

        /// <summary>
        /// Scrolls the company page to the details section and opens both related accordion items.
        /// </summary>
        private void KockazatiBesorolasDetails(object sender, EventArgs e)
        {
            // MessagingCenter.Send delivers to subscribers synchronously, so the scroll message is
            // handled before both accordion items expand.
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", KockazatiBesorolasReszletekLayout);
            accordionItemKockazatiBesorolasReszletek.IsExpanded = true;
            accordionItemKockazatiIndexReszletek.IsExpanded = true;
        }
        /// <summary>
        /// Same scroll-then-expand pattern for the positive/negative details.
        /// </summary>
        private void PozNegDetails(object sender, EventArgs e)
        {
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", PozitivNegativReszletekLayout);
            accordionItemPozitivNegativReszletek.IsExpanded = true;
        }
        /// <summary>
        /// Same pattern for the trade credit details.
        /// </summary>
        private void KereskedelmiHitelkeretDetails(object sender, EventArgs e)
        {
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", KereskedelmiHitelkeretReszletekLayout);
            accordionItemKereskedelmiHitelkeretReszletek.IsExpanded = true;
        }
        /// <summary>
        /// Same pattern for the ESG index details.
        /// </summary>
        private void ESGIndexDetails(object sender, EventArgs e)
        {
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", EsgIndexReszletekLayout);
            accordionItemEsgIndexReszletek.IsExpanded = true;
        }
        /// <summary>
        /// Same pattern for the export index details.
        /// </summary>
        private void ExportIndexDetails(object sender, EventArgs e)
        {
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ScrollTo", ExportIndexReszletekLayout);
            accordionItemExportIndexReszletek.IsExpanded = true;
        }

        /// <summary>
        /// Asks the company page to switch to the connection-network tab.
        /// </summary>
        private void PleaseAlsoSeeTheGALRALORConnectionNetworkForMoreInformation(object sender, EventArgs e)
        {
            // FunctionButtonIdEnum.Kapcsolati_halo is the tab identifier sent with the message.
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ShowTab", FunctionButtonIdEnum.Kapcsolati_halo);
        }
        /// <summary>
        /// Same message with FunctionButtonIdEnum.Merlegtar.
        /// </summary>
        private void PleaseAlsoSeeMerlegtar(object sender, EventArgs e)
        {
            MessagingCenter.Send(CompanyPage.myCompanyPage, "ShowTab", FunctionButtonIdEnum.Merlegtar);
        }

        /// <summary>
        /// Handles QueryRowHeight for the nationwide share grid, which raises it once for each row.
        /// </summary>
        void PenzugyiReszesedesTablazatNationWide_QueryRowHeight(object sender, Syncfusion.SfDataGrid.XForms.QueryRowHeightEventArgs e)
        {
            // Rows after index 1 are sized from their content plus 10 units. The first two rows
            // keep the grid's default height.
            if (e.RowIndex > 1)
            {
                // GetRowHeight measures the row from its content, and the extra 10 adds space to
                // each measured row. For example, a 40-unit row becomes 50.
                e.Height = Syncfusion.SfDataGrid.XForms.SfDataGridHelpers.GetRowHeight(this.PenzugyiReszesedesTablazatNationWide, e.RowIndex) + 10;
                // Handled makes the grid use e.Height; without it, the computed height is ignored.
                e.Handled = true;
            }
        }
        /// <summary>
        /// Same row sizing for the county grid.
        /// </summary>
        void PenzugyiReszesedesTablazatCounty_QueryRowHeight(object sender, Syncfusion.SfDataGrid.XForms.QueryRowHeightEventArgs e)
        {
            if (e.RowIndex > 1)
            {
                e.Height = Syncfusion.SfDataGrid.XForms.SfDataGridHelpers.GetRowHeight(this.PenzugyiReszesedesTablazatCounty, e.RowIndex) + 10;
                e.Handled = true;
            }
        }


        /// <summary>
        /// Appends the next page of up to ten items. For example, with 23 items and index 10, this
        /// adds items 10–19 and sets the index to 20. The next click adds 20–22, sets the index to
        /// 23, and hides the button.
        /// </summary>
        private void LoadMoreEuCompetitionsListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                // Null if the sender is not an SfButton. It is used only when the last page has
                // been added.
                var buttonLoadMore = (sender as SfButton);
                // Starts from euIndex, which GetData set to 10 when the list had more than ten
                // items.
                var index = res.alapinfo.palyazatok.euIndex;
                var lenght = res.alapinfo.palyazatok.eu.Count;
                var palys = res.alapinfo.palyazatok.eu;
                // When the index already equals the length, nothing is added, which guards
                // GetRange against a negative count.
                if (lenght > index)
                {
                    // GetRange copies the slice into a new list, so the loop does not enumerate
                    // the source list while rows are added.
                    foreach (var p in palys.GetRange(index, Math.Min(10, lenght - index)))
                        EuCompetitionsItemSource.Add(new PalyazatokViewModel(p.tamdont, p.neve, p.osszeg,
                            p == res.alapinfo.palyazatok.eu.Last()));
                    // Adds the same count used for the slice, so index never passes lenght.
                    index += Math.Min(10, lenght - index);
                    if (index >= lenght)
                    {
                        buttonLoadMore.IsVisible = false;
                    }

                    // Stored back on the response, so the next click resumes where this one
                    // stopped.
                    res.alapinfo.palyazatok.euIndex = index;
                }

                // The accordion is remeasured so the newly added rows are not clipped.
                accordionItemAlapInformaciok.ForceUpdateSize();
            }
            catch (Exception exc)
            {
                // The "LoadMore exception" prefix tells these entries apart from the load errors.
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + exc.StackTrace,
                   "LoadMoreEuCompetitionsListButtonClicked");
            }
        }

        /// <summary>
        /// Same paging scheme as the EU list, applied to the public procurement list.
        /// </summary>
        private void LoadMorePublicCompetitionsListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var buttonLoadMore = (sender as SfButton);
                // Starts at kozbeszerzesiIndex, which GetData set to 10 when there were more than
                // ten items.
                var index = res.alapinfo.palyazatok.kozbeszerzesiIndex;
                var lenght = res.alapinfo.palyazatok.kozbeszerzesi.Count;
                var palys = res.alapinfo.palyazatok.kozbeszerzesi;
                if (lenght > index)
                {
                    // The public list passes kozzetetel, targy and osszeg.
                    foreach (var p in palys.GetRange(index, Math.Min(10, lenght - index)))
                        PublicCompetitionsItemSource.Add(new PalyazatokViewModel(p.kozzetetel, p.targy, p.osszeg,
                            p == res.alapinfo.palyazatok.kozbeszerzesi.Last()));
                    // For example, index 20 and length 23 give Min(10, 3) = 3. The index becomes
                    // 23, equals the length, and the button hides.
                    index += Math.Min(10, lenght - index);
                    if (index >= lenght)
                    {
                        buttonLoadMore.IsVisible = false;
                    }

                    res.alapinfo.palyazatok.kozbeszerzesiIndex = index;
                }

                accordionItemAlapInformaciok.ForceUpdateSize();
            }
            catch (Exception exc)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + exc.StackTrace,
                   "LoadMorePublicCompetitionsListButtonClicked");
            }
        }

        /// <summary>
        /// Same paging scheme, applied to certifications, with the index stored in
        /// certificationIndex.
        /// </summary>
        private void LoadMoreCertificationListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var buttonLoadMore = (sender as SfButton);
                // certificationIndex lives on alapinfo, not on a sub-block.
                var index = res.alapinfo.certificationIndex;
                var lenght = res.alapinfo.minositesek.Count;
                var cert = res.alapinfo.minositesek;
                if (lenght > index)
                {
                    // Each certification is wrapped whole, as in GetData.
                    foreach (var m in cert.GetRange(index, Math.Min(10, lenght - index)))
                        MinositesekItemSource.Add(new MinositesekViewModel(m));
                    index += Math.Min(10, lenght - index);
                    if (index >= lenght)
                    {
                        buttonLoadMore.IsVisible = false;
                    }

                    res.alapinfo.certificationIndex = index;
                }

                accordionItemAlapInformaciok.ForceUpdateSize();
            }
            catch (Exception exc)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + exc.StackTrace,
                   "LoadMoreCertificationListButtonClicked");
            }
        }

        /// <summary>
        /// Same paging scheme, applied to the tax information list.
        /// </summary>
        private void LoadMoreAdozasInfoListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var buttonLoadMore = (sender as SfButton);
                // adozas_infoIndex, which GetData set to 10 when the list was longer than ten.
                var index = res.alapinfo.adozas_infoIndex;
                var lenght = res.alapinfo.adozas_info.Count;
                var adozs = res.alapinfo.adozas_info;
                if (lenght > index)
                {
                    // Each tax row copies only the type name and the publication date.
                    foreach (var a in adozs.GetRange(index, Math.Min(10, lenght - index)))
                        AdozasInfoItemSource.Add(new AdozasInfoViewModel
                        {
                            Bejaltipusnev = a.bejaltipusnev,
                            Kozzeteteldatum = a.kozzeteteldatum
                        });
                    index += Math.Min(10, lenght - index);
                    if (index >= lenght)
                    {
                        buttonLoadMore.IsVisible = false;
                    }

                    res.alapinfo.adozas_infoIndex = index;
                }

                accordionItemAlapInformaciok.ForceUpdateSize();
            }
            catch (Exception exc)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + exc.StackTrace,
           
                    "LoadMoreAdozasInfoListButtonClicked");
            }
        }

        /// <summary>
        /// Same paging scheme, applied to the excise list, with the index stored on egyeb_info.
        /// </summary>
        private void LoadMoreJovedekiListButtonClicked(object sender, EventArgs e)
        {
            try
            {
                var buttonLoadMore = (sender as SfButton);
                // jovedekiIndex lives on egyeb_info.
                var index = res.alapinfo.egyeb_info.jovedekiIndex;
                var lenght = res.alapinfo.egyeb_info.jovedeki.Count;
                var jov = res.alapinfo.egyeb_info.jovedeki;
                if (lenght > index)
                {
                    // Each excise row copies the type name and the text.
                    foreach (var j in jov.GetRange(index, Math.Min(10, lenght - index)))
                        JovedekiItemSource.Add(new JovedekiViewModel
                        {
                            Bejaltipusnev = j.bejaltipusnev,
                            Szoveg = j.szoveg
                        });
                    index += Math.Min(10, lenght - index);
                    if (index >= lenght)
                    {
                        buttonLoadMore.IsVisible = false;
                    }

                    res.alapinfo.egyeb_info.jovedekiIndex = index;
                }

                // Remeasured even when nothing was added, because the call sits outside the length
                // check.
                accordionItemAlapInformaciok.ForceUpdateSize();
            }
            catch (Exception exc)
            {
                _dependencyContainer.LoggerClass.LogError("LoadMore exception Id: " + Id + Environment.NewLine + exc.StackTrace,
           
                    "LoadMoreJovedekiListButtonClicked");
            }
        }
    }
}
