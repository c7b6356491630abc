/*
 * Activity that hosts fragments in ContainerId and keeps its title in step with the back stack.
 * The title is the name of the top back-stack entry, or ActivityTitle when the stack is empty or
 * that entry has no name. Back and the up arrow pop one entry at a time and leave the activity
 * only when nothing is left to pop.
 */
using Android.Runtime;
using Android.Content;
using Android.Webkit;
using Android.Widget;
using AndroidX.Fragment.App;
using Gartatec.Droid.Utils;
using System;

namespace Gartatec.Droid.App
{
	public abstract class StackFragmentActivity : BaseActivity
    {
        public abstract int ContainerId { get; }

        public virtual string ActivityTitle => string.Empty;

		protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Title = GetCurrentTitle();

            // Subscribed here and removed in OnDestroy so the handler does not outlive this
            // activity.
            SupportFragmentManager.BackStackChanged += OnBackStackChanged;
        }

		protected override void OnDestroy()
		{
			base.OnDestroy();

            SupportFragmentManager.BackStackChanged -= OnBackStackChanged;
        }

        protected virtual string GetCurrentTitle()
        {
            var count = SupportFragmentManager.BackStackEntryCount;
            if (count == 0)
                return ActivityTitle;

            // Example: after AddFragmentToBackStack(f, "Settings") the count is 1 and the title
            // becomes "Settings"; popping that entry returns the count to 0 and the title to
            // ActivityTitle.
            return SupportFragmentManager.GetBackStackEntryAt(count - 1)?.Name ?? ActivityTitle;
        }

        protected override void OnHomeItemSelected()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
                SupportFragmentManager.PopBackStack();
            else
                Finish();
        }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                SupportFragmentManager.PopBackStack();
            }
            else
            {
                base.OnBackPressed();
            }
        }

        protected void AddFragment(AndroidX.Fragment.App.Fragment fragment)
        {
            this.AddFragment(fragment, ContainerId);
        }

        /// <summary>
        /// The name given here becomes the title while this entry is on top.
        /// </summary>
        protected void AddFragmentToBackStack(Fragment fragment, string name = null)
        {
            SupportFragmentManager.BeginTransaction().AddToBackStack(name).Add(ContainerId, fragment).Commit();
        }

        protected void PopFragmentBackStack()
        {
            SupportFragmentManager.PopBackStack();
        }

        protected virtual void OnBackStackChanged(object sender, EventArgs e)
        {
            Title = GetCurrentTitle();
        }
    }
}
