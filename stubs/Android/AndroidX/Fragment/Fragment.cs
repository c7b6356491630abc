// Stand-in for the Android host: AndroidX Fragment. A fragment's FragmentManager moves it through its
// lifecycle with its host (attach, create, view, start, resume and back down); its view goes into the
// container it was added to. It shares its activity's options menu, results and permissions.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Lifecycle;

namespace AndroidX.Fragment.App
{
    internal enum FragmentState
    {
        None = 0,
        Created = 1,
        ViewCreated = 2,
        Started = 3,
        Resumed = 4,
    }

    public partial class Fragment : Java.Lang.Object, ILifecycleOwner, IViewModelStoreOwner, IHasDefaultViewModelProviderFactory, IActivityResultCaller
    {
        private readonly int contentLayoutId;
        private LifecycleRegistry lifecycle;
        private ViewModelStore store;
        private FragmentManager childManager;
        private ViewLifecycle viewLifecycle;

        public Fragment() { }

        public Fragment(int contentLayoutId) { this.contentLayoutId = contentLayoutId; }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) { }

        internal FragmentState State { get; set; }

        internal FragmentManager Manager { get; set; }

        /// <summary>The view group the fragment's view goes in (from its container id, or given directly).</summary>
        internal ViewGroup Container { get; set; }

        internal bool Removing { get; set; }

        public Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public int Id { get; internal set; }

        public FragmentActivity Activity => Manager?.Activity;

        public Context Context => Manager?.Activity;

        public Resources Resources => RequireContext().Resources;

        public FragmentManager FragmentManager => Manager;

        public FragmentManager ParentFragmentManager => Manager ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not associated with a fragment manager.");

        /// <summary>
        /// The child manager is made on first use even before the fragment is attached, whereas
        /// AndroidX throws IllegalStateException when the fragment has no host yet.
        /// </summary>
        public FragmentManager ChildFragmentManager => childManager ??= new FragmentManager(null, this);

        public Fragment ParentFragment => Manager?.ParentFragment;

        public View View { get; private set; }

        public LiveData ViewLifecycleOwnerLiveData { get; } = new MutableLiveData();

        public bool IsAdded => Manager != null && !Removing;

        public bool IsDetached { get; private set; }

        public bool IsHidden { get; internal set; }

        public bool IsRemoving => Removing;

        private bool hasOptionsMenu;

        public bool HasOptionsMenu { get => hasOptionsMenu; set => SetHasOptionsMenu(value); }

        public bool MenuVisibility { get; private set; } = true;

        public virtual bool UserVisibleHint { get; set; } = true;

        public LayoutInflater LayoutInflater => OnGetLayoutInflater(null);

        public virtual Lifecycle.Lifecycle Lifecycle => lifecycle ??= new LifecycleRegistry(this);

        public ViewModelStore ViewModelStore => store ??= new ViewModelStore();

        public ViewModelProvider.IFactory DefaultViewModelProviderFactory => new ViewModelProvider.AndroidViewModelFactory(Android.App.ActivityThread.Application);

        public void SetHasOptionsMenu(bool hasMenu) { hasOptionsMenu = hasMenu; if (IsAdded) Activity?.InvalidateOptionsMenu(); }

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to an activity.");

        public Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " not attached to a context.");

        public Fragment RequireParentFragment() => ParentFragment ?? throw new Java.Lang.IllegalStateException("Fragment " + this + " is not a child Fragment.");

        public string GetString(int resId) => Resources.GetString(resId);

        public string GetString(int resId, params object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            contentLayoutId != 0 ? inflater.Inflate(contentLayoutId, container, false) : null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnViewStateRestored(Bundle savedInstanceState) { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnAttachFragment(Fragment childFragment) { }
        public virtual LayoutInflater OnGetLayoutInflater(Bundle savedInstanceState) => LayoutInflater.From(RequireContext());

        // Menus.
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        // Other screens, results and permissions.
        public void StartActivity(Intent intent) => RequireActivity().StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) => StartActivityForResult(intent, requestCode, null);

        /// <summary>
        /// This stub ignores the options bundle, unlike AndroidX, which hands it to the host
        /// activity with the request.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode, Bundle options) =>
            RequireActivity().StartForResult(intent, (code, data) => OnActivityResult(requestCode, (int)code, data));

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // No permission dialog is shown: each permission gets the default Permission value and
            // the callback is posted to the UI loop, whereas Android asks the user and reports the
            // answers.
            var results = new Permission[permissions.Length];
            Android.App.ActivityThread.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        /// <summary>
        /// Always false in this stub; AndroidX asks the host whether a rationale should be shown.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        /// <summary>
        /// Every registration uses the same fixed key here, while AndroidX builds a key unique to
        /// the fragment and to each call.
        /// </summary>
        public ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, IActivityResultCallback callback) =>
            ActivityResultRegistry.For(() => RequireContext()).Register("fragment_rq#", this, contract, callback);

        public ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, ActivityResultRegistry registry, IActivityResultCallback callback) =>
            registry.Register("fragment_rq#", this, contract, callback);

        // The lifecycle as the fragment manager runs it.

        internal void PerformAttach(FragmentManager manager)
        {
            Manager = manager;
            IsDetached = false;
            OnAttach(manager.Activity);
            OnAttach((Android.App.Activity)manager.Activity);
            manager.ParentFragment?.OnAttachFragment(this);
            manager.Activity?.OnAttachFragment(this);
        }

        internal void PerformCreate(Bundle state)
        {
            OnCreate(state);
            ((LifecycleRegistry)Lifecycle).HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnCreate);
            childManager?.MoveHostTo(FragmentState.Created);
        }

        internal virtual void PerformCreateView(Bundle state)
        {
            var inflater = OnGetLayoutInflater(state);
            var view = OnCreateView(inflater, Container, state);
            if (view == null) return;
            View = view;
            viewLifecycle = new ViewLifecycle();
            if (Container != null)
            {
                if (view.Parent is ViewGroup p) p.RemoveView(view);
                Container.AddView(view);
            }
            if (IsHidden) view.Visibility = ViewStates.Gone;
            OnViewCreated(view, state);
            viewLifecycle.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnCreate);
            ((MutableLiveData)ViewLifecycleOwnerLiveData).SetValue(viewLifecycle);
        }

        internal void PerformActivityCreated(Bundle state)
        {
            OnActivityCreated(state);
            OnViewStateRestored(state);
            childManager?.MoveHostTo(FragmentState.ViewCreated);
        }

        internal virtual void PerformStart()
        {
            OnStart();
            ((LifecycleRegistry)Lifecycle).HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStart);
            viewLifecycle?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStart);
            childManager?.MoveHostTo(FragmentState.Started);
        }

        internal void PerformResume()
        {
            OnResume();
            ((LifecycleRegistry)Lifecycle).HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnResume);
            viewLifecycle?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnResume);
            childManager?.MoveHostTo(FragmentState.Resumed);
        }

        internal void PerformPause()
        {
            childManager?.MoveHostTo(FragmentState.Started);
            viewLifecycle?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnPause);
            ((LifecycleRegistry)Lifecycle).HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnPause);
            OnPause();
        }

        internal virtual void PerformStop()
        {
            childManager?.MoveHostTo(FragmentState.ViewCreated);
            viewLifecycle?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStop);
            ((LifecycleRegistry)Lifecycle).HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnStop);
            OnStop();
        }

        internal virtual void PerformDestroyView()
        {
            childManager?.MoveHostTo(FragmentState.Created);
            viewLifecycle?.Registry.HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnDestroy);
            OnDestroyView();
            if (View?.Parent is ViewGroup p) p.RemoveView(View);
            // ViewLifecycleOwnerLiveData keeps its last owner after the view is destroyed in this
            // stub, whereas AndroidX sets it to null at this point.
            View = null;
            viewLifecycle = null;
        }

        internal void PerformDestroy()
        {
            childManager?.MoveHostTo(FragmentState.None);
            ((LifecycleRegistry)Lifecycle).HandleLifecycleEvent(AndroidX.Lifecycle.Lifecycle.Event.OnDestroy);
            OnDestroy();
            store?.Clear();
        }

        internal void PerformDetach()
        {
            OnDetach();
            IsDetached = true;
        }

        internal FragmentManager ChildManagerIfAny => childManager;

        public override string ToString() => GetType().Name + (Tag != null ? " tag=" + Tag : "") + (Id != 0 ? " id=0x" + Id.ToString("x") : "");

        private sealed class ViewLifecycle : Java.Lang.Object, ILifecycleOwner
        {
            public ViewLifecycle() { Registry = new LifecycleRegistry(this); }

            public LifecycleRegistry Registry { get; }

            public Lifecycle.Lifecycle Lifecycle => Registry;
        }
    }

    public interface IFragmentResultListener
    {
        void OnFragmentResult(string requestKey, Bundle result);
    }
}
