/*
 * Reads screen metrics and device identity from platform resources and build properties. Converts
 * between pixels, dp and sp using the display density, and tests the screen layout and specific
 * model strings.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;

namespace Gartatec.Droid.Utils
{
    public static class DeviceUtil
    {
        public static string GetDeviceId()
        {
            return Build.Serial;
        }

        /// <summary>
        /// Values follow the current orientation, so width and height swap when the device rotates.
        /// </summary>
        public static int GetScreenWidth(this Context context)
        {
            return context.Resources.DisplayMetrics.WidthPixels;
        }

        public static int GetScreenHeight(this Context context)
        {
            return context.Resources.DisplayMetrics.HeightPixels;
        }

        /// <summary>
        /// Adding 0.5 before truncation rounds positive values to the nearest integer. For example,
        /// 100 px at density 3 is 33.33, which becomes 33.
        /// </summary>
        public static int Px2Dip(Context context, float pxValue)
        {
            var scale = context.Resources.DisplayMetrics.Density;
            return (int)((pxValue / scale) + 0.5f);
        }

        /// <summary>
        /// For example, 10 dp at density 2.625 gives 26.25, plus 0.5, truncated to 26 px.
        /// </summary>
        public static int Dip2Px(Context context, float dpValue)
        {
            var scale = context.Resources.DisplayMetrics.Density;
            return (int)((dpValue * scale) + 0.5f);
        }

        /// <summary>
        /// ScaledDensity includes the user's font-size setting, so sp results change with that
        /// setting while dp results do not.
        /// </summary>
        public static int Sp2Px(Context context, float spValue)
        {
            var scale = context.Resources.DisplayMetrics.ScaledDensity;
            return (int)((spValue * scale) + 0.5f);
        }

        public static int Px2Sp(Context context, float pxValue)
        {
            var scale = context.Resources.DisplayMetrics.ScaledDensity;
            return (int)((pxValue / scale) + 0.5f);
        }

        public static Android.Content.Res.Orientation GetScreenOrientation(this Activity activity)
        {
            return activity.Resources.Configuration.Orientation;
        }
        
        /// <summary>
        /// Both tests must pass. The size bucket must be large or extra large, and the density must
        /// be one of the listed named buckets. A large screen reporting any other dpi value returns
        /// false.
        /// </summary>
        public static bool IsPad(Context context)
        {
            var screenLayout = context.Resources.Configuration.ScreenLayout;
            if ((screenLayout & ScreenLayout.SizeMask) >= ScreenLayout.SizeLarge)
            {
                DisplayMetrics metrics = context.Resources.DisplayMetrics;
                if (metrics.DensityDpi == DisplayMetricsDensity.Medium
                    || metrics.DensityDpi == DisplayMetricsDensity.High
                    || metrics.DensityDpi == DisplayMetricsDensity.Xhigh
                    || metrics.DensityDpi == DisplayMetricsDensity.Xxhigh
                    || metrics.DensityDpi == DisplayMetricsDensity.Xxxhigh
                    || metrics.DensityDpi == DisplayMetricsDensity.Medium
                    || metrics.DensityDpi == DisplayMetricsDensity.Tv)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Both model and brand must match exactly, case-sensitively.
        /// </summary>
        public static bool IsLenovoPB2_690N()
        {
            string targetModel = "Lenovo PB2-690N";
            string targetBrand = "Lenovo";

            string currentModel = Build.Model;
            string currentBrand = Build.Brand;

            return currentModel.Equals(targetModel) && currentBrand.Equals(targetBrand);
        }

        /// <summary>
        /// Lower-cases both strings and matches substrings, so any model name containing both
        /// fragments passes when the brand contains the expected text.
        /// </summary>
        public static bool IsAsusZenFone()
        {
            string currentModel = Build.Model.ToLower();
            string currentBrand = Build.Brand.ToLower();
            bool isBrand = currentBrand.Contains("asus");
            bool isZenFone = currentModel.Contains("zen") && currentModel.Contains("fone");

            return isZenFone && isBrand;
        }

        /// <summary>
        /// Uses exact, case-sensitive equality on model and brand, like the check above.
        /// </summary>
        public static bool IsProjectTango()
        {
            string targetModel = "Project Tango Tablet Development Kit";
            string targetBrand = "google";

            string currentModel = Build.Model;
            string currentBrand = Build.Brand;

            return currentModel.Equals(targetModel) && currentBrand.Equals(targetBrand);
        }
    }
}
