/*
 * Shows a title and a message with an OK button and an optional Cancel button, and reports which
 * one was pressed through the fragment result API. Each public Create overload makes a random
 * request key, stores it with the texts in Arguments, and registers a listener for that key on the
 * given FragmentManager before it returns the dialog. A button tap calls SetMessageResult, which
 * posts a boolean under the key. The listener then runs the OK or the cancel action, or dismisses
 * the dialog when that action is null.
 */
using System;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Java.Util;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using static AndroidX.AppCompat.App.AlertDialog;
using static Android.Views.View;

namespace Gartatec.Droid.Dialogs
{
    public class MessageDialogFragment : DialogFragment
    {
        const string REQUEST_KEY = "message_dialog_fragment_request";
        const string TITLE_KEY = "title";
        const string MESSAGE_KEY = "message";
        const string SHOW_CANCEL_BUTTON_KEY = "show_cancel_button";
        const string MESSAGE_RESULT_KEY = "message_result";

        /// <summary>
        /// Packs everything that OnCreateDialog and SetMessageResult read into Arguments, so the
        /// system can rebuild the dialog from its bundle alone.
        /// </summary>
        static MessageDialogFragment Create(string requestKey, string title, string message, bool showCancelButton = true)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(REQUEST_KEY, requestKey);
            bundle.PutString(TITLE_KEY, title);
            bundle.PutString(MESSAGE_KEY, message);
            bundle.PutBoolean(SHOW_CANCEL_BUTTON_KEY, showCancelButton);

            MessageDialogFragment dialog = new MessageDialogFragment();
            dialog.Arguments = bundle;

            return dialog;
        }

        /// <summary>
        /// Uses the activity's support FragmentManager and passes the activity as the lifecycle
        /// owner, so the listener is removed once the activity is destroyed.
        /// </summary>
        public static MessageDialogFragment Create(FragmentActivity activity, string title, string message, Action<MessageDialogFragment> okAction = null, bool showCancelButton = true, Action<MessageDialogFragment> cancelAction = null)
        {
            return Create(activity, activity.SupportFragmentManager, title, message, okAction, showCancelButton, cancelAction);
        }

        /// <summary>
        /// Uses the fragment's child FragmentManager, so the dialog must be shown with
        /// fragment.ChildFragmentManager for the result to reach the listener.
        /// </summary>
        public static MessageDialogFragment Create(AndroidX.Fragment.App.Fragment fragment, string title, string message, Action<MessageDialogFragment> okAction = null, bool showCancelButton = true, Action<MessageDialogFragment> cancelAction = null)
        {
            return Create(fragment, fragment.ChildFragmentManager, title, message, okAction, showCancelButton, cancelAction);
        }

        public static MessageDialogFragment Create(AndroidX.Lifecycle.ILifecycleOwner owner, FragmentManager fragmentManager, string title, string message, Action<MessageDialogFragment> okAction = null, bool showCancelButton = true, Action<MessageDialogFragment> cancelAction = null)
        {
            var requestKey = UUID.RandomUUID().ToString();
            MessageDialogFragment dialog = Create(requestKey, title, message, showCancelButton);
            fragmentManager.SetFragmentResultListener(requestKey, owner, new FragmentResultListener((k, b) =>
            {
                HandleMessageDialogFragmentResult(dialog, b, okAction, cancelAction);
            }));

            return dialog;
        }

        /// <summary>
        /// A null bundle or a missing flag counts as cancel. When the matching action is given, the
        /// dialog stays open and that action must dismiss it; otherwise the dialog is dismissed
        /// here.
        /// </summary>
        static void HandleMessageDialogFragmentResult(MessageDialogFragment dialog, Bundle b, Action<MessageDialogFragment> okAction, Action<MessageDialogFragment> cancelAction)
        {
            var isOk = b?.GetBoolean(MESSAGE_RESULT_KEY, false) ?? false;
            if (isOk)
            {
                if (okAction == null)
                {
                    dialog.Dismiss();
                    return;
                }
                okAction(dialog);
            }
            else
            {
                if (cancelAction == null)
                {
                    dialog.Dismiss();
                    return;
                }
                cancelAction(dialog);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Back presses and taps outside the dialog are ignored, so the user has to answer with
            // a button.
            Cancelable = false;
        }

        /// <summary>
        /// The buttons exist only once the dialog is shown, which is why their listeners are
        /// replaced here and not in OnCreateDialog. Setting a View click listener skips the
        /// AlertDialog's automatic dismiss, so closing is left to the result handler.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            var dialog = Dialog as AlertDialog;
            dialog.GetButton((int)DialogButtonType.Positive).SetOnClickListener(new DialogButtonClickListener(this, true));
            // When the cancel button was not added GetButton returns null and no listener is
            // set.
            dialog.GetButton((int)DialogButtonType.Negative)?.SetOnClickListener(new DialogButtonClickListener(this, false));
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var title = Arguments.GetString(TITLE_KEY);
            var message = Arguments.GetString(MESSAGE_KEY);
            var showCancelButton = Arguments.GetBoolean(SHOW_CANCEL_BUTTON_KEY);
            // The null handlers only create the buttons; their clicks are wired up in OnStart.
            var builder = new Builder(Context).SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton(Resource.String.ok, (EventHandler<Android.Content.DialogClickEventArgs>)null);

            if (showCancelButton)
            {
                builder.SetNegativeButton(Resource.String.cancel, (EventHandler<Android.Content.DialogClickEventArgs>)null);
            }

            return builder.Create();
        }

        class DialogButtonClickListener : Java.Lang.Object, IOnClickListener
        {
            readonly MessageDialogFragment _dialog;
            readonly bool _result;

            public DialogButtonClickListener(MessageDialogFragment dialog, bool result)
            {
                _dialog = dialog;
                _result = result;
            }

            public void OnClick(View v)
            {
                _dialog.SetMessageResult(_result);
            }
        }

        /// <summary>
        /// Posts to ParentFragmentManager, the manager the dialog was shown on, so the listener
        /// that Create registered must live on that same manager.
        /// </summary>
        void SetMessageResult(bool isOk)
        {
            var requestKey = Arguments.GetString(REQUEST_KEY);
            Bundle bundle = new Bundle();
            bundle.PutBoolean(MESSAGE_RESULT_KEY, isOk);
            ParentFragmentManager.SetFragmentResult(requestKey, bundle);
        }
    }
}
