/*
 * Returns false when running on iOS and true on every other runtime platform, for use as a
 * visibility flag.
 */
using Xamarin.Forms;

namespace Melleno.Logic.Helpers
{
    public class PremiumHider
    {
        public static bool IsVisible()
        {
            if(Device.RuntimePlatform == Device.iOS)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
