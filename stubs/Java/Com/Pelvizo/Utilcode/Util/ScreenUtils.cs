// Stand-in for the utility library's com.pelvizo.utilcode.util.ScreenUtils (reached through the 003 binding): the
// host's screen, as the app's resources give its display metrics.
using Android.Util;
using Java.Interop;

namespace JavaSide.Pelvizo.Utilcode
{
    [JniTypeSignature("com/pelvizo/utilcode/util/ScreenUtils")]
    public static class ScreenUtils
    {
        static DisplayMetrics Metrics => (Android.App.ActivityThread.Application?.Resources ?? Android.Content.Res.Resources.System).DisplayMetrics;

        public static int ScreenWidth => Metrics.WidthPixels;

        public static int ScreenHeight => Metrics.HeightPixels;

        public static float ScreenDensity => Metrics.Density;
    }
}
