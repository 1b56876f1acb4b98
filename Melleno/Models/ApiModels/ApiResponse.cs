/*
 * Defines ApiResponse<T>, which every IGalralorApiClient task resolves to, and the enums the API
 * models use. Enums marked with Newtonsoft's StringEnumConverter are written and read as their
 * EnumMember strings, not as member names or numbers. The rest carry no converter of their own, so
 * their JSON form depends on the serializer settings in use.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// The class constraint lets Response be null, while WasSuccessful and HttpStatusCode describe
    /// the outcome as separate properties.
    /// </summary>
    public class ApiResponse<T> where T : class
    {
        public T Response { get; set; }
        public bool WasSuccessful { get; set; }
        public System.Net.HttpStatusCode HttpStatusCode { get; set; }
    }

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum Risk
    {
        [EnumMember(Value = "A")]
        A,
        [EnumMember(Value = "B")]
        B,
        [EnumMember(Value = "C")]
        C,
        [EnumMember(Value = "D")]
        D,
        /// <summary>
        /// na is read and written as the text n.a., so the member name itself never appears in JSON
        /// for this value.
        /// </summary>
        [EnumMember(Value = "n.a.")]
        na
    }

    public enum Coloring
    {
        alap,
        zold,
        sarga,
        piros,
        szurke
    }

    public enum Validity
    {
        valid,
        invalid,
        deprecated
    }

    public enum Negativitas
    {
        pozitiv,
        negativ,
        semleges
    }

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]

    public enum ValtozasEnum
    {
        [EnumMember(Value = "+")]
        Positive = '+',

        [EnumMember(Value = "-")]
        Negative = '-',

        [EnumMember(Value = "*")]
        NoChange = '*'
    }

    public enum Align
    {
        left,
        center,
        right
    }

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum TaxNumberState
    {
        [EnumMember(Value = "")]
        empty,
        [EnumMember(Value = "ervenyes")]
        ervenyes,
        [EnumMember(Value = "felfuggesztett")]
        felfuggesztett,
        [EnumMember(Value = "torolt")]
        torolt,
        [EnumMember(Value = "hianyzo")]
        hianyzo
    }

    /// <summary>
    /// The nineteen members are numbered 0 to 18 by position. With no converter attribute,
    /// inserting or reordering a member shifts the numbers of those after it wherever the numeric
    /// value is used.
    /// </summary>
    public enum Rights
    {
        KapcsHalo,
        KapcsHaloUgyfInfo,
        KapcsHaloCimHalo,
        KapcsHaloVallHalo,
        IdoVonal,
        IdoVonalPoz,
        IdoVonalNeg,
        IdoVonalTul,
        IdoVonalPenz,
        IdoVonalEOKR,
        CegElemzes,
        CegTortenet,
        CegKivonat,
        MerlegTar,
        KapcsolatAdatlap,
        SzemelyesKapcsHalo,
        Cegellenorzo,
        CegRiport,
        Iratjegyzek
    }
    public enum ServiceRights
    {
        kockazati_besorolas,
        kockazati_index,
        penzugy_tendencia,
        penzugy_tablazat,
        kerhitel,
        arbevaee,
        sjtoke,
        letszam,
        tulajvez_befolyas,
        tulajvez_gyujtzrt,
        pozneg,
        vtulaj
    }
    public enum HistoryOrder
    {
        sub,
        def,
        text
    }

    public enum LinkType
    {
        company,
        person,
        address,
        web,
        email
    }
    public enum PmEnum
    {
        Likvid,
        LGyRata,
        ArbANyer,
        VagyANyer,
        JovEszk,
        EszkFSeb,
        KltFSeb,
        KovFSeb,
        Adossag,
        Bonitas,
        TokeAttet,
        NfTokeAr
    }

    public enum Show
    {
        once,
        always,
        opt_out,
        never
    }
    public enum MessageType
    {
        marketing,
        gct,
        techinfo,
        watcher,
        complist,
        perslist,
        newsletter
    }

    public enum Os
    {
        android,
        ios
    }
    public enum Status
    {
        success,
        error,
        warning
    }
    public enum DataType
    {
        none,
        ownershipPercentages,
        publicationDate
    }

    public enum GraphType
    {
        letszamgraph,
        arbevgraph,
        tokegraph,
        cegkornygraph,
        arbevk,
        tokek,
        pmutatok,
        penz
    }

    public enum CompanyRegisterType
    {
        cc,
        ck,
        ps,
        es
    }
}
