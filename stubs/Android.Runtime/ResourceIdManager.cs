// Stand-in for Android.Runtime.ResourceIdManager (Mono.Android), which the Android head's generated
// Resource class calls. Off a phone there are no resource ids to update.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
