// Stand-in for the Android host: Runnable, Thread, JavaSystem, Math, StringBuilder and Runtime of java.lang.
using System;
using System.Text;

namespace Java.Lang
{
    public interface IRunnable
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action action;

        public Runnable() { }

        public Runnable(Action handler) { action = handler; }

        public virtual void Run() => action?.Invoke();
    }

    /// <summary>A Java thread: a .NET background thread that runs Run (or the handed runnable).</summary>
    public class Thread : Object, IRunnable
    {
        private static readonly Thread main = new Thread { Name = "main" };
        [ThreadStatic] private static Thread current;
        private readonly IRunnable runnable;
        private readonly Action action;
        private System.Threading.Thread thread;

        public Thread() { }

        public Thread(IRunnable runnable) { this.runnable = runnable; }

        public Thread(Action action) { this.action = action; }

        public Thread(IRunnable runnable, string name) { this.runnable = runnable; Name = name; }

        public string Name { get; set; } = "Thread";

        /// <summary>
        /// Stored only; the .NET thread never gets it.
        /// </summary>
        public int Priority { get; set; } = 5;

        public static Thread CurrentThread() => current ?? (Android.App.ActivityThread.IsUiThread ? main : current = new Thread { Name = System.Threading.Thread.CurrentThread.Name ?? "Thread" });

        public virtual void Run()
        {
            if (runnable != null) runnable.Run();
            else action?.Invoke();
        }

        public virtual void Start()
        {
            // Each call starts another background thread: a second Start does not throw
            // IllegalThreadStateException as in Java, and, unlike a Java non-daemon thread, it
            // does not keep the process alive.
            thread = new System.Threading.Thread(() => { current = this; Run(); }) { IsBackground = true, Name = Name };
            thread.Start();
        }
    }

    public static class JavaSystem
    {

        /// <summary>Ends the app: the host stops reading commands.</summary>
        public static void Exit(int status) => Android.App.ActivityThread.Exit(status);
    }

    public static class Math
    {

        public static float Max(float a, float b) => System.Math.Max(a, b);
        public static float Min(float a, float b) => System.Math.Min(a, b);
        public static double Pow(double a, double b) => System.Math.Pow(a, b);
        public static double Sqrt(double a) => System.Math.Sqrt(a);
        public static double ToRadians(double angdeg) => angdeg / 180.0 * System.Math.PI;
    }

    public sealed class StringBuilder : Object, ICharSequence
    {
        private readonly System.Text.StringBuilder sb;

        public StringBuilder() { sb = new System.Text.StringBuilder(); }

        public StringBuilder(string text) { sb = new System.Text.StringBuilder(text); }

        public StringBuilder(int capacity) { sb = new System.Text.StringBuilder(capacity); }

        public StringBuilder Append(string s) { sb.Append(s ?? "null"); return this; }
        public StringBuilder Delete(int start, int end) { sb.Remove(start, System.Math.Min(end, sb.Length) - start); return this; }
        public int Length() => sb.Length;
        public override string ToString() => sb.ToString();
        public System.Collections.Generic.IEnumerator<char> GetEnumerator() => sb.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Runtime : Object
    {
        private static readonly Runtime runtime = new Runtime();

        public static Runtime GetRuntime() => runtime;

        /// <summary>
        /// A fixed 512 MiB, where Java reports the running VM's heap limit.
        /// </summary>
        public long MaxMemory() => 512L * 1024 * 1024;
    }
}
