namespace Melleno.Logic.Helpers
{
    /// <summary>
    /// Fixed values shared by the pages and the API client: the version sent with every request,
    /// the search page sizes and the diagram heights.
    /// </summary>
    public static class Constants
    {
        public const string AppVersion = "1.0.0";
        /// <summary>
        /// The same version as a number, for the message requests.
        /// </summary>
        public const int AppVersionInt = 100;

        /// <summary>
        /// Result count of a premium company quick search.
        /// </summary>
        public const int CompanySearchMaxCount = 100;
        /// <summary>
        /// Page size of a premium person search.
        /// </summary>
        public const int PersonSearchMaxCount = 20;
        /// <summary>
        /// Result count of every search made without premium rights.
        /// </summary>
        public const int MaxLightClientNumber = 10;
        public const int MaxSavedCompanies = 50;

        /// <summary>
        /// Default contact-network limits sent as dismissover and omitaddressconnectionsover; the
        /// server answers with a popup when a network is larger.
        /// </summary>
        public const int Dismissover = 100;
        public const int Omitaddressconnectionsover = 50;

        public const double NormalDiagramHeight = 300;
        public const double DiagramOffset = 50;
    }
}
