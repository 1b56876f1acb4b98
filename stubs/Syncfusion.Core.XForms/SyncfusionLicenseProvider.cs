// Stands in for Syncfusion.Licensing.SyncfusionLicenseProvider: registration always refuses the
// key and records that the licence is not valid.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static bool IsLicenseValid { get; private set; }

        public static string Message { get; private set; }

        public static void RegisterLicense(string licenseKey)
        {
            IsLicenseValid = false;
            Message = "The license key is not valid.";
        }
    }
}
