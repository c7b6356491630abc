/*
 * Opens an email composer addressed to the support address, with the subject and body taken from
 * string resources. The general support body is formatted with the app version, Android SDK level,
 * device model and the cloud client's id; the license body gets only that id.
 */
using Android.Content;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.Content;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.Utils
{
    public static class ShareHelper
    {
        private const string SUPPORT_EMAIL = "support@diagram-app.example";

        public static void SendSupportEmail(Context context)
        {
            var subject = context.GetString(Resource.String.contact_support_title);
            var message = context.GetString(Resource.String.contact_support_message,
                context.GetVersion(), Android.OS.Build.VERSION.SdkInt.ToString(), Android.OS.Build.Model, M2Client.Instance.M2Id);
            SendEmail(context, SUPPORT_EMAIL, subject, message);
        }

        public static void SendLicenseSupportEmail(Context context)
        {
            var subject = context.GetString(Resource.String.purchase_support_title);
            var message = context.GetString(Resource.String.purchase_support_message, M2Client.Instance.M2Id);
            SendEmail(context, SUPPORT_EMAIL, subject, message);
        }

        public static void SendEmail(Context context, string email, string subject, string message)
        {
            // SENDTO with a mailto: URI limits the handlers to email apps. The recipient, subject
            // and text travel as extras.
            Intent intent = new Intent(Intent.ActionSendto);
            intent.SetType("plain/text");
            intent.SetData(global::Android.Net.Uri.Parse("mailto:"));
            intent.PutExtra(Intent.ExtraEmail, new string[] { email });
            intent.PutExtra(Intent.ExtraSubject, subject);
            intent.PutExtra(Intent.ExtraText, message);
            // Any exception from starting the activity, such as no email app being installed, is
            // ignored, so the call then does nothing.
            try
            {
                context.StartActivity(intent);
            }
            catch (global::System.Exception)
            {
            }
        }
    }
}
