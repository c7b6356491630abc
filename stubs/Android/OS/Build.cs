// Stand-in for the Android host: Build, what the stand-in phone says it is (a current Android version).
namespace Android.OS
{
    public static class Build
    {
        public static string Brand => "Gartatec";
        public static string Model => "Host";
        public static string Serial => "unknown";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
            public static string Release => "14";
        }
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        Q = 29,
        UpsideDownCake = 34,
    }
}
