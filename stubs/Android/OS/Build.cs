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
        Lollipop = 21,
        M = 23,
        N = 24,
        P = 28,
        Q = 29,
        R = 30,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }
}
