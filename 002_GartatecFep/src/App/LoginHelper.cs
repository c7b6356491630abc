/*
 * Static helpers that show the first-use tip dialog and open LoginActivity from its callback. The
 * two ShowLoginTip overloads differ only in host: an activity uses its SupportFragmentManager,
 * while a fragment uses its ChildFragmentManager and its Context.
 */
using System;
using AndroidX.Fragment.App;
using Gartatec.Droid.Dialogs;

namespace Gartatec.Fep.App
{
    public class LoginHelper
    {
        /// <summary>
        /// The private constructor means the class is used only through its static methods.
        /// </summary>
        private LoginHelper()
        {

        }
        

        public static void ShowLoginTip(FragmentActivity activity)
        {
            var title = activity.GetString(Resource.String.tip);
            var message = activity.GetString(Resource.String.tip_first_use);
            var dialog = MessageDialogFragment.Create(activity, title, message, (d) => 
            {
                d.Dismiss();
                StartLogin(activity);
            }, true);
            dialog.Show(activity.SupportFragmentManager, String.Empty);
        }

        public static void ShowLoginTip(Fragment fragment)
        {
            var title = fragment.GetString(Resource.String.tip);
            var message = fragment.GetString(Resource.String.tip_first_use);
            var dialog = MessageDialogFragment.Create(fragment, title, message, (d) =>
            {
                d.Dismiss();
                // fragment.Context is read when the callback runs, which is after the dialog is
                // confirmed rather than when it is shown.
                StartLogin(fragment.Context);
            }, true);
            dialog.Show(fragment.ChildFragmentManager, String.Empty);
        }

        static void StartLogin(Android.Content.Context context)
        {
            var intent = LoginActivity.CreateIntent(context);
            context.StartActivity(intent);
        }
    }
}
