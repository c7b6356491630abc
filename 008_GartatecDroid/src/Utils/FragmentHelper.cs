/*
 * Extension shortcuts for fragment transactions, fragment result listeners and dialog visibility.
 * Activity variants use SupportFragmentManager and fragment variants use ChildFragmentManager, so
 * a result must be set on the same manager the listener was registered with.
 */
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using System;

namespace Gartatec.Droid.Utils
{
    public static class FragmentHelper
    {
        public static void AddFragment(this AppCompatActivity activity, Fragment fragment, int containerId)
        {
            activity.SupportFragmentManager.BeginTransaction()
                .Add(containerId, fragment)
                .Commit();
        }

        /// <summary>
        /// The back stack entry records this add, so popping the back stack removes child again;
        /// name may be null.
        /// </summary>
        public static void AddFragmentToBackStack(this Fragment fragment, Fragment child, int containerId, string name = null)
        {
            fragment.ChildFragmentManager.BeginTransaction()
              .AddToBackStack(name)
              .Add(containerId, child)
              .Commit();
        }

        public static void SetFragmentResultListener(this FragmentActivity activity, string requestKey, Action<string, Bundle> action)
        {
            // Passing the activity as lifecycle owner ties the listener to its lifecycle;
            // registering the same requestKey again replaces the earlier listener.
            activity.SupportFragmentManager.SetFragmentResultListener(requestKey, activity, new Dialogs.FragmentResultListener(action));
        }

        public static void SetFragmentResultListener(this Fragment fragment, string requestKey, Action<string, Bundle> action)
        {
            fragment.ChildFragmentManager.SetFragmentResultListener(requestKey, fragment, new Dialogs.FragmentResultListener(action));
        }

        public static bool IsShowing(this DialogFragment dialogFragment)
        {
            // False for a null fragment, a fragment without a dialog, a hidden dialog, or one
            // being removed.
            if (dialogFragment == null)
            {
                return false;
            }
            var dialog = dialogFragment.Dialog;
            if (dialog is null || !dialog.IsShowing || dialogFragment.IsRemoving)
            {
                return false;
            }
            return true;
        }
    }
}
