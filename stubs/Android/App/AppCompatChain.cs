// Stand-in for the Android host: the activity classes of AndroidX over Activity. ComponentActivity owns the
// lifecycle registry, the view-model store and the result launchers; FragmentActivity its fragments
// (they follow its lifecycle, share its options menu and Back key); AppCompatActivity the support action bar.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Lifecycle;

namespace AndroidX.Core.App
{
    public partial class ComponentActivity : Android.App.Activity, ILifecycleOwner
    {
        private LifecycleRegistry lifecycle;

        public ComponentActivity() { }

        protected ComponentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Lifecycle.Lifecycle Lifecycle => lifecycle ??= new LifecycleRegistry(this);

        private LifecycleRegistry Registry => (LifecycleRegistry)Lifecycle;

        internal override void PerformCreate(Bundle state) { base.PerformCreate(state); Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnCreate); }

        internal override void PerformStart() { base.PerformStart(); Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStart); }

        internal override void PerformResume() { base.PerformResume(); Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnResume); }

        internal override void PerformPause() { Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnPause); base.PerformPause(); }

        internal override void PerformStop() { Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStop); base.PerformStop(); }

        internal override void PerformDestroy() { Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnDestroy); base.PerformDestroy(); }
    }
}

namespace AndroidX.Activity
{
    public partial class ComponentActivity : AndroidX.Core.App.ComponentActivity, IViewModelStoreOwner, IHasDefaultViewModelProviderFactory, IActivityResultCaller
    {
        private ViewModelStore store;

        public ComponentActivity() { }

        protected ComponentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ViewModelStore ViewModelStore => store ??= new ViewModelStore();

        /// <summary>
        /// A new AndroidViewModelFactory is made on each read. The ComponentActivity in AndroidX
        /// gives a SavedStateViewModelFactory instead.
        /// </summary>
        public ViewModelProvider.IFactory DefaultViewModelProviderFactory => new ViewModelProvider.AndroidViewModelFactory(Application);

        public ActivityResultRegistry ActivityResultRegistry => ActivityResultRegistry.For(() => this);
        private OnBackPressedDispatcher dispatcher;

        public ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, IActivityResultCallback callback) =>
            ActivityResultRegistry.Register("activity_rq#", this, contract, callback);

        public ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, ActivityResultRegistry registry, IActivityResultCallback callback) =>
            registry.Register("activity_rq#", this, contract, callback);

        public override void OnBackPressed()
        {
            if (dispatcher != null && dispatcher.HasEnabledCallbacks) dispatcher.OnBackPressed();
            else base.OnBackPressed();
        }

        internal override void PerformDestroy()
        {
            base.PerformDestroy();
            // The view models are cleared on every destroy. AndroidX keeps them when the activity
            // is destroyed for a configuration change.
            store?.Clear();
        }
    }

    /// <summary>
    /// This dispatcher has no AddCallback. In AndroidX, callbacks are added to the dispatcher, and
    /// the last-added enabled one handles Back.
    /// </summary>
    public class OnBackPressedDispatcher : Java.Lang.Object
    {
        private readonly System.Collections.Generic.List<OnBackPressedCallback> callbacks = new System.Collections.Generic.List<OnBackPressedCallback>();
        private readonly Action fallback;

        public OnBackPressedDispatcher(Action fallback) { this.fallback = fallback; }

        public bool HasEnabledCallbacks => callbacks.Exists(c => c.Enabled);

        public void OnBackPressed()
        {
            var c = callbacks.FindLast(x => x.Enabled);
            if (c != null) c.HandleOnBackPressed(); else fallback?.Invoke();
        }
    }

    public abstract class OnBackPressedCallback : Java.Lang.Object
    {
        protected OnBackPressedCallback(bool enabled) { Enabled = enabled; }

        public bool Enabled { get; set; }

        public abstract void HandleOnBackPressed();
    }
}

namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        private FragmentManager fragments;

        public FragmentActivity() { }

        protected FragmentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => fragments ??= new FragmentManager(this, null);

        internal override void PerformCreate(Bundle state) { base.PerformCreate(state); SupportFragmentManager.MoveHostTo(FragmentState.Created); }

        internal override void PerformStart() { base.PerformStart(); SupportFragmentManager.MoveHostTo(FragmentState.Started); }

        internal override void PerformResume() { base.PerformResume(); SupportFragmentManager.MoveHostTo(FragmentState.Resumed); }

        internal override void PerformPause() { SupportFragmentManager.MoveHostTo(FragmentState.Started); base.PerformPause(); }

        internal override void PerformStop() { SupportFragmentManager.MoveHostTo(FragmentState.ViewCreated); base.PerformStop(); }

        internal override void PerformDestroy() { SupportFragmentManager.MoveHostTo(FragmentState.None); base.PerformDestroy(); }

        internal override void OnCreateOptionsMenuAll(IMenu menu)
        {
            base.OnCreateOptionsMenuAll(menu);
            SupportFragmentManager.DispatchCreateOptionsMenu(menu, MenuInflater);
        }

        internal override void OnPrepareOptionsMenuAll(IMenu menu)
        {
            base.OnPrepareOptionsMenuAll(menu);
            SupportFragmentManager.DispatchPrepareOptionsMenu(menu);
        }

        internal override bool PerformOptionsItemSelected(IMenuItem item) =>
            base.PerformOptionsItemSelected(item) || SupportFragmentManager.DispatchOptionsItemSelected(item);

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0 && SupportFragmentManager.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }

        public virtual void OnAttachFragment(Fragment fragment) { }
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }

        protected AppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
