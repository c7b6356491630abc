// Stand-in for the Tango SDK (an AR device service): this phone has no Tango service installed.
using Android.Content;

namespace Com.Google.Atap.Tangoservice
{
    public class Tango : Java.Lang.Object
    {
        /// <summary>The installed Tango Core's version: none here.</summary>
        public static int GetVersion(Context context) => 0;
    }
}
