/*
 * Fills a Xamarin.Forms ContentView with a company analysis: labels, embedded images, gauges,
 * bindable lists, data grids, formatted cards and chart web views. FillAnalysis first passes the
 * response's valid flag and text to ValidResponseChecker.Check and stops if it fails. It then
 * derives formCode from Id and runs a fixed series of regions, each reading its own part of res
 * and writing its own controls. Each region has its own try/catch that logs the Id and stack trace
 * through _dependencyContainer.LoggerClass and usually hides that region's layout, so later
 * regions still run. List regions show at most ten entries, record the count shown in matching
 * *Index fields on res, and reveal a load-more button when there are more. Only after every region
 * has run does the activity indicator stop and MainContent fade in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Resx;
using Newtonsoft.Json;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Point = Xamarin.Forms.Point;
using Task = System.Threading.Tasks.Task;

namespace Melleno.Views.Company
{
    public partial class Cegelemzes : ContentView
    {
        /// <summary>
        /// Only the generated InitializeComponent runs here. Every named control that FillAnalysis
        /// reads or writes, from CegNeve to MainContent, is created by that call, so nothing in
        /// this class may use those fields before the constructor returns.
        /// </summary>
        public Cegelemzes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills every section of the screen from the analysis that GetData loaded for Id. This is async
        /// void, so nothing awaits it and no caller sees its exceptions. The outer try keeps a
        /// failure from escaping onto the UI thread. Each section sits in its own try/catch, so one
        /// malformed part of the response hides only that section's layout and the rest still
        /// renders.
        /// </summary>
        private async void FillAnalysis(ApiResponse<AnalysisResponse> response)
        {
            try
            {

                // Check receives the valid flag, the text and ActivityIndicator. A false result
                // ends the method at once, so no region runs, MainContent is never made visible
                // and the indicator is left as Check leaves it. A null response or a null Response
                // throws on this line, and the outer catch logs it.
                if (!ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                {
                    return;
                }

                // Width in device-independent units: physical pixel width divided by density. For
                // example 1080 pixels at density 2.75 gives about 392.7. This value is read once
                // here and used later only for the chart stack heights, at width / 1.3.
                double width = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

                // formCode stays empty unless the substring below succeeds. An empty value never
                // equals "97", so every region that tests formCode then takes its ordinary path.
                string formCode = "";

                try
                {
                    // Takes two characters starting at index 2, so an Id of "1297abcd" gives "97".
                    // A null Id, or one shorter than four characters, throws here, and the empty
                    // catch leaves formCode as "" without logging anything.
                    formCode = Id.Substring(2, 2);
                }
                catch (Exception)
                {
                }

                #region Alapadatok

                try
                {
                    // First read of the Alapadatok region. A null res.alapadatok throws here, and
                    // the catch hides the whole AlapadatokLayout, including the KKV, status, tax
                    // number and other rows that follow.
                    CegNeve.Text = res.alapadatok.nev;

                    // A null or empty jogelod hides LegalPredecessorLink. A non-empty value leaves
                    // the link's visibility as declared, and its text is not written by this
                    // method.
                    if (res.alapadatok.jogelod == null || res.alapadatok.jogelod == "")
                    {
                        LegalPredecessorLink.IsVisible = false;
                    }

                    // jogutod follows the same rule for LegalSuccessorLink: null or "" hides it,
                    // and any other value leaves it as declared.
                    if (res.alapadatok.jogutod == null || res.alapadatok.jogutod == "")
                    {
                        LegalSuccessorLink.IsVisible = false;
                    }

                   // valid is compared with true only after the null checks, so only an explicit
                   // true shows the KKV text. A null kkv_besorolas, a null valid or false all hide
                   // both the value label and its header, which keeps an empty header off the
                   // screen.
                   if (res.kkv_besorolas != null && res.kkv_besorolas.valid != null && res.kkv_besorolas.valid == true)
                   {
                       KKVClassification.Text = res.kkv_besorolas.text;
                   }
                   else
                   {
                       KKVClassification.IsVisible = false;
                       KKVClassificationHeader.IsVisible = false;
                   }

                   if (res.alapadatok != null && res.alapadatok.cegallapot == null || res.alapadatok.cegallapot.megnevezes == null)
                   {
                       // The placeholder status takes its name from
                       // AppResources.MissingCompanyStatus and uses the szurke coloring. The four
                       // lines below therefore have a megnevezes and a szinezes to read. The
                       // placeholder is written back into res.alapadatok.
                       res.alapadatok.cegallapot = new Cegallapot { megnevezes = AppResources.MissingCompanyStatus, szinezes = Coloring.szurke };
                   }

                    // One szinezes value drives the label color, the icon color and the icon
                    // glyph, through ColoringHelper.GetColor and
                    // IconHelper.GetCegMukodikIconByColor, so the text and icon always match.
                    CegAllapot.Text = res.alapadatok.cegallapot.megnevezes;
                    CegAllapot.TextColor = ColoringHelper.GetColor(res.alapadatok.cegallapot.szinezes);
                    CegAllapotIcon.TextColor = ColoringHelper.GetColor(res.alapadatok.cegallapot.szinezes);
                    CegAllapotIcon.Text = IconHelper.GetCegMukodikIconByColor(res.alapadatok.cegallapot.szinezes);


                    // Maps adoszam_allapot to a text, a coloring and an icon. ervenyes uses zold;
                    // felfuggesztett and torolt use piros; empty and hianyzo use alap, each with
                    // its own AppResources text. A value that matches no case writes nothing, so
                    // Adoszam and AdoszamIcon keep their XAML state.
                    switch (res.alapadatok.adoszam_allapot)
                    {
                        case TaxNumberState.empty:
                            Adoszam.Text = AppResources.NoTaxNumber;
                            Adoszam.TextColor = ColoringHelper.GetColor(Coloring.alap);
                            AdoszamIcon.TextColor = ColoringHelper.GetColor(Coloring.alap);
                            AdoszamIcon.Text = IconHelper.GetIconByColor(Coloring.alap);
                            break;
                        case TaxNumberState.ervenyes:
                            Adoszam.Text = AppResources.ValidTaxNumber;
                            Adoszam.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            AdoszamIcon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            AdoszamIcon.Text = IconHelper.GetIconByColor(Coloring.zold);
                            break;
                        case TaxNumberState.felfuggesztett:
                            Adoszam.Text = AppResources.SuspendedTaxNumber;
                            Adoszam.TextColor = ColoringHelper.GetColor(Coloring.piros);
                            AdoszamIcon.TextColor = ColoringHelper.GetColor(Coloring.piros);
                            AdoszamIcon.Text = IconHelper.GetIconByColor(Coloring.piros);
                            break;
                        case TaxNumberState.hianyzo:
                            Adoszam.Text = AppResources.MissingTaxNumber;
                            Adoszam.TextColor = ColoringHelper.GetColor(Coloring.alap);
                            AdoszamIcon.TextColor = ColoringHelper.GetColor(Coloring.alap);
                            AdoszamIcon.Text = IconHelper.GetIconByColor(Coloring.alap);
                            break;
                        case TaxNumberState.torolt:
                            Adoszam.Text = AppResources.DeletedTaxNumber;
                            Adoszam.TextColor = ColoringHelper.GetColor(Coloring.piros);
                            AdoszamIcon.TextColor = ColoringHelper.GetColor(Coloring.piros);
                            AdoszamIcon.Text = IconHelper.GetIconByColor(Coloring.piros);
                            break;
                    }

                    // eltiltott_szemely is a plain bool, so one of the two texts is always
                    // written: ForbiddenPersonContact with piros when true, and
                    // NoForbiddenPersonContact with zold when false. Label and icon share the
                    // coloring in both branches.
                    if (res.alapadatok.eltiltott_szemely)
                    {
                        Eltiltott.Text = AppResources.ForbiddenPersonContact;
                        Eltiltott.TextColor = ColoringHelper.GetColor(Coloring.piros);
                        EltiltottIcon.TextColor = ColoringHelper.GetColor(Coloring.piros);
                        EltiltottIcon.Text = IconHelper.GetIconByColor(Coloring.piros);
                    }
                    else
                    {
                        Eltiltott.Text = AppResources.NoForbiddenPersonContact;
                        Eltiltott.TextColor = ColoringHelper.GetColor(Coloring.zold);
                        EltiltottIcon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                        EltiltottIcon.Text = IconHelper.GetIconByColor(Coloring.zold);
                    }
                    
                    // The founding date, headcount and fotev are copied as strings with no
                    // formatting. A null field just leaves its label empty; only a null alapadatok
                    // object would throw.
                    Datum.Text = res.alapadatok.alapitas_datuma;

                    Letszam.Text = res.alapadatok.letszam;
                    Fotevekenyseg.Text = res.alapadatok.fotev;
                }
                catch (Exception exception)
                {
                    // The log entry starts with "Id: ", the Id and a newline, followed by the
                    // stack trace only. The Reszletek and PenzugyiAdatok catches are the only ones
                    // that also add exception.Message.
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    // Hiding the layout keeps a partly filled section off the screen. Controls
                    // already written before the exception keep their values but are no longer
                    // visible.
                    AlapadatokLayout.IsVisible = false;
                }

                #endregion

                #region KockazatiBesorolas

                try
                {
                    // formCode "97" gives the risk region a different layout. The details layout,
                    // the letter-grade content and the stress-index content are hidden, the
                    // heading becomes RiskClassificationCapital, and only the EV rating image with
                    // its description is filled.
                    if (formCode == "97")
                    {
                        KockazatiBesorolasDetailsLayout.IsVisible = false;
                        KockazatiBesorolasHeader.Text = AppResources.RiskClassificationCapital;
                        KockazatiBesorolasContent.IsVisible = false;
                        ValsagallosagiIndexContent.IsVisible = false;

                        // A null ev_text becomes an empty description instead of null.
                        KockazatiEVDescription.Text = res.kockazat.ev_text != null ? res.kockazat.ev_text : "";
                        // A null ev_rating is replaced by "" on res.kockazat itself. Like any
                        // other unlisted value, it then selects the default image.
                        if (res.kockazat.ev_rating == null)
                        {
                            res.kockazat.ev_rating = "";
                        }

                        // The mapping runs in reverse: rating "1" loads the file named by
                        // EVKockazatiIndexImage3, "2" the Image2 file, "3" the Image1 file, and
                        // anything else the Image0 file. The file names come from AppResources
                        // strings, so the resource strings in use decide which embedded image
                        // loads.
                        switch (res.kockazat.ev_rating)
                        {
                            case "1":
                                // Images are embedded resources looked up by full name in the
                                // assembly that contains App. The folder prefix plus the
                                // AppResources file name must together form the complete resource
                                // name.
                                KockazatiEVImage.Source =
                                   ImageSource.FromResource("Melleno.Images.EVKockazat." + AppResources.EVKockazatiIndexImage3, typeof(App).GetTypeInfo().Assembly);
                                break;

                            case "2":
                                KockazatiEVImage.Source =
                                   ImageSource.FromResource("Melleno.Images.EVKockazat." + AppResources.EVKockazatiIndexImage2, typeof(App).GetTypeInfo().Assembly);
                                break;

                            case "3":
                                KockazatiEVImage.Source =
                                   ImageSource.FromResource("Melleno.Images.EVKockazat." + AppResources.EVKockazatiIndexImage1, typeof(App).GetTypeInfo().Assembly);
                                break;

                            default:
                                KockazatiEVImage.Source =
                                  ImageSource.FromResource("Melleno.Images.EVKockazat." + AppResources.EVKockazatiIndexImage0, typeof(App).GetTypeInfo().Assembly);
                                break;
                        }
                    }
                    else
                    {
                        // Outside formCode "97", the EV block is hidden. The letter grade, the
                        // numeric index with its gauge, and the stress image are filled instead.
                        KockazatiEVContent.IsVisible = false;
                                                
                        // besorolas_new selects a letter, a label joining the letter with a
                        // localized risk text, and a circle color. The five hex colors match the
                        // five index bands below: A with 15 or less, B with 35 or less, AVG with
                        // 65 or less, C with 85 or less, and D with higher values. Null or any
                        // other value shows "N.A." on the szurke color.
                        switch (res.kockazat.besorolas_new)
                        {
                            case "A":
                                KockazatiBesorolas.Text = "A";
                                KockazatiBesorolasLabel.Text = "A - " + AppResources.MinimalRisk;
                                KockazatiBesorolasCircle.BackgroundColor = Color.FromHex("8bc34a");
                                break;
                            case "B":
                                KockazatiBesorolas.Text = "B";
                                KockazatiBesorolasLabel.Text = "B - " + AppResources.LowRisk;
                                KockazatiBesorolasCircle.BackgroundColor = Color.FromHex("d4e157");
                                break;
                            case "AVG":
                                KockazatiBesorolas.Text = "AVG";
                                KockazatiBesorolasLabel.Text = "AVG - " + AppResources.AvarageRisk;
                                KockazatiBesorolasCircle.BackgroundColor = Color.FromHex("00B0F0");
                                break;
                            case "C":
                                KockazatiBesorolas.Text = "C";
                                KockazatiBesorolasLabel.Text = "C - " + AppResources.Medium_risk;
                                KockazatiBesorolasCircle.BackgroundColor = Color.FromHex("fbc02c");
                                break;
                            case "D":
                                KockazatiBesorolas.Text = "D";
                                KockazatiBesorolasLabel.Text = "D - " + AppResources.HighRisk;
                                KockazatiBesorolasCircle.BackgroundColor = Color.FromHex("ff6d01");
                                break;
                            default:
                                KockazatiBesorolas.Text = "N.A.";
                                // Only the N.A. case changes the font size, to 35. The lettered
                                // cases keep the size declared in XAML.
                                KockazatiBesorolas.FontSize = 35;
                                KockazatiBesorolasLabel.Text = "N.A. - " + AppResources.UnidentifiableRisk;
                                KockazatiBesorolasCircle.BackgroundColor = ColoringHelper.GetColor(Coloring.szurke);
                                break;
                        }

                        // An index that is null or not an integer greys the circle, sets its text
                        // size to 35 and puts the gauge at 0. The circle text and label are still
                        // written from the raw index string below.
                        if (!int.TryParse(res.kockazat.index, out int result))
                        {
                            KockazatiIndexCircle.BackgroundColor = ColoringHelper.GetColor(Coloring.szurke);
                            KockazatiIndex.FontSize = 35;
                            KockazatiIndexGauge.Value = 0;
                        }
                        else
                        {
                            // Bands are inclusive upper bounds tested in order: 15, 35, 65, 85,
                            // then everything above. For example 40 fails the first two tests and
                            // lands in the 65-or-less band. Any value of 15 or less, including a
                            // negative one, takes the first band.
                            if (result <= 15)
                            {
                                KockazatiIndexCircle.BackgroundColor = Color.FromHex("8bc34a");
                            }
                            else if (result <= 35)
                            {
                                KockazatiIndexCircle.BackgroundColor = Color.FromHex("d4e157");
                            }
                            else if (result <= 65)
                            {
                                KockazatiIndexCircle.BackgroundColor = Color.FromHex("00B0F0");
                            }
                            else if (result <= 85)
                            {
                                KockazatiIndexCircle.BackgroundColor = Color.FromHex("fbc02c");
                            }
                            else
                            {
                                KockazatiIndexCircle.BackgroundColor = Color.FromHex("ff6d01");
                            }
                            
                            // The gauge gets the parsed integer as it is, with no clamping in this
                            // code.
                            KockazatiIndexGauge.Value = result;
                        }

                        // Both the circle text and the label show the raw index string, not the
                        // parsed number. "040" parses to 40 for the color and gauge, but is
                        // displayed as "040".
                        KockazatiIndex.Text = res.kockazat.index.ToString();
                        KockazatiIndexLabel.Text = res.kockazat.index.ToString();


                        // A null stress counts as 0, which hides the stress image and shows the
                        // N.A. element. 1, 2 and 3 load the embedded images whose names end in
                        // bad, neutral and good. Any other number matches no case and leaves both
                        // elements as declared.
                        switch (res.kockazat.stress ?? 0)
                        {
                            case 0:
                                ValsagallosagIndexImage.IsVisible = false;
                                ValsagallosagiIndexNA.IsVisible = true;
                                break;
                            case 1:
                                ValsagallosagIndexImage.Source =
                                            ImageSource.FromResource("Melleno.Images.valsagallosag_bad_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case 2:
                                ValsagallosagIndexImage.Source =
                                           ImageSource.FromResource("Melleno.Images.valsagallosag_neutral_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case 3:
                                ValsagallosagIndexImage.Source =
                                           ImageSource.FromResource("Melleno.Images.valsagallosag_good_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    KockazatiBesorolasLayout.IsVisible = false;
                }

                #endregion

                #region Fizetoképesség

                try
                {
                    // Only an explicit valid == false puts kerhitel.text in the label and hides
                    // the details layout. Null or true shows the ertek amount in the
                    // LabelPageHeadingStyle resource style. The TextColor and FontSize set here
                    // are local values, which take precedence over the style's setters.
                    if (res.kerhitel.valid != null && res.kerhitel.valid == false)
                    {
                        Hitelkeret.Text = res.kerhitel.text;
                        KereskedelmiHitelkeretDetailsLayout.IsVisible = false;
                    }
                    else
                    {
                        Hitelkeret.Text = res.kerhitel.ertek;
                        // The Style and Color casts index Application.Current.Resources directly.
                        // A missing key throws, and the catch then hides the whole
                        // KereskedelmiHitelkeretLayout.
                        Hitelkeret.Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"];
                        Hitelkeret.TextColor = (Color)Application.Current.Resources["CheckBoxCheckedColor"];
                        Hitelkeret.FontSize = 22;
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    KereskedelmiHitelkeretLayout.IsVisible = false;
                }
                #endregion

                #region PozitivNegativ
                try
                {
                    // vanpozitiv decides the icon glyph and color: a glyph from the font named
                    // here with zold when true, or another glyph with szurke when false. The
                    // poz_info text is shown in both cases, with null turned into "".
                    if (res.pozneg.vanpozitiv)
                    {
                        // Only this branch sets FontFamily. The false branch keeps whatever font
                        // family the icon label already has.
                        PozitivInfomracioVanNincsIcon.FontFamily = "Galralor-Icons";
                        if (Device.RuntimePlatform == "UWP")
                        {
                            PozitivInfomracioVanNincsIcon.FontFamily = "Galralor-Icons";
                        }

                        PozitivInfomracioVanNincsIcon.Text = "\ue90c";
                        PozitivInfomracioVanNincsIcon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                        PozitivInfomracioVanNincsLabel.Text = res.pozneg.poz_info != null ? res.pozneg.poz_info : "";
                    }
                    else
                    {
                        PozitivInfomracioVanNincsIcon.Text = "\udb80\ude63";
                        PozitivInfomracioVanNincsIcon.TextColor = ColoringHelper.GetColor(Coloring.szurke);
                        PozitivInfomracioVanNincsLabel.Text = res.pozneg.poz_info != null ? res.pozneg.poz_info : "";
                    }

                    // Both negative branches write the same glyph, so the icon color tells the
                    // cases apart: piros when vannegativ is true, szurke otherwise. neg_info is
                    // shown in both cases, with null turned into "".
                    if (res.pozneg.vannegativ)
                    {
                        NegativInfomracioVanNincsIcon.Text = "\udb80\ude63";
                        NegativInfomracioVanNincsIcon.TextColor = ColoringHelper.GetColor(Coloring.piros);
                        NegativInfomracioVanNincsLabel.Text = res.pozneg.neg_info != null ? res.pozneg.neg_info : "";
                    }
                    else
                    {
                        NegativInfomracioVanNincsIcon.Text = "\udb80\ude63";
                        NegativInfomracioVanNincsIcon.TextColor = ColoringHelper.GetColor(Coloring.szurke);
                        NegativInfomracioVanNincsLabel.Text = res.pozneg.neg_info != null ? res.pozneg.neg_info : "";
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + exception.StackTrace);

                    PozitivNegativLayout.IsVisible = false;
                }
                #endregion

                #region ESG
                try
                {
                    // Any section whose key appears in nincsjog has its content replaced:
                    // EsgIndexContent's children are cleared and one RiportPremium built with
                    // _dependencyContainer is added. None of the ESG images, gauges or labels
                    // below are then written.
                    if (res.nincsjog != null && res.nincsjog.Contains("esg"))
                    {
                        EsgIndexContent.Children.Clear();
                        EsgIndexContent.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else if (res.esg != null && res.esg.index_new != null && res.esg.percent_new != null)
                    {
                        // index_new values "1" to "10" load esg_index_01 to esg_index_10. Any
                        // other value, such as "0" or "11", loads the na image and switches the
                        // block to N.A.: the gauge, its footer and the available element are
                        // hidden, and EsgIndexNA appears with percent_new as its text.
                        switch (res.esg.index_new)
                        {
                            case "1":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_01.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_02.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_03.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "4":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_04.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "5":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_05.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "6":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_06.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "7":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_07.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "8":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_08.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "9":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_09.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "10":
                                EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_10.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                {
                                    EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_na.png", typeof(App).GetTypeInfo().Assembly);
                                    EsgIndexGauge.IsVisible = false;
                                    EsgIndexGaugeFooter.IsVisible = false;
                                    EsgIndexAvailable.IsVisible = false;
                                    EsgIndexNA.IsVisible = true;
                                    if (res.esg.percent_new != null)
                                    {
                                        EsgIndexNAText.Text = res.esg.percent_new;
                                    }
                                }
                                break;
                        }


                        // The E, S and G sub-indexes each use the same "1" to "10" rule with their
                        // own file prefixes e_, s_ and g_, and each falls back to its own _na
                        // image. A bad E value does not affect S or G, and none of them changes
                        // gauge visibility.
                        switch (res.esg.e_index)
                        {
                            case "1":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_01.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_02.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_03.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "4":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_04.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "5":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_05.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "6":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_06.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "7":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_07.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "8":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_08.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "9":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_09.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "10":
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_10.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                EIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.e_na.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                        }

                        switch (res.esg.s_index)
                        {
                            case "1":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_01.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_02.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_03.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "4":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_04.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "5":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_05.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "6":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_06.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "7":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_07.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "8":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_08.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "9":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_09.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "10":
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_10.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                SIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.s_na.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                        }

                        switch (res.esg.g_index)
                        {
                            case "1":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_01.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_02.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_03.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "4":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_04.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "5":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_05.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "6":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_06.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "7":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_07.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "8":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_08.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "9":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_09.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "10":
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_10.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                GIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.g_na.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                        }


                        // percent_new is parsed with the device's current culture, so the decimal
                        // separator it accepts depends on device settings. Text that does not
                        // parse puts the pointer at 0. This line also runs after the N.A. default
                        // case above, while the gauge is hidden.
                        if (double.TryParse(res.esg.percent_new, out double result))
                        {
                            EsgIndexGaugePointer.Value = result;
                        }
                        else
                        {
                            EsgIndexGaugePointer.Value = 0;
                        }

                        // The two scale labels come from techinfo. A null techinfo throws here
                        // after the images are already set, and the catch then hides the whole
                        // EsgIndexLayout.
                        Esg_index_1.Text = res.techinfo.esg_index_1;
                        Esg_index_2.Text = res.techinfo.esg_index_10_new;
                    }
                    else
                    {
                        EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_na.png", typeof(App).GetTypeInfo().Assembly);
                        EsgIndexGauge.IsVisible = false;
                        EsgIndexGaugeFooter.IsVisible = false;
                        EsgIndexAvailable.IsVisible = false;
                        EsgIndexNA.IsVisible = true;
                        // This branch still reads res.esg.percent_new. A null res.esg throws here,
                        // and the catch hides EsgIndexLayout.
                        if (res.esg.percent_new != null)
                        {
                            EsgIndexNAText.Text = res.esg.percent_new;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + exception.StackTrace);

                    EsgIndexLayout.IsVisible = false;
                }
                #endregion

                #region QuickReport
                
                try
                {
                    // Same gate as the ESG region, keyed by "quickreport", replacing
                    // QuickReportContent with a RiportPremium view.
                    if (res.nincsjog != null && res.nincsjog.Contains("quickreport"))
                    {
                        QuickReportContent.Children.Clear();
                        QuickReportContent.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else
                    {
                        // The quick report counts as missing when it is null, its valid flag is
                        // null, or valid is false. The NA image and description are then shown,
                        // and the year, the factor grid and the footer are hidden.
                        if (res.quickreport == null || res.quickreport.valid == null || res.quickreport.valid == false)
                        {
                            QuickReportImage.Source =
                                ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_NA.png",
                                    typeof(App).GetTypeInfo().Assembly);
                            QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescriptionNA;

                            QuickReportYear.IsVisible = false;
                            QuickReportGrid.IsVisible = false;
                            QuickReportFooter.IsVisible = false;
                        }
                        else
                        {
                            // With a valid report, the year and the localized footer text are
                            // written before the index decides the image.
                            QuickReportYear.Text = res.quickreport.year;
                            QuickReportFooter.Text = AppResources.GalralorQuickReportFooter;

                            // index runs from -3 to 3. -3, -2 and -1 load the negativ3, negativ2
                            // and negativ1 images with descriptions 6, 5 and 4. 0 loads the
                            // neutral image with description 0, and 1 to 3 load the pozitiv images
                            // with descriptions 1 to 3. Any other value shows the NA image and
                            // hides only the grid; the year and footer stay visible.
                            switch (res.quickreport.index)
                            {
                                case -3:
                                    QuickReportImage.Source =
                                        ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ3.png",
                                            typeof(App).GetTypeInfo().Assembly);
                                    QuickReportImageDescription.Text =
                                        AppResources.GalralorQuickReportIndexImageDescription6;
                                    break;
                                case -2:
                                    QuickReportImage.Source =
                                        ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ2.png",
                                            typeof(App).GetTypeInfo().Assembly);
                                    QuickReportImageDescription.Text =
                                        AppResources.GalralorQuickReportIndexImageDescription5;
                                    break;
                                case -1:
                                    QuickReportImage.Source =
                                        ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ1.png",
                                            typeof(App).GetTypeInfo().Assembly);
                                    QuickReportImageDescription.Text =
                                        AppResources.GalralorQuickReportIndexImageDescription4;
                                    break;
                                case 0:
                                    QuickReportImage.Source =
                                        ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_neutral.png",
                                            typeof(App).GetTypeInfo().Assembly);
                                    QuickReportImageDescription.Text =
                                        AppResources.GalralorQuickReportIndexImageDescription0;
                                    break;
                                case 1:
                                    QuickReportImage.Source =
                                        ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv1.png",
                                            typeof(App).GetTypeInfo().Assembly);
                                    QuickReportImageDescription.Text =
                                        AppResources.GalralorQuickReportIndexImageDescription1;
                                    break;
                                case 2:
                                    QuickReportImage.Source =
                                        ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv2.png",
                                            typeof(App).GetTypeInfo().Assembly);
                                    QuickReportImageDescription.Text =
                                        AppResources.GalralorQuickReportIndexImageDescription2;
                                    break;
                                case 3:
                                    QuickReportImage.Source =
                                        ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv3.png",
                                            typeof(App).GetTypeInfo().Assembly);
                                    QuickReportImageDescription.Text =
                                        AppResources.GalralorQuickReportIndexImageDescription3;
                                    break;
                                default:
                                    QuickReportImage.Source =
                                        ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_NA.png",
                                            typeof(App).GetTypeInfo().Assembly);
                                    QuickReportImageDescription.Text =
                                        AppResources.GalralorQuickReportIndexImageDescriptionNA;
                                    QuickReportGrid.IsVisible = false;
                                    break;
                            }

                            // The six factor rows are written even when the default case has
                            // hidden the grid. A null positive1 to negative3 entry throws here,
                            // and the catch hides QuickReportLayout, year and image included.
                            QuickReportPositive1_Name.Text = res.quickreport.positive1.name;
                            QuickReportPositive1_Percent.Text = res.quickreport.positive1.percent;

                            QuickReportPositive2_Name.Text = res.quickreport.positive2.name;
                            QuickReportPositive2_Percent.Text = res.quickreport.positive2.percent;

                            QuickReportPositive3_Name.Text = res.quickreport.positive3.name;
                            QuickReportPositive3_Percent.Text = res.quickreport.positive3.percent;

                            QuickReportNegative1_Name.Text = res.quickreport.negative1.name;
                            QuickReportNegative1_Percent.Text = res.quickreport.negative1.percent;

                            QuickReportNegative2_Name.Text = res.quickreport.negative2.name;
                            QuickReportNegative2_Percent.Text = res.quickreport.negative2.percent;

                            QuickReportNegative3_Name.Text = res.quickreport.negative3.name;
                            QuickReportNegative3_Percent.Text = res.quickreport.negative3.percent;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    QuickReportLayout.IsVisible = false;
                }
                #endregion

                #region ExportIndex

                try
                {
                    // Export uses the nincsjog key "exportkepessegi". When it is present,
                    // ExportIndexContent's children are replaced by a RiportPremium view and no
                    // export data is read.
                    if (res.nincsjog != null && res.nincsjog.Contains("exportkepessegi"))
                    {
                        ExportIndexContent.Children.Clear();
                        ExportIndexContent.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else
                    {
                        // The export index is shown only when it parses as an integer from 0 to
                        // 100 inclusive. Text that does not parse, values such as 101 or -1, and a
                        // missing object or index all produce the same N.A. state. In every path
                        // the image has two variants: export_mutato files when ProgramLanguage
                        // equals HungarianLanguage, export_index files otherwise.
                        if (res.exportkepessegi != null && res.exportkepessegi.index != null)
                        {
                            if (int.TryParse(res.exportkepessegi.index, out int result))
                            {
                                if (result >= 0 && result <= 100)
                                {
                                    if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                                    {
                                        ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_mutato.png", typeof(App).GetTypeInfo().Assembly);
                                    }
                                    else
                                    {
                                        ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_index.png", typeof(App).GetTypeInfo().Assembly);
                                    }
                                   
                                    // In range, the pointer gets the integer and ExportIndex shows
                                    // result.ToString(). " 42" with spaces, which int.TryParse
                                    // accepts, is therefore displayed as "42".
                                    ExportIndexGaugePointer.Value = result;
                                    ExportIndex.Text = result.ToString();
                                }
                                else
                                {
                                    if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                                    {
                                        ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_mutato_na.png", typeof(App).GetTypeInfo().Assembly);
                                    }
                                    else
                                    {
                                        ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_index_na.png", typeof(App).GetTypeInfo().Assembly);
                                    }

                                    // N.A. state: the gauge, its footer and the available element
                                    // are hidden, ExportIndexNA is shown, and the number label
                                    // reads "N.A.". The same four visibility changes repeat in
                                    // both fallback branches below.
                                    ExportIndexGauge.IsVisible = false;
                                    ExportIndexGaugeFooter.IsVisible = false;
                                    ExportIndexAvailable.IsVisible = false;
                                    ExportIndexNA.IsVisible = true;
                                    ExportIndex.Text = "N.A.";
                                }
                            }
                            else
                            {
                                if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                                {
                                    ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_mutato_na.png", typeof(App).GetTypeInfo().Assembly);
                                }
                                else
                                {
                                    ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_index_na.png", typeof(App).GetTypeInfo().Assembly);
                                }

                                ExportIndexGauge.IsVisible = false;
                                ExportIndexGaugeFooter.IsVisible = false;
                                ExportIndexAvailable.IsVisible = false;
                                ExportIndexNA.IsVisible = true;
                                ExportIndex.Text = "N.A.";
                            }

                            // The scale labels are written only when an index exists, so in the
                            // missing-index branch they keep their XAML text. A null techinfo
                            // throws here, and the catch hides ExportIndexLayout.
                            Export_index_1.Text = res.techinfo.exportkepessegi_index_1;
                            Export_index_2.Text = res.techinfo.exportkepessegi_index_5;
                        }
                        else
                        {
                            if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                            {
                                ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_mutato_na.png", typeof(App).GetTypeInfo().Assembly);
                            }
                            else
                            {
                                ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_index_na.png", typeof(App).GetTypeInfo().Assembly);
                            }
                            ExportIndexGauge.IsVisible = false;
                            ExportIndexGaugeFooter.IsVisible = false;
                            ExportIndexAvailable.IsVisible = false;
                            ExportIndexNA.IsVisible = true;
                            ExportIndex.Text = "N.A.";
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    ExportIndexLayout.IsVisible = false;
                }
                #endregion

                #region Stability
                try
                {
                    // Stability is gated first by the nincsjog key "stability". Only when that key
                    // is absent does formCode "97" hide the image and show the description, the
                    // same result an unrecognised index gives.
                    if (res.nincsjog != null && res.nincsjog.Contains("stability"))
                    {
                        StabilityContent.Children.Clear();
                        StabilityContent.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else if (formCode == "97")
                    {
                        StabilityImage.IsVisible = false;
                        StabilityDescription.IsVisible = true;
                    }
                    else
                    {
                        // A null index is replaced by "" on res.stability itself, so
                        // StabilityReszletek later reads "" too. A null res.stability throws here
                        // and hides StabilityLayout.
                        if (res.stability.index == null)
                        {
                            res.stability.index = "";
                        }

                        // "1", "2" and "3" load the images named by StabilityImage1,
                        // StabilityImage2 and StabilityImage3 under the StabilMunkaadoIndex
                        // prefix. Any other value hides the image and shows StabilityDescription.
                        switch (res.stability.index)
                        {
                            case "1":
                                StabilityImage.Source =
                                    ImageSource.FromResource(
                                        "Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage1,
                                        typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                StabilityImage.Source =
                                    ImageSource.FromResource(
                                        "Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage2,
                                        typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                StabilityImage.Source =
                                    ImageSource.FromResource(
                                        "Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage3,
                                        typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                StabilityImage.IsVisible = false;
                                StabilityDescription.IsVisible = true;
                                break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    StabilityLayout.IsVisible = false;
                }

                #endregion

                #region GrahpsAndTables
                try
                {
                    // Each chart loads into its own web view, keyed by Id and a GraphType. The two
                    // charts sit in separate try blocks, so an exception from one call hides only
                    // that chart's layout and the other chart still loads.
                    GraphLoaderHybrid.LoadGraph(_dependencyContainer,ArbevetelEsAdozasElottiJovedelemWebView,Id,GraphType.arbevk);
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    ArbevetelEsAdozasElottiJovedelemLayout.IsVisible = false;
                }

                try
                {
                    GraphLoaderHybrid.LoadGraph(_dependencyContainer, SajatEsJegyzettTokeWebView, Id, GraphType.tokek);
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    SajatEsJegyzettTokeLayout.IsVisible = false;
                }
                #endregion

                #region Kapcsolat
                try
                {
                    // A null kapcsolat throws on this first read and hides KapcsolatLayout. Null
                    // individual fields just leave their labels empty.
                    CegjegyzesreJogosultSzemelyLabel.Text = res.kapcsolat.nev;
                    TelefonLabel.Text = res.kapcsolat.tel;
                    WebLabel.Text = res.kapcsolat.web;
                    EmailLabel.Text = res.kapcsolat.email;
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    KapcsolatLayout.IsVisible = false;
                }
                #endregion

                #region Reszletek

                try
                {
                    // allapotinfo is read before any null test. A null alapinfo throws here and
                    // hides the whole AlapadatokReszletekLayout, so none of the lists below are
                    // filled.
                    Alapinformaciok_CegallapotLabel.Text = res.alapinfo.allapotinfo;

                    // Each list shows at most its first ten entries, through GetRange(0,
                    // Math.Min(10, Count)). With 25 minositesek, 10 view models are added, the
                    // load-more button appears and certificationIndex becomes the collection's
                    // count. With 7, all 7 are added and the button keeps its XAML state.
                    if (res.alapinfo != null && res.alapinfo.minositesek != null && res.alapinfo.minositesek.Count > 0)
                    {
                        foreach (string minosites in res.alapinfo.minositesek.GetRange(0,
                            Math.Min(10, res.alapinfo.minositesek.Count)))
                        {
                            // Each certification string is wrapped in a MinositesekViewModel and
                            // appended to MinositesekItemSource, the collection the list is bound
                            // to.
                            MinositesekItemSource.Add(new MinositesekViewModel(minosites));
                        }

                        // The template is set before the items source, so the bindable layout
                        // already has a template when it builds children from
                        // MinositesekItemSource.
                        BindableLayout.SetItemTemplate(CertificationsList, CreateHeadingTemplate());
                        BindableLayout.SetItemsSource(CertificationsList, MinositesekItemSource);

                        if (res.alapinfo.minositesek.Count > 10)
                        {
                            LoadMoreCertificationListButton.IsVisible = true;
                        }

                        // certificationIndex stores the item-source count after the first batch,
                        // the position where further entries would continue. Certifications
                        // becomes visible only when at least one entry exists.
                        res.alapinfo.certificationIndex = MinositesekItemSource.Count;
                        Certifications.IsVisible = true;
                    }

                    if (res.alapinfo != null && res.alapinfo.adozas_info != null && res.alapinfo.adozas_info.Count > 0)
                    {
                        foreach (AdozasInfo adozasInfo in res.alapinfo.adozas_info.GetRange(0,
                            Math.Min(10, res.alapinfo.adozas_info.Count)))
                        {
                            // Only bejaltipusnev and kozzeteteldatum are copied into each
                            // AdozasInfoViewModel. No item template is set for AdozasInfoList in
                            // this method.
                            AdozasInfoItemSource.Add(new AdozasInfoViewModel
                            {
                                Bejaltipusnev = adozasInfo.bejaltipusnev,
                                Kozzeteteldatum = adozasInfo.kozzeteteldatum
                            });
                        }

                        BindableLayout.SetItemsSource(AdozasInfoList, AdozasInfoItemSource);

                        if (res.alapinfo.adozas_info.Count > 10)
                        {
                            LoadMoreAdozasInfoListButton.IsVisible = true;
                        }

                        res.alapinfo.adozas_infoIndex = AdozasInfoItemSource.Count;
                        AdozasInfoLayout.IsVisible = true;
                    }

                    // jovedeki sits one level deeper, under egyeb_info, so each step of that path
                    // is null-checked before Count is read. An empty list leaves JovedekiLayout as
                    // declared.
                    if (res.alapinfo != null && res.alapinfo.egyeb_info != null &&
                        res.alapinfo.egyeb_info.jovedeki != null && res.alapinfo.egyeb_info.jovedeki.Count > 0)
                    {
                        foreach (Jovedeki jovedeki in res.alapinfo.egyeb_info.jovedeki.GetRange(0,
                            Math.Min(10, res.alapinfo.egyeb_info.jovedeki.Count)))
                        {
                            JovedekiItemSource.Add(new JovedekiViewModel
                            {
                                Bejaltipusnev = jovedeki.bejaltipusnev,
                                Szoveg = jovedeki.szoveg
                            });
                        }

                        BindableLayout.SetItemsSource(JovedekiList, JovedekiItemSource);

                        if (res.alapinfo.egyeb_info.jovedeki.Count > 10)
                        {
                            LoadMoreJovedekiListButton.IsVisible = true;
                        }

                        res.alapinfo.egyeb_info.jovedekiIndex = JovedekiItemSource.Count;
                        JovedekiLayout.IsVisible = true;
                    }

                    if (res.alapinfo != null && res.alapinfo.palyazatok != null && res.alapinfo.palyazatok.eu != null &&
                        res.alapinfo.palyazatok.eu.Count > 0)
                    {
                        foreach (EuPalyazat palyazat in res.alapinfo.palyazatok.eu.GetRange(0,
                            Math.Min(10, res.alapinfo.palyazatok.eu.Count)))
                        {
                            // The last argument marks an item by comparing it with eu.Last() using
                            // ==, against the full list, not the ten shown. With 25 entries, none
                            // of the ten shown is flagged; with 4 entries, the fourth is.
                            EuCompetitionsItemSource.Add(new PalyazatokViewModel(palyazat.tamdont, palyazat.neve,
                                palyazat.osszeg, res.alapinfo.palyazatok.eu.Last() == palyazat));
                        }

                        // Both competition lists use CreateGrantTemplate. Each list gets its own
                        // call, and therefore its own template instance.
                        BindableLayout.SetItemTemplate(EuCompetitionsList, CreateGrantTemplate());
                        BindableLayout.SetItemsSource(EuCompetitionsList, EuCompetitionsItemSource);

                        if (res.alapinfo.palyazatok.eu.Count > 10)
                        {
                            LoadMoreEuCompetitionsListButton.IsVisible = true;
                        }

                        res.alapinfo.palyazatok.euIndex = EuCompetitionsItemSource.Count;
                        EuCompetitions.IsVisible = true;
                    }

                    if (res.alapinfo != null && res.alapinfo.palyazatok != null &&
                        res.alapinfo.palyazatok.kozbeszerzesi != null && res.alapinfo.palyazatok.kozbeszerzesi.Count > 0)
                    {
                        foreach (KozbeszerzesiPalyazat palyazat in res.alapinfo.palyazatok.kozbeszerzesi.GetRange(0,
                            Math.Min(10, res.alapinfo.palyazatok.kozbeszerzesi.Count)))
                        {
                            // Public entries pass kozzetetel, targy and osszeg where EU entries
                            // pass tamdont, neve and osszeg, so both lists share
                            // PalyazatokViewModel. The last-item flag again compares against the
                            // full kozbeszerzesi list.
                            PublicCompetitionsItemSource.Add(new PalyazatokViewModel(palyazat.kozzetetel, palyazat.targy,
                                palyazat.osszeg, res.alapinfo.palyazatok.kozbeszerzesi.Last() == palyazat));
                        }

                        BindableLayout.SetItemTemplate(PublicCompetitionsList, CreateGrantTemplate());
                        BindableLayout.SetItemsSource(PublicCompetitionsList, PublicCompetitionsItemSource);

                        if (res.alapinfo.palyazatok.kozbeszerzesi.Count > 10)
                        {
                            LoadMorePublicCompetitionsListButton.IsVisible = true;
                        }

                        res.alapinfo.palyazatok.kozbeszerzesiIndex = PublicCompetitionsItemSource.Count;
                        PublicCompetitions.IsVisible = true;
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + exception.Message + Environment.NewLine + exception.StackTrace);

                    AlapadatokReszletekLayout.IsVisible = false;
                }

                // This test sits outside the Reszletek try, so it runs even after an exception
                // there. When neither competition list became visible, the shared header and
                // description are hidden as well.
                if (!(PublicCompetitions.IsVisible || EuCompetitions.IsVisible))
                {
                    CompetitionsHeader.IsVisible = false;
                    CompetitionsDescription.IsVisible = false;
                }
                #endregion

                #region TulajdonosokEsVezetok
                try
                {
                    // The key "tulajvez_befolyas" replaces the whole owners-and-officers content
                    // with a RiportPremium view, skipping the owner, Zrt owner and cegjog lists.
                    if (res.nincsjog != null && res.nincsjog.Contains("tulajvez_befolyas"))
                    {
                        TulajdonosokEsVezetokContent.Children.Clear();
                        TulajdonosokEsVezetokContent.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else
                    {
                        if (res.tulajvez != null && res.tulajvez.tulajdonosok != null &&
                            res.tulajvez.tulajdonosok.Count > 0)
                        {
                            foreach (Tulajdonos owner in res.tulajvez.tulajdonosok.GetRange(0,
                                Math.Min(10, res.tulajvez.tulajdonosok.Count)))
                            {
                                // motherName stays "" unless anyjaneve has text. It then becomes
                                // "(", MotherNameShort, ": ", the name and ")".
                                string motherName = "";
                                if (owner.anyjaneve != null && owner.anyjaneve != "")
                                {
                                    motherName = "(" + AppResources.MotherNameShort + ": " + owner.anyjaneve + ")";
                                }

                                string befolyas = "";

                                // A null befolyas_merteke is replaced by "" on the owner object. A
                                // value that already contains % is used as is; otherwise " %" is
                                // appended, so "25" becomes "25 %" while "25%" stays "25%".
                                if (owner.befolyas_merteke == null)
                                {
                                    owner.befolyas_merteke = "";
                                }

                                if (owner.befolyas_merteke.Contains("%") || owner.befolyas_merteke.Equals(""))
                                {
                                    befolyas = owner.befolyas_merteke;
                                }
                                else
                                {
                                    befolyas = owner.befolyas_merteke + " %";
                                }

                                string szavazat = "";

                                // szavazati_jog_merteke gets the same treatment: null becomes "",
                                // and " %" is added only when no % is present.
                                if (owner.szavazati_jog_merteke == null)
                                {
                                    owner.szavazati_jog_merteke = "";
                                }

                                if (owner.szavazati_jog_merteke.Contains("%") || owner.szavazati_jog_merteke.Equals(""))
                                {
                                    szavazat = owner.szavazati_jog_merteke;
                                }
                                else
                                {
                                    szavazat = owner.szavazati_jog_merteke + " %";
                                }

                                // Joins the two share texts: both present gives "25 % / 30 %", one
                                // present gives just that one, and neither gives "".
                                // befolyas_merteke was normalised above, so these comparisons
                                // never see null.
                                string merteke = "";
                                if (befolyas == "" && szavazat == "")
                                {
                                    merteke = "";
                                }
                                else if (befolyas != "" && szavazat != "")
                                {
                                    merteke = befolyas + " / " + szavazat;
                                }
                                else
                                {
                                    merteke = befolyas + szavazat;
                                }

                                // Only a non-empty share text gets the InfluenceNumberOfShares
                                // heading on its own line. A SourceDate suffix in parentheses is
                                // added when befolyas_merteke_datum is not null, even when it is
                                // empty.
                                if (merteke != "")
                                {
                                    merteke = AppResources.InfluenceNumberOfShares + Environment.NewLine + merteke;
                                    if (owner.befolyas_merteke_datum != null)
                                    {
                                        merteke = merteke + " (" + AppResources.SourceDate + ": " +
                                              owner.befolyas_merteke_datum + ")";
                                    }
                                }

                                // The view model receives the name, the formatted mother-name and
                                // share texts, and the two *_halo values unchanged.
                                TulajdonosokItemSource.Add(new TulajdonosokViewModel(owner.nev, motherName, merteke,
                                    owner.szem_kapcs_halo, owner.kapcs_halo));
                            }

                            // The owner template is a DataTemplate built from
                            // LoadTulajdonosTemplate, so each item view is created by that method.
                            BindableLayout.SetItemTemplate(OwnersList, new DataTemplate(LoadTulajdonosTemplate));
                            BindableLayout.SetItemsSource(OwnersList, TulajdonosokItemSource);

                            if (res.tulajvez.tulajdonosok.Count > 10)
                            {
                                LoadMoreOwnersListButton.IsVisible = true;
                            }

                            res.tulajvez.tulajdonosokIndex = TulajdonosokItemSource.Count;
                            OwnersList.IsVisible = true;
                        }
                        else
                        {
                            // With no owners only OwnersLabel is hidden. Its visibility is tested
                            // again at the end of this region.
                            OwnersLabel.IsVisible = false;
                        }

                        // Zrt owners have their own nincsjog key, checked even when the main owner
                        // list was allowed. The RiportPremium view goes straight into
                        // ZrtOwnersList, which is then made visible.
                        if (res.nincsjog != null && res.nincsjog.Contains("zrttulajdonosok"))
                        {
                            ZrtOwnersList.Children.Clear();
                            ZrtOwnersList.Children.Add(new RiportPremium(_dependencyContainer));
                            ZrtOwnersList.IsVisible = true;
                        }
                        else if (res.tulajvez != null && res.tulajvez.zrttulajdonosok != null &&
                                 res.tulajvez.zrttulajdonosok.Count > 0)
                        {
                            foreach (ZrtTulajdonos owner in res.tulajvez.zrttulajdonosok.GetRange(0,
                                Math.Min(10, res.tulajvez.zrttulajdonosok.Count)))
                            {
                                // cim is copied when it has text and left as "" otherwise.
                                string cim = "";
                                if (owner.cim != null && owner.cim != "")
                                {
                                    cim = owner.cim;
                                }
                                else
                                {
                                    cim = "";
                                }

                                string befolyas = "";
                                if (owner.befolyas != null || owner.befolyas != "")
                                {
                                    befolyas = owner.befolyas;
                                }
                                else
                                {
                                    befolyas = "";
                                }

                                ZrtTulajdonosokItemSource.Add(new ZrtTulajdonosokViewModel(owner.nev, cim, befolyas));
                            }

                            // Every item view comes from a new ZrtOwnerItemTemplate whose
                            // parentValues holds this view. Its LoadDataTemplate result becomes
                            // the item content.
                            BindableLayout.SetItemTemplate(ZrtOwnersList, new DataTemplate(() => new ZrtOwnerItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate()));
                            BindableLayout.SetItemsSource(ZrtOwnersList, ZrtTulajdonosokItemSource);

                            if (res.tulajvez.zrttulajdonosok.Count > 10)
                            {    
                                LoadMoreZrtOwnersListButton.IsVisible = true;
                            }

                            res.tulajvez.zrttulajdonosokIndex = ZrtTulajdonosokItemSource.Count;
                            ZrtOwnersList.IsVisible = true;
                        }
                        else
                        {
                            ZrtOwnersLabel.IsVisible = false;
                        }

                        // Each cegjog row gets a parenthesised mother-name text only when
                        // anyjaneve has text, and "" when szemely_tisztseg_tipus is null. Every
                        // row passes false as the last view-model argument.
                        if (res.tulajvez != null && res.tulajvez.cegjog != null && res.tulajvez.cegjog.Count > 0)
                        {
                            if (res.tulajvez.cegjog.Count > 0)
                            {
                                foreach (Cegjog cegJog in res.tulajvez.cegjog.GetRange(0,
                                    Math.Min(10, res.tulajvez.cegjog.Count)))
                                {
                                    string anyja = "";
                                    if (cegJog.anyjaneve != null && cegJog.anyjaneve != "")
                                        anyja = "(" + AppResources.MotherNameShort + ": " + cegJog.anyjaneve + ")";

                                    string beosztas = "";
                                    if (cegJog.szemely_tisztseg_tipus != null)
                                    {
                                        beosztas = cegJog.szemely_tisztseg_tipus;
                                    }

                                    CegjegyzesreJogosultItemSource.Add(
                                        new CegjegyzesreJogosultViewModel(cegJog.nev, anyja, beosztas, cegJog.szem_kapcs_halo,
                                            cegJog.kapcs_halo, false));
                                }
                            }

                            // No item template is set for EligibleForRegistrationList here; only
                            // its items source is bound.
                            BindableLayout.SetItemsSource(EligibleForRegistrationList,
                                CegjegyzesreJogosultItemSource);

                            if (res.tulajvez.cegjog.Count > 10)
                            {                                
                                LoadMoreEligibleForRegistrationListButton.IsVisible = true;
                            }

                            res.tulajvez.cegjogIndex = CegjegyzesreJogosultItemSource.Count;
                            EligibleForRegistrationList.IsVisible = true;
                        }
                        else
                        {
                            // With no cegjog entries only EligibleForRegistrationDetailsLabel is
                            // hidden, which feeds the combined test below.
                            EligibleForRegistrationDetailsLabel.IsVisible = false;
                        }

                        // The two labels are hidden above only when their lists are empty. So the
                        // no-info element appears when there are neither owners nor cegjog
                        // entries; the Zrt owner list plays no part in this test.
                        if (!EligibleForRegistrationDetailsLabel.IsVisible && !OwnersLabel.IsVisible)
                        {
                            TulajdonosokEsVezetokNoRegisteredInfo.IsVisible = true;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    TulajdonosokEsVezetokLayout.IsVisible = false;
                }

                #endregion

                #region QuickReportReszletek

                try
                {
                    // Uses the same missing-report rule as the summary quick report. On the
                    // details controls it also hides the image description, not only the year and
                    // grid.
                    if (res.quickreport == null || res.quickreport.valid == null || res.quickreport.valid == false)
                    {
                        QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_NA.png", typeof(App).GetTypeInfo().Assembly);
                        QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescriptionNA;

                        QuickReportYearReszletek.IsVisible = false;
                        QuickReportReszletekGrid.IsVisible = false;
                        QuickReportImageDescriptionReszletek.IsVisible = false;
                    }
                    else
                    {
                        QuickReportYearReszletek.Text = res.quickreport.year;

                        // The index-to-image mapping is the same as in the summary region. Here,
                        // though, the default case hides nothing, so an out-of-range index still
                        // shows the details grid.
                        switch (res.quickreport.index)
                        {
                            case -3:
                                QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ3.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescription6;
                                break;
                            case -2:
                                QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ2.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescription5;
                                break;
                            case -1:
                                QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ1.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescription4;
                                break;
                            case 0:
                                QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_neutral.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescription0;
                                break;
                            case 1:
                                QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv1.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescription1;
                                break;
                            case 2:
                                QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv2.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescription2;
                                break;
                            case 3:
                                QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv3.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescription3;
                                break;
                            default:
                                QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_NA.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescriptionNA;
                                break;
                        }

                        // Unlike the summary rows, each factor here also shows its description. A
                        // null factor throws and skips the legend block below.
                        QuickReportPositive1_NameReszletek.Text = res.quickreport.positive1.name;
                        QuickReportPositive1_PercentReszletek.Text = res.quickreport.positive1.percent;
                        QuickReportPositive1_DescriptionReszletek.Text = res.quickreport.positive1.description;

                        QuickReportPositive2_NameReszletek.Text = res.quickreport.positive2.name;
                        QuickReportPositive2_PercentReszletek.Text = res.quickreport.positive2.percent;
                        QuickReportPositive2_DescriptionReszletek.Text = res.quickreport.positive2.description;

                        QuickReportPositive3_NameReszletek.Text = res.quickreport.positive3.name;
                        QuickReportPositive3_PercentReszletek.Text = res.quickreport.positive3.percent;
                        QuickReportPositive3_DescriptionReszletek.Text = res.quickreport.positive3.description;

                        QuickReportNegative1_NameReszletek.Text = res.quickreport.negative1.name;
                        QuickReportNegative1_PercentReszletek.Text = res.quickreport.negative1.percent;
                        QuickReportNegative1_DescriptionReszletek.Text = res.quickreport.negative1.description;

                        QuickReportNegative2_NameReszletek.Text = res.quickreport.negative2.name;
                        QuickReportNegative2_PercentReszletek.Text = res.quickreport.negative2.percent;
                        QuickReportNegative2_DescriptionReszletek.Text = res.quickreport.negative2.description;

                        QuickReportNegative3_NameReszletek.Text = res.quickreport.negative3.name;
                        QuickReportNegative3_PercentReszletek.Text = res.quickreport.negative3.percent;
                        QuickReportNegative3_DescriptionReszletek.Text = res.quickreport.negative3.description;
                    }


                    // The seven legend entries are written every time, covering each index from -3
                    // to 3 with its image and description, whatever the company's own value is.
                    // They share this try, so a failure above skips them, and the catch hides
                    // QuickReportLayout.
                    QuickReportImageReszletek_6.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ3.png", typeof(App).GetTypeInfo().Assembly);
                    QuickReportImageDescriptionReszletek_6.Text = AppResources.GalralorQuickReportIndexImageDescription6;

                    QuickReportImageReszletek_5.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ2.png", typeof(App).GetTypeInfo().Assembly);
                    QuickReportImageDescriptionReszletek_5.Text = AppResources.GalralorQuickReportIndexImageDescription5;

                    QuickReportImageReszletek_4.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ1.png", typeof(App).GetTypeInfo().Assembly);
                    QuickReportImageDescriptionReszletek_4.Text = AppResources.GalralorQuickReportIndexImageDescription4;

                    QuickReportImageReszletek_0.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_neutral.png", typeof(App).GetTypeInfo().Assembly);
                    QuickReportImageDescriptionReszletek_0.Text = AppResources.GalralorQuickReportIndexImageDescription0;

                    QuickReportImageReszletek_1.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv1.png", typeof(App).GetTypeInfo().Assembly);
                    QuickReportImageDescriptionReszletek_1.Text = AppResources.GalralorQuickReportIndexImageDescription1;

                    QuickReportImageReszletek_2.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv2.png", typeof(App).GetTypeInfo().Assembly);
                    QuickReportImageDescriptionReszletek_2.Text = AppResources.GalralorQuickReportIndexImageDescription2;

                    QuickReportImageReszletek_3.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv3.png", typeof(App).GetTypeInfo().Assembly);
                    QuickReportImageDescriptionReszletek_3.Text = AppResources.GalralorQuickReportIndexImageDescription3;
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    QuickReportLayout.IsVisible = false;
                }
                #endregion

                #region PenzugyiAdatok

                try
                {
                    // The key "penzugy_tablazat" replaces PenzugyiAdatokContent with a
                    // RiportPremium view, and no table is built.
                    if (res.nincsjog != null && res.nincsjog.Contains("penzugy_tablazat"))
                    {
                        PenzugyiAdatokContent.Children.Clear();
                        PenzugyiAdatokContent.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else if (res.penzugy == null || res.penzugy.tablazat == null ||
                        res.penzugy.tablazat.cells == null || res.penzugy.tablazat.cells.Count == 0)
                    {
                        PenzugyiAdatokReszletekTablazatLayout.IsVisible = false;
                        PenzugyiAdatokReszletekNoRegisteredInfo.IsVisible = true;
                    }
                    else
                    {
                        // Columns are named "0", "1" and so on, up to the widest row, so rows of
                        // different lengths fit. Rows of 3, 5 and 4 cells give five columns, and
                        // shorter rows leave their trailing columns as DBNull.
                        DataTable dt = new DataTable();

                        // Starting at 1 keeps at least one column even if every row has zero
                        // cells.
                        int numberOfColumns = 1;

                        foreach (CellaContainer row in res.penzugy.tablazat.cells)
                        {
                            numberOfColumns = Math.Max(numberOfColumns, row.cells.Count);
                        }

                        for (int i = 0; i < numberOfColumns; i++)
                            dt.Columns.Add(i.ToString());

                        // rowIndex counts rows from 0, and colIndex counts cells within the current row
                        // from 0.
                        int rowIndex = -1;
                        int colIndex = -1;
                        bool hasTypeChange = false;

                        foreach (CellaContainer row in res.penzugy.tablazat.cells)
                        {
                            DataRow dr = dt.NewRow();
                            colIndex = -1;
                            rowIndex = rowIndex + 1;

                            foreach (Cella cell in row.cells)
                            {
                                colIndex = colIndex + 1;

                                // Only in the first row, which is the header, cells containing the
                                // typechange text get an asterisk. hasTypeChange records that this happened,
                                // so the explanatory footnote is shown below.
                                if (rowIndex == 0 && res.penzugy.typechange != null && res.penzugy.typechange != "" &&
                                    cell.text.Contains(res.penzugy.typechange))
                                {
                                    dr[colIndex.ToString()] = cell.text + "*";
                                    hasTypeChange = true;
                                }
                                else
                                {
                                    dr[colIndex.ToString()] = cell.text;
                                }
                            }

                            // Each row is added after all its cells are set. Cell text goes to the
                            // column named by its position, so cell k of any row lands in column
                            // "k".
                            dt.Rows.Add(dr);
                        }

                        PenzugyiAdatokTablazat.GridStyle = new GalralorGridStyle();
                        // The grid's items source is the DataTable itself. The width test below
                        // casts it back to DataTable to read the column count.
                        PenzugyiAdatokTablazat.ItemsSource = dt;
                        PenzugyiAdatokTablazat.QueryCellStyle += DataGrid_QueryCellStyle;
                        PenzugyiAdatokTablazat.QueryRowHeight += DataGrid_QueryRowHeight;

                        // The table's natural width is column count times DefaultColumnWidth. If
                        // that is narrower than the screen, the grid and its border get exactly
                        // that width and the border is centred. For example, 3 columns of 100 on a
                        // 392-unit screen gives a centred 300-wide table, while 5 columns keeps
                        // the default layout.
                        double gridWidth = ((DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count * PenzugyiAdatokTablazat.DefaultColumnWidth;
                        double displayWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

                        if (gridWidth < displayWidth)
                        {
                            PenzugyiAdatokTablazat.WidthRequest =
                               ((DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count *
                                PenzugyiAdatokTablazat.DefaultColumnWidth;

                            PenzugyiAdatokTablazatBorder.HorizontalOptions = LayoutOptions.Center;
                            PenzugyiAdatokTablazatBorder.WidthRequest =
                               ((DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count *
                                PenzugyiAdatokTablazat.DefaultColumnWidth;
                        }

                        // The footer appears only when techinfo.koltsegvetes_eloiranyzat has text,
                        // and techinfo is null-checked first.
                        if (res.techinfo != null && res.techinfo.koltsegvetes_eloiranyzat != null &&
                            res.techinfo.koltsegvetes_eloiranyzat != "")
                        {
                            PenzugyiAdatokTablazatFooter.IsVisible = true;
                            PenzugyiAdatokTablazatFooter.Text = res.techinfo.koltsegvetes_eloiranyzat;
                        }

                        if (hasTypeChange)
                        {
                            PenzugyiAdatokTablazatFooterTypeChange.IsVisible = true;
                            // The footnote starts with "*" to match the header marks and takes its
                            // text from typechange_text. It is shown only if at least one header
                            // cell was marked.
                            PenzugyiAdatokTablazatFooterTypeChange.Text = "*" + res.penzugy.typechange_text;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + exception.Message + Environment.NewLine + exception.StackTrace);

                    PenzugyiAdatokReszletekLayout.IsVisible = false;
                }
                #endregion

                #region KockazatiBesorolasReszletek
                try
                {
                    // Same letters and colors as the summary grade, but A, B, C and D show only
                    // the localized risk text without a letter prefix, while AVG keeps its "AVG -
                    // " prefix. An unknown value shows N.A. at size 35 on szurke.
                    switch (res.kockazat.besorolas_new)
                    {
                        case "A":
                            KockazatiBesorolasReszletekCircleText.Text = "A";
                            KockazatiBesorolasReszletekLabel.Text = AppResources.MinimalRisk;
                            KockazatiBesorolasReszletekCircle.BackgroundColor = Color.FromHex("8bc34a");
                            break;
                        case "B":
                            KockazatiBesorolasReszletekCircleText.Text = "B";
                            KockazatiBesorolasReszletekLabel.Text = AppResources.LowRisk;
                            KockazatiBesorolasReszletekCircle.BackgroundColor = Color.FromHex("d4e157");
                            break;
                        case "AVG":
                            KockazatiBesorolasReszletekCircleText.Text = "AVG";
                            KockazatiBesorolasReszletekLabel.Text = "AVG - " + AppResources.AvarageRisk;
                            KockazatiBesorolasReszletekCircle.BackgroundColor = Color.FromHex("00B0F0");
                            break;
                        case "C":
                            KockazatiBesorolasReszletekCircleText.Text = "C";
                            KockazatiBesorolasReszletekLabel.Text = AppResources.Medium_risk;
                            KockazatiBesorolasReszletekCircle.BackgroundColor = Color.FromHex("fbc02c");
                            break;
                        case "D":
                            KockazatiBesorolasReszletekCircleText.Text = "D";
                            KockazatiBesorolasReszletekLabel.Text = AppResources.HighRisk;
                            KockazatiBesorolasReszletekCircle.BackgroundColor = Color.FromHex("ff6d01");
                            break;
                        default:
                            KockazatiBesorolasReszletekCircleText.Text = "N.A.";
                            KockazatiBesorolasReszletekCircleText.FontSize = 35;
                            KockazatiBesorolasReszletekLabel.Text = AppResources.UnidentifiableRisk;
                            KockazatiBesorolasReszletekCircle.BackgroundColor =
                                ColoringHelper.GetColor(Coloring.szurke);
                            break;
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    KockazatiBesorolasReszletekLayout.IsVisible = false;
                }
                #endregion

                #region KockazatiIndexReszletek

                try
                {
                    // The circle text is set before parsing. A null index throws here and hides
                    // KockazatiIndexReszletekLayout, while a non-numeric one is shown as it is,
                    // next to the N.A. label.
                    KockazatiIndexReszletekCircleText.Text = res.kockazat.index.ToString();

                    if (!int.TryParse(res.kockazat.index, out int result))
                    {
                        KockazatiIndexReszletekCircle.BackgroundColor = ColoringHelper.GetColor(Coloring.szurke);
                        KockazatiIndexReszletekCircleText.FontSize = 35;
                        KockazatiIndexReszletekGauge.Value = 0;
                        // The failed-parse case also swaps the labels:
                        // KockazatiIndexReszletekLabelNA is shown and KockazatiIndexReszletekLabel
                        // is hidden.
                        KockazatiIndexReszletekLabelNA.IsVisible = true;
                        KockazatiIndexReszletekLabel.IsVisible = false;
                    }
                    else
                    {
                        // The bands are the same as in the summary: 15, 35, 65 and 85 as inclusive
                        // upper bounds, then anything above.
                        if (result <= 15)
                        {
                            KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("8bc34a");
                        }
                        else if (result <= 35)
                        {
                            KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("d4e157");
                        }
                        else if (result <= 65)
                        {
                            KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("00B0F0");
                        }
                        else if (result <= 85)
                        {
                            KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("fbc02c");
                        }
                        else
                        {
                            KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("ff6d01");
                        }

                        KockazatiIndexReszletekGauge.Value = result;
                    }


                    // Same stress mapping as the summary: null or 0 shows the N.A. element, 1 to 3
                    // load the bad, neutral and good images, and other numbers change nothing.
                    switch (res.kockazat.stress ?? 0)
                    {
                        case 0:
                            ValsagallosagIndexReszletekImage.IsVisible = false;
                            ValsagallosagiIndexReszletekNA.IsVisible = true;
                            break;
                        case 1:
                            ValsagallosagIndexReszletekImage.Source =
                                ImageSource.FromResource("Melleno.Images.valsagallosag_bad_transparent.png",
                                    typeof(App).GetTypeInfo().Assembly);
                            break;
                        case 2:
                            ValsagallosagIndexReszletekImage.Source =
                                ImageSource.FromResource("Melleno.Images.valsagallosag_neutral_transparent.png",
                                    typeof(App).GetTypeInfo().Assembly);
                            break;
                        case 3:
                            ValsagallosagIndexReszletekImage.Source =
                                ImageSource.FromResource("Melleno.Images.valsagallosag_good_transparent.png",
                                    typeof(App).GetTypeInfo().Assembly);
                            break;
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    KockazatiIndexReszletekLayout.IsVisible = false;
                }

                #endregion

                #region KapcsoltVallalkozasok
                try
                {
                    if ((DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape))
                    {
                        KapcsoltVallalkozasInformaciokWebView.HeightRequest = 450;
                    }
                    else
                    {
                        KapcsoltVallalkozasInformaciokWebView.HeightRequest = 450;
                    }

                    HtmlWebViewSource htmlSource = new HtmlWebViewSource();

                    // kapcsvall.html holds JSON, and the result goes to the web view only when it
                    // deserializes to a string. A JSON object or array makes the cast give null,
                    // so the web view gets no HTML. Invalid JSON or a null html throws, and the
                    // catch hides the layout.
                    var html = JsonConvert.DeserializeObject(res.kapcsvall.html);
                    htmlSource.Html = html as string;
                    KapcsoltVallalkozasInformaciokWebView.Source = htmlSource;
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    KapcsoltVallalkozasInformaciokLayout.IsVisible = false;
                }
                #endregion

                #region KereskedelmiHitelkeretReszletek
                try
                {
                    // Same valid rule as the summary credit limit. The invalid case also hides the
                    // details description and header.
                    if (res.kerhitel.valid != null && res.kerhitel.valid == false)
                    {
                        ReszletekHitelkeret.Text = res.kerhitel.text;
                        ReszletekHitelkeretDescription.IsVisible = false;
                        ReszletekHitelkeretHeader.IsVisible = false;
                    }
                    else
                    {
                        ReszletekHitelkeret.Text = res.kerhitel.ertek;
                        ReszletekHitelkeret.Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"];
                        ReszletekHitelkeret.TextColor = (Color)Application.Current.Resources["CheckBoxCheckedColor"];
                        ReszletekHitelkeret.FontSize = 22;

                        // In the valid case, the separate text label shows kerhitel.text only when
                        // it has content and is hidden otherwise.
                        if (res.kerhitel.text != null && res.kerhitel.text != "")
                        {
                            ReszletekHitelkeretText.Text = res.kerhitel.text;
                        }
                        else
                        {
                            ReszletekHitelkeretText.IsVisible = false;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    KereskedelmiHitelkeretReszletekLayout.IsVisible = false;
                }
                #endregion

                #region EsgIndexReszletek
                try
                {
                    // The descriptions are written before any check. A null techinfo throws here,
                    // and because this catch only logs, the ESG details block keeps its XAML
                    // state.
                    EsgIndexDescription1.Text = res.techinfo.esg_desc_1_new;
                    EsgIndexDescription2.Text = res.techinfo.esg_desc_2_new;

                    // When ESG is locked, the two descriptions are hidden and
                    // EsgIndexContentDetails is replaced by a RiportPremium view. This mirrors the
                    // summary gate, applied to the *Details controls.
                    if (res.nincsjog != null && res.nincsjog.Contains("esg"))
                    {
                        EsgIndexDescription1.IsVisible = false;
                        EsgIndexDescription2.IsVisible = false;
                        EsgIndexContentDetails.Children.Clear();
                        EsgIndexContentDetails.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else if (res.esg != null && res.esg.index_new != null && res.esg.percent_new != null)
                    {
                        // The same "1" to "10" image rule and N.A. fallback as the summary ESG
                        // region, written to the *Details controls.
                        switch (res.esg.index_new)
                        {
                            case "1":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_01.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_02.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_03.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "4":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_04.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "5":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_05.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "6":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_06.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "7":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_07.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "8":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_08.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "9":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_09.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "10":
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_10.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_na.png", typeof(App).GetTypeInfo().Assembly);
                                EsgIndexGaugeDetails.IsVisible = false;
                                EsgIndexGaugeFooterDetails.IsVisible = false;
                                EsgIndexAvailableDetails.IsVisible = false;
                                EsgIndexNADetails.IsVisible = true;
                                if (res.esg.percent_new != null)
                                {
                                    EsgIndexNADetailsText.Text = res.esg.percent_new;
                                }
                                break;
                        }



                        switch (res.esg.e_index)
                        {
                            case "1":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_01.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_02.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_03.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "4":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_04.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "5":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_05.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "6":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_06.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "7":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_07.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "8":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_08.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "9":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_09.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "10":
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_10.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                EIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.e_na.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                        }

                        switch (res.esg.s_index)
                        {
                            case "1":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_01.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_02.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_03.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "4":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_04.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "5":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_05.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "6":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_06.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "7":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_07.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "8":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_08.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "9":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_09.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "10":
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_10.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                SIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.s_na.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                        }

                        switch (res.esg.g_index)
                        {
                            case "1":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_01.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_02.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_03.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "4":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_04.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "5":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_05.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "6":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_06.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "7":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_07.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "8":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_08.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "9":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_09.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "10":
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_10.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                GIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.g_na.png", typeof(App).GetTypeInfo().Assembly);
                                break;
                        }

                        // Same culture-dependent parse as the summary gauge; an unparsable percent
                        // puts the details pointer at 0.
                        if (double.TryParse(res.esg.percent_new, out var result))
                        {
                            EsgIndexGaugePointerDetails.Value = result;
                        }
                        else
                        {
                            EsgIndexGaugePointerDetails.Value = 0;
                        }

                        // A null techinfo would already have thrown at the description lines, so
                        // these scale labels are reached only when techinfo exists.
                        Esg_index_1Details.Text = res.techinfo.esg_index_1;
                        Esg_index_2Details.Text = res.techinfo.esg_index_10_new;
                    }
                    else
                    {
                        EsgIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_na.png", typeof(App).GetTypeInfo().Assembly);
                        EsgIndexGaugeDetails.IsVisible = false;
                        EsgIndexGaugeFooterDetails.IsVisible = false;
                        EsgIndexAvailableDetails.IsVisible = false;
                        EsgIndexNADetails.IsVisible = true;
                        if (res.esg.percent_new != null)
                        {
                            EsgIndexNADetailsText.Text = res.esg.percent_new;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);
                }
                #endregion

                #region StabilityReszletek

                try
                {
                    // Mirrors the summary stability region on the Reszletek controls. If the
                    // summary replaced a null index with "", this switch sees "". This catch only
                    // logs.
                    if (res.nincsjog != null && res.nincsjog.Contains("stability"))
                    {
                        StabilityReszletekContent.Children.Clear();
                        StabilityReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else if (formCode == "97")
                    {
                        StabilityReszletekImage.IsVisible = false;
                        StabilityReszletekDescription.IsVisible = true;
                    }
                    else
                    {
                        if (res.stability.index == null)
                        {
                            res.stability.index = "";
                        }

                        switch (res.stability.index)
                        {
                            case "1":
                                StabilityReszletekImage.Source =
                                    ImageSource.FromResource(
                                        "Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage1,
                                        typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "2":
                                StabilityReszletekImage.Source =
                                    ImageSource.FromResource(
                                        "Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage2,
                                        typeof(App).GetTypeInfo().Assembly);
                                break;
                            case "3":
                                StabilityReszletekImage.Source =
                                    ImageSource.FromResource(
                                        "Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage3,
                                        typeof(App).GetTypeInfo().Assembly);
                                break;
                            default:
                                StabilityReszletekImage.IsVisible = false;
                                StabilityReszletekDescription.IsVisible = true;
                                break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);
                }
                #endregion

                #region ExportIndexReszletek

                try
                {
                    // The descriptions are written before the nincsjog check, then hidden again if
                    // export is locked. The rest repeats the summary's 0 to 100 rule on the
                    // *Details controls, and this catch only logs, so the details block is not
                    // hidden on failure.
                    ExportIndexDescription1.Text = res.techinfo.exportkepessegi_desc_1;
                    ExportIndexDescription2.Text = res.techinfo.exportkepessegi_desc_2;

                    if (res.nincsjog != null && res.nincsjog.Contains("exportkepessegi"))
                    {
                        ExportIndexDescription1.IsVisible = false;
                        ExportIndexDescription2.IsVisible = false;

                        ExportIndexContentDetails.Children.Clear();
                        ExportIndexContentDetails.Children.Add(new RiportPremium(_dependencyContainer));
                    }
                    else if (res.exportkepessegi != null && res.exportkepessegi.index != null)
                    {
                        // An integer outside 0 to 100 and text that does not parse end in the same
                        // details N.A. state. Only the image variant follows ProgramLanguage.
                        if (int.TryParse(res.exportkepessegi.index, out int result))
                        {
                            if (result >= 0 && result <= 100)
                            {
                                if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                                {
                                    ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_mutato.png", typeof(App).GetTypeInfo().Assembly);
                                }
                                else
                                {
                                    ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_index.png", typeof(App).GetTypeInfo().Assembly);
                                }
                                 
                                ExportIndexGaugePointerDetails.Value = result;
                                ExportIndexNumberDetails.Text = result.ToString();
                            }
                            else
                            {
                                if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                                {
                                    ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_mutato_na.png", typeof(App).GetTypeInfo().Assembly);
                                }
                                else
                                {
                                    ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_index_na.png", typeof(App).GetTypeInfo().Assembly);
                                }
                                ExportIndexGaugeDetails.IsVisible = false;
                                ExportIndexGaugeFooterDetails.IsVisible = false;
                                ExportIndexAvailableDetails.IsVisible = false;
                                ExportIndexNADetails.IsVisible = true;
                                ExportIndexNumberDetails.Text = "N.A.";
                            }
                        }
                        else
                        {
                            if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                            {
                                ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_mutato_na.png", typeof(App).GetTypeInfo().Assembly);
                            }
                            else
                            {
                                ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_index_na.png", typeof(App).GetTypeInfo().Assembly);
                            }
                            ExportIndexGaugeDetails.IsVisible = false;
                            ExportIndexGaugeFooterDetails.IsVisible = false;
                            ExportIndexAvailableDetails.IsVisible = false;
                            ExportIndexNADetails.IsVisible = true;
                            ExportIndexNumberDetails.Text = "N.A.";
                        }

                        // The details scale labels are filled only on this path, where an export
                        // index exists.
                        Export_index_1Details.Text = res.techinfo.exportkepessegi_index_1;
                        Export_index_2Details.Text = res.techinfo.exportkepessegi_index_5;
                    }
                    else
                    {
                        if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                        {
                            ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_mutato_na.png", typeof(App).GetTypeInfo().Assembly);
                        }
                        else
                        {
                            ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_index_na.png", typeof(App).GetTypeInfo().Assembly);
                        }
                        ExportIndexGaugeDetails.IsVisible = false;
                        ExportIndexGaugeFooterDetails.IsVisible = false;
                        ExportIndexAvailableDetails.IsVisible = false;
                        ExportIndexNADetails.IsVisible = true;
                        ExportIndexNumberDetails.Text = "N.A.";
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);
                }
                #endregion

                #region PositiveNegative

                try
                {
                    // The cards come from response.Response.kategoriak, not from res. A null
                    // kategoriak adds nothing, and a category with null elemek adds neither cards
                    // nor its spacer.
                    if (response.Response.kategoriak != null)
                    {
                        foreach (Kategoria kategoria in response.Response.kategoriak)
                        {
                            if (kategoria.elemek != null)
                            {
                                foreach (KovetelesAndEgyeb elem in kategoria.elemek)
                                {
                                    // Outer card: a shadowed SfBorder with corner radius 7 and
                                    // padding 10. Its content is a grid with a 30-unit icon column
                                    // and a star text column.
                                    var sfborder = new SfBorder
                                    {
                                        BorderColor = (Color)Application.Current.Resources[("HeaderBackgroundColor")],
                                        BackgroundColor = (Color)Application.Current.Resources[("PageBackgroundColor")],
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        BorderWidth = 0,
                                        CornerRadius = new Thickness(7),
                                        HasShadow = true,
                                        Padding = new Thickness(10)
                                    };

                                    // Both grid rows are auto-sized. Only row 0 is filled below,
                                    // so row 1 takes no space.
                                    var grid = new Grid
                                    {
                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        ColumnDefinitions =
                                        {
                                            new ColumnDefinition
                                            {
                                                Width = new GridLength(30)
                                            },
                                            new ColumnDefinition
                                            {
                                                Width = new GridLength(1, GridUnitType.Star)
                                            }
                                        },
                                        RowDefinitions =
                                        {
                                            new RowDefinition
                                            {
                                                Height = new GridLength(1, GridUnitType.Auto)
                                            },
                                            new RowDefinition
                                            {
                                                Height = new GridLength(1, GridUnitType.Auto)
                                            }
                                        }
                                    };

                                    // grid2 fixes the icon area at 30 by 30. Its first row is also
                                    // 30, so the round icon border fits exactly.
                                    var grid2 = new Grid
                                    {
                                        WidthRequest = 30,
                                        HeightRequest = 30,
                                        ColumnSpacing = 0,
                                        RowSpacing = 0,
                                        RowDefinitions =
                                        {
                                            new RowDefinition
                                            {
                                                Height = new GridLength(30)
                                            },
                                            new RowDefinition
                                            {
                                                Height = new GridLength(1, GridUnitType.Star)
                                            }
                                        }
                                    };

                                    // Corner radius 15 on a 30-unit square draws the icon
                                    // background as a circle. negativitas sets its color, the
                                    // glyph and the glyph color through ColoringHelper and
                                    // IconHelper. The icon font family is chosen per platform: one
                                    // name on iOS, a font-file reference elsewhere.
                                    SfBorder sfborder2 = new SfBorder
                                    {
                                        BorderColor = (Color)Application.Current.Resources[("HeaderBackgroundColor")],
                                        BackgroundColor = ColoringHelper.GetColorByPozNeg(elem.negativitas),
                                        BorderWidth = 0,
                                        CornerRadius = new Thickness(15),
                                        WidthRequest = 30,
                                        HeightRequest = 30,
                                        Content = new Label
                                        {
                                            FontFamily = Device.RuntimePlatform == "iOS" ? "Material Design Icons" : "materialdesignicons-webfont.ttf#",
                                            Text = IconHelper.GetIconByPozNeg(elem.negativitas),
                                            TextColor = ColoringHelper.GetIconTextColorByPozNeg(elem.negativitas),
                                            FontSize = 25,
                                            VerticalTextAlignment = TextAlignment.Center,
                                            HorizontalTextAlignment = TextAlignment.Center,
                                            WidthRequest = 30,
                                            HeightRequest = 30
                                        }
                                    };

                                    var _ = Application.Current.Resources["MaterialFontFamily"];

                                    grid2.Children.Add(sfborder2);

                                    // The icon area goes into column 0, row 0, and the text stack
                                    // goes into column 1, row 0 below.
                                    grid.Children.Add(grid2, 0, 0);

                                    var stackLayout = new StackLayout
                                    {
                                        VerticalOptions = LayoutOptions.CenterAndExpand,
                                        HorizontalOptions = LayoutOptions.FillAndExpand,
                                        Spacing = 0
                                    };

                                    // The title color also comes from negativitas, through
                                    // GetTextColorByPozNeg, so positive and negative items differ
                                    // in both icon and title color.
                                    stackLayout.Children.Add(new Label
                                    {
                                        Text = elem.megnevezes,
                                        TextColor = ColoringHelper.GetTextColorByPozNeg(elem.negativitas),
                                        Style = (Style)Application.Current.Resources[("LabelNormalStyle")],
                                        VerticalTextAlignment = TextAlignment.Center,
                                        FontAttributes = FontAttributes.Bold,
                                        LineHeight = 1
                                    });

                                    // The disclosure line appears only when kozzetetel has text.
                                    // It is the AppResources.Disclosure text, a space and the
                                    // value.
                                    if (elem.kozzetetel != null && elem.kozzetetel != "")
                                    {
                                        stackLayout.Children.Add(new Label
                                        {
                                            Text = AppResources.Disclosure + " " + elem.kozzetetel,
                                            Style = (Style)Application.Current.Resources[("LabelNormalStyle")],
                                            VerticalTextAlignment = TextAlignment.Center,
                                            LineHeight = 1
                                        });
                                    }

                                    // hatalyossag_vege has three outcomes. Text other than "-"
                                    // adds an EndOfValidity line. Exactly "" adds a small
                                    // Applicable badge on the LightGrayColor resource. Null or "-"
                                    // adds nothing.
                                    if (elem.hatalyossag_vege != null && elem.hatalyossag_vege != "" &&
                                        elem.hatalyossag_vege != "-")
                                    {
                                        stackLayout.Children.Add(new Label
                                        {
                                            Text = AppResources.EndOfValidity + ": " + elem.hatalyossag_vege,
                                            Style = (Style)Application.Current.Resources[("LabelNormalStyle")],
                                            VerticalTextAlignment = TextAlignment.Center,
                                            LineHeight = 1
                                        });
                                    }
                                    else if (elem.hatalyossag_vege != null && elem.hatalyossag_vege == "")
                                    {
                                        SfBorder sfborder4 = new SfBorder
                                        {
                                            BackgroundColor = (Color)Application.Current.Resources[("LightGrayColor")],
                                            BorderWidth = 0,
                                            CornerRadius = 3,
                                            Padding = new Thickness(10, 1, 10, 1),
                                            HorizontalOptions = LayoutOptions.Start,
                                            Content = new Label
                                            {
                                                Text = AppResources.Applicable,
                                                Style = (Style)Application.Current.Resources[("LabelNormalStyle")],
                                                VerticalTextAlignment = TextAlignment.Center,
                                                LineHeight = 1
                                            }
                                        };
                                        stackLayout.Children.Add(sfborder4);
                                    }

                                    // A transparent BoxView one unit tall adds a small gap before
                                    // the optional details line.
                                    var boxViewGridVonalSeged = new BoxView
                                    {
                                        BackgroundColor = Color.Transparent,
                                        HeightRequest = 1
                                    };

                                    stackLayout.Children.Add(boxViewGridVonalSeged);

                                    // The details line appears only when reszletek has text,
                                    // prefixed with AppResources.Details and ": ".
                                    if (elem.reszletek != null && elem.reszletek != "")
                                    {
                                        stackLayout.Children.Add(new Label
                                        {
                                            Text = AppResources.Details + ": " + elem.reszletek,
                                            Style = (Style)Application.Current.Resources[("LabelNormalStyle")],
                                            VerticalTextAlignment = TextAlignment.Center,
                                            LineHeight = 1
                                        });
                                    }

                                    grid.Children.Add(stackLayout, 1, 0);

                                    sfborder.Content = grid;
                                    PositiveNegativeContent.Children.Add(sfborder);
                                }

                                // The 5-unit transparent spacer comes once after each category's
                                // cards, not after each card.
                                var boxView = new BoxView
                                {
                                    HeightRequest = 5,
                                    BackgroundColor = Color.Transparent
                                };

                                PositiveNegativeContent.Children.Add(boxView);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    PozitivNegativReszletekLayout.IsVisible = false;
                }
                #endregion

                #region Bankkapcsolatok

                try
                {
                    // A null or empty bankkapcs shows only the description element. Otherwise each
                    // entry gets a numbered row, with db counting from 1.
                    if (res.bankkapcs == null || res.bankkapcs.Count < 1)
                    {
                        BankkapcsolatokDescription.IsVisible = true;
                    }
                    else
                    {
                        int db = 0;

                        foreach (BankKapcs bankKapcs in res.bankkapcs)
                        {
                            db++;

                            // Each row is a grid with a top margin and a bottom margin of 10, a
                            // 30-unit number column and a star column holding one label.
                            Grid grid = new Grid
                            {
                                Margin = new Thickness(0, 10, 0, 10),
                                ColumnDefinitions =
                                {
                                    new ColumnDefinition
                                    {
                                        Width = new GridLength(30)
                                    },
                                    new ColumnDefinition
                                    {
                                        Width = new GridLength(1, GridUnitType.Star)
                                    }
                                }
                            };

                            StackLayout stackLayout = new StackLayout();

                            stackLayout.Children.Add(new Label
                            {
                                Text = db.ToString(),
                                TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Start,
                                LineHeight = 1,
                                FontSize = 16,
                                Margin = new Thickness(0, 0, 0, 0)
                            });

                            grid.Children.Add(stackLayout, 0, 0);

                            StackLayout stackLayout2 = new StackLayout
                            {
                                Spacing = 2
                            };

                            // One FormattedString holds the whole entry: account number, an
                            // 8-point blank line at line height 0.5 as a spacer, fiokinfo in
                            // SpanPageHeadingStyle, another spacer, egyeb_info, and a trailing
                            // 16-point blank line. A null szamlaszam or fiokinfo still yields its
                            // newline, because concatenating null gives "".
                            FormattedString formattedString = new FormattedString();
                            formattedString.Spans.Add(new Span
                            {
                                Text = bankKapcs.szamlaszam + Environment.NewLine,
                                Style = (Style)Application.Current.Resources["SpanNormalStyle"],
                                TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                                LineHeight = 1,
                                FontSize = 16
                            });

                            formattedString.Spans.Add(new Span
                            {
                                Text = " " + Environment.NewLine,
                                LineHeight = 0.5,
                                FontSize = 8
                            });

                            formattedString.Spans.Add(new Span
                            {
                                Text = bankKapcs.fiokinfo + Environment.NewLine,
                                Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"],
                                LineHeight = 1.25
                            });

                            formattedString.Spans.Add(new Span
                            {
                                Text = " " + Environment.NewLine,
                                LineHeight = 0.5,
                                FontSize = 8
                            });

                            formattedString.Spans.Add(new Span
                            {
                                Text = bankKapcs.egyeb_info,
                                Style = (Style)Application.Current.Resources["SpanNormalStyle"],
                                TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                                LineHeight = 1,
                                FontSize = 16
                            });

                            formattedString.Spans.Add(new Span
                            {
                                Text = " " + Environment.NewLine,
                                LineHeight = 1,
                                FontSize = 16
                            });

                            // The label has a left margin of 5 and a bottom margin of 15 and takes
                            // the whole formatted string, so all the entry's text sits in one
                            // label.
                            var label = new Label
                            {
                                Margin = new Thickness(5, 0, 0, 15),
                                VerticalTextAlignment = TextAlignment.Center,
                                FormattedText = formattedString
                            };

                            stackLayout2.Children.Add(label);
                            grid.Children.Add(stackLayout2, 1, 0);

                            BankkapcsolatokContent.Children.Add(grid);
                        }
                    }
                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                    BankkapcsolatokReszletekLayout.IsVisible = false;
                }
                #endregion

                #region ArbevetelEsAdozasElottiEredmeny
                try
                    {
                        // Every orientation and platform branch here requests width / 1.3. With
                        // the 392.7-unit width from the start, the stack is about 302 units tall.
                        if ((DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape))
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                            else
                            {
                                ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                        }
                        else
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                            else
                            {
                                ArbevetelEsAdozasElottiEredmenyReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                        }

                        // The revenue chart details use GraphType.arbevgraph in their own web
                        // view. An exception from this call hides
                        // ArbevetelEsAdozasElottiEredmenyReszletekLayout.
                        GraphLoaderHybrid.LoadGraph(_dependencyContainer, ArbevetelEsAdozasElottiEredmenyReszletekWebView, Id, GraphType.arbevgraph);

                    }
                    catch (Exception exception)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                        ArbevetelEsAdozasElottiEredmenyReszletekLayout.IsVisible = false;
                    }
                #endregion

                #region SajatEsJegyzettTőke
                try
                    {
                        // Same sizing as the revenue chart: the stack height becomes width / 1.3
                        // in each branch.
                        if ((DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape))
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                            else
                            {
                                SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                        }
                        else
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                            else
                            {
                                SajatEsJegyzettTokeReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                        }


                        // GraphType.tokegraph loads into SajatEsJegyzettTokeReszletekWebView. An
                        // exception hides only SajatEsJegyzettTokeReszletekLayout.
                        GraphLoaderHybrid.LoadGraph(_dependencyContainer, SajatEsJegyzettTokeReszletekWebView, Id, GraphType.tokegraph);
                    }
                    catch (Exception exception)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                        SajatEsJegyzettTokeReszletekLayout.IsVisible = false;
                    }
                #endregion

                #region AlkalmazottiLetszam
                try
                    {
                        // The headcount chart stack uses the same width / 1.3 height as the charts
                        // above.
                        if ((DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape))
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                AlkalmazottiLetszamReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                            else
                            {
                                AlkalmazottiLetszamReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                        }
                        else
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                AlkalmazottiLetszamReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                            else
                            {
                                AlkalmazottiLetszamReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                        }

                        // GraphType.letszamgraph loads into AlkalmazottiLetszamReszletekWebView.
                        // An exception hides only its layout.
                        GraphLoaderHybrid.LoadGraph(_dependencyContainer, AlkalmazottiLetszamReszletekWebView, Id, GraphType.letszamgraph);
                    }
                    catch (Exception exception)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                        AlkalmazottiLetszamReszletekLayout.IsVisible = false;
                    }
                #endregion

                #region PiaciReszesedes
                try
                    {
                        // The header row starts with AppResources.Sector, followed by one cell per
                        // key of piackalk.evek. A null piackalk, evek or agazatok throws and hides
                        // PiaciReszesedesReszletekLayout.
                        List<TableRowModel> rows = new List<TableRowModel>();
                        TableRowModel headerRow = new TableRowModel();
                        headerRow.cells.Add(AppResources.Sector);

                        // The header and every data row enumerate evek in the same order, so each
                        // year column lines up with its values.
                        foreach (var ev in res.piackalk.evek)
                        {
                            headerRow.cells.Add($"{ev.Key}");
                        }

                        rows.Add(headerRow);

                        foreach (var agazat in res.piackalk.agazatok)
                        {
                            TableRowModel datRow = new TableRowModel();  
                            // The first cell of each data row joins the sector key and its value
                            // with a space.
                            datRow.cells.Add(agazat.Key + " " + agazat.Value);

                            foreach (var egyEv in res.piackalk.evek)
                            {
                                // Each year cell comes from that year's orszagos dictionary by
                                // sector key, or "" when the key is absent. Every data row
                                // therefore has one cell per year, so 2 years and 3 sectors give 4
                                // rows of 3 cells.
                                if (egyEv.Value.orszagos.ContainsKey(agazat.Key))
                                {
                                    datRow.cells.Add(egyEv.Value.orszagos[agazat.Key]);
                                }
                                else
                                {
                                    datRow.cells.Add("");
                                }
                            }
                            rows.Add(datRow);
                        }

                        // The same conversion as the financial table: columns "0" to widest-1, and
                        // each row's cells in position order. No header marking happens here.
                        DataTable dt = new DataTable();

                        int numberOfColumns = 1;

                        foreach (TableRowModel row in rows)
                        {
                            numberOfColumns = Math.Max(numberOfColumns, row.cells.Count);
                        }

                        for (int i = 0; i < numberOfColumns; i++)
                            dt.Columns.Add(i.ToString());

                        int rowIndex = -1;
                        int colIndex = -1;

                        foreach (TableRowModel row in rows)
                        {
                            DataRow dr = dt.NewRow();
                            colIndex = -1;
                            rowIndex = rowIndex + 1;

                            foreach (string cell in row.cells)
                            {
                                colIndex = colIndex + 1;

                                dr[colIndex.ToString()] = cell;
                            }
                            dt.Rows.Add(dr);
                        }

                        PenzugyiReszesedesTablazatNationWide.GridStyle = new GalralorGridStyle();
                        PenzugyiReszesedesTablazatNationWide.QueryCellStyle += DataGrid_QueryCellStyle;
                        PenzugyiReszesedesTablazatNationWide.QueryRowHeight += PenzugyiReszesedesTablazatNationWide_QueryRowHeight;
                        PenzugyiReszesedesTablazatNationWide.ItemsSource = dt;

                        // Height is fixed at 60 per row, header included. For example 4 rows
                        // request 240 for both the grid and its border.
                        PenzugyiReszesedesTablazatNationWide.HeightRequest = (60 * rows.Count);
                        PenzugyiReszesedesTablazatNationWideBorder.HeightRequest = (60 * rows.Count);
                        {
                            // The inner block repeats the whole build using each year's megyei
                            // dictionary instead of orszagos, and binds the result to
                            // PenzugyiReszesedesTablazatCounty.
                            List<TableRowModel> rows2 = new List<TableRowModel>();
                            TableRowModel headerRow2 = new TableRowModel();
                            headerRow2.cells.Add(AppResources.Sector);

                            foreach (var ev in res.piackalk.evek)
                            {
                                headerRow2.cells.Add($"{ev.Key}");
                            }

                            rows2.Add(headerRow2);

                            foreach (var agazat in res.piackalk.agazatok)
                            {
                                TableRowModel datRow2 = new TableRowModel();
                                datRow2.cells.Add(agazat.Key + " " + agazat.Value);

                                foreach (var egyEv in res.piackalk.evek)
                                {
                                    if (egyEv.Value.megyei.ContainsKey(agazat.Key))
                                    {
                                        datRow2.cells.Add(egyEv.Value.megyei[agazat.Key]);
                                    }
                                    else
                                    {
                                        datRow2.cells.Add("");
                                    }             
                                }
                                rows2.Add(datRow2);
                            }

                            DataTable dt2 = new DataTable();

                            int numberOfColumns2 = 1;

                            foreach (TableRowModel row in rows2)
                            {
                                numberOfColumns2 = Math.Max(numberOfColumns2, row.cells.Count);
                            }

                            for (int i = 0; i < numberOfColumns2; i++)
                                dt2.Columns.Add(i.ToString());

                            int rowIndex2 = -1;
                            int colIndex2 = -1;

                            foreach (TableRowModel row in rows2)
                            {
                                DataRow dr = dt2.NewRow();
                                colIndex2 = -1;
                                rowIndex2 = rowIndex2 + 1;

                                foreach (string cell in row.cells)
                                {
                                    colIndex2 = colIndex2 + 1;

                                    dr[colIndex2.ToString()] = cell;
                                }
                                dt2.Rows.Add(dr);
                            }

                            PenzugyiReszesedesTablazatCounty.QueryCellStyle += DataGrid_QueryCellStyle;
                            PenzugyiReszesedesTablazatCounty.QueryRowHeight += PenzugyiReszesedesTablazatCounty_QueryRowHeight;
                            PenzugyiReszesedesTablazatCounty.GridStyle = new GalralorGridStyle();
                            PenzugyiReszesedesTablazatCounty.ItemsSource = dt2;

                            // The county grid uses the same 60-per-row height rule as the
                            // nationwide grid.
                            PenzugyiReszesedesTablazatCounty.HeightRequest = (60 * rows2.Count);
                            PenzugyiReszesedesTablazatCountyBorder.HeightRequest = (60 * rows2.Count);

                            // Each table gets its own width test: column count times
                            // DefaultColumnWidth. A table narrower than the screen gets that exact
                            // width and a centred border.
                            double gridWidth = ((DataTable)PenzugyiReszesedesTablazatNationWide.ItemsSource).Columns.Count * PenzugyiReszesedesTablazatNationWide.DefaultColumnWidth;
                            double displayWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

                            if (gridWidth < displayWidth)
                            {
                                PenzugyiReszesedesTablazatNationWide.WidthRequest =
                                   ((DataTable)PenzugyiReszesedesTablazatNationWide.ItemsSource).Columns.Count *
                                    PenzugyiReszesedesTablazatNationWide.DefaultColumnWidth;

                                PenzugyiReszesedesTablazatNationWideBorder.HorizontalOptions = LayoutOptions.Center;
                                PenzugyiReszesedesTablazatNationWideBorder.WidthRequest =
                                   ((DataTable)PenzugyiReszesedesTablazatNationWide.ItemsSource).Columns.Count *
                                    PenzugyiReszesedesTablazatNationWide.DefaultColumnWidth;
                            }

                            double gridWidth2 = ((DataTable)PenzugyiReszesedesTablazatCounty.ItemsSource).Columns.Count * PenzugyiReszesedesTablazatCounty.DefaultColumnWidth;
                            double displayWidth2 = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

                            if (gridWidth2 < displayWidth2)
                            {
                                PenzugyiReszesedesTablazatCounty.WidthRequest =
                                   ((DataTable)PenzugyiReszesedesTablazatCounty.ItemsSource).Columns.Count *
                                    PenzugyiReszesedesTablazatCounty.DefaultColumnWidth;

                                PenzugyiReszesedesTablazatCountyBorder.HorizontalOptions = LayoutOptions.Center;
                                PenzugyiReszesedesTablazatCountyBorder.WidthRequest =
                                   ((DataTable)PenzugyiReszesedesTablazatCounty.ItemsSource).Columns.Count *
                                    PenzugyiReszesedesTablazatCounty.DefaultColumnWidth;
                            }

                            // The footer text comes from techinfo. A null techinfo throws after
                            // both tables are already set, and the catch hides the whole
                            // market-share layout.
                            piackalk.Text = res.techinfo.piackalk;

                        }
                    }
                   
                    catch (Exception exception)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                        PiaciReszesedesReszletekLayout.IsVisible = false;
                    }
                #endregion

                #region CegkornyezetVizsgalat
                try
                    {
                        // The company-environment chart stack also gets width / 1.3 in every
                        // branch before the graph loads.
                        if ((DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape))
                        {

                            if (Device.RuntimePlatform == "iOS")
                            {
                                CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                            else
                            {
                                CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                        }
                        else
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                            else
                            {
                                CegkornyezetVizsgalatReszletekStackLayout.HeightRequest = (width / 1.3);
                            }
                        }


                        // GraphType.cegkornygraph loads into its own web view. An exception hides
                        // CegkornyezetVizsgalatLayout.
                        GraphLoaderHybrid.LoadGraph(_dependencyContainer, CegkornyezetVizsgalatReszletekWebView, Id, GraphType.cegkornygraph);
                    }
                    catch (Exception exception)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                        CegkornyezetVizsgalatLayout.IsVisible = false;
                    }
                #endregion

                #region PenzugyiMutatok
                try
                    {
                        // The financial indicator stack uses fixed heights instead of width-based
                        // ones: 7100 on iOS and 6500 elsewhere in landscape, 6900 on iOS and 7000
                        // elsewhere in portrait.
                        if ((DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape))
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                PenzugyiMutatokReszletekStackLayout.HeightRequest = 7100;
                            }
                            else
                            {
                                PenzugyiMutatokReszletekStackLayout.HeightRequest = 6500;
                            }
                        }
                        else
                        {
                            if (Device.RuntimePlatform == "iOS")
                            {
                                PenzugyiMutatokReszletekStackLayout.HeightRequest = 6900;
                            }
                            else
                            {
                                PenzugyiMutatokReszletekStackLayout.HeightRequest = 7000;
                            }
                        }


                        // GraphType.pmutatok loads into PenzugyiMutatokReszletekWebView. An
                        // exception hides PenzugyiMutatokReszletekLayout.
                        GraphLoaderHybrid.LoadGraph(_dependencyContainer, PenzugyiMutatokReszletekWebView, Id, GraphType.pmutatok);

                    }
                    catch (Exception exception)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                        PenzugyiMutatokReszletekLayout.IsVisible = false;
                    }
                #endregion

                #region EpitesiProjektek
                try
                    {
                        // projektszam is nullable; only a value above 0 shows the count. Null
                        // epites, null projektszam and zero all show the no-info element instead.
                        if (res.epites != null && res.epites.projektszam != null && res.epites.projektszam > 0)
                        {
                            ActiveConstructionProjectsNumber.Text = AppResources.ActiveConstructionProjectsNumber + ": " +
                                                                    res.epites.projektszam;
                            ActiveConstructionProjectsNumber.IsVisible = true;

                            // szerepkorok is read without a null test. A null list throws at this
                            // point, after the count is already shown, and the catch hides
                            // EpetesiProjektekReszletekLayout.
                            if (res.epites.szerepkorok.Count > 0)
                            {
                                RolesInActiveConstructionProjects.Text =
                                    AppResources.RolesInActiveConstructionProjects + ":";
                                RolesInActiveConstructionProjects.IsVisible = true;
                                EpetesiProjektekReszletekContent.IsVisible = true;

                                // Each role becomes a horizontal row: a running number starting at
                                // 1, then the role text indented by 20.
                                int db = 0;

                                foreach (string item in res.epites.szerepkorok)
                                {
                                    db++;

                                    StackLayout mainStackLayout = new StackLayout
                                    {
                                        Orientation = StackOrientation.Horizontal,
                                        Margin = new Thickness(0, 10, 0, 10)
                                    };

                                    StackLayout stackLayout2 = new StackLayout();

                                    stackLayout2.Children.Add(new Label
                                    {
                                        Text = db.ToString(),
                                        TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        VerticalTextAlignment = TextAlignment.Start,
                                        LineHeight = 1,
                                        FontSize = 16,
                                        Margin = new Thickness(0, 0, 0, 0)
                                    });

                                    mainStackLayout.Children.Add(stackLayout2);

                                    StackLayout stackLayout3 = new StackLayout
                                    {
                                        Spacing = 2
                                    };

                                    stackLayout3.Children.Add(new Label
                                    {
                                        Text = item,
                                        TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        VerticalTextAlignment = TextAlignment.Center,
                                        LineHeight = 1,
                                        FontSize = 16,
                                        Margin = new Thickness(20, 0, 0, 0)
                                    });

                                    mainStackLayout.Children.Add(stackLayout3);

                                    EpetesiProjektekReszletekContent.Children.Add(mainStackLayout);
                                }
                            }
                        }
                        else
                        {
                            EpetesiProjektekReszletekNoRegisteredInfo.IsVisible = true;
                        }
                    }
                    catch (Exception exception)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);

                        EpetesiProjektekReszletekLayout.IsVisible = false;
                    }
                #endregion

                #region VegsoTulajdonoskDropdown1

                try
                    {
                        // The first header is always added, even with no vtulaj data: the
                        // localized VtulajV1Header followed by a superscript v1 marker in the same
                        // span style.
                        FormattedString formattedStringVtulaj = new FormattedString();

                        formattedStringVtulaj.Spans.Add(new Span
                        {
                            Text = AppResources.VtulajV1Header,
                            Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"]
                        });

                        formattedStringVtulaj.Spans.Add(new Span
                        {
                            Text = " ᵛ¹",
                            Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"]
                        });

                        Label label = new Label
                        {
                            VerticalTextAlignment = TextAlignment.Start,
                            Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                            Margin = new Thickness(0, 0, 0, 0),
                            FormattedText = formattedStringVtulaj
                        };

                        VegsoTulajdonosokListHeader.Children.Add(label);

                        if (res.vtulaj != null && res.vtulaj.Count > 0)
                        {
                            // Entries are split by tablazat: value 1 feeds the first list through
                            // AddVtulajElem and value 2 feeds the second through AddVtulajElem2.
                            // Any other value is ignored. Each list takes up to ten entries, and
                            // vtulajIndex or vtulajIndex2 on res grows by one per entry added.
                            List<Vtulaj> v1 = res.vtulaj.Where(i => i.tablazat is 1).ToList();
                            foreach (Vtulaj vt in v1.GetRange(0, Math.Min(10, v1.Count)))
                                if (vt.tablazat is 1)
                                {
                                    AddVtulajElem(vt);
                                    res.vtulajIndex++;
                                }

                            // VtulajItemSource is bound only when vtulaj has entries. More than
                            // ten entries with tablazat 1 reveal the first load-more button.
                            BindableLayout.SetItemsSource(VegsoTulajdonosokList, VtulajItemSource);

                            if (v1.Count > 10)
                            {
                                LoadMoreVegsoTulajdonosokListButton.IsVisible = true;
                            }
                        }

                        // The *_nincs footer text is added whenever it has text, whether or not
                        // any rows exist. techinfo is not null-tested here, so a null techinfo
                        // ends both dropdowns at this point, and the outer catch only logs.
                        if (res.techinfo.vtulaj_text_1_nincs != null && res.techinfo.vtulaj_text_1_nincs != "")
                        {
                            Label label2 = new Label
                            {
                                Text = (res.techinfo.vtulaj_text_1_nincs),
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                Margin = new Thickness(0, 0, 0, 0),
                                LineHeight = 1
                            };

                            VegsoTulajdonosokListFooter.Children.Add(label2);
                        }
                #endregion

                #region VegsoTulajdonoskDropdown2

                        // The second header mirrors the first with VtulajV2Header, a superscript
                        // v2 marker and a top margin of 10.
                        FormattedString formattedStringVtulaj2 = new FormattedString();

                        formattedStringVtulaj2.Spans.Add(new Span
                        {
                            Text = AppResources.VtulajV2Header,
                            Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"]
                        });

                        formattedStringVtulaj2.Spans.Add(new Span
                        {
                            Text = " ᵛ²",
                            Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"]
                        });

                        Label labelV2 = new Label
                        {
                            VerticalTextAlignment = TextAlignment.Start,
                            Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                            Margin = new Thickness(0, 10, 0, 0),
                            FormattedText = formattedStringVtulaj2
                        };

                        VegsoTulajdonosokListHeader2.Children.Add(labelV2);

                        if (res.vtulaj != null && res.vtulaj.Count > 0)
                        {
                            List<Vtulaj> v2 = res.vtulaj.Where(i => i.tablazat is 2).ToList();
                            foreach (Vtulaj vt in v2.GetRange(0, Math.Min(10, v2.Count)))
                                if (vt.tablazat is 2)
                                {
                                    AddVtulajElem2(vt);
                                    res.vtulajIndex2++;
                                }

                            // VtulajItemSource2 is bound the same way. More than ten entries with
                            // tablazat 2 reveal LoadMoreVegsoTulajdonosokListButton2.
                            BindableLayout.SetItemsSource(VegsoTulajdonosokList2, VtulajItemSource2);

                            if (v2.Count > 10)
                            {
                                LoadMoreVegsoTulajdonosokListButton2.IsVisible = true;
                            }
                        }

                        if (res.techinfo.vtulaj_text_2_nincs != null && res.techinfo.vtulaj_text_2_nincs != "")
                        {
                            Label label2 = new Label
                            {
                                Text = (res.techinfo.vtulaj_text_2_nincs),
                                Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                VerticalTextAlignment = TextAlignment.Center,
                                Margin = new Thickness(0, 0, 0, 0),
                                LineHeight = 1
                            };

                            VegsoTulajdonosokListFooter2.Children.Add(label2);
                        }

                        // Inner try with an empty catch: a failure while setting the description
                        // spans is not logged, and the remaining description elements keep their
                        // state.
                        try
                        {
                            // With vtulaj null both descriptions are hidden. Otherwise each one is
                            // shown only when its techinfo text is non-empty.
                            if (res.vtulaj != null)
                            {
                                if (res.techinfo.vtulaj_text_1 != null && res.techinfo.vtulaj_text_1 != "")
                                {
                                    VtulajDescriptionV1Span.Text = res.techinfo.vtulaj_text_1;
                                }
                                else
                                {
                                    VtulajDescriptionV1.IsVisible = false;
                                }

                                if (res.techinfo.vtulaj_text_2 != null && res.techinfo.vtulaj_text_2 != "")
                                {
                                    VtulajDescriptionV2Span.Text = res.techinfo.vtulaj_text_2;
                                }
                                else
                                {
                                    VtulajDescriptionV2.IsVisible = false;
                                }
                            }
                            else
                            {
                                VtulajDescriptionV1.IsVisible = false;
                                VtulajDescriptionV2.IsVisible = false;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    catch (Exception exception)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);
                    }
                #endregion

                #region techinfo
                try
                {
                    // With techinfo present, each vtulaj_v text fills its span or hides its
                    // element, and merlegev and aggregalt_merlegev are copied as they are. Without
                    // techinfo all four elements are hidden.
                    if (res.techinfo != null)
                    {
                        if (res.techinfo.vtulaj_v1 != null && res.techinfo.vtulaj_v1 != "")
                        {
                            TechInfoDescriptionVtulajV1Span.Text = res.techinfo.vtulaj_v1;
                        }
                        else
                        {
                            TechInfoDescriptionVtulajV1.IsVisible = false;
                        }

                        if (res.techinfo.vtulaj_v2 != null && res.techinfo.vtulaj_v2 != "")
                        {
                            TechInfoDescriptionVtulajV2Span.Text = res.techinfo.vtulaj_v2;
                        }
                        else
                        {
                            TechInfoDescriptionVtulajV2.IsVisible = false;
                        }


                        TechInfoDescription2.Text = res.techinfo.merlegev;
                        TechInfoDescription3.Text = res.techinfo.aggregalt_merlegev;
                    }
                    else
                    {
                        TechInfoDescriptionVtulajV1.IsVisible = false;
                        TechInfoDescriptionVtulajV2.IsVisible = false;
                        TechInfoDescription2.IsVisible = false;
                        TechInfoDescription3.IsVisible = false;
                    }

                    // Stamps the local time of filling. The year is written unpadded; month, day,
                    // hour, minute and second are padded to two digits, so month 3 becomes "03"
                    // and hour 9 becomes "09".
                    DateTime dateTime = System.DateTime.Now;
                    TechDate.Text = dateTime.Year + "-" + dateTime.Month.ToString("D2") + "-" +
                                    dateTime.Day.ToString("D2");
                    TechTime.Text = dateTime.Hour.ToString("D2") + ":" + dateTime.Minute.ToString("D2") + ":" +
                                    dateTime.Second.ToString("D2");

                    // The logo's resource name is the whole AppResources string, with no folder
                    // prefix added.
                    GalralorLogo.Source = ImageSource.FromResource(AppResources.galralor200,
                        typeof(App).GetTypeInfo().Assembly);

                }
                catch (Exception exception)
                {
                    _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);
                }
                #endregion

                // Reached only when nothing escaped to the outer catch. The indicator stops and
                // hides, MainContent becomes visible and fades to opacity 1 over 250 ms. FadeTo is
                // not awaited, so the method returns while the animation runs.
                ActivityIndicator.IsRunning = false;
                ActivityIndicator.IsVisible = false;
                MainContent.IsVisible = true;
                MainContent.FadeTo(1, 250);
            }
            catch (Exception exception)
            {
                // Catches failures outside the regions, such as a null response. The indicator and
                // MainContent are then not changed by this method.
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine +exception.StackTrace);
            }
        }
    }
}
