/*
 * Inflates the dialog_progress layout with a message and an OK button. When OK is pressed, it runs
 * the caller's action with the dialog through the fragment result API. Create stores a random
 * request key and the message in Arguments, then hands the key and a callback to
 * FragmentHelper.SetFragmentResultListener for the given activity or fragment.
 */
using System;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Java.Util;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.Dialogs
{
    public class ProgressDialogFragment : DialogFragment
    {
        const string REQUEST_KEY = "message_dialog_fragment_request";
        const string MESSAGE_KEY = "message";
        const string DIALOG_RESULT_KEY = "dialog_result";

        static ProgressDialogFragment Create(string requestKey, string message)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(REQUEST_KEY, requestKey);
            bundle.PutString(MESSAGE_KEY, message);

            ProgressDialogFragment dialog = new ProgressDialogFragment();
            dialog.Arguments = bundle;

            return dialog;
        }

        public static ProgressDialogFragment Create(FragmentActivity activity, string message, Action<ProgressDialogFragment> action)
        {
            var requestKey = UUID.RandomUUID().ToString();
            ProgressDialogFragment dialog = Create(requestKey, message);
            // The callback ignores the result bundle, so the action runs for any result posted
            // under this key, and a null action does nothing.
            FragmentHelper.SetFragmentResultListener(activity, requestKey, (k, b) =>
            {
                action?.Invoke(dialog);
            });

            return dialog;
        }

        public static ProgressDialogFragment Create(AndroidX.Fragment.App.Fragment fragment, string message, Action<ProgressDialogFragment> action)
        {
            var requestKey = UUID.RandomUUID().ToString();
            ProgressDialogFragment dialog = Create(requestKey, message);
            FragmentHelper.SetFragmentResultListener(fragment, requestKey, (k, b) =>
            {
                action?.Invoke(dialog);
            });

            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Back presses and taps outside the dialog are ignored, which leaves the OK button as
            // the only way the dialog posts a result.
            Cancelable = false;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // A missing message falls back to an empty string instead of null.
            var message = Arguments.GetString(MESSAGE_KEY, string.Empty);

            var layout = LayoutInflater.Inflate(Resource.Layout.dialog_progress, null);
            layout.FindViewById<TextView>(Resource.Id.textView).Text = message;

            var builder = new AlertDialog.Builder(Context);
            builder.SetView(layout);
            // Uses the builder's own click handler, so the AlertDialog still dismisses itself on
            // the tap, and this handler posts the result.
            builder.SetPositiveButton(Android.Resource.String.Ok, (sender, e) =>
            {
                SetMessageResult(true);
            });

            return builder.Create();
        }

        /// <summary>
        /// The only call passes true, and no code in this file reads the flag; what matters is that
        /// a result arrives under the key.
        /// </summary>
        void SetMessageResult(bool isOk)
        {
            var requestKey = Arguments.GetString(REQUEST_KEY);
            Bundle bundle = new Bundle();
            bundle.PutBoolean(DIALOG_RESULT_KEY, isOk);
            ParentFragmentManager.SetFragmentResult(requestKey, bundle);
        }
    }
}
