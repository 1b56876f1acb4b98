using System;

namespace Melleno.Models.ViewModels
{
    /// <summary>
    /// The contact-network settings chosen on Kapcsolati_halo_settings. CompanyPage and PersonPage
    /// turn them into a ContactNetworkRequest; the two relationship flags together give its
    /// validity.
    /// </summary>
    public class Kapcsolati_halo_SettingsViewModel : ICloneable
    {
        public int? YearBack { get; set; }
        public string PeriodDate { get; set; }
        public bool PredecessorSuccessor { get; set; } = true;
        public bool EligibleForRegistration { get; set; } = true;
        public bool Owner { get; set; } = true;
        public bool HideCompaniesRemoved { get; set; }
        public bool AdditionalInformation { get; set; }
        public bool AddressRelationshipNetwork { get; set; }
        public bool VTShownSeparately { get; set; }
        public bool AlsoKnownAsHouseNumber { get; set; }
        public bool InvalidRelationships { get; set; }
        public bool ObsoleteRelationships { get; set; }

        /// <summary>
        /// Names this combination of settings for the cache file names, e.g. "__1110000000" for
        /// the defaults.
        /// </summary>
        public string GetName()
        {
            return YearBack + "_" + PeriodDate + "_"
                + (PredecessorSuccessor ? "1" : "0")
                + (EligibleForRegistration ? "1" : "0")
                + (Owner ? "1" : "0")
                + (HideCompaniesRemoved ? "1" : "0")
                + (AdditionalInformation ? "1" : "0")
                + (AddressRelationshipNetwork ? "1" : "0")
                + (VTShownSeparately ? "1" : "0")
                + (AlsoKnownAsHouseNumber ? "1" : "0")
                + (InvalidRelationships ? "1" : "0")
                + (ObsoleteRelationships ? "1" : "0");
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
