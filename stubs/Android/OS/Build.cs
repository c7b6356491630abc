// Stand-in for the Android host: Build, what the stand-in phone says it is (a current Android version).
namespace Android.OS
{
    public static class Build
    {
        public static string Brand => "Gartatec";
        public static string Manufacturer => "Gartatec";
        public static string Model => "Host";
        public static string Device => "host";
        public static string Product => "host";
        public static string Serial => "unknown";
        public static string Fingerprint => "gartatec/host/host:14/HOST/1:user/release-keys";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;
            public static string Release => "14";
            public static string Incremental => "1";
        }
    }

    public enum BuildVersionCodes
    {
        Base = 1,
        Kitkat = 19,
        Lollipop = 21,
        LollipopMr1 = 22,
        M = 23,
        N = 24,
        NMr1 = 25,
        O = 26,
        OMr1 = 27,
        P = 28,
        Q = 29,
        R = 30,
        S = 31,
        SV2 = 32,
        Tiramisu = 33,
        UpsideDownCake = 34,
    }
}
