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

        public int Priority { get; set; } = 5;

        public bool Daemon { get; set; }

        public bool IsAlive => thread != null && thread.IsAlive;

        public bool IsInterrupted { get; private set; }

        public static Thread CurrentThread() => current ?? (Android.App.ActivityThread.IsUiThread ? main : current = new Thread { Name = System.Threading.Thread.CurrentThread.Name ?? "Thread" });

        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);

        public virtual void Run()
        {
            if (runnable != null) runnable.Run();
            else action?.Invoke();
        }

        public virtual void Start()
        {
            thread = new System.Threading.Thread(() => { current = this; Run(); }) { IsBackground = true, Name = Name };
            thread.Start();
        }

        public void Interrupt() { IsInterrupted = true; thread?.Interrupt(); }

        public void Join() => thread?.Join();

        public void Join(long millis) => thread?.Join((int)millis);
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        public static long NanoTime() => System.Diagnostics.Stopwatch.GetTimestamp() * (1_000_000_000L / System.Diagnostics.Stopwatch.Frequency);

        public static string GetProperty(string key) => key == "line.separator" ? "\n" : key == "os.name" ? "Linux" : null;

        public static string LineSeparator() => "\n";

        public static void Gc() => GC.Collect();

        public static void ArrayCopy(Array src, int srcPos, Array dest, int destPos, int length) => Array.Copy(src, srcPos, dest, destPos, length);

        /// <summary>Ends the app: the host stops reading commands.</summary>
        public static void Exit(int status) => Android.App.ActivityThread.Exit(status);
    }

    public static class Math
    {
        public const double Pi = System.Math.PI;
        public const double E = System.Math.E;

        public static float Max(float a, float b) => System.Math.Max(a, b);
        public static float Min(float a, float b) => System.Math.Min(a, b);
        public static double Max(double a, double b) => System.Math.Max(a, b);
        public static double Min(double a, double b) => System.Math.Min(a, b);
        public static int Max(int a, int b) => System.Math.Max(a, b);
        public static int Min(int a, int b) => System.Math.Min(a, b);
        public static double Pow(double a, double b) => System.Math.Pow(a, b);
        public static double Sqrt(double a) => System.Math.Sqrt(a);
        public static double Abs(double a) => System.Math.Abs(a);
        public static float Abs(float a) => System.Math.Abs(a);
        public static int Abs(int a) => System.Math.Abs(a);
        public static double ToRadians(double angdeg) => angdeg / 180.0 * System.Math.PI;
        public static double ToDegrees(double angrad) => angrad * 180.0 / System.Math.PI;
        public static double Sin(double a) => System.Math.Sin(a);
        public static double Cos(double a) => System.Math.Cos(a);
        public static double Atan2(double y, double x) => System.Math.Atan2(y, x);
        public static double Hypot(double x, double y) => System.Math.Sqrt(x * x + y * y);
        public static long Round(double a) => (long)System.Math.Floor(a + 0.5);
        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
        public static double Floor(double a) => System.Math.Floor(a);
        public static double Ceil(double a) => System.Math.Ceiling(a);
    }

    public sealed class StringBuilder : Object, ICharSequence
    {
        private readonly System.Text.StringBuilder sb;

        public StringBuilder() { sb = new System.Text.StringBuilder(); }

        public StringBuilder(string text) { sb = new System.Text.StringBuilder(text); }

        public StringBuilder(int capacity) { sb = new System.Text.StringBuilder(capacity); }

        public StringBuilder Append(string s) { sb.Append(s ?? "null"); return this; }
        public StringBuilder Append(char c) { sb.Append(c); return this; }
        public StringBuilder Append(int i) { sb.Append(i); return this; }
        public StringBuilder Append(long l) { sb.Append(l); return this; }
        public StringBuilder Append(float f) { sb.Append(f.ToString(System.Globalization.CultureInfo.InvariantCulture)); return this; }
        public StringBuilder Append(double d) { sb.Append(d.ToString(System.Globalization.CultureInfo.InvariantCulture)); return this; }
        public StringBuilder Append(bool b) { sb.Append(b ? "true" : "false"); return this; }
        public StringBuilder Append(Object o) { sb.Append(o?.ToString() ?? "null"); return this; }
        public StringBuilder Insert(int offset, string s) { sb.Insert(offset, s); return this; }
        public StringBuilder Delete(int start, int end) { sb.Remove(start, System.Math.Min(end, sb.Length) - start); return this; }
        public StringBuilder DeleteCharAt(int index) { sb.Remove(index, 1); return this; }
        public StringBuilder Reverse() { var a = sb.ToString().ToCharArray(); Array.Reverse(a); sb.Clear().Append(a); return this; }
        public void SetLength(int length) => sb.Length = length;
        public int Length() => sb.Length;
        public char CharAt(int index) => sb[index];
        public ICharSequence SubSequenceFormatted(int start, int end) => new String(sb.ToString(start, end - start));
        public override string ToString() => sb.ToString();
        public System.Collections.Generic.IEnumerator<char> GetEnumerator() => sb.ToString().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Runtime : Object
    {
        private static readonly Runtime runtime = new Runtime();

        public static Runtime GetRuntime() => runtime;

        public long MaxMemory() => 512L * 1024 * 1024;

        public long TotalMemory() => GC.GetTotalMemory(false);

        public long FreeMemory() => MaxMemory() - GC.GetTotalMemory(false);

        public int AvailableProcessors() => Environment.ProcessorCount;

        public void Gc() => GC.Collect();
    }
}
