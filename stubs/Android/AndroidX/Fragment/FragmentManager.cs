// Stand-in for the Android host: FragmentManager and FragmentTransaction. A manager belongs to an activity
// (SupportFragmentManager) or a fragment (ChildFragmentManager); committed transactions run on the UI loop
// (CommitNow and ExecutePendingTransactions at once); added fragments catch up with the host's state,
// removed ones go down to nothing; the back stack undoes transactions in turn.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using AndroidX.Lifecycle;

namespace AndroidX.Fragment.App
{
    public partial class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity activity;
        private readonly List<Fragment> added = new List<Fragment>();
        private readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        private readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        private readonly List<IOnBackStackChangedListener> backStackListeners = new List<IOnBackStackChangedListener>();
        private readonly Dictionary<string, Bundle> results = new Dictionary<string, Bundle>();
        private readonly Dictionary<string, (ILifecycleOwner Owner, IFragmentResultListener Listener)> resultListeners = new Dictionary<string, (ILifecycleOwner, IFragmentResultListener)>();
        private FragmentState hostState;
        private int nextIndex;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            ParentFragment = parent;
            // A child manager made once its fragment is under way starts where the fragment is.
            hostState = parent?.State ?? FragmentState.None;
        }

        internal FragmentActivity Activity => activity ?? ParentFragment?.Activity;

        internal Fragment ParentFragment { get; }

        public IList<Fragment> Fragments => added.Where(f => !f.Removing).ToList();

        public int BackStackEntryCount => backStack.Count;

        public event EventHandler BackStackChanged;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentByTag(string tag) =>
            added.LastOrDefault(f => f.Tag == tag && tag != null) ?? backStack.SelectMany(t => t.Fragments).LastOrDefault(f => f.Tag == tag && tag != null);

        public IBackStackEntry GetBackStackEntryAt(int index) => backStack[index];

        public void PopBackStack() => Android.App.ActivityThread.Post(() => PopBackStackImmediate());

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            if (backStack.Count == 0) return false;
            var t = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            t.Undo();
            OnBackStackChanged();
            return true;
        }

        public bool ExecutePendingTransactions()
        {
            bool any = false;
            while (pending.Count > 0)
            {
                var t = pending[0];
                pending.RemoveAt(0);
                Execute(t);
                any = true;
            }
            return any;
        }

        // Fragment results.

        public void SetFragmentResult(string requestKey, Bundle result)
        {
            if (resultListeners.TryGetValue(requestKey, out var l) && l.Owner.Lifecycle.CurrentState.IsAtLeast(Lifecycle.Lifecycle.State.Started))
                l.Listener.OnFragmentResult(requestKey, result);
            else results[requestKey] = result;
        }

        public void SetFragmentResultListener(string requestKey, ILifecycleOwner lifecycleOwner, IFragmentResultListener listener)
        {
            if (lifecycleOwner.Lifecycle.CurrentState == Lifecycle.Lifecycle.State.Destroyed) return;
            resultListeners[requestKey] = (lifecycleOwner, listener);
            lifecycleOwner.Lifecycle.AddObserver(new ResultObserver(this, requestKey));
        }

        private sealed class ResultObserver : Java.Lang.Object, ILifecycleEventObserver
        {
            private readonly FragmentManager manager;
            private readonly string key;

            public ResultObserver(FragmentManager manager, string key) { this.manager = manager; this.key = key; }

            public void OnStateChanged(ILifecycleOwner source, Lifecycle.Lifecycle.Event e)
            {
                if (!manager.resultListeners.TryGetValue(key, out var l) || l.Owner != source) return;
                if (e == Lifecycle.Lifecycle.Event.OnStart && manager.results.TryGetValue(key, out var bundle))
                {
                    manager.results.Remove(key);
                    l.Listener.OnFragmentResult(key, bundle);
                }
                if (e == Lifecycle.Lifecycle.Event.OnDestroy) manager.resultListeners.Remove(key);
            }
        }

        // Running transactions.

        internal int Enqueue(FragmentTransaction t, bool now)
        {
            if (t.AddToStack) t.Id = nextIndex++;
            // CommitNow accepts a transaction that is on its way to the back stack here, whereas
            // AndroidX throws IllegalStateException when AddToBackStack was called before
            // CommitNow.
            if (now) { ExecutePendingTransactions(); Execute(t); return t.Id; }
            pending.Add(t);
            Android.App.ActivityThread.Post(() => ExecutePendingTransactions());
            return t.AddToStack ? t.Id : -1;
        }

        private void Execute(FragmentTransaction t)
        {
            t.Run();
            if (t.AddToStack) { backStack.Add(t); OnBackStackChanged(); }
            foreach (var a in t.OnCommit) a();
        }

        private void OnBackStackChanged()
        {
            foreach (var l in backStackListeners.ToArray()) l.OnBackStackChanged();
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            Activity?.InvalidateOptionsMenu();
        }

        internal void AddFragment(Fragment f, int containerId, ViewGroup container, string tag)
        {
            if (f.Manager != null && f.Manager != this && !f.Removing) throw new Java.Lang.IllegalStateException("Fragment already added: " + f);
            if (added.Contains(f) && !f.Removing) throw new Java.Lang.IllegalStateException("Fragment already added: " + f);
            if (tag != null) f.Tag = tag;
            if (containerId != 0) f.Id = containerId;
            f.Container = container;
            f.Removing = false;
            f.IsHidden = false;
            added.Remove(f);
            added.Add(f);
            MoveTo(f, hostState);
            if (f.HasOptionsMenu) Activity?.InvalidateOptionsMenu();
        }

        internal void RemoveFragment(Fragment f)
        {
            if (!added.Contains(f)) return;
            f.Removing = true;
            MoveTo(f, FragmentState.None);
            added.Remove(f);
            f.Manager = null;
            if (f.HasOptionsMenu) Activity?.InvalidateOptionsMenu();
        }

        internal void DetachFragment(Fragment f)
        {
            if (f.State > FragmentState.Created) MoveTo(f, FragmentState.Created);
            added.Remove(f);
        }

        internal void AttachFragment(Fragment f)
        {
            if (!added.Contains(f)) added.Add(f);
            MoveTo(f, hostState);
        }

        internal void SetHidden(Fragment f, bool hidden)
        {
            if (f.IsHidden == hidden) return;
            f.IsHidden = hidden;
            if (f.View != null) f.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
            f.OnHiddenChanged(hidden);
            if (f.HasOptionsMenu) Activity?.InvalidateOptionsMenu();
        }

        /// <summary>The host (activity or parent fragment) reached a state: every added fragment follows.</summary>
        internal void MoveHostTo(FragmentState state)
        {
            hostState = state;
            foreach (var f in added.ToList()) MoveTo(f, state);
            if (state == FragmentState.Resumed) ExecutePendingTransactions();
        }

        private ViewGroup FindContainer(Fragment f)
        {
            if (f.Container != null) return f.Container;
            if (f.Id == 0) return null;
            var root = ParentFragment?.View;
            var v = root != null ? root.FindViewById(f.Id) : Activity?.FindViewById(f.Id);
            return v as ViewGroup ?? throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + f.Id.ToString("x") + " for fragment " + f);
        }

        private void MoveTo(Fragment f, FragmentState target)
        {
            while (f.State < target)
            {
                switch (f.State)
                {
                    case FragmentState.None:
                        f.PerformAttach(this);
                        f.PerformCreate(null);
                        f.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        if (f.Container == null) f.Container = FindContainer(f);
                        f.PerformCreateView(null);
                        f.PerformActivityCreated(null);
                        f.State = FragmentState.ViewCreated;
                        break;
                    case FragmentState.ViewCreated:
                        f.PerformStart();
                        f.State = FragmentState.Started;
                        break;
                    case FragmentState.Started:
                        f.PerformResume();
                        f.State = FragmentState.Resumed;
                        break;
                }
            }
            while (f.State > target)
            {
                switch (f.State)
                {
                    case FragmentState.Resumed:
                        f.PerformPause();
                        f.State = FragmentState.Started;
                        break;
                    case FragmentState.Started:
                        f.PerformStop();
                        f.State = FragmentState.ViewCreated;
                        break;
                    case FragmentState.ViewCreated:
                        f.PerformDestroyView();
                        f.State = FragmentState.Created;
                        break;
                    case FragmentState.Created:
                        f.PerformDestroy();
                        f.PerformDetach();
                        f.State = FragmentState.None;
                        break;
                }
            }
        }

        // Menus of the fragments (and their children) that have them.

        private IEnumerable<Fragment> MenuFragments => added.Where(f => !f.Removing && !f.IsHidden && f.HasOptionsMenu && f.MenuVisibility && f.State >= FragmentState.Created);

        internal void DispatchCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var f in MenuFragments.ToList()) f.OnCreateOptionsMenu(menu, inflater);
            foreach (var f in added.ToList()) f.ChildManagerIfAny?.DispatchCreateOptionsMenu(menu, inflater);
        }

        internal void DispatchPrepareOptionsMenu(IMenu menu)
        {
            foreach (var f in MenuFragments.ToList()) f.OnPrepareOptionsMenu(menu);
            foreach (var f in added.ToList()) f.ChildManagerIfAny?.DispatchPrepareOptionsMenu(menu);
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            foreach (var f in MenuFragments.ToList())
            {
                if (f.OnOptionsItemSelected(item)) return true;
                if (f.ChildManagerIfAny?.DispatchOptionsItemSelected(item) == true) return true;
            }
            return false;
        }

        public interface IBackStackEntry
        {

            string Name { get; }
        }

        public interface IOnBackStackChangedListener
        {
            void OnBackStackChanged();
        }
    }

    public partial class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
    {
        private enum Op { Add, Remove, Replace, Hide, Show, Detach, Attach }

        private readonly FragmentManager manager;
        private readonly List<(Op Op, Fragment Fragment, int ContainerId, ViewGroup Container, string Tag)> ops = new List<(Op, Fragment, int, ViewGroup, string)>();
        private readonly List<Fragment> replaced = new List<Fragment>();
        private bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        internal bool AddToStack { get; private set; }

        internal List<Action> OnCommit { get; } = new List<Action>();

        internal IEnumerable<Fragment> Fragments => ops.Select(o => o.Fragment).Concat(replaced);

        public int Id { get; internal set; } = -1;

        public string Name { get; private set; }

        private FragmentTransaction Do(Op op, Fragment f, int containerId = 0, ViewGroup container = null, string tag = null)
        {
            ops.Add((op, f, containerId, container, tag));
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag) => Do(Op.Add, fragment, 0, null, tag);
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(Op.Add, fragment, containerViewId);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(Op.Add, fragment, containerViewId, null, tag);
        public FragmentTransaction Add(ViewGroup container, Fragment fragment, string tag) => Do(Op.Add, fragment, container.Id == View.NoId ? 0 : container.Id, container, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(Op.Replace, fragment, containerViewId);
        public FragmentTransaction Remove(Fragment fragment) => Do(Op.Remove, fragment);
        public FragmentTransaction Hide(Fragment fragment) => Do(Op.Hide, fragment);
        public FragmentTransaction Show(Fragment fragment) => Do(Op.Show, fragment);
        public FragmentTransaction Detach(Fragment fragment) => Do(Op.Detach, fragment);
        public FragmentTransaction Attach(Fragment fragment) => Do(Op.Attach, fragment);

        public FragmentTransaction AddToBackStack(string name) { AddToStack = true; Name = name; return this; }

        public int Commit() => Enqueue(false);
        public void CommitNow() => Enqueue(true);
        public void CommitNowAllowingStateLoss() => Enqueue(true);

        private int Enqueue(bool now)
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            return manager.Enqueue(this, now);
        }

        internal void Run()
        {
            foreach (var (op, f, id, container, tag) in ops)
            {
                switch (op)
                {
                    case Op.Add:
                        manager.AddFragment(f, id, container, tag);
                        break;
                    case Op.Replace:
                        foreach (var old in manager.Fragments.Where(x => x.Id == id && x != f).ToList())
                        {
                            replaced.Add(old);
                            manager.RemoveFragment(old);
                        }
                        manager.AddFragment(f, id, container, tag);
                        break;
                    case Op.Remove: manager.RemoveFragment(f); break;
                    case Op.Hide: manager.SetHidden(f, true); break;
                    case Op.Show: manager.SetHidden(f, false); break;
                    case Op.Detach: manager.DetachFragment(f); break;
                    case Op.Attach: manager.AttachFragment(f); break;
                }
            }
        }

        /// <summary>Pops the transaction off the back stack: its steps undone, last first.</summary>
        internal void Undo()
        {
            for (int i = ops.Count - 1; i >= 0; i--)
            {
                var (op, f, id, container, tag) = ops[i];
                switch (op)
                {
                    case Op.Add: manager.RemoveFragment(f); break;
                    case Op.Replace:
                        manager.RemoveFragment(f);
                        foreach (var old in replaced) manager.AddFragment(old, id, null, old.Tag);
                        break;
                    case Op.Remove: manager.AddFragment(f, f.Id, null, f.Tag); break;
                    case Op.Hide: manager.SetHidden(f, false); break;
                    case Op.Show: manager.SetHidden(f, true); break;
                    case Op.Detach: manager.AttachFragment(f); break;
                    case Op.Attach: manager.DetachFragment(f); break;
                }
            }
        }
    }
}
