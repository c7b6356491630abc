// Stand-in for the Android host: AndroidX Lifecycle. Activities and fragments move their LifecycleRegistry
// through the states as the UI loop runs their lifecycle; LiveData calls its observers on the UI loop
// while their owner is started, and drops them when it is destroyed.
using System;
using System.Collections.Generic;
using Android.App;

namespace AndroidX.Lifecycle
{
    public interface ILifecycleOwner
    {
        Lifecycle Lifecycle { get; }
    }

    public interface ILifecycleObserver { }

    public interface ILifecycleEventObserver : ILifecycleObserver
    {
        void OnStateChanged(ILifecycleOwner source, Lifecycle.Event e);
    }

    public interface IDefaultLifecycleObserver : ILifecycleObserver
    {
        void OnCreate(ILifecycleOwner owner);
        void OnStart(ILifecycleOwner owner);
        void OnResume(ILifecycleOwner owner);
        void OnPause(ILifecycleOwner owner);
        void OnStop(ILifecycleOwner owner);
        void OnDestroy(ILifecycleOwner owner);
    }

    public abstract class Lifecycle : Java.Lang.Object
    {
        public abstract State CurrentState { get; }

        public abstract void AddObserver(ILifecycleObserver observer);

        public abstract void RemoveObserver(ILifecycleObserver observer);

        public sealed class State : Java.Lang.Object, IComparable
        {
            private readonly int order;
            private readonly string name;

            private State(int order, string name) { this.order = order; this.name = name; }

            public static readonly State Destroyed = new State(0, "DESTROYED");
            public static readonly State Initialized = new State(1, "INITIALIZED");
            public static readonly State Created = new State(2, "CREATED");
            public static readonly State Started = new State(3, "STARTED");
            public static readonly State Resumed = new State(4, "RESUMED");

            public bool IsAtLeast(State state) => order >= state.order;

            public int CompareTo(object obj) => order.CompareTo(((State)obj).order);

            public override string ToString() => name;
        }

        public sealed class Event : Java.Lang.Object
        {
            private readonly string name;

            private Event(string name, State target) { this.name = name; TargetState = target; }

            public static readonly Event OnCreate = new Event("ON_CREATE", State.Created);
            public static readonly Event OnStart = new Event("ON_START", State.Started);
            public static readonly Event OnResume = new Event("ON_RESUME", State.Resumed);
            public static readonly Event OnPause = new Event("ON_PAUSE", State.Started);
            public static readonly Event OnStop = new Event("ON_STOP", State.Created);
            public static readonly Event OnDestroy = new Event("ON_DESTROY", State.Destroyed);

            public State TargetState { get; }

            public override string ToString() => name;
        }
    }

    public class LifecycleRegistry : Lifecycle
    {
        private readonly ILifecycleOwner owner;
        private readonly List<ILifecycleObserver> observers = new List<ILifecycleObserver>();
        private State state = State.Initialized;

        public LifecycleRegistry(ILifecycleOwner provider) { owner = provider; }

        public override State CurrentState => state;

        public override void AddObserver(ILifecycleObserver observer)
        {
            // The same observer can be added twice here and then gets every event twice, whereas
            // AndroidX ignores an observer that is already registered.
            observers.Add(observer);
            // A late observer is brought up to the current state, as AndroidX does.
            foreach (var e in new[] { Event.OnCreate, Event.OnStart, Event.OnResume })
                if (state.IsAtLeast(e.TargetState)) Dispatch(observer, e);
        }

        public override void RemoveObserver(ILifecycleObserver observer) => observers.Remove(observer);

        public void HandleLifecycleEvent(Event e)
        {
            state = e.TargetState;
            // Observers hear every event in the order they were added, whereas AndroidX notifies
            // them newest first on the way down (pause, stop, destroy).
            foreach (var o in observers.ToArray()) Dispatch(o, e);
        }

        private void Dispatch(ILifecycleObserver observer, Event e)
        {
            // An observer that implements both interfaces gets OnStateChanged before the matching
            // IDefaultLifecycleObserver method here, whereas AndroidX calls the
            // DefaultLifecycleObserver method first.
            if (observer is ILifecycleEventObserver eo) eo.OnStateChanged(owner, e);
            if (observer is IDefaultLifecycleObserver d)
            {
                if (e == Event.OnCreate) d.OnCreate(owner);
                else if (e == Event.OnStart) d.OnStart(owner);
                else if (e == Event.OnResume) d.OnResume(owner);
                else if (e == Event.OnPause) d.OnPause(owner);
                else if (e == Event.OnStop) d.OnStop(owner);
                else if (e == Event.OnDestroy) d.OnDestroy(owner);
            }
        }
    }

    public interface IObserver
    {
        void OnChanged(Java.Lang.Object value);
    }

    public class LiveData : Java.Lang.Object
    {
        private sealed class Binding : ILifecycleEventObserver
        {
            public LiveData Data;
            public ILifecycleOwner Owner;
            public IObserver Observer;
            public int Version = -1;

            public bool Active => Owner == null || Owner.Lifecycle.CurrentState.IsAtLeast(Lifecycle.State.Started);

            public void OnStateChanged(ILifecycleOwner source, Lifecycle.Event e)
            {
                if (e == Lifecycle.Event.OnDestroy) { Data.RemoveObserver(Observer); return; }
                if (Active) Data.Consider(this);
            }
        }

        private readonly List<Binding> bindings = new List<Binding>();
        private Java.Lang.Object value;
        private int version = -1;

        public LiveData() { }

        public LiveData(Java.Lang.Object value) { this.value = value; version = 0; }

        public virtual Java.Lang.Object Value => value;

        public virtual void Observe(ILifecycleOwner owner, IObserver observer)
        {
            if (owner.Lifecycle.CurrentState == Lifecycle.State.Destroyed) return;
            // Observing again with the same observer adds a second binding here, whereas AndroidX
            // ignores a repeat with the same owner and throws IllegalArgumentException for a
            // different owner.
            var b = new Binding { Data = this, Owner = owner, Observer = observer };
            bindings.Add(b);
            owner.Lifecycle.AddObserver(b);
        }

        public virtual void RemoveObserver(IObserver observer)
        {
            foreach (var b in bindings.FindAll(b => b.Observer == observer))
            {
                bindings.Remove(b);
                b.Owner?.Lifecycle.RemoveObserver(b);
            }
        }

        protected virtual void SetValue(Java.Lang.Object newValue)
        {
            value = newValue;
            version++;
            foreach (var b in bindings.ToArray()) Consider(b);
        }

        /// <summary>
        /// Each post is delivered as its own SetValue here, whereas AndroidX merges posts made
        /// before the UI loop runs, so only the last value is set.
        /// </summary>
        protected virtual void PostValue(Java.Lang.Object newValue) => ActivityThread.Post(() => SetValue(newValue));

        private void Consider(Binding b)
        {
            if (!b.Active || b.Version >= version || !bindings.Contains(b)) return;
            b.Version = version;
            b.Observer.OnChanged(value);
        }
    }

    public class MutableLiveData : LiveData
    {
        public MutableLiveData() { }

        public MutableLiveData(Java.Lang.Object value) : base(value) { }

        public new Java.Lang.Object Value
        {
            get => base.Value;
            set => SetValue(value);
        }

        public new virtual void SetValue(Java.Lang.Object value) => base.SetValue(value);

        public new virtual void PostValue(Java.Lang.Object value) => base.PostValue(value);
    }

    /// <summary>An observer from a delegate.</summary>
    public sealed class Observer : Java.Lang.Object, IObserver
    {
        private readonly Action<Java.Lang.Object> onChanged;

        public Observer(Action<Java.Lang.Object> onChanged) { this.onChanged = onChanged; }

        public void OnChanged(Java.Lang.Object value) => onChanged(value);
    }
}
