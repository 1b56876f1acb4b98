/*
 * Data models for the analysis response. AnalysisResponse inherits the report fields of
 * ReportResponse and adds nested section objects and lists, most of which hold only strings, so
 * any parsing is left to whoever reads them. The int fields named with Index sit next to the lists
 * they count against. Being ints, they are 0 on every new object until the view changes them.
 */
using System.Collections.Generic;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Company analysis: the report sections plus the analysis-only ones.
    /// </summary>
    public class AnalysisResponse : ReportResponse
    {
        public Advices advices { get; set; }
        public Adozasadatok adozasadatok { get; set; }
        public Alapinfo alapinfo { get; set; }
        public Antifraud antifraud { get; set; }
        /// <summary>
        /// bankkapcs and kategoriak are lists placed directly on the response, not wrapped in a
        /// section object the way alapinfo is.
        /// </summary>
        public List<BankKapcs> bankkapcs { get; set; }
        public Kapcsolat kapcsolat { get; set; }
        public Kapcsvall kapcsvall { get; set; }
        public PiacKalk piackalk { get; set; }
        public List<Kategoria> kategoriak { get; set; }
    }

    /// <summary>
    /// All eight flags are non-nullable bools, so an absent answer and a false one cannot be told
    /// apart.
    /// </summary>
    public class Advices
    {
        public bool hasSufficientEuCompetitions { get; set; }
        public bool hasSufficientPublicCompetitions { get; set; }
        public bool isAcceptableEsgIndex { get; set; }
        public bool isAcceptableExportIndex { get; set; }
        public bool isAcceptableKereskedelmiHitelkeret { get; set; }
        public bool isAcceptableKockazatClassification { get; set; }
        public bool isAcceptableKockazatijelzo { get; set; }
        public bool isAcceptablePozitivNegativ { get; set; }
    }

    /// <summary>
    /// Values come in pairs: each field ending in Ev goes with the field named without that suffix.
    /// The two sroptennyilvanos pairs are moved into their own objects, which may be null on their
    /// own.
    /// </summary>
    public class Adozasadatok
    {
        public string sajatkepSzemelyiAdoAlanyLetszam { get; set; }
        public string sajatkepSzemelyiAdoAlanyLetszamEv { get; set; }
        public string sajatkepNyilvantarto { get; set; }
        public string sajatkepNyilvantartoEv { get; set; }
        public string jegyzettkepAnyavallalat { get; set; }
        public string jegyzettkepAnyavallalatEv { get; set; }
        public string jegyzettkepAnyavallalatLetszam { get; set; }
        public string jegyzettkepAnyavallalatLetszamEv { get; set; }
        public SroptennyilvanosAdat sroptennyilvanosAdat { get; set; }
        public SroptennyilvanosletszamAdat sroptennyilvanosletszamAdat { get; set; }
    }

    public class SroptennyilvanosAdat
    {
        public string sroptennyilvanos { get; set; }
        public string sroptennyilvanosEv { get; set; }
    }

    public class SroptennyilvanosletszamAdat
    {
        public string sroptennyilvanosAlanyLetszam { get; set; }
        public string sroptennyilvanosAlanyLetszamDatum { get; set; }
    }

    /// <summary>
    /// The index fields are not sent: the view keeps in them how many items it shows.
    /// </summary>
    public class Alapinfo
    {
        public string allapotinfo { get; set; }
        public List<string> minositesek { get; set; }
        /// <summary>
        /// Goes with minositesek above it and starts at 0.
        /// </summary>
        public int certificationIndex { get; set; }
        public Palyazatok palyazatok { get; set; }
        public List<AdozasInfo> adozas_info { get; set; }
        /// <summary>
        /// Goes with adozas_info above it and starts at 0.
        /// </summary>
        public int adozas_infoIndex { get; set; }
        public AlapinfoEgyebInfo egyeb_info { get; set; }
        public Hitelesadatok hitelesadatok { get; set; }
        public Vallalkozasnev vallalkozasnev { get; set; }
        public string vallalkozasosztaly { get; set; }
        public string szekhely { get; set; }
        public string vallalkozasadatok { get; set; }
        public string letszamkategoria { get; set; }
        public string cegalapitas { get; set; }
    }

    public class AdozasInfo
    {
        public string bejaltipusnev { get; set; }
        public string kozzeteteldatum { get; set; }
    }

    public class AlapinfoEgyebInfo
    {
        public List<Jovedeki> jovedeki { get; set; }
        /// <summary>
        /// Goes with jovedeki above it and starts at 0.
        /// </summary>
        public int jovedekiIndex { get; set; }
        public string vezetoazonosito { get; set; }
        public string meghozatal_arany { get; set; }
        public string ESRA_adosszesen_1000EUR_felett_szazalek { get; set; }
        public string ESRA_nemzetOSszP_1000EUR_felett_szazalek { get; set; }
        public string GDPtarsadalmiHatekonysaga_1000EUR_felett_szazalek { get; set; }
        public string foglalkoztatottak_arany { get; set; }
        public string foglalkoztatottak_szam { get; set; }
        /// <summary>
        /// These three are strings, but TranslationStrings.PriceQualityMessage takes doubles and
        /// treats -110 as no value, so they have to be converted to double before that call.
        /// </summary>
        public string hatekonysagi_mutatok_relativ_JM1 { get; set; }
        public string hatekonysagi_mutatok_relativ_JM2 { get; set; }
        public string hatekonysagi_mutatok_relativ_JM3 { get; set; }
    }

    public class Vallalkozasnev
    {
        public string name { get; set; }
    }

    public class Hitelesadatok
    {
        public bool hasData { get; set; }
        /// <summary>
        /// In nations, regions and counties alike, names and years only pair up when both lists
        /// have the same length; nothing here enforces it.
        /// </summary>
        public HitelesNevek nations { get; set; }
        public HitelesNevek regions { get; set; }
        public HitelesNevek counties { get; set; }
        public HitelesLetszam letszam { get; set; }
        public HitelesTulajdon tulajdon { get; set; }
        public CegjegyzesreJogosultak cegjegyzesreJogosultak { get; set; }
        /// <summary>
        /// This counter sits on Hitelesadatok itself, not inside the CegjegyzesreJogosultak wrapper
        /// whose list it counts against.
        /// </summary>
        public int CegjegyzesreJogosultIndex { get; set; }
    }

    /// <summary>
    /// Names with the year each belongs to, at the same position.
    /// </summary>
    public class HitelesNevek
    {
        public List<string> names { get; set; }
        public List<string> years { get; set; }
    }

    public class HitelesLetszam
    {
        public string szazalek { get; set; }
        public string kategoria { get; set; }
        public string datum { get; set; }
    }

    public class HitelesTulajdon
    {
        public HitelesTulajdonosok tulajdonosok { get; set; }
        /// <summary>
        /// Each list in HitelesTulajdon has its own counter right after it: TulajdonosokIndex
        /// follows tulajdonosok, VtulajIndex follows vtulaj, and VtulajIndex2 follows vtulaj2,
        /// although both vtulaj lists share one element type.
        /// </summary>
        public int TulajdonosokIndex { get; set; }
        public List<HitelesVtulaj> vtulaj { get; set; }
        public int VtulajIndex { get; set; }
        public List<HitelesVtulaj> vtulaj2 { get; set; }
        public int VtulajIndex2 { get; set; }
    }

    public class HitelesTulajdonosok
    {
        public string jegyzettTokeArany { get; set; }
        public string fennallasIdoszaka { get; set; }
        public string viselkedesiKodex { get; set; }
        public string kapcsolatiRendszer { get; set; }
        public string beszerzesForrasa { get; set; }
        public string keszitesIdopont { get; set; }
        public string kepviseloMegbizasa { get; set; }
        public string szavazatiArany { get; set; }
        /// <summary>
        /// The owner list is nested one level down, so it is reached as
        /// tulajdon.tulajdonosok.tulajdonosok.
        /// </summary>
        public List<Tulajdonosok> tulajdonosok { get; set; }
    }

    /// <summary>
    /// One owner, shown both as an owner row and as a closed-company owner row, so it carries the
    /// fields of both.
    /// </summary>
    public class Tulajdonosok : Tulajdonos
    {
        public string cim { get; set; }
        public string befolyas { get; set; }
    }

    public class HitelesVtulaj
    {
        public string adoazonosito { get; set; }
        public string szekhely { get; set; }
        public string statusz { get; set; }
    }

    public class CegjegyzesreJogosultak
    {
        /// <summary>
        /// A wrapper whose only member has the same name, so the full path is
        /// hitelesadatok.cegjegyzesreJogosultak.cegjegyzesreJogosultak.
        /// </summary>
        public List<CegjegyzesreJogosult> cegjegyzesreJogosultak { get; set; }
    }

    public class CegjegyzesreJogosult
    {
        public string engedelyAzonosito { get; set; }
        public string nev { get; set; }
        public string poszt { get; set; }
    }

    public class Antifraud
    {
        /// <summary>
        /// Two separate string lists and one declaration string; any of the three may be null by
        /// itself.
        /// </summary>
        public List<string> advice { get; set; }
        public List<string> alerts { get; set; }
        public string declaration { get; set; }
    }

    /// <summary>
    /// A bank account of the company.
    /// </summary>
    public class BankKapcs
    {
        public string szamlaszam { get; set; }
        public string fiokinfo { get; set; }
        public string egyeb_info { get; set; }
    }
}
