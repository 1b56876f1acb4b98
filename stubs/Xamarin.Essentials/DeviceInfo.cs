// Stand-in for Xamarin.Essentials.DeviceInfo, Connectivity and NetworkAccess: the device's
// operating system version and its network, which reaches the internet.
namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string VersionString => "10";
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        Internet
    }
}
