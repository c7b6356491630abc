/*
 * Opens a URL in an app that handles ACTION_VIEW for it. NewTask lets a non-activity context, such
 * as the application, start it.
 */
using Android.Content;
using Android.Net;

namespace Gartatec.Droid.Utils
{
    public static class WebHelper
    {
        public static void OpenUrl(Context context, string url)
        {
            var uri = Uri.Parse(url);
            var intent = new Intent(Intent.ActionView, uri);
            intent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
        }
    }
}
