/*
 * Fills the company report view from one report response. A founding date is first copied to the
 * company page's timeline settings, then the response is checked, then the screen sections are
 * filled one after another from the report data in res. Each section has its own try/catch that
 * logs the Id and usually hides that section, so one malformed part leaves the others intact.
 * Sections named in res.nincsjog get a RiportPremium placeholder instead of data. A two-character
 * code cut from Id switches several labels and layouts. MainContent appears only after all
 * sections, including awaited chart loads, have run.
 */
using Melleno.Logic.Helpers;
using Melleno.Models.ApiModels;
using Melleno.Models.SharedPreferences;
using Melleno.Models.ViewModels;
using Melleno.Pages.Company;
using Melleno.Resx;
using Syncfusion.SfDataGrid.XForms;
using Syncfusion.XForms.Border;
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melleno.Views.Company
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Riport : ContentView
    {
        #region GetData

        /// <summary>
        /// Cég riport megjelenítése
        /// </summary>
        public async Task FillReport(ApiResponse<ReportResponse> response)
        {
            // The outer try catches whatever the per-section handlers do not, such as a null
            // response at the validity check, and only logs it. In that case none of the closing
            // lines run, so the activity indicator is left as it was and MainContent is not
            // revealed.
            try
            {

                // The founding date is handled before the validity check, in its own silent try.
                // StartDate is therefore updated even for a response that the check later rejects,
                // and a missing alapadatok or date never stops the report from being processed.
                try
                {
                    // Only dot-separated dates are converted. A null or empty date, or one that
                    // uses another separator, leaves StartDate untouched.
                    if (res.alapadatok.alapitas_datuma != null && res.alapadatok.alapitas_datuma != "" && res.alapadatok.alapitas_datuma.Contains("."))
                    {
                        // Dots become dashes and trailing dashes are then trimmed, so a value
                        // shaped "yyyy.MM.dd." becomes "yyyy-MM-dd-" and finally "yyyy-MM-dd".
                        // Several trailing dots would all be trimmed, because TrimEnd removes
                        // every trailing dash.
                        String txt = res.alapadatok.alapitas_datuma.Replace(".", "-");
                        txt = txt.TrimEnd(new char[] { '-' });
                        // StartDate is written on CompanyPage.IdovonalSettingsViewModelTemp,
                        // outside this view, so the converted value is visible to other code once
                        // this method has run.
                        CompanyPage.IdovonalSettingsViewModelTemp.StartDate = txt;
                    }
                }
                catch (Exception ex) { }

                // Check receives the response's valid flag, its text and the ActivityIndicator.
                // Every section below runs only when it returns true. Otherwise this method does
                // nothing more with the report.
                if (ValidResponseChecker.Check(response.Response.valid, response.Response.text, ActivityIndicator))
                {
                    // kodja stays empty when Id is null or shorter than four characters, because
                    // the Substring exception is swallowed. An empty kodja never equals "97" and
                    // fails int.TryParse, so every kodja-dependent branch then takes its default
                    // path.
                    string kodja = "";
                    // Substring(2, 2) takes the third and fourth characters of Id. An Id such as
                    // "ab97cd" gives "97", which switches the risk, trend, stability and chart
                    // sections below to their alternative layouts and wording.
                    try { kodja = Id.Substring(2, 2); } catch (Exception ex) { }

                    #region ALAPADATOK
                    // Basic data block. Any exception here, for example from a null alapadatok,
                    // logs the error and hides AlapadatokLayout as a whole, even if some labels
                    // were already filled before the exception.
                    try
                    {
                        #region Content
                        CegAdoszam.Text = res.alapadatok.adoszam;
                        // When the register number is null or empty, both its header and its value
                        // are hidden, so no caption is left without a value.
                        if (res.alapadatok.regnum == null || res.alapadatok.regnum == "")
                        {
                            CegjegyzekszamHeader.IsVisible = false;
                            Cegjegyzekszam.IsVisible = false;
                        }
                        else
                        {
                            Cegjegyzekszam.Text = res.alapadatok.regnum;
                            // The register header changes only when kodja parses as a number above
                            // 80. For example "97" gives 97 and switches the header to
                            // IdentifierColon, while "01" gives 1 and keeps the header from XAML.
                            // An empty or non-numeric kodja fails TryParse and also keeps the XAML
                            // header.
                            int outint;
                            if (int.TryParse(kodja, out outint))
                                if (outint > 80)
                                    CegjegyzekszamHeader.Text = AppResources.IdentifierColon;
                        }

                        CegNeve.Text = res.alapadatok.nev;
                        // The predecessor and successor links are only ever hidden here, when
                        // their field is null or empty. They are never made visible in this
                        // method, so the XAML setting governs the non-empty case.
                        if (res.alapadatok.jogelod == null || res.alapadatok.jogelod == "")
                        {
                            LegalPredecessorLink.IsVisible = false;
                        }
                        if (res.alapadatok.jogutod == null || res.alapadatok.jogutod == "")
                        {
                            LegalSuccessorLink.IsVisible = false;
                        }
                        // The SME classification is shown only when kkv_besorolas exists and its
                        // nullable valid flag is explicitly true. A null flag is treated like
                        // false and hides both the value and its header.
                        if (res.kkv_besorolas != null && res.kkv_besorolas.valid != null && (bool)res.kkv_besorolas.valid)
                        {
                            KKVClassification.Text = res.kkv_besorolas.text;
                        }
                        else
                        {
                            KKVClassification.IsVisible = false;
                            KKVClassificationHeader.IsVisible = false;
                        }
                        // When the company status or its name is missing, a grey placeholder
                        // carrying MissingCompanyStatus is written into the report data itself.
                        // The four status lines below can then read megnevezes and szinezes
                        // without further null checks.
                        if (res.alapadatok != null && res.alapadatok.cegallapot == null || res.alapadatok.cegallapot.megnevezes == null)
                        {
                            res.alapadatok.cegallapot = new Cegallapot()
                            {
                                megnevezes = AppResources.MissingCompanyStatus,
                                szinezes = Coloring.szurke
                            };
                        }
                        CegAllapot.Text = res.alapadatok.cegallapot.megnevezes;
                        // The label colour, icon colour and icon glyph all derive from the same
                        // szinezes value, so the status text and its icon always agree.
                        CegAllapot.TextColor = ColoringHelper.GetColor(res.alapadatok.cegallapot.szinezes);
                        CegAllapotIcon.TextColor = ColoringHelper.GetColor(res.alapadatok.cegallapot.szinezes);
                        CegAllapotIcon.Text = IconHelper.GetCegMukodikIconByColor(res.alapadatok.cegallapot.szinezes);
                        // A grey status, including the placeholder substituted above, hides the
                        // tax number row and the forbidden-person row instead of showing their
                        // states.
                        if (res.alapadatok.cegallapot.szinezes == Coloring.szurke)
                        {
                            AdoszamLayout.IsVisible = false;
                            EltiltottLayout.IsVisible = false;
                        }
                        else
                        {
                            // Each tax number state sets the text, text colour, icon colour and
                            // icon from one coloring. Empty and missing use the base coloring,
                            // valid uses green, and suspended and deleted use red. A state not
                            // listed leaves all four values as XAML defines them.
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
                            // When the forbidden-person flag is set, the row shows
                            // ForbiddenPersonContact in red. Otherwise it shows
                            // NoForbiddenPersonContact in green.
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
                        }
                        // The founding date, headcount and main activity are shown as raw strings.
                        // The date here keeps its original dotted form, unlike the converted copy
                        // stored in StartDate.
                        Datum.Text = res.alapadatok.alapitas_datuma;
                        Letszam.Text = res.alapadatok.letszam;
                        Fotevekenyseg.Text = res.alapadatok.fotev;
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        AlapadatokLayout.IsVisible = false;
                    }
                    #endregion

                    #region KOCKAZATI_BESOROLAS_KOCKAZATI_INDEX

                    // Risk summary block. A failure here hides KockazatiBesorolasLayout, which
                    // holds the classification, the numeric index, the EV part and crisis
                    // resilience together.
                    try
                    {
                        // Lacking either the classification right or the index right replaces both
                        // with a single placeholder. The classification content receives the
                        // placeholder, while the crisis-resilience and EV parts are hidden.
                        if (res.nincsjog != null && (res.nincsjog.Contains("kockazati_besorolas") || res.nincsjog.Contains("kockazati_index")))
                        {
                            // Children.Clear runs before Add so that the placeholder replaces the
                            // XAML content instead of appearing beside it. The same clear-then-add
                            // pair is used for every RiportPremium placeholder in this method.
                            KockazatiBesorolasContent.Children.Clear();
                            ValsagallosagiIndexContent.IsVisible = false;
                            KockazatiEVContent.IsVisible = false;
                            KockazatiBesorolasContent.Children.Add(new RiportPremium(_dependencyContainer));
                            // With kodja "97" the detail rows are hidden and the header switches
                            // to RiskClassificationCapital even in the placeholder case. This
                            // matches what the data branch below does for the same code.
                            if (kodja == "97")
                            {
                                KockazatiBesorolasDetailsLayout.IsVisible = false;
                                KockazatiBesorolasHeader.Text = AppResources.RiskClassificationCapital;
                            }
                        }
                        else
                        {
                            #region Ev kockazata
                            // With kodja "97" the classification and crisis-resilience contents
                            // are hidden, and only the EV risk text and image are filled.
                            if (kodja == "97")
                            {
                                KockazatiBesorolasDetailsLayout.IsVisible = false;
                                KockazatiBesorolasHeader.Text = AppResources.RiskClassificationCapital;
                                KockazatiBesorolasContent.IsVisible = false;
                                ValsagallosagiIndexContent.IsVisible = false;
                                // A null ev_text shows an empty description rather than the text
                                // from XAML.
                                KockazatiEVDescription.Text = res.kockazat.ev_text != null ? res.kockazat.ev_text : "";
                                // A null rating is replaced by "" in the report data itself, so
                                // the switch below falls through to the default image.
                                if (res.kockazat.ev_rating == null)
                                {
                                    res.kockazat.ev_rating = "";
                                }
                                // The rating maps to the image names in reverse order: "1" uses
                                // EVKockazatiIndexImage3, "2" uses Image2, "3" uses Image1, and
                                // any other value uses Image0. The file names come from
                                // AppResources, so each language can supply its own image in the
                                // EVKockazat resource folder.
                                switch (res.kockazat.ev_rating)
                                {
                                    case "1":
                                        // ImageSource.FromResource loads an embedded resource by
                                        // its full manifest name from the assembly that defines
                                        // App. The prefix here plus the localized file name must
                                        // form that exact name.
                                        KockazatiEVImage.Source = ImageSource.FromResource("Melleno.Images.EVKockazat." + AppResources.EVKockazatiIndexImage3, typeof(App).GetTypeInfo().Assembly);
                                        break;
                                    case "2":
                                        KockazatiEVImage.Source = ImageSource.FromResource("Melleno.Images.EVKockazat." + AppResources.EVKockazatiIndexImage2, typeof(App).GetTypeInfo().Assembly);
                                        break;
                                    case "3":
                                        KockazatiEVImage.Source = ImageSource.FromResource("Melleno.Images.EVKockazat." + AppResources.EVKockazatiIndexImage1, typeof(App).GetTypeInfo().Assembly);
                                        break;
                                    default:
                                        KockazatiEVImage.Source = ImageSource.FromResource("Melleno.Images.EVKockazat." + AppResources.EVKockazatiIndexImage0, typeof(App).GetTypeInfo().Assembly);
                                        break;
                                }
                            }
                            else
                            {
                                // For any other code the EV part is hidden, and the letter
                                // classification, numeric index and crisis-resilience image are
                                // filled instead.
                                KockazatiEVContent.IsVisible = false;
                            #endregion
                                // Each known class sets the circle letter, a label of the form "A
                                // - <MinimalRisk>", and a fixed hex colour. The same five hex
                                // values are reused for the index ranges below, so a class and an
                                // index in the matching range share a colour. Any other value,
                                // including null, shows "N.A." in a grey circle.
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
                                        // Only the N.A. case sets the font size, to 35. The
                                        // single-letter and AVG cases keep the size from XAML.
                                        KockazatiBesorolas.FontSize = 35;
                                        KockazatiBesorolasLabel.Text = "N.A. - " + AppResources.UnidentifiableRisk;
                                        KockazatiBesorolasCircle.BackgroundColor = ColoringHelper.GetColor(Coloring.szurke);
                                        break;
                                }
                                int kockazatiInt;
                                // The index arrives as a string. If it does not parse as an
                                // integer, the circle turns grey, the text gets font size 35 and
                                // the gauge drops to 0.
                                if (!int.TryParse(res.kockazat.index, out kockazatiInt))
                                {
                                    KockazatiIndexCircle.BackgroundColor = ColoringHelper.GetColor(Coloring.szurke);
                                    KockazatiIndex.FontSize = 35;
                                    KockazatiIndexGauge.Value = 0;
                                }
                                else
                                {
                                    // Parsed values fall into five ranges that reuse the
                                    // classification colours: up to 15, 16 to 35, 36 to 65, 66 to
                                    // 85, and above 85. For example, 40 fails the first two tests
                                    // and stops at the third, so it takes 00B0F0. Negative values
                                    // land in the first range.
                                    if (kockazatiInt <= 15)
                                    {
                                        KockazatiIndexCircle.BackgroundColor = Color.FromHex("8bc34a");
                                    }
                                    else if (kockazatiInt <= 35)
                                    {
                                        KockazatiIndexCircle.BackgroundColor = Color.FromHex("d4e157");
                                    }
                                    else if (kockazatiInt <= 65)
                                    {
                                        KockazatiIndexCircle.BackgroundColor = Color.FromHex("00B0F0");
                                    }
                                    else if (kockazatiInt <= 85)
                                    {
                                        KockazatiIndexCircle.BackgroundColor = Color.FromHex("fbc02c");
                                    }
                                    else
                                    {
                                        KockazatiIndexCircle.BackgroundColor = Color.FromHex("ff6d01");
                                    }
                                    // Only a parsed index reaches the gauge. An unparsable one has
                                    // already set the gauge to 0 in the branch above.
                                    KockazatiIndexGauge.Value = kockazatiInt;
                                }
                                // The raw string is shown in both labels even when it did not
                                // parse. A null index throws here, and the catch below then hides
                                // the whole risk layout.
                                KockazatiIndex.Text = res.kockazat.index.ToString();
                                KockazatiIndexLabel.Text = res.kockazat.index.ToString();

                                // A stress value of 0 hides the image and shows the N/A marker.
                                // Values 1, 2 and 3 load the bad, neutral and good images. Any
                                // other value leaves the image as XAML defines it.
                                switch (res.kockazat.stress)
                                {
                                    case 0:
                                        ValsagallosagIndexImage.IsVisible = false;
                                        ValsagallosagiIndexNA.IsVisible = true;
                                        break;
                                    case 1:
                                        // The crisis-resilience images have fixed file names,
                                        // unlike the EV and stability images, whose names come
                                        // from localized resources.
                                        ValsagallosagIndexImage.Source = ImageSource.FromResource("Melleno.Images.valsagallosag_bad_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                        break;
                                    case 2:
                                        ValsagallosagIndexImage.Source = ImageSource.FromResource("Melleno.Images.valsagallosag_neutral_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                        break;
                                    case 3:
                                        ValsagallosagIndexImage.Source = ImageSource.FromResource("Melleno.Images.valsagallosag_good_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                        break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        KockazatiBesorolasLayout.IsVisible = false;
                    }
                    #endregion

                    #region TENDENCIA

                    // Financial trend block: net revenue and pre-tax result, each with a header, a
                    // value and a direction icon. A failure, such as a null penzugy or arbevetel,
                    // hides PenzugyiAdatokLayout.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("penzugy_tendencia"))
                        {
                            TendenciaContent.Children.Clear();
                            // Without the penzugy_tendencia right, the whole trend content is
                            // replaced by the placeholder, and no revenue or result values are
                            // read.
                            TendenciaContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            #region ARBEVETEL
                            // kodja "97" selects the EV wording for the revenue header. Any other
                            // code uses NetIncome.
                            if (kodja == "97")
                            {
                                // A null or zero year is left out of the header. A year N gives
                                // "<NetIncomeEV> (N):", and 0 gives "<NetIncomeEV>:".
                                if (res.penzugy.arbevetel.ev == null || res.penzugy.arbevetel.ev == 0)
                                {
                                    NettoArbevetelHeader.Text = AppResources.NetIncomeEV + ":";
                                }
                                else
                                {
                                    NettoArbevetelHeader.Text = AppResources.NetIncomeEV + " (" + res.penzugy.arbevetel.ev.ToString() + "):";
                                }
                            }
                            else
                            {
                                // The same year rule applies with the NetIncome wording: year N
                                // gives "<NetIncome> (N):", and null or 0 gives "<NetIncome>:".
                                if (res.penzugy.arbevetel.ev == null || res.penzugy.arbevetel.ev == 0)
                                {
                                    NettoArbevetelHeader.Text = AppResources.NetIncome + ":";
                                }
                                else
                                {
                                    NettoArbevetelHeader.Text = AppResources.NetIncome + " (" + res.penzugy.arbevetel.ev.ToString() + "):";
                                }
                            }
                            // A null value clears the label explicitly, so no text from XAML
                            // remains.
                            if (res.penzugy.arbevetel.ertek == null)
                            {
                                NettoArbevetel.Text = "";
                            }
                            else
                            {
                                NettoArbevetel.Text = res.penzugy.arbevetel.ertek;
                            }

                            // The direction is read from the text alone. Any "-" in the trend
                            // string selects the second glyph with yellow coloring; otherwise the
                            // first glyph with green. An empty or null trend leaves the icon and
                            // colours as XAML defines them.
                            if (res.penzugy.arbevetel.tendencia != null && res.penzugy.arbevetel.tendencia != "")
                            {
                                if (!res.penzugy.arbevetel.tendencia.Contains("-"))
                                {
                                    NettoArbevetelIkon.Text = "\uF419";
                                    NettoArbevetelIkon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                                    NettoArbevetelTendencia.TextColor = ColoringHelper.GetColor(Coloring.zold);
                                }
                                else
                                {
                                    NettoArbevetelIkon.Text = "\uF377";
                                    NettoArbevetelIkon.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                                    NettoArbevetelTendencia.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                                }
                            }
                            // The minus sign is removed for display, and the direction is shown
                            // through the icon and colour instead, so "-12%" is shown as "12%". A
                            // null trend makes StartsWith throw; the catch then assigns the null
                            // again instead of hiding the section.
                            try
                            {
                                if (res.penzugy.arbevetel.tendencia.StartsWith("-"))
                                {
                                    NettoArbevetelTendencia.Text = res.penzugy.arbevetel.tendencia.Substring(1);
                                }
                                else
                                {
                                    NettoArbevetelTendencia.Text = res.penzugy.arbevetel.tendencia;
                                }
                            }
                            catch (Exception ex)
                            {
                                NettoArbevetelTendencia.Text = res.penzugy.arbevetel.tendencia;

                            }
                            #endregion

                            #region ADOZAS_ELOTTI_EREDMENY
                            // The pre-tax result header chooses between the EV and normal wording
                            // by kodja, and between a plain header and one with a year suffix.
                            if (kodja == "97")
                            {
                                if (res.penzugy.arbevetel.ev == null || res.penzugy.arbevetel.ev == 0)
                                {
                                    AdozasElottiEredmenyHeader.Text = AppResources.ProfitBeforeTaxEV + ":";
                                }
                                else
                                {
                                    AdozasElottiEredmenyHeader.Text = AppResources.ProfitBeforeTaxEV + " (" + res.penzugy.aeeredmeny.ev.ToString() + "):";
                                }
                            }
                            else
                            {
                                if (res.penzugy.arbevetel.ev == null || res.penzugy.arbevetel.ev == 0)
                                {
                                    AdozasElottiEredmenyHeader.Text = AppResources.ProfitBeforeTax + ":";
                                }
                                else
                                {
                                    AdozasElottiEredmenyHeader.Text = AppResources.ProfitBeforeTax + " (" + res.penzugy.aeeredmeny.ev.ToString() + "):";
                                }
                            }


                            // The pre-tax value is assigned directly, so a null value clears the
                            // label.
                            AdozasElottiEredmeny.Text = res.penzugy.aeeredmeny.ertek;
                            // This uses the same direction rule as revenue: a "-" anywhere in the
                            // trend gives the yellow second glyph, and otherwise the green first
                            // glyph.
                            if (res.penzugy.aeeredmeny.tendencia != null && res.penzugy.aeeredmeny.tendencia != "")
                            {
                                if (!res.penzugy.aeeredmeny.tendencia.Contains("-"))
                                {
                                    AdozasElottiEredmenyIkon.Text = "\uF419";
                                    AdozasElottiEredmenyIkon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                                    AdozasElottiEredmenyTendencia.TextColor = ColoringHelper.GetColor(Coloring.zold);
                                }
                                else
                                {
                                    AdozasElottiEredmenyIkon.Text = "\uF377";
                                    AdozasElottiEredmenyIkon.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                                    AdozasElottiEredmenyTendencia.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                                }
                            }


                            // As for revenue, a leading minus is stripped for display. A null
                            // trend is caught here and assigned unchanged.
                            try
                            {
                                if (res.penzugy.aeeredmeny.tendencia.StartsWith("-"))
                                {
                                    AdozasElottiEredmenyTendencia.Text = res.penzugy.aeeredmeny.tendencia.Substring(1);
                                }
                                else
                                {
                                    AdozasElottiEredmenyTendencia.Text = res.penzugy.aeeredmeny.tendencia;
                                }
                            }
                            catch (Exception ex)
                            {
                                AdozasElottiEredmenyTendencia.Text = res.penzugy.aeeredmeny.tendencia;

                            }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        PenzugyiAdatokLayout.IsVisible = false;
                    }
                    #endregion

                    #region QUICK_REPORT
                    // Quick report summary: a scale from -3 to 3 shown as an image and a
                    // description, plus three positive and three negative factors with
                    // percentages. A failure hides QuickReportLayout.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("quickreport"))
                        {
                            // Without the quickreport right, the content is replaced by the
                            // placeholder and none of the quick report fields are read.
                            QuickReportContent.Children.Clear();
                            QuickReportContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            // A missing quickreport, or a valid flag that is null or false, shows
                            // the N/A image and description and hides the year, the factor grid
                            // and the footer. The factors are not read in that case, so missing
                            // factor objects cause no error.
                            if (res.quickreport == null || res.quickreport.valid == null || res.quickreport.valid == false)
                            {
                                QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_NA.png", typeof(App).GetTypeInfo().Assembly);
                                QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescriptionNA;
                                QuickReportYear.IsVisible = false;
                                QuickReportGrid.IsVisible = false;
                                QuickReportFooter.IsVisible = false;
                            }
                            else
                            {
                                // The year is shown as text. The footer text is set from resources
                                // only in this valid branch.
                                QuickReportYear.Text = res.quickreport.year;
                                QuickReportFooter.Text = AppResources.GalralorQuickReportFooter;
                                // Index values pick the image by sign and size, but the
                                // descriptions use their own numbering: -3, -2 and -1 take
                                // descriptions 6, 5 and 4, 0 takes description 0, and 1 to 3 take
                                // descriptions 1 to 3. Any other index shows the N/A image and
                                // hides the grid, though the factors below are still assigned.
                                switch (res.quickreport.index)
                                {
                                    case -3:
                                        QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ3.png", typeof(App).GetTypeInfo().Assembly);
                                        QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescription6;
                                        break;
                                    case -2:
                                        QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ2.png", typeof(App).GetTypeInfo().Assembly);
                                        QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescription5;
                                        break;
                                    case -1:
                                        QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_negativ1.png", typeof(App).GetTypeInfo().Assembly);
                                        QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescription4;
                                        break;
                                    case 0:
                                        QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_neutral.png", typeof(App).GetTypeInfo().Assembly);
                                        QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescription0;
                                        break;
                                    case 1:
                                        QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv1.png", typeof(App).GetTypeInfo().Assembly);
                                        QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescription1;
                                        break;
                                    case 2:
                                        QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv2.png", typeof(App).GetTypeInfo().Assembly);
                                        QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescription2;
                                        break;
                                    case 3:
                                        QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_pozitiv3.png", typeof(App).GetTypeInfo().Assembly);
                                        QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescription3;
                                        break;
                                    default:
                                        QuickReportImage.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_NA.png", typeof(App).GetTypeInfo().Assembly);
                                        QuickReportImageDescription.Text = AppResources.GalralorQuickReportIndexImageDescriptionNA;
                                        QuickReportGrid.IsVisible = false;
                                        break;
                                }
                                // All six factor slots are read unconditionally. A null factor
                                // object throws, and the catch then hides QuickReportLayout.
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
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        QuickReportLayout.IsVisible = false;
                    }
                    #endregion

                    #region HITELKERET

                    // Trade credit limit summary. A failure, for example from a null kerhitel,
                    // hides KereskedelmiHitelkeretLayout.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("kerhitel"))
                        {
                            KereskedelmiHitelkeretContent.Children.Clear();
                            KereskedelmiHitelkeretContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            // Only an explicit false validity shows the explanatory text and hides
                            // the details. True and null both fall to the else branch and show
                            // ertek as a value styled as a heading.
                            if (res.kerhitel.valid != null && res.kerhitel.valid == false)
                            {
                                Hitelkeret.Text = res.kerhitel.text;
                                KereskedelmiHitelkeretDetailsLayout.IsVisible = false;
                            }
                            else
                            {
                                Hitelkeret.Text = res.kerhitel.ertek;
                                // The style and colour are looked up in
                                // Application.Current.Resources at this point. A missing key makes
                                // the indexer throw, and the whole credit section is then hidden
                                // by the catch.
                                Hitelkeret.Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"];
                                Hitelkeret.TextColor = (Color)Application.Current.Resources["CheckBoxCheckedColor"];
                                Hitelkeret.FontSize = 22;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        KereskedelmiHitelkeretLayout.IsVisible = false;
                    }
                    #endregion

                    #region STABILITY

                    // Stability index summary. A failure hides StabilityLayout.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("stability"))
                        {
                            StabilityContent.Children.Clear();
                            StabilityContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else if (kodja == "97")
                        {
                            StabilityImage.IsVisible = false;
                            StabilityDescription.IsVisible = true;
                        }
                        else
                        {
                            // A null index is replaced by "" in the report data itself and lands
                            // in the default case of the switch.
                            if (res.stability.index == null)
                            {
                                res.stability.index = "";
                            }
                            // Only "1", "2" and "3" have images. Their file names come from
                            // AppResources under the StabilMunkaadoIndex resource folder. Any
                            // other value hides the image and shows the description.
                            switch (res.stability.index)
                            {
                                case "1":
                                    StabilityImage.Source = ImageSource.FromResource("Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage1, typeof(App).GetTypeInfo().Assembly);
                                    break;
                                case "2":
                                    StabilityImage.Source = ImageSource.FromResource("Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage2, typeof(App).GetTypeInfo().Assembly);
                                    break;
                                case "3":
                                    StabilityImage.Source = ImageSource.FromResource("Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage3, typeof(App).GetTypeInfo().Assembly);
                                    break;
                                default:
                                    StabilityImage.IsVisible = false;
                                    StabilityDescription.IsVisible = true;
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        StabilityLayout.IsVisible = false;
                    }
                    #endregion

                    #region VALTOZASOK

                    // Change indicators for ownership, main activity and registered address. A
                    // failure, for example from a null egyeb_info, hides ValtozasokLayout.
                    try
                    {
                        #region TulajdonosiHatter
                        // Each flag is compared with false. A false value is shown as a change,
                        // with the changed text in yellow coloring; any other value shows the
                        // unchanged text in green.
                        if (res.egyeb_info.tul_valt == false)
                        {
                            TulajdonosiHatter.Text = AppResources.OwnershipChanged;
                            TulajdonosiHatter.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                            TulajdonosiHatterIcon.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                            TulajdonosiHatterIcon.Text = IconHelper.GetIconByColor(Coloring.sarga);
                        }
                        else
                        {
                            TulajdonosiHatter.Text = AppResources.UnchangedOwnershipBackground;
                            TulajdonosiHatter.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            TulajdonosiHatterIcon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            TulajdonosiHatterIcon.Text = IconHelper.GetIconByColor(Coloring.zold);
                        }
                        #endregion

                        #region FőTevékenység
                        // The main activity flag follows the same rule: fotev_valt false shows
                        // TheMainActivityHasChanged in yellow, and any other value shows
                        // MainActivityUnchanged in green.
                        if (res.egyeb_info.fotev_valt == false)
                        {
                            FotevekenysegJelolo.Text = AppResources.TheMainActivityHasChanged;
                            FotevekenysegJelolo.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                            FotevekenysegJeloloIcon.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                            FotevekenysegJeloloIcon.Text = IconHelper.GetIconByColor(Coloring.sarga);
                        }
                        else
                        {
                            FotevekenysegJelolo.Text = AppResources.MainActivityUnchanged;
                            FotevekenysegJelolo.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            FotevekenysegJeloloIcon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            FotevekenysegJeloloIcon.Text = IconHelper.GetIconByColor(Coloring.zold);
                        }
                        #endregion

                        #region Cim
                        // The address flag follows the same rule: cim_valt false shows
                        // HeadquartersChanged in yellow, and any other value shows
                        // UnchangedHeadquarters in green.
                        if (res.egyeb_info.cim_valt == false)
                        {
                            SzekhelyJelolo.Text = AppResources.HeadquartersChanged;
                            SzekhelyJelolo.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                            SzekhelyJeloloIcon.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                            SzekhelyJeloloIcon.Text = IconHelper.GetIconByColor(Coloring.sarga);
                        }
                        else
                        {
                            SzekhelyJelolo.Text = AppResources.UnchangedHeadquarters;
                            SzekhelyJelolo.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            SzekhelyJeloloIcon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            SzekhelyJeloloIcon.Text = IconHelper.GetIconByColor(Coloring.zold);
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        ValtozasokLayout.IsVisible = false;
                    }
                    #endregion

                    #region KAPCS_VALLAL
                    // Related companies. A failure hides KapcsoltVallakozasokLayout.
                    try
                    {
                        // kapcs_szam is concatenated as it is, so a value of 12 prints "12
                        // <Pieces>".
                        KapcsololtVállalkozasokSzama.Text = res.egyeb_info.kapcs_szam + " " + AppResources.Pieces;
                        // A kapcs_elj above zero builds a yellow warning by placing the number
                        // between two resource strings; 3 gives "<EbbolHuOnly> 3
                        // <AreExtremelyRisky>". Zero or below shows NoParticularlyRisky in green.
                        if (res.egyeb_info.kapcs_elj > 0)
                        {
                            Kockazatos.Text = AppResources.EbbolHuOnly + " " + res.egyeb_info.kapcs_elj + " " + AppResources.AreExtremelyRisky;
                            Kockazatos.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                            KockazatosIcon.Text = IconHelper.GetIconByColor(Coloring.sarga);
                            KockazatosIcon.TextColor = ColoringHelper.GetColor(Coloring.sarga);
                        }
                        else
                        {
                            Kockazatos.Text = AppResources.NoParticularlyRisky;
                            Kockazatos.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            KockazatosIcon.Text = IconHelper.GetIconByColor(Coloring.zold);
                            KockazatosIcon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        KapcsoltVallakozasokLayout.IsVisible = false;
                    }
                    #endregion

                    #region POZITIV_NEGATIV
                    // Positive and negative information summary. A failure, for example from a
                    // null pozneg, hides PozitivNegativLayout.
                    try
                    {
                        // When positive information exists, the icon label gets a custom icon
                        // font, one glyph and green coloring. Otherwise it gets a different glyph
                        // in grey. The text label shows poz_info in both cases, or an empty string
                        // when it is null.
                        if (res.pozneg.vanpozitiv)
                        {
                            PozitivInfomracioVanNincsIcon.FontFamily = "Galralor-Icons";
                            if (Device.RuntimePlatform == "UWP")
                            {
                                PozitivInfomracioVanNincsIcon.FontFamily = "Galralor-Icons";
                            }
                            PozitivInfomracioVanNincsIcon.Text = "\uE90C";
                            PozitivInfomracioVanNincsIcon.TextColor = ColoringHelper.GetColor(Coloring.zold);
                            PozitivInfomracioVanNincsLabel.Text = res.pozneg.poz_info != null ? res.pozneg.poz_info : "";

                        }
                        else
                        {
                            PozitivInfomracioVanNincsIcon.Text = "\uDB80\uDE63";
                            PozitivInfomracioVanNincsIcon.TextColor = ColoringHelper.GetColor(Coloring.szurke);
                            PozitivInfomracioVanNincsLabel.Text = res.pozneg.poz_info != null ? res.pozneg.poz_info : "";
                        }

                        // The negative indicator uses the same glyph in both cases and shows
                        // presence only by colour: red when vannegativ is set, grey otherwise.
                        // neg_info is shown, or an empty string when it is null.
                        if (res.pozneg.vannegativ)
                        {
                            NegativInfomracioVanNincsIcon.Text = "\uDB80\uDE63";
                            NegativInfomracioVanNincsIcon.TextColor = ColoringHelper.GetColor(Coloring.piros);
                            NegativInfomracioVanNincsLabel.Text = res.pozneg.neg_info != null ? res.pozneg.neg_info : "";
                        }
                        else
                        {
                            NegativInfomracioVanNincsIcon.Text = "\uDB80\uDE63";
                            NegativInfomracioVanNincsIcon.TextColor = ColoringHelper.GetColor(Coloring.szurke);
                            NegativInfomracioVanNincsLabel.Text = res.pozneg.neg_info != null ? res.pozneg.neg_info : "";
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        PozitivNegativLayout.IsVisible = false;
                    }
                    #endregion

                    #region EsgIndex
                    // ESG summary. A failure hides EsgIndexLayout.
                    try
                    {
                        // Lacking the esg right, the content gets the placeholder and nothing else
                        // in this section is set.
                        if (res.nincsjog != null && res.nincsjog.Contains("esg"))
                        {
                            EsgIndexContent.Children.Clear();
                            EsgIndexContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else if (res.esg != null && res.esg.index_new != null && res.esg.percent_new != null)
                        {
                            // An index_new from "1" to "10" picks the image with the matching
                            // two-digit file name; for example "7" loads esg_index_07.png. Any
                            // other string switches to the N/A layout: the gauge, its footer and
                            // the availability panel are hidden, and percent_new is shown as text.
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
                                    EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_na.png", typeof(App).GetTypeInfo().Assembly);
                                    EsgIndexGauge.IsVisible = false;
                                    EsgIndexGaugeFooter.IsVisible = false;
                                    EsgIndexAvailable.IsVisible = false;
                                    EsgIndexNA.IsVisible = true;
                                    if (res.esg.percent_new != null)
                                    {
                                        EsgIndexNAText.Text = res.esg.percent_new;
                                    }
                                    break;
                            }

                            // The E, S and G sub-indices each map "1" to "10" to their own image
                            // set and fall back to their own na image. They are filled even when
                            // the overall index took the N/A path above.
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

                            // percent_new drives the gauge pointer when Double.TryParse accepts it
                            // under the current culture's number format. Otherwise the pointer is
                            // set to 0.
                            double result2;
                            if (Double.TryParse(res.esg.percent_new, out result2))
                            {
                                EsgIndexGaugePointer.Value = result2;
                            }
                            else
                            {
                                EsgIndexGaugePointer.Value = 0;
                            }
                            // The two scale captions come from techinfo. A null techinfo throws
                            // here and hides the whole ESG section, even though the images have
                            // already been set.
                            Esg_index_1.Text = res.techinfo.esg_index_1;
                            Esg_index_2.Text = res.techinfo.esg_index_10_new;
                        }
                        else
                        {
                            // No usable ESG data: the N/A image and panel are shown, and
                            // percent_new is displayed when esg exists and carries that value.
                            EsgIndexImage.Source = ImageSource.FromResource("Melleno.Images.ESG.esg_index_na.png", typeof(App).GetTypeInfo().Assembly);
                            EsgIndexGauge.IsVisible = false;
                            EsgIndexGaugeFooter.IsVisible = false;
                            EsgIndexAvailable.IsVisible = false;
                            EsgIndexNA.IsVisible = true;
                            if (res.esg != null && res.esg.percent_new != null)
                            {
                                EsgIndexNAText.Text = res.esg.percent_new;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        EsgIndexLayout.IsVisible = false;
                    }
                    #endregion

                    #region ExportIndex
                    // Export capability index summary. A failure hides ExportIndexLayout.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("exportkepessegi"))
                        {
                            ExportIndexContent.Children.Clear();
                            ExportIndexContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else if (res.exportkepessegi != null && res.exportkepessegi.index != null)
                        {
                            int export;
                            // The index must parse as an integer between 0 and 100 inclusive to be
                            // shown. "42" sets the gauge and label to 42, while "150" and "abc"
                            // both lead to the N/A layout with "N.A." as text.
                            if (int.TryParse(res.exportkepessegi.index, out export))
                            {
                                if (export >= 0 && export <= 100)
                                {
                                    // The image file depends on the program language. Hungarian
                                    // uses the export_mutato images, and every other language uses
                                    // the export_index images, in both the normal and the N/A
                                    // forms.
                                    if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                                    {
                                        ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_mutato.png", typeof(App).GetTypeInfo().Assembly);
                                    }
                                    else
                                    {
                                        ExportIndexImage.Source = ImageSource.FromResource("Melleno.Images.export_index.png", typeof(App).GetTypeInfo().Assembly);
                                    }
                                    ExportIndexGaugePointer.Value = export;
                                    ExportIndex.Text = export.ToString();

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
                            // The scale captions are set whenever an index string exists,
                            // including both N/A cases above. techinfo must not be null at this
                            // point.
                            Export_index_1.Text = res.techinfo.exportkepessegi_index_1;
                            Export_index_2.Text = res.techinfo.exportkepessegi_index_5;
                        }
                        else
                        {
                            // A missing exportkepessegi or index shows the same N/A layout but
                            // leaves the scale captions unset.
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
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        ExportIndexLayout.IsVisible = false;
                    }
                    #endregion

                    #region ArbevetelEsAdozasElottiJovedelem

                    // Revenue and pre-tax income chart. A failure hides
                    // ArbevetelEsAdozasElottiJovedelemLayout.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("arbevaee"))
                        {
                            ArbevetelEsAdozasElottiJovedelemContent.Children.Clear();
                            ArbevetelEsAdozasElottiJovedelemContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            // kodja "97" replaces the chart header with the EV wording. Otherwise
                            // the header from XAML stays.
                            if (kodja == "97")
                            {
                                ArbevetelEsAdozasElottiJovedelemHeader.Text = AppResources.ArbevetelEsAdozasElottiJovedelemHeaderTextEV;
                            }
                            // The chart load is awaited, so every later section waits for it to
                            // finish. An exception from LoadGraph is caught below and hides only
                            // this chart's layout.
                            await GraphLoaderHybrid.LoadGraph(_dependencyContainer, ArbevetelEsAdozasElottiJovedelemWebView, Id, GraphType.arbevk);
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        ArbevetelEsAdozasElottiJovedelemLayout.IsVisible = false;
                    }
                    #endregion

                    #region SajatEsJegyzettToke

                    try
                    {
                        // Equity and subscribed capital chart: the placeholder without the sjtoke
                        // right, otherwise the chart is loaded the same way into its own web view.
                        if (res.nincsjog != null && res.nincsjog.Contains("sjtoke"))
                        {
                            SajatEsJegyzettTokeContent.Children.Clear();
                            SajatEsJegyzettTokeContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            await GraphLoaderHybrid.LoadGraph(_dependencyContainer, SajatEsJegyzettTokeWebView, Id, GraphType.tokek);
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        SajatEsJegyzettTokeLayout.IsVisible = false;
                    }
                    #endregion

                    #region TulajdonosokEsVezetok

                    // Owners and executives: three lists (owners, ZRT owners and signatories),
                    // each filled with at most ten rows here. A failure hides
                    // TulajdonosokEsVezetokLayout.
                    try
                    {
                        // Without the tulajvez_befolyas right, the entire content, including all
                        // three lists, is replaced by one placeholder.
                        if (res.nincsjog != null && res.nincsjog.Contains("tulajvez_befolyas"))
                        {
                            TulajdonosokEsVezetokContent.Children.Clear();
                            TulajdonosokEsVezetokContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            #region Tulajdonosok

                            if (res.tulajvez != null && res.tulajvez.tulajdonosok != null && res.tulajvez.tulajdonosok.Count > 0)
                            {
                                // GetRange(0, Math.Min(10, Count)) takes at most the first ten
                                // owners: with 25 owners it takes 10, and with 4 it takes all 4.
                                foreach (var item in res.tulajvez.tulajdonosok.GetRange(0, Math.Min(10, res.tulajvez.tulajdonosok.Count)))
                                {
                                    string anyaneve = "";
                                    // The mother's name is wrapped as "(<MotherNameShort>: name)"
                                    // only when it is present. Otherwise the second view-model
                                    // argument is an empty string.
                                    if (item.anyjaneve != null && item.anyjaneve != "")
                                    {
                                        anyaneve = "(" + AppResources.MotherNameShort + ": " + item.anyjaneve + ")";
                                    }
                                    string befolyas = "";
                                    // Null influence and voting values are replaced with "" on the
                                    // item itself, so later code that reads the same items sees an
                                    // empty string instead of null.
                                    if (item.befolyas_merteke == null)
                                        item.befolyas_merteke = "";
                                    // A bare number gets " %" appended, while a value that already
                                    // contains "%", or is empty, is kept as it is. For example
                                    // "25" becomes "25 %", and "30%" stays "30%".
                                    if (item.befolyas_merteke.Contains("%") || item.befolyas_merteke.Equals(""))
                                    {
                                        befolyas = item.befolyas_merteke;
                                    }
                                    else
                                    {
                                        befolyas = item.befolyas_merteke + " %";
                                    }

                                    string szavazat = "";
                                    if (item.szavazati_jog_merteke == null)
                                        item.szavazati_jog_merteke = "";
                                    if (item.szavazati_jog_merteke.Contains("%") || item.szavazati_jog_merteke.Equals(""))
                                    {
                                        szavazat = item.szavazati_jog_merteke;
                                    }
                                    else
                                    {
                                        szavazat = item.szavazati_jog_merteke + " %";
                                    }

                                    // When both parts are present they are joined with " / ". When
                                    // only one is present it is shown alone, and when neither is
                                    // present the result is empty. For example "25 %" and "30%"
                                    // give "25 % / 30%".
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
                                    // A non-empty result gets the InfluenceNumberOfShares caption
                                    // on its own line. The source date is then added in
                                    // parentheses whenever befolyas_merteke_datum is not null,
                                    // even if it is empty.
                                    if (merteke != "")
                                    {
                                        merteke = AppResources.InfluenceNumberOfShares + Environment.NewLine + merteke;

                                        if (item.befolyas_merteke_datum != null)
                                        {
                                            merteke = merteke + " (" + AppResources.SourceDate + ": " + item.befolyas_merteke_datum + ")";
                                        }
                                    }

                                    // TulajdonosokItemSource is a field of this view, so the new
                                    // rows are added to whatever it already holds.
                                    TulajdonosokItemSource.Add(new TulajdonosokViewModel(item.nev, anyaneve, merteke, item.szem_kapcs_halo, item.kapcs_halo));

                                }
                                // The template factory runs for each item and gives each
                                // OwnerItemTemplate a reference to this view, both as root and
                                // inside parentValues.
                                BindableLayout.SetItemTemplate(OwnersList, new DataTemplate(() => new OwnerItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate()));
                                BindableLayout.SetItemsSource(OwnersList, TulajdonosokItemSource);

                                // More than ten owners reveals the load-more button.
                                // tulajdonosokIndex is set to the number of rows now in the
                                // source; for example, 25 owners filled into an empty source give
                                // 10.
                                if (res.tulajvez.tulajdonosok.Count > 10)
                                {
                                    LoadMoreOwnersListButton.IsVisible = true;
                                }

                                res.tulajvez.tulajdonosokIndex = TulajdonosokItemSource.Count;

                                OwnersList.IsVisible = true;
                            }
                            else
                            {
                                // With no owners, only OwnersLabel is hidden. Its visibility is
                                // checked again at the end of this block.
                                OwnersLabel.IsVisible = false;
                            }
                            #endregion

                            #region ZrtOwnersList

                            // The ZRT owner list has its own right key. Without that right, the
                            // list shows the placeholder and is made visible.
                            if (res.nincsjog != null && res.nincsjog.Contains("zrttulajdonosok"))
                            {
                                ZrtOwnersList.Children.Clear();
                                ZrtOwnersList.Children.Add(new RiportPremium(_dependencyContainer));
                                ZrtOwnersList.IsVisible = true;
                            }
                            else if (res.tulajvez != null && res.tulajvez.zrttulajdonosok != null && res.tulajvez.zrttulajdonosok.Count > 0)
                            {
                                // At most ten ZRT owners are added. Each row gets the name, the
                                // address (or an empty string when the address is missing) and the
                                // influence value.
                                foreach (var item in res.tulajvez.zrttulajdonosok.GetRange(0, Math.Min(10, res.tulajvez.zrttulajdonosok.Count)))
                                {
                                    string cim = "";

                                    if (item.cim != null && item.cim != "")
                                    {
                                        cim = item.cim;
                                    }
                                    else
                                    {
                                        cim = "";
                                    }

                                    string befolyas = "";

                                    if (item.befolyas != null || item.befolyas != "")
                                    {
                                        befolyas = item.befolyas;
                                    }
                                    else
                                    {
                                        befolyas = "";
                                    }

                                    ZrtTulajdonosokItemSource.Add(new ZrtTulajdonosokViewModel(item.nev, cim, befolyas));

                                }
                                BindableLayout.SetItemsSource(ZrtOwnersList, ZrtTulajdonosokItemSource);
                                // The same paging rule applies as for owners: more than ten
                                // entries reveals LoadMoreZrtOwnersListButton, and
                                // zrttulajdonosokIndex records the number of rows in the source.
                                if (res.tulajvez.zrttulajdonosok.Count > 10)
                                {
                                    LoadMoreZrtOwnersListButton.IsVisible = true;
                                }
                                res.tulajvez.zrttulajdonosokIndex = ZrtTulajdonosokItemSource.Count;
                                ZrtOwnersList.IsVisible = true;
                            }
                            else
                            {
                                // With no ZRT owners, their caption is hidden. This caption is not
                                // part of the no-information test at the end of the block.
                                ZrtOwnersLabel.IsVisible = false;
                            }
                            #endregion

                            #region EligibleForRegistrationList
                            // Signatories: at most ten entries. Each row gets the mother's name in
                            // the same format as for owners, the position type or an empty string,
                            // and the same false final argument.
                            if (res.tulajvez != null && res.tulajvez.cegjog != null && res.tulajvez.cegjog.Count > 0)
                            {
                                if (res.tulajvez.cegjog.Count > 0)
                                {
                                    foreach (var item in res.tulajvez.cegjog.GetRange(0, Math.Min(10, res.tulajvez.cegjog.Count)))
                                    {
                                        string anyja = "";

                                        if (item.anyjaneve != null && item.anyjaneve != "")
                                        {
                                            anyja = "(" + AppResources.MotherNameShort + ": " + item.anyjaneve + ")";
                                        }
                                        string beosztas = "";

                                        if (item.szemely_tisztseg_tipus != null)
                                        {
                                            beosztas = item.szemely_tisztseg_tipus;
                                        }

                                        CegjegyzesreJogosultItemSource.Add(new CegjegyzesreJogosultViewModel(item.nev, anyja, beosztas, item.szem_kapcs_halo, item.kapcs_halo, false));
                                    }
                                }
                                // SignatoryItemTemplate receives only root, while the owner
                                // template also gets parentValues.
                                BindableLayout.SetItemTemplate(EligibleForRegistrationList, new DataTemplate(() => new SignatoryItemTemplate { root = this }.LoadDataTemplate()));
                                BindableLayout.SetItemsSource(EligibleForRegistrationList, CegjegyzesreJogosultItemSource);

                                // More than ten signatories reveals the load-more button, and
                                // cegjogIndex records the number of rows now in the source.
                                if (res.tulajvez.cegjog.Count > 10)
                                {
                                    LoadMoreEligibleForRegistrationListButton.IsVisible = true;
                                }

                                res.tulajvez.cegjogIndex = CegjegyzesreJogosultItemSource.Count;

                                EligibleForRegistrationList.IsVisible = true;
                            }
                            else
                            {
                                EligibleForRegistrationDetailsLabel.IsVisible = false;
                            }
                            #endregion

                            // The no-information message depends on visibility flags set earlier
                            // in this same pass. It appears only when both the signatory caption
                            // and the owner caption were hidden, meaning neither list had entries.
                            // The ZRT list is not considered here.
                            if (EligibleForRegistrationDetailsLabel.IsVisible == false && OwnersLabel.IsVisible == false)
                            {
                                TulajdonosokEsVezetokNoRegisteredInfo.IsVisible = true;
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        TulajdonosokEsVezetokLayout.IsVisible = false;
                    }


                    #endregion

                    #region RESZLETEK

                    #region QUICK_REPORT

                    // Details quick report: the same validity test and index mapping as the
                    // summary, with each factor's description added.
                    try
                    {

                        if (res.quickreport == null || res.quickreport.valid == null || res.quickreport.valid == false)
                        {
                            QuickReportImageReszletek.Source = ImageSource.FromResource("Melleno.Images.QuickReport.quickreport_NA.png", typeof(App).GetTypeInfo().Assembly);
                            QuickReportImageDescriptionReszletek.Text = AppResources.GalralorQuickReportIndexImageDescriptionNA;
                            QuickReportYearReszletek.IsVisible = false;
                            QuickReportReszletekGrid.IsVisible = false;
                            // Unlike the summary, the invalid case here also hides the description
                            // label.
                            QuickReportImageDescriptionReszletek.IsVisible = false;
                        }
                        else
                        {
                            // The details index mapping matches the summary, except that the
                            // default case does not hide the grid here.
                            QuickReportYearReszletek.Text = res.quickreport.year;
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

                            // Each factor now includes a description as well as its name and
                            // percent. A null factor object throws, and the failure is handled by
                            // the catch below.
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

                        // The seven legend images and their descriptions, one for each value from
                        // -3 to 3, are set after the if/else. They therefore appear whether or not
                        // the report is valid.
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
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        QuickReportLayout.IsVisible = false;
                    }
                    #endregion

                    #region PENZUGYI ADATOK
                    // Financial data table in the details section. A failure hides
                    // PenzugyiAdatokReszletekLayout.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("penzugy_tablazat"))
                        {
                            PenzugyiAdatokContent.Children.Clear();
                            PenzugyiAdatokContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            // A missing level at any point, or an empty cell list, hides the table
                            // and shows the no-data message.
                            if (res.penzugy == null || res.penzugy.tablazat == null || res.penzugy.tablazat.cells == null || res.penzugy.tablazat.cells.Count == 0)
                            {
                                PenzugyiAdatokReszletekTablazatLayout.IsVisible = false;
                                PenzugyiAdatokReszletekNoRegisteredInfo.IsVisible = true;
                            }
                            else
                            {

                                DataTable table = new DataTable();

                                // Rows may have different cell counts, so the column count is the
                                // length of the longest row and is never less than 1. Rows of 3
                                // and 5 cells give 5 columns, and the shorter row leaves its last
                                // two columns unset.
                                var columnCount = 1;
                                foreach (var item in res.penzugy.tablazat.cells)
                                {
                                    columnCount = Math.Max(columnCount, item.cells.Count);
                                }

                                // Columns are named "0", "1" and so on. The rows below address
                                // their cells with colIndex.ToString(), so each name must match
                                // its position.
                                for (int i = 0; i < columnCount; i++)
                                {
                                    table.Columns.Add(i.ToString()); // datatable columns cannot be repeated
                                }

                                // Both counters start at -1 and are incremented before use, so the
                                // first row and the first cell of each row are index 0. colIndex
                                // is reset per row so each row fills columns from "0" upward.
                                int rowIndex = -1;
                                int colIndex = -1;
                                bool hasTypeChange = false;
                                foreach (var item in res.penzugy.tablazat.cells)
                                {
                                    var row = table.NewRow();
                                    colIndex = -1;
                                    rowIndex++;
                                    foreach (var item2 in item.cells)
                                    {
                                        colIndex++;
                                        // Only the first row (rowIndex 0) is checked for the
                                        // typechange marker. A matching cell gets a trailing "*"
                                        // and sets hasTypeChange, so the footer at the end of the table can
                                        // explain the asterisk. If the matching is extended to
                                        // later rows, the footer logic must still fire exactly
                                        // when an asterisk was added.
                                        if (rowIndex == 0 && res.penzugy.typechange != null && res.penzugy.typechange != "" && item2.text.Contains(res.penzugy.typechange))
                                        {
                                            row[colIndex.ToString()] = item2.text + "*";
                                            hasTypeChange = true;
                                        }
                                        else
                                        {
                                            row[colIndex.ToString()] = item2.text;
                                        }
                                    }
                                    table.Rows.Add(row);
                                }


                                // The style is set before ItemsSource so the first layout already
                                // uses GalralorGridStyle.
                                PenzugyiAdatokTablazat.GridStyle = new GalralorGridStyle();

                                // The DataTable itself becomes ItemsSource. The width calculation
                                // below casts ItemsSource back to DataTable to read its column
                                // count.
                                PenzugyiAdatokTablazat.ItemsSource = table;
                                // Cell style and row height are supplied by
                                // DataGrid_QueryCellStyle and DataGrid_QueryRowHeight, which are
                                // attached after ItemsSource has been assigned.
                                PenzugyiAdatokTablazat.QueryCellStyle += this.DataGrid_QueryCellStyle;
                                PenzugyiAdatokTablazat.QueryRowHeight += this.DataGrid_QueryRowHeight;

                                // The table's natural width is the number of columns times
                                // DefaultColumnWidth. When this is narrower than the screen width
                                // in device-independent units, the grid and its border are sized
                                // to it and centred; wider tables keep their default layout. For
                                // example, with a default width of 100, 4 columns give 400, which
                                // is centred on a 411-unit-wide screen.
                                double width = ((System.Data.DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count * PenzugyiAdatokTablazat.DefaultColumnWidth;
                                if (width < DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density)
                                {
                                    PenzugyiAdatokTablazat.WidthRequest = ((System.Data.DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count * PenzugyiAdatokTablazat.DefaultColumnWidth;
                                    PenzugyiAdatokTablazatBorder.HorizontalOptions = LayoutOptions.Center;
                                    PenzugyiAdatokTablazatBorder.WidthRequest = ((System.Data.DataTable)PenzugyiAdatokTablazat.ItemsSource).Columns.Count * PenzugyiAdatokTablazat.DefaultColumnWidth;
                                }

                                // The budget footnote from techinfo is shown only when it is
                                // present.
                                if (res.techinfo != null && res.techinfo.koltsegvetes_eloiranyzat != null && res.techinfo.koltsegvetes_eloiranyzat != "")
                                {
                                    PenzugyiAdatokTablazatFooter.IsVisible = true;
                                    PenzugyiAdatokTablazatFooter.Text = res.techinfo.koltsegvetes_eloiranyzat;
                                }
                                // The asterisk footnote shows typechange_text and appears only
                                // when an asterisk was added in the first row.
                                if (hasTypeChange)
                                {
                                    PenzugyiAdatokTablazatFooterTypeChange.IsVisible = true;
                                    PenzugyiAdatokTablazatFooterTypeChange.Text = "*" + res.penzugy.typechange_text;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This handler logs ex.Message as well as the stack trace, which the other
                        // sections do not.
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace);
                        PenzugyiAdatokReszletekLayout.IsVisible = false;
                    }
                    #endregion

                    #region AlkalmazottiLetszam

                    double displayWidth;
                    try
                    {
                        // displayWidth holds the display width in
                        // device-independent units. The chart height is set to that width divided
                        // by 1.3 on every platform and in every orientation. Example: width 360
                        // gives a height of about 277.
                        displayWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
                        // Employee count chart: the placeholder without the letszam right.
                        // Otherwise the chart height is set from displayWidth and the chart is
                        // loaded.
                        if (res.nincsjog != null && res.nincsjog.Contains("letszam"))
                        {
                            AlkalmazottiLetszamReszletekContent.Children.Clear();
                            AlkalmazottiLetszamReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            if (DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Landscape)
                            {

                                if (Device.RuntimePlatform == Device.iOS)
                                {
                                    AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                }
                                else
                                {
                                    AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                }
                            }

                            else
                            {
                                if (Device.RuntimePlatform == Device.iOS)
                                {
                                    AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                }
                                else
                                {
                                    AlkalmazottiLetszamReszletekStackLayout.HeightRequest = displayWidth / 1.3;
                                }

                            }
                            // This chart is awaited like the others, so the final reveal of
                            // MainContent waits for it to finish.
                            await GraphLoaderHybrid.LoadGraph(_dependencyContainer, AlkalmazottiLetszamReszletekWebView, Id, GraphType.letszamgraph);
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        AlkalmazottiLetszamReszletekLayout.IsVisible = false;
                    }
                    #endregion

                    #region Epitesi Projektek

                    // Construction projects. A failure hides EpetesiProjektekReszletekLayout.
                    try
                    {
                        // A null epites, or a projektszam of zero or less, shows the
                        // no-information message instead of the project details.
                        if (res.epites != null)
                        {
                            if (res.epites.projektszam > 0)
                            {
                                ActiveConstructionProjectsNumber.Text = AppResources.ActiveConstructionProjectsNumber + ": " + res.epites.projektszam;
                                ActiveConstructionProjectsNumber.IsVisible = true;
                                // The role list is read without a null check. A null szerepkorok
                                // throws, and the catch then hides the section.
                                if (res.epites.szerepkorok.Count > 0)
                                {
                                    RolesInActiveConstructionProjects.Text = AppResources.RolesInActiveConstructionProjects + ":";
                                    RolesInActiveConstructionProjects.IsVisible = true;
                                    EpetesiProjektekReszletekContent.IsVisible = true;
                                    // Each role becomes a horizontal row: a 1-based sequence
                                    // number on the left, and the role text 20 units further
                                    // right. Both use LabelNormalStyle and the
                                    // ListViewDetailTextColor resource. Three roles give rows
                                    // numbered 1, 2 and 3.
                                    int i = 0;
                                    foreach (string text in res.epites.szerepkorok)
                                    {
                                        i++;
                                        StackLayout wrap = new StackLayout()
                                        {
                                            Orientation = StackOrientation.Horizontal,
                                            Margin = new Thickness(0, 5, 0, 5)
                                        };
                                        StackLayout seq = new StackLayout();
                                        Label seqLabel = new Label()
                                        {
                                            Text = i.ToString(),
                                            Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                            TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                                            LineHeight = 1,
                                            FontSize = 16,
                                            VerticalTextAlignment = TextAlignment.Start,
                                            Margin = new Thickness(0, 0, 0, 0),
                                        };
                                        seq.Children.Add(seqLabel);
                                        wrap.Children.Add(seq);
                                        StackLayout labels = new StackLayout
                                        {
                                            Spacing = 2
                                        };
                                        Label textLabel = new Label()
                                        {
                                            Text = text,
                                            Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                            TextColor = (Color)Application.Current.Resources["ListViewDetailTextColor"],
                                            LineHeight = 1,
                                            FontSize = 16,
                                            VerticalTextAlignment = TextAlignment.Center,
                                            Margin = new Thickness(20, 0, 0, 0),
                                        };
                                        labels.Children.Add(textLabel);
                                        wrap.Children.Add(labels);
                                        EpetesiProjektekReszletekContent.Children.Add(wrap);
                                    }
                                }

                                // The project URL is kept in _iBuildInfo, and IBuildInfo is shown
                                // whenever there is at least one project, even if it has no roles.
                                _iBuildInfo = res.epites.url;
                                IBuildInfo.IsVisible = true;
                            }
                            else
                            {
                                EpetesiProjektekReszletekNoRegisteredInfo.IsVisible = true;
                            }
                        }
                        else
                        {
                            EpetesiProjektekReszletekNoRegisteredInfo.IsVisible = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        EpetesiProjektekReszletekLayout.IsVisible = false;
                    }

                    #endregion

                    #region KockazatiBesorolas

                    // Details risk classification: the same colour per class as the summary. A
                    // failure here is only logged and no layout is hidden, so the section keeps
                    // whatever was already set.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("kockazati_besorolas"))
                        {
                            KockazatiBesorolasReszletekContent.Children.Clear();
                            KockazatiBesorolasReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            // The single-letter classes show only the risk text without the "A - "
                            // prefix. AVG keeps its prefix, and any other value shows "N.A." in a
                            // grey circle with font size 35.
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
                                    KockazatiBesorolasReszletekCircle.BackgroundColor = ColoringHelper.GetColor(Coloring.szurke);
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                    }
                    #endregion

                    #region KockazatiIndex

                    // Details risk index. The raw string is assigned first, so a null index throws
                    // before any colour is set; the failure is only logged.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("kockazati_index"))
                        {
                            KockazatiIndexReszletekContent.Children.Clear();
                            KockazatiIndexReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            KockazatiIndexReszletekCircleText.Text = res.kockazat.index.ToString();
                            int _kockazatiIndex;
                            // An unparsable index gives a grey circle, font size 35 and a gauge at
                            // 0, and the N/A label replaces the normal label. Parsed values use
                            // the same five ranges and colours as the summary.
                            if (!int.TryParse(res.kockazat.index, out _kockazatiIndex))
                            {
                                KockazatiIndexReszletekCircle.BackgroundColor = ColoringHelper.GetColor(Coloring.szurke);
                                KockazatiIndexReszletekCircleText.FontSize = 35;
                                KockazatiIndexReszletekGauge.Value = 0;
                                KockazatiIndexReszletekLabelNA.IsVisible = true;
                                KockazatiIndexReszletekLabel.IsVisible = false;
                            }
                            else
                            {
                                if (_kockazatiIndex <= 15)
                                {
                                    KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("8bc34a");
                                }
                                else if (_kockazatiIndex <= 35)
                                {
                                    KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("d4e157");
                                }
                                else if (_kockazatiIndex <= 65)
                                {
                                    KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("00B0F0");
                                }
                                else if (_kockazatiIndex <= 85)
                                {
                                    KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("fbc02c");
                                }
                                else
                                {
                                    KockazatiIndexReszletekCircle.BackgroundColor = Color.FromHex("ff6d01");
                                }
                                KockazatiIndexReszletekGauge.Value = _kockazatiIndex;
                            }
                            // Crisis resilience in the details follows the summary mapping, and
                            // values outside 0 to 3 change nothing.
                            switch (res.kockazat.stress)
                            {
                                case 0:
                                    ValsagallosagIndexReszletekImage.IsVisible = false;
                                    ValsagallosagiIndexReszletekNA.IsVisible = true;
                                    break;
                                case 1:
                                    ValsagallosagIndexReszletekImage.Source = ImageSource.FromResource("Melleno.Images.valsagallosag_bad_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                    break;
                                case 2:
                                    ValsagallosagIndexReszletekImage.Source = ImageSource.FromResource("Melleno.Images.valsagallosag_neutral_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                    break;
                                case 3:
                                    ValsagallosagIndexReszletekImage.Source = ImageSource.FromResource("Melleno.Images.valsagallosag_good_transparent.png", typeof(App).GetTypeInfo().Assembly);
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);

                    }
                    #endregion

                    #region Hitelkeret

                    // Details credit limit. A failure hides KereskedelmiHitelkeretReszletekLayout.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("kerhitel"))
                        {
                            KereskedelmiHitelkeretReszletekContent.Children.Clear();
                            KereskedelmiHitelkeretReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            // An explicit false validity shows only the explanatory text and hides
                            // the description and header. True or null shows ertek as a heading,
                            // with kerhitel.text below it, or hides that text label when it is
                            // empty.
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
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        KereskedelmiHitelkeretReszletekLayout.IsVisible = false;
                    }
                    #endregion

                    #region ESG

                    // Details ESG. A failure here is only logged, and no layout is hidden.
                    try
                    {
                        // The descriptions are assigned before the right check and hidden
                        // afterwards if the placeholder is used. A null techinfo therefore throws
                        // here and stops the whole ESG details block.
                        EsgIndexDescription1.Text = res.techinfo.esg_desc_1_new;
                        EsgIndexDescription2.Text = res.techinfo.esg_desc_2_new;

                        if (res.nincsjog != null && res.nincsjog.Contains("esg"))
                        {
                            EsgIndexDescription1.IsVisible = false;
                            EsgIndexDescription2.IsVisible = false;
                            EsgIndexContentDetails.Children.Clear();
                            EsgIndexContentDetails.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else if (res.esg != null && res.esg.index_new != null && res.esg.percent_new != null)
                        {
                            // The same index-to-image mapping and N/A handling as the ESG summary,
                            // written to the Details controls.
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

                            // This uses the same culture-dependent parse as the summary. A failed
                            // parse puts the pointer at 0.
                            if (Double.TryParse(res.esg.percent_new, out double result2))
                            {
                                EsgIndexGaugePointerDetails.Value = result2;
                            }
                            else
                            {
                                EsgIndexGaugePointerDetails.Value = 0;
                            }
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
                            if (res.esg != null && res.esg.percent_new != null)
                            {
                                EsgIndexNADetailsText.Text = res.esg.percent_new;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                    }
                    #endregion

                    #region Stability

                    // Details stability mirrors the summary: the placeholder, the description for
                    // kodja "97", or an image for "1" to "3". Failures are only logged.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("stability"))
                        {
                            StabilityReszletekContent.Children.Clear();
                            StabilityReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else if (kodja == "97")
                        {
                            StabilityReszletekImage.IsVisible = false;
                            StabilityReszletekDescription.IsVisible = true;
                        }
                        else
                        {
                            // As in the summary, a null index is replaced by "" in the report data
                            // and shows the description.
                            if (res.stability.index == null)
                            {
                                res.stability.index = "";
                            }
                            switch (res.stability.index)
                            {
                                case "1":
                                    StabilityReszletekImage.Source = ImageSource.FromResource("Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage1, typeof(App).GetTypeInfo().Assembly);
                                    break;
                                case "2":
                                    StabilityReszletekImage.Source = ImageSource.FromResource("Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage2, typeof(App).GetTypeInfo().Assembly);
                                    break;
                                case "3":
                                    StabilityReszletekImage.Source = ImageSource.FromResource("Melleno.Images.StabilMunkaadoIndex." + AppResources.StabilityImage3, typeof(App).GetTypeInfo().Assembly);
                                    break;
                                default:
                                    StabilityReszletekImage.IsVisible = false;
                                    StabilityReszletekDescription.IsVisible = true;
                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                    }
                    #endregion

                    #region ExportIndex

                    // Details export index. A failure here is only logged.
                    try
                    {
                        // The descriptions are assigned first and hidden when the placeholder is
                        // used, as in the ESG details. The rest mirrors the export summary,
                        // including the 0 to 100 rule and the choice of image by language.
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
                            int export;
                            // "42" fills the gauge and number with 42. An out-of-range or
                            // unparsable value shows the N/A panel and "N.A.", and the scale
                            // captions are still set whenever an index string exists.
                            if (int.TryParse(res.exportkepessegi.index, out export))
                            {
                                if (export >= 0 && export <= 100)
                                {
                                    
                                    if (SharedPreferences.ProgramLanguage == ProgramLanguages.HungarianLanguage)
                                    {
                                        ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_mutato.png", typeof(App).GetTypeInfo().Assembly);
                                    }
                                    else
                                    {
                                        ExportIndexImageDetails.Source = ImageSource.FromResource("Melleno.Images.export_index.png", typeof(App).GetTypeInfo().Assembly);
                                    }
                                    ExportIndexGaugePointerDetails.Value = export;
                                    ExportIndexNumberDetails.Text = export.ToString();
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
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                    }
                    #endregion

                    #region Poz neg

                    // Positive and negative events in the details. A failure hides
                    // PozitivNegativReszletekLayout.
                    try
                    {
                        // Without the pozneg right, all five event groups are replaced by one
                        // placeholder.
                        if (res.nincsjog != null && res.nincsjog.Contains("pozneg"))
                        {
                            PozNegReszletekContent.Children.Clear();
                            PozNegReszletekContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            #region Hatályos pozitív

                            // Each string becomes a chip: a padded StackLayout added to the flex
                            // container, holding an SfBorder with corner radius 7 whose border and
                            // background share one colour. The border holds a StackLayout with
                            // margins and a centred white label in LabelNormalStyle at size 15.
                            if (res.pozneg.pozitiv_hatalyos != null && res.pozneg.pozitiv_hatalyos.Count > 0)
                            {
                                foreach (var item in res.pozneg.pozitiv_hatalyos)
                                {
                                    StackLayout stackLayout = new StackLayout
                                    {
                                        Padding = new Thickness(5)
                                    };
                                    HatalyosPozitivFlex.Children.Add(stackLayout);
                                    SfBorder sfBorder = new SfBorder()
                                    {
                                        BorderColor = Color.FromHex("668f36"),
                                        BackgroundColor = Color.FromHex("668f36"),
                                        BorderWidth = 0,
                                        CornerRadius = 7
                                    };
                                    stackLayout.Children.Add(sfBorder);
                                    StackLayout stackLayout2 = new StackLayout()
                                    {
                                        Margin = new Thickness(10, 5, 10, 5)
                                    };
                                    sfBorder.Content = stackLayout2;
                                    Label label = new Label
                                    {
                                        Text = item,
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        FontSize = 15,
                                        TextColor = Color.White,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand
                                    };
                                    stackLayout2.Children.Add(label);
                                }
                            }
                            else
                            {
                                // An empty or null list shows the matching "none" label instead of
                                // chips.
                                HatalyosPozitivNincs.IsVisible = true;
                            }

                            #endregion

                            #region 24 hónapon belüli pozitív

                            // The positives that the region header marks as within 24 months use
                            // the same chip structure, with their own fill colour.
                            if (res.pozneg.pozitiv_ketev != null && res.pozneg.pozitiv_ketev.Count > 0)
                            {
                                foreach (var item in res.pozneg.pozitiv_ketev)
                                {
                                    StackLayout stackLayout = new StackLayout
                                    {
                                        Padding = new Thickness(5)
                                    };
                                    KetevPozitivFlex.Children.Add(stackLayout);
                                    SfBorder sfBorder = new SfBorder()
                                    {
                                        BorderColor = Color.FromHex("8bc34a"),
                                        BackgroundColor = Color.FromHex("8bc34a"),
                                        BorderWidth = 0,
                                        CornerRadius = 7
                                    };
                                    stackLayout.Children.Add(sfBorder);
                                    StackLayout stackLayout2 = new StackLayout()
                                    {
                                        Margin = new Thickness(10, 5, 10, 5)
                                    };
                                    sfBorder.Content = stackLayout2;
                                    Label label = new Label
                                    {
                                        Text = item,
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        FontSize = 15,
                                        TextColor = Color.White,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand
                                    };
                                    stackLayout2.Children.Add(label);
                                }
                            }
                            else
                            {
                                KetevPozitivNincs.IsVisible = true;
                            }

                            #endregion

                            #region Hatályos negatív

                            // Current negatives use the same chip structure with their own fill
                            // colour; an empty or null list shows HatalyosNegativNincs.
                            if (res.pozneg.negativ_hatalyos != null && res.pozneg.negativ_hatalyos.Count > 0)
                            {
                                foreach (var item in res.pozneg.negativ_hatalyos)
                                {
                                    StackLayout stackLayout = new StackLayout
                                    {
                                        Padding = new Thickness(5)
                                    };
                                    HatalyosNegativFlex.Children.Add(stackLayout);
                                    SfBorder sfBorder = new SfBorder()
                                    {
                                        BorderColor = Color.FromHex("ec1b23"),
                                        BackgroundColor = Color.FromHex("ec1b23"),
                                        BorderWidth = 0,
                                        CornerRadius = 7
                                    };
                                    stackLayout.Children.Add(sfBorder);
                                    StackLayout stackLayout2 = new StackLayout()
                                    {
                                        Margin = new Thickness(10, 5, 10, 5)
                                    };
                                    sfBorder.Content = stackLayout2;
                                    Label label = new Label
                                    {
                                        Text = item,
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        FontSize = 15,
                                        TextColor = Color.White,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand
                                    };
                                    stackLayout2.Children.Add(label);
                                }
                            }
                            else
                            {
                                HatalyosNegativNincs.IsVisible = true;
                            }

                            #endregion

                            #region 24 hónapon belüli negatív

                            // The negatives within 24 months use the same chip structure with
                            // their own fill colour; an empty or null list shows
                            // KetevNegativNincs.
                            if (res.pozneg.negativ_ketev != null && res.pozneg.negativ_ketev.Count > 0)
                            {
                                foreach (var item in res.pozneg.negativ_ketev)
                                {
                                    StackLayout stackLayout = new StackLayout
                                    {
                                        Padding = new Thickness(5)
                                    };
                                    KetevNegativFlex.Children.Add(stackLayout);
                                    SfBorder sfBorder = new SfBorder()
                                    {
                                        BorderColor = Color.FromHex("fbc02b"),
                                        BackgroundColor = Color.FromHex("fbc02b"),
                                        BorderWidth = 0,
                                        CornerRadius = 7
                                    };
                                    stackLayout.Children.Add(sfBorder);
                                    StackLayout stackLayout2 = new StackLayout()
                                    {
                                        Margin = new Thickness(10, 5, 10, 5)
                                    };
                                    sfBorder.Content = stackLayout2;
                                    Label label = new Label
                                    {
                                        Text = item,
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        FontSize = 15,
                                        TextColor = Color.White,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand
                                    };
                                    stackLayout2.Children.Add(label);
                                }
                            }
                            else
                            {
                                KetevNegativNincs.IsVisible = true;
                            }

                            #endregion

                            #region Egyéb esemény pozitív

                            // Other events use a white chip and set no TextColor, so their label
                            // keeps the colour given by LabelNormalStyle.
                            if (res.pozneg.egyeb_ketev != null && res.pozneg.egyeb_ketev.Count > 0)
                            {
                                foreach (var item in res.pozneg.egyeb_ketev)
                                {
                                    StackLayout stackLayout = new StackLayout
                                    {
                                        Padding = new Thickness(5)
                                    };
                                    KetevEgyebFlex.Children.Add(stackLayout);
                                    SfBorder sfBorder = new SfBorder()
                                    {
                                        BorderColor = Color.White,
                                        BackgroundColor = Color.White,
                                        BorderWidth = 0,
                                        CornerRadius = 7
                                    };
                                    stackLayout.Children.Add(sfBorder);
                                    StackLayout stackLayout2 = new StackLayout()
                                    {
                                        Margin = new Thickness(10, 5, 10, 5)
                                    };
                                    sfBorder.Content = stackLayout2;
                                    Label label = new Label
                                    {
                                        Text = item,
                                        Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                        FontSize = 15,
                                        HorizontalTextAlignment = TextAlignment.Center,
                                        VerticalTextAlignment = TextAlignment.Center,
                                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                                        VerticalOptions = LayoutOptions.CenterAndExpand
                                    };
                                    stackLayout2.Children.Add(label);
                                }
                            }
                            else
                            {
                                KetevEgyebNincs.IsVisible = true;
                            }
                            #endregion

                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                        PozitivNegativReszletekLayout.IsVisible = false;
                    }
                    #endregion

                    #region VegsoTulajdonosok

                    // Ultimate owners, in two tables whose rows are separated by the tablazat
                    // value 1 or 2. A failure is only logged.
                    try
                    {
                        if (res.nincsjog != null && res.nincsjog.Contains("vtulaj"))
                        {
                            VegsoTulajdonosokContent.Children.Clear();
                            VegsoTulajdonosokContent.Children.Add(new RiportPremium(_dependencyContainer));
                        }
                        else
                        {
                            // The heading is built in code as a formatted label: the localized
                            // header text followed by a superscript marker span, both in
                            // SpanPageHeadingStyle. It is added to the header container at this
                            // point, before the data is checked, so the heading appears even when
                            // there are no rows.
                            Label vtulajListHeading = new Label()
                            {
                                VerticalTextAlignment = TextAlignment.Start,
                                Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                                Margin = new Thickness(0, 0, 0, 0),
                                FormattedText = new FormattedString()
                                {
                                    Spans =
                                    {
                                        new Span()
                                        {
                                            Text = AppResources.VtulajV1Header,
                                            Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"]
                                        },
                                        new Span()
                                        {
                                            Text = " ᵛ¹",
                                            Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"]
                                        }
                                    }
                                }
                            };
                            VegsoTulajdonosokListHeader.Children.Add(vtulajListHeading);
                            if (res.vtulaj != null && res.vtulaj.Count > 0)
                            {
                                // Only rows with tablazat 1 are taken, at most ten of them. Each
                                // is passed to AddVtulajElem, and res.vtulajIndex is incremented
                                // once per added row. More than ten filtered rows reveal the
                                // load-more button; for example, 14 such rows add 10 and show the
                                // button.
                                var vtulajList = res.vtulaj.Where(i => i.tablazat == 1).ToList();
                                foreach (var item in vtulajList.GetRange(0, Math.Min(10, vtulajList.Count)))
                                {
                                    if (item.tablazat == 1)
                                    {
                                        AddVtulajElem(item);
                                        res.vtulajIndex++;
                                    }

                                }
                                // The template and items source are set after the rows have been
                                // handed to AddVtulajElem, binding VegsoTulajdonosokList to
                                // VtulajItemSource.
                                BindableLayout.SetItemTemplate(VegsoTulajdonosokList, new DataTemplate(() => new UltimateOwnerItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate()));
                                BindableLayout.SetItemsSource(VegsoTulajdonosokList, VtulajItemSource);

                                if (vtulajList.Count > 10)
                                {
                                    LoadMoreVegsoTulajdonosokListButton.IsVisible = true;
                                }


                            }

                            // A non-empty vtulaj_text_1_nincs is added as a footer label. This
                            // line reads res.techinfo without a null check, so a null techinfo
                            // ends the block through the outer catch, which only logs.
                            if (res.techinfo.vtulaj_text_1_nincs != null && res.techinfo.vtulaj_text_1_nincs != "")
                            {
                                Label vtulajFooterHeader1 = new Label()
                                {
                                    Text = res.techinfo.vtulaj_text_1_nincs,
                                    Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                    VerticalTextAlignment = TextAlignment.Center,
                                    Margin = new Thickness(0, 0, 0, 0),
                                    LineHeight = 1
                                };
                                VegsoTulajdonosokListFooter.Children.Add(vtulajFooterHeader1);
                            }

                            #region V2

                            // Second table: the same steps using tablazat 2, AddVtulajElem2,
                            // vtulajIndex2 and VtulajItemSource2, with a heading margin of 10
                            // above it.
                            Label vtulajListHeading2 = new Label()
                            {
                                VerticalTextAlignment = TextAlignment.Start,
                                Style = (Style)Application.Current.Resources["LabelPageHeadingStyle"],
                                Margin = new Thickness(0, 10, 0, 0),
                                FormattedText = new FormattedString()
                                {
                                    Spans =
                                    {
                                        new Span()
                                        {
                                            Text = AppResources.VtulajV2Header,
                                            Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"]
                                        },

                                        new Span()
                                        {
                                            Text = " ᵛ²",
                                            Style = (Style)Application.Current.Resources["SpanPageHeadingStyle"]
                                        }
                                    }
                                }
                            };
                            VegsoTulajdonosokListHeader2.Children.Add(vtulajListHeading2);
                            if (res.vtulaj != null && res.vtulaj.Count > 0)
                            {
                                var vtulajList2 = res.vtulaj.Where(i => i.tablazat == 2).ToList();
                                foreach (var item in vtulajList2.GetRange(0, Math.Min(10, vtulajList2.Count)))
                                {
                                    if (item.tablazat == 2)
                                    {
                                        AddVtulajElem2(item);
                                        res.vtulajIndex2++;
                                    }

                                }
                                // The factory for the second table's template sets only root,
                                // unlike the first table's factory, which also passes
                                // parentValues.
                                BindableLayout.SetItemTemplate(VegsoTulajdonosokList2, new DataTemplate(() => new SecondUltimateOwnerItemTemplate { root = this }.LoadDataTemplate()));
                                BindableLayout.SetItemsSource(VegsoTulajdonosokList2, VtulajItemSource2);

                                if (vtulajList2.Count > 10)
                                {
                                    LoadMoreVegsoTulajdonosokListButton2.IsVisible = true;
                                }


                            }

                            // The second footer text follows the same rule as the first: it is
                            // added only when it is non-empty, and it also reads techinfo without
                            // a null check.
                            if (res.techinfo.vtulaj_text_2_nincs != null && res.techinfo.vtulaj_text_2_nincs != "")
                            {
                                Label vtulajFooterHeader2 = new Label()
                                {
                                    Text = res.techinfo.vtulaj_text_2_nincs,
                                    Style = (Style)Application.Current.Resources["LabelNormalStyle"],
                                    VerticalTextAlignment = TextAlignment.Center,
                                    Margin = new Thickness(0, 0, 0, 0),
                                    LineHeight = 1
                                };
                                VegsoTulajdonosokListFooter2.Children.Add(vtulajFooterHeader2);
                            }

                            #endregion

                            #region VtulajDescription

                            // The explanatory texts run in their own try, whose catch discards any
                            // exception. When vtulaj is null both texts are hidden; otherwise each
                            // one shows its techinfo text, or is hidden when that text is empty.
                            try
                            {
                                if (res.vtulaj != null)
                                {
                                    if (res.techinfo != null && res.techinfo.vtulaj_text_1 != null && res.techinfo.vtulaj_text_1 != "")
                                    {
                                        VtulajDescriptionV1Span.Text = res.techinfo.vtulaj_text_1;
                                    }
                                    else
                                    {
                                        VtulajDescriptionV1.IsVisible = false;
                                    }
                                    if (res.techinfo != null && res.techinfo.vtulaj_text_2 != null && res.techinfo.vtulaj_text_2 != "")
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
                            catch (Exception ex) { }
                            #endregion
                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);

                    }
                    #endregion

                    #region "OTHERS

                    // Technical footer: a no-data notice, the ultimate-owner description spans,
                    // the generation timestamp and the logo. A failure is only logged.
                    try
                    {
                        if (res.techinfo != null)
                        {
                            // The no-data notice is shown only when ceg_nincs_adat has text.
                            // Otherwise its visibility is left as XAML defines it.
                            if (res.techinfo != null && res.techinfo.ceg_nincs_adat != null && res.techinfo.ceg_nincs_adat != "")
                            {
                                Ceg_nincs_adat_Label.IsVisible = true;
                                Ceg_nincs_adat_Label.Text = res.techinfo.ceg_nincs_adat;
                            }


                            // Each ultimate-owner description span is filled when its text is
                            // present, and its parent is hidden otherwise.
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
                            #region Tech

                            // The timestamp is the device's local time at the moment of filling,
                            // formatted by hand with D2 zero padding. A month of 3 prints "03",
                            // and a time of 9:05:03 prints "09:05:03".
                            DateTime dateTime = DateTime.Now;
                            TechDate.Text = dateTime.Year + "-" + dateTime.Month.ToString("D2") + "-" + dateTime.Day.ToString("D2");
                            TechTime.Text = dateTime.Hour.ToString("D2") + ":" + dateTime.Minute.ToString("D2") + ":" + dateTime.Second.ToString("D2");

                            // The logo's resource name itself comes from AppResources, so it can
                            // differ by language.
                            GalralorLogo.Source = ImageSource.FromResource(AppResources.galralor200, typeof(App).GetTypeInfo().Assembly);

                            #endregion

                        }
                        else
                        {
                            // Without techinfo, both description spans are hidden, but the
                            // timestamp and logo are still set exactly as in the branch above.
                            TechInfoDescriptionVtulajV1.IsVisible = false;
                            TechInfoDescriptionVtulajV2.IsVisible = false;
                            #region Tech

                            DateTime dateTime = DateTime.Now;
                            TechDate.Text = dateTime.Year + "-" + dateTime.Month.ToString("D2") + "-" + dateTime.Day.ToString("D2");
                            TechTime.Text = dateTime.Hour.ToString("D2") + ":" + dateTime.Minute.ToString("D2") + ":" + dateTime.Second.ToString("D2");

                            GalralorLogo.Source = ImageSource.FromResource(AppResources.galralor200, typeof(App).GetTypeInfo().Assembly);

                            #endregion

                        }
                    }
                    catch (Exception ex)
                    {
                        _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
                    }
                    #endregion

                    #endregion

                    // These lines are reached after all sections have run, whether or not
                    // individual sections failed. The indicator stops, MainContent becomes
                    // visible, and its opacity is animated to 1 over 250 milliseconds.
                    ActivityIndicator.IsRunning = false;
                    ActivityIndicator.IsVisible = false;
                    MainContent.IsVisible = true;
                    await MainContent.FadeTo(1, 250);

                }
            }
            catch (Exception ex)
            {
                // Only exceptions that escape every section handler reach this point. They are
                // logged, and the closing lines above are skipped.
                _dependencyContainer.LoggerClass.LogError("Id: " + Id + Environment.NewLine + ex.StackTrace);
            }
        }
        #endregion
    }
}
