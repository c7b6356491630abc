// Stand-in for the Android host: Handler, Looper, Message and SystemClock on the host's single UI loop
// (ActivityThread): posted work runs there, delayed work once its time has come.
using System;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly Looper main = new Looper();

        private Looper() { }

        public static Looper MainLooper => main;

        public static Looper MyLooper() => Android.App.ActivityThread.IsUiThread ? main : null;

        public static void Prepare() { }

        public static void Loop() { }

        public Java.Lang.Thread Thread => Java.Lang.Thread.CurrentThread();

        public bool IsCurrentThread => Android.App.ActivityThread.IsUiThread;
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public int Arg1 { get; set; }
        public int Arg2 { get; set; }
        public Java.Lang.Object Obj { get; set; }
        public Handler Target { get; set; }
        public Bundle Data { get; set; }

        public static Message Obtain() => new Message();

        public static Message Obtain(Handler h, int what) => new Message { Target = h, What = what };

        public static Message Obtain(Handler h, int what, Java.Lang.Object obj) => new Message { Target = h, What = what, Obj = obj };

        public void SendToTarget() => Target?.SendMessage(this);
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Action<Message> handle;
        private readonly ICallback callback;

        public Handler() { }

        public Handler(Looper looper) { }

        public Handler(Action<Message> handler) { handle = handler; }

        public Handler(Looper looper, ICallback callback) { this.callback = callback; }

        public Handler(ICallback callback) { this.callback = callback; }

        public Looper Looper => Looper.MainLooper;

        public virtual void HandleMessage(Message msg)
        {
            if (callback != null && callback.HandleMessage(msg)) return;
            handle?.Invoke(msg);
        }

        public void DispatchMessage(Message msg) => HandleMessage(msg);

        public bool Post(Action action) { Android.App.ActivityThread.PostDelayed(action, 0, (this, action)); return true; }

        public bool Post(Java.Lang.IRunnable r) { Android.App.ActivityThread.PostDelayed(r.Run, 0, (this, r)); return true; }

        public bool PostDelayed(Action action, long delayMillis) { Android.App.ActivityThread.PostDelayed(action, delayMillis, (this, action)); return true; }

        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { Android.App.ActivityThread.PostDelayed(r.Run, delayMillis, (this, r)); return true; }

        public bool PostAtTime(Action action, long uptimeMillis) => PostDelayed(action, Math.Max(0, uptimeMillis - SystemClock.UptimeMillis()));

        public void RemoveCallbacks(Action action) => Android.App.ActivityThread.RemoveCallbacks((this, action));

        public void RemoveCallbacks(Java.Lang.IRunnable r) => Android.App.ActivityThread.RemoveCallbacks((this, r));

        public void RemoveCallbacksAndMessages(Java.Lang.Object token) => Android.App.ActivityThread.RemoveCallbacksOf(this);

        public bool SendMessage(Message msg) => SendMessageDelayed(msg, 0);

        public bool SendMessageDelayed(Message msg, long delayMillis)
        {
            msg.Target = this;
            Android.App.ActivityThread.PostDelayed(() => DispatchMessage(msg), delayMillis, (this, msg.What));
            return true;
        }

        public bool SendEmptyMessage(int what) => SendMessage(new Message { What = what });

        public bool SendEmptyMessageDelayed(int what, long delayMillis) => SendMessageDelayed(new Message { What = what }, delayMillis);

        public void RemoveMessages(int what) => Android.App.ActivityThread.RemoveCallbacks((this, what));

        public bool HasMessages(int what) => Android.App.ActivityThread.HasCallbacks((this, what));

        public Message ObtainMessage() => new Message { Target = this };

        public Message ObtainMessage(int what) => new Message { Target = this, What = what };

        public Message ObtainMessage(int what, Java.Lang.Object obj) => new Message { Target = this, What = what, Obj = obj };

        public interface ICallback
        {
            bool HandleMessage(Message msg);
        }
    }

    public static class SystemClock
    {
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static long UptimeMillis() => clock.ElapsedMilliseconds;

        public static long ElapsedRealtime() => clock.ElapsedMilliseconds;

        public static long CurrentThreadTimeMillis() => clock.ElapsedMilliseconds;

        public static void Sleep(long ms) => System.Threading.Thread.Sleep((int)ms);
    }

    public interface IBinder { }

    public class Binder : Java.Lang.Object, IBinder
    {
        /// <summary>The token of the shown windows (views attached to one hand it out).</summary>
        internal static readonly Binder WindowToken = new Binder();
    }
}
