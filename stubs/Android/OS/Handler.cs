// Stand-in for the Android host: Handler, Looper, Message and SystemClock on the host's single UI loop
// (ActivityThread): posted work runs there, delayed work once its time has come.
using System;

namespace Android.OS
{
    /// <summary>
    /// Every Handler passes its work to ActivityThread.PostDelayed, and any Looper given to a
    /// constructor is ignored.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly Looper main = new Looper();

        private Looper() { }

        public static Looper MainLooper => main;
    }

    public sealed class Message : Java.Lang.Object
    {
        public int What { get; set; }
        public Handler Target { get; set; }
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

        /// <summary>
        /// The callback is consulted inside HandleMessage, so a subclass that overrides this
        /// without calling the base skips the callback. Android checks the callback in
        /// dispatchMessage, before calling handleMessage.
        /// </summary>
        public virtual void HandleMessage(Message msg)
        {
            if (callback != null && callback.HandleMessage(msg)) return;
            handle?.Invoke(msg);
        }

        public void DispatchMessage(Message msg) => HandleMessage(msg);

        public bool Post(Action action) { Android.App.ActivityThread.PostDelayed(action, 0, (this, action)); return true; }

        public bool PostDelayed(Action action, long delayMillis) { Android.App.ActivityThread.PostDelayed(action, delayMillis, (this, action)); return true; }

        public bool SendMessageDelayed(Message msg, long delayMillis)
        {
            msg.Target = this;
            Android.App.ActivityThread.PostDelayed(() => DispatchMessage(msg), delayMillis, (this, msg.What));
            return true;
        }

        public bool SendEmptyMessageDelayed(int what, long delayMillis) => SendMessageDelayed(new Message { What = what }, delayMillis);

        public void RemoveMessages(int what) => Android.App.ActivityThread.RemoveCallbacks((this, what));

        public interface ICallback
        {
            bool HandleMessage(Message msg);
        }
    }

    public static class SystemClock
    {
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public static long UptimeMillis() => clock.ElapsedMilliseconds;
    }

    public interface IBinder { }

    public class Binder : Java.Lang.Object, IBinder
    {
        /// <summary>The token of the shown windows (views attached to one hand it out).</summary>
        internal static readonly Binder WindowToken = new Binder();
    }
}
