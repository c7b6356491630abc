/*
 * Hides and shows the soft keyboard through the input method service, targeting either a given
 * view or the activity's currently focused view.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace Gartatec.Droid.Utils
{
    public static class KeyboardHelper
    {
        /// <summary>
        /// Returns false when nothing has focus. Clearing focus first means the field does not keep
        /// focus after the keyboard closes.
        /// </summary>
        public static bool HideSoftKeyboard(this Activity activity)
        {
            var focus = activity.CurrentFocus;
            if (focus == null)
                return false;
            focus.ClearFocus();

            return HideSoftKeyboard(activity, focus);
        }

        /// <summary>
        /// Returns true even when the input method service is unavailable and nothing was hidden.
        /// </summary>
        public static bool HideSoftKeyboard(this Context context, View view)
        {
            if (view == null)
                return false;

            var inputMethodManager = context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            inputMethodManager?.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            return true;
        }

        /// <summary>
        /// Asks the keyboard to show only when no editor is already connected. IsAcceptingText
        /// being true means input is active, so it returns false.
        /// </summary>
        public static bool ShowSoftKeyboard(this Activity activity, View view = null)
        {
            var inputMethodManager = activity.GetSystemService(Context.InputMethodService) as InputMethodManager;
            if (!inputMethodManager.IsAcceptingText)
            {
                inputMethodManager.ShowSoftInput(view == null ? activity.CurrentFocus : view, ShowFlags.Forced);
                return true;
            }

            return false;
        }
    }
}
