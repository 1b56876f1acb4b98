using Xamarin.Essentials;

namespace Melleno.Models.SharedPreferences
{
    /// <summary>
    /// Settings kept between runs; each property is stored under its own name in the device
    /// preferences (the password in its secure storage).
    /// </summary>
    public static class SharedPreferences
    {
        public static string LastUsedUserName
        {
            get { return Preferences.Get(nameof(LastUsedUserName), ""); }
            set { Preferences.Set(nameof(LastUsedUserName), value); }
        }

        /// <summary>
        /// Kept in the device's secure storage. A password that an earlier version left in the
        /// plain preferences is still read, and is moved when a password is next stored.
        /// </summary>
        public static string LastUsedPassword
        {
            get { return SecureStorage.GetAsync(nameof(LastUsedPassword)).Result ?? Preferences.Get(nameof(LastUsedPassword), ""); }
            set { SecureStorage.SetAsync(nameof(LastUsedPassword), value).Wait(); Preferences.Remove(nameof(LastUsedPassword)); }
        }

        public static bool RememberMe
        {
            get { return Preferences.Get(nameof(RememberMe), false); }
            set { Preferences.Set(nameof(RememberMe), value); }
        }

        /// <summary>
        /// 0 until a language is chosen, then one of the ProgramLanguages values.
        /// </summary>
        public static int ProgramLanguage
        {
            get { return Preferences.Get(nameof(ProgramLanguage), 0); }
            set { Preferences.Set(nameof(ProgramLanguage), value); }
        }

        public static string NewContactNetworkVersion
        {
            get { return Preferences.Get(nameof(NewContactNetworkVersion), ""); }
            set { Preferences.Set(nameof(NewContactNetworkVersion), value); }
        }

        // The products ticked on the premium product list.
        public static bool ProductReport
        {
            get { return Preferences.Get(nameof(ProductReport), false); }
            set { Preferences.Set(nameof(ProductReport), value); }
        }

        public static bool ProductConnectionNetwork
        {
            get { return Preferences.Get(nameof(ProductConnectionNetwork), false); }
            set { Preferences.Set(nameof(ProductConnectionNetwork), value); }
        }

        public static bool ProductCompanyAnalysis
        {
            get { return Preferences.Get(nameof(ProductCompanyAnalysis), false); }
            set { Preferences.Set(nameof(ProductCompanyAnalysis), value); }
        }

        public static bool ProductCertificateOfIncorporation
        {
            get { return Preferences.Get(nameof(ProductCertificateOfIncorporation), false); }
            set { Preferences.Set(nameof(ProductCertificateOfIncorporation), value); }
        }

        public static bool ProductCompanyHistory
        {
            get { return Preferences.Get(nameof(ProductCompanyHistory), false); }
            set { Preferences.Set(nameof(ProductCompanyHistory), value); }
        }

        public static bool ProductBalance
        {
            get { return Preferences.Get(nameof(ProductBalance), false); }
            set { Preferences.Set(nameof(ProductBalance), value); }
        }

        public static bool ProductCompanyInspector
        {
            get { return Preferences.Get(nameof(ProductCompanyInspector), false); }
            set { Preferences.Set(nameof(ProductCompanyInspector), value); }
        }

        public static bool ProductDocumentList
        {
            get { return Preferences.Get(nameof(ProductDocumentList), false); }
            set { Preferences.Set(nameof(ProductDocumentList), value); }
        }

        public static bool ProductTimeline
        {
            get { return Preferences.Get(nameof(ProductTimeline), false); }
            set { Preferences.Set(nameof(ProductTimeline), value); }
        }

        public static bool ProductContact
        {
            get { return Preferences.Get(nameof(ProductContact), false); }
            set { Preferences.Set(nameof(ProductContact), value); }
        }
    }
}
