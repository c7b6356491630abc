// Stand-in for Android.Runtime: a library's generated Resource class asks it to renumber its ids; the ids here are already final.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
