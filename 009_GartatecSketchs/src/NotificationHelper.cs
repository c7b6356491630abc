/*
 * Shows a modal text-entry dialog: an EditText with side padding inside a LinearLayout, an OK
 * button, and a Cancel button that exists only when a cancel callback is passed. Back and outside
 * taps cannot close it. After the dialog is shown, OK gets its own click handler in place of the
 * dialog's default dismiss. That handler rejects blank input with a toast unless empty content is
 * allowed; otherwise it hides the keyboard, passes the text to the callback and dismisses.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
#nullable enable
namespace Gartatec.Sketchs
{
    static class NotificationHelper
    {
        public static void ShowEditTextDialog(this Context context, string title, Action<string> okAction,
            string defaultEditText = "", Action? cancelAction = null, bool contentCanBeEmpty = false,
            string hint = "", InputTypes inputType = InputTypes.ClassText, IInputFilter[]? inputFilters = null)
        {
            AlertDialog? dialog = null;

            AlertDialog.Builder builder = new AlertDialog.Builder(context);
            builder.SetCancelable(false);
            EditText editText = new EditText(context)
            {
                Text = defaultEditText, Hint = hint, InputType = inputType,
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.WrapContent)
            };

            if (inputFilters != null)
            {
                editText.SetFilters(inputFilters);
            }

            var linearLayout = new LinearLayout(context)
            {
                LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent,
                    ViewGroup.LayoutParams.WrapContent)
            };
            linearLayout.SetPadding(20,0,20,0);
            linearLayout.AddView(editText);
            builder.SetTitle(title).SetView(linearLayout)
                .SetPositiveButton(Resource.String.ok, (EventHandler<DialogClickEventArgs>?) null);
            if (cancelAction != null)
            {
                builder.SetNegativeButton(Resource.String.cancel, (s, e) => { cancelAction?.Invoke(); });
            }

            dialog = builder.Create();

            // Clearing AltFocusableIm lets the EditText receive the soft keyboard, and
            // StateAlwaysVisible opens it as soon as the window gains focus.
            dialog.Window.ClearFlags(WindowManagerFlags.AltFocusableIm);
            dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            dialog.Show();

            // Selecting the default text means the first keystroke replaces it.
            editText.SelectAll();
            // GetButton returns the button only after Show, which is why this handler is attached
            // here.
            dialog.GetButton((int) DialogButtonType.Positive).Click += (s, e) =>
            {
                // Text made only of spaces or line breaks counts as empty.
                if (string.IsNullOrWhiteSpace(editText.Text) && !contentCanBeEmpty)
                {
                    ShowToast(Resource.String.content_can_not_be_empty);
                    return;
                }

                HideSoftKeyboard(context, editText);
                okAction?.Invoke(editText.Text);
                dialog!.Dismiss();
            };
        }

        private static void ShowToast(int resId)
        {
            Toast.MakeText(Application.Context, resId, ToastLength.Short).Show();
        }


        /// <summary>
        /// Returns false and does nothing for a null view; otherwise it asks the input method
        /// manager to hide the keyboard using the view's window token.
        /// </summary>
        private static bool HideSoftKeyboard(Context context, View view)
        {
            if (view == null)
            {
                return false;
            }

            var systemService = (InputMethodManager) context.GetSystemService(Context.InputMethodService);
            systemService.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            return true;
        }
    }
}
