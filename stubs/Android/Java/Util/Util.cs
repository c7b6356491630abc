// Stand-in for the Android host: java.util's Timer/TimerTask (timer tasks run on a background
// thread, as in Java) and the atomic values of java.util.concurrent.atomic.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Java.Util
{
    /// <summary>
    /// Each scheduled task gets its own System.Threading.Timer, whose callbacks run on thread-pool
    /// threads. Java's Timer runs all of its tasks one after another on a single thread. Here,
    /// tasks of one Timer may run at the same time, and a fixed-rate task can overlap itself.
    /// </summary>
    public abstract class TimerTask : Java.Lang.Object, Java.Lang.IRunnable
    {
        internal Timer Owner;
        internal bool Cancelled;

        public abstract void Run();
    }

    /// <summary>A timer: its tasks run on a background thread once or at a fixed rate until cancelled.</summary>
    public class Timer : Java.Lang.Object
    {
        private readonly List<(TimerTask Task, System.Threading.Timer Clock)> tasks = new List<(TimerTask, System.Threading.Timer)>();
        private bool cancelled;

        public Timer() { }

        public Timer(bool isDaemon) { }

        public Timer(string name) { }

        public Timer(string name, bool isDaemon) { }

        private void Add(TimerTask task, long delay, long period)
        {
            if (cancelled) throw new Java.Lang.IllegalStateException("Timer already cancelled.");
            task.Owner = this;
            System.Threading.Timer clock = null;
            clock = new System.Threading.Timer(_ =>
            {
                if (task.Cancelled || cancelled) return;
                task.Run();
                if (period <= 0) Drop(task);
            }, null, Math.Max(0, delay), period > 0 ? period : Timeout.Infinite);
            lock (tasks) tasks.Add((task, clock));
        }

        internal void Drop(TimerTask task)
        {
            lock (tasks)
                foreach (var t in tasks.FindAll(t => t.Task == task)) { t.Clock.Dispose(); tasks.Remove(t); }
        }

        public void Schedule(TimerTask task, long delay) => Add(task, delay, 0);

        public void ScheduleAtFixedRate(TimerTask task, long delay, long period) => Add(task, delay, period);

        public void Cancel()
        {
            cancelled = true;
            lock (tasks)
            {
                foreach (var t in tasks) { t.Task.Cancelled = true; t.Clock.Dispose(); }
                tasks.Clear();
            }
        }
    }
}

namespace Java.Util.Concurrent.Atomic
{
    public class AtomicBoolean : Java.Lang.Object
    {
        private int value;

        public AtomicBoolean() { }

        public AtomicBoolean(bool initialValue) { value = initialValue ? 1 : 0; }

        public bool Get() => Volatile.Read(ref value) != 0;

        public void Set(bool newValue) => Volatile.Write(ref value, newValue ? 1 : 0);

        public bool CompareAndSet(bool expect, bool update) =>
            Interlocked.CompareExchange(ref value, update ? 1 : 0, expect ? 1 : 0) == (expect ? 1 : 0);

        public override string ToString() => Get() ? "true" : "false";
    }

    public class AtomicInteger : Java.Lang.Number
    {
        private int value;

        public AtomicInteger() { }

        public AtomicInteger(int initialValue) { value = initialValue; }

        public int Get() => Volatile.Read(ref value);

        public override double DoubleValue() => Get();

        public override int IntValue() => Get();

        public override string ToString() => Get().ToString();
    }

    public class AtomicReference : Java.Lang.Object
    {
        private Java.Lang.Object value;

        public AtomicReference() { }

        public AtomicReference(Java.Lang.Object initialValue) { value = initialValue; }
    }
}
