// Stand-in for the Android host: the part of the system that the host (stubs/Host) drives. It keeps the
// app's Application, the back stack of activities, the shown dialogs and popups, the pending picker and
// the single UI loop (posted and delayed work), runs the activities' lifecycle and delivers their results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public static class ActivityThread
    {
        private sealed class Work
        {
            public long Due;
            public long Seq;
            public Action Action;
            public object Key;
        }

        private sealed class Request
        {
            public Activity From;
            public Action<Result, Intent> OnResult;
        }

        private static readonly List<Activity> stack = new List<Activity>();
        private static readonly List<Work> queue = new List<Work>();
        private static readonly Dictionary<Activity, Request> requests = new Dictionary<Activity, Request>();
        private static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        private static long seq;
        private static int uiThread = -1;

        /// <summary>The app's files, preferences and projects live here.</summary>
        public static string DataDir { get => dataDir ??= UseDataDir(Path.Combine(Path.GetTempPath(), "gartatec-data")); set => dataDir = UseDataDir(value); }

        private static string dataDir;

        /// <summary>The process's documents folder (.NET's Personal, on Android the app's files folder) is the data folder's files/.</summary>
        private static string UseDataDir(string dir)
        {
            var files = Path.Combine(dir, "files");
            Directory.CreateDirectory(files);
            System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", files);
            return dir;
        }

        public static Application Application { get; private set; }

        /// <summary>The app's assembly (where activities named by class name and intent filters are looked up).</summary>
        public static Assembly AppAssembly { get; set; }

        /// <summary>Where the phone shows what the host prints: toasts, intents to other apps, pickers.</summary>
        public static TextWriter Out { get; set; } = Console.Out;

        public static Activity Current => stack.Count == 0 ? null : stack[stack.Count - 1];

        /// <summary>Shown dialogs and popups, oldest first (Dialog, PopupWindow, PopupMenu).</summary>
        public static readonly List<Java.Lang.Object> Windows = new List<Java.Lang.Object>();

        /// <summary>A started picker (photo, file, camera) that waits for the host's `pick FILE`.</summary>
        public static (Intent Intent, Action<Result, Intent> OnResult)? PendingPicker { get; private set; }

        public static bool ExitRequested { get; private set; }

        public static int ExitCode { get; private set; }

        public static bool IsUiThread => uiThread == -1 || uiThread == System.Environment.CurrentManagedThreadId;

        /// <summary>The UI thread is the one running the loop; its SynchronizationContext (awaits, a task
        /// scheduler from it) posts to the loop, as the app's UI thread does on the device.</summary>
        private static void MarkUiThread()
        {
            uiThread = System.Environment.CurrentManagedThreadId;
            if (!(System.Threading.SynchronizationContext.Current is LoopSynchronizationContext))
                System.Threading.SynchronizationContext.SetSynchronizationContext(new LoopSynchronizationContext());
        }

        private sealed class LoopSynchronizationContext : System.Threading.SynchronizationContext
        {
            public override void Post(System.Threading.SendOrPostCallback d, object state) => ActivityThread.Post(() => d(state));

            public override System.Threading.SynchronizationContext CreateCopy() => this;
        }

        /// <summary>Makes the app's Application (its own class, or the plain one) and calls its OnCreate.</summary>
        public static Application Bind(Type applicationType)
        {
            MarkUiThread();
            if (applicationType != null) AppAssembly ??= applicationType.Assembly;
            Application = applicationType == null ? new Application() : (Application)Activator.CreateInstance(applicationType);
            Application.OnCreate();
            return Application;
        }

        // Activities.

        public static void StartActivity(Context from, Intent intent, Bundle options) => Start(from, intent, null);

        /// <summary>Starts an activity whose result goes to onResult (Activity/Fragment.StartActivityForResult, launchers).</summary>
        public static void StartActivityForResult(Context from, Intent intent, Action<Result, Intent> onResult) => Start(from, intent, onResult);

        private static void Start(Context from, Intent intent, Action<Result, Intent> onResult)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            var type = intent.ComponentType ?? ResolveImplicit(intent);
            if (type == null)
            {
                var target = intent.Action == Intent.ActionChooser ? intent.GetParcelableExtra(Intent.ExtraIntent) as Intent ?? intent : intent;
                if (IsPicker(target) && onResult != null)
                {
                    PendingPicker = (target, onResult);
                    Out.WriteLine("picker: " + Describe(target) + " (answer with `pick FILE`)");
                }
                else
                {
                    Out.WriteLine("intent: " + Describe(target));
                    if (onResult != null) Post(() => onResult(Result.Canceled, null));
                }
                return;
            }
            var caller = from as Activity ?? Current;
            Post(() => Launch(intent, caller, onResult));
        }

        private static Type ResolveImplicit(Intent intent)
        {
            if (intent.Action == null || AppAssembly == null) return null;
            foreach (var t in AppAssembly.GetTypes())
                foreach (var f in t.GetCustomAttributes<IntentFilterAttribute>())
                    if (f.Actions != null && f.Actions.Contains(intent.Action) && MatchesData(f, intent) && typeof(Activity).IsAssignableFrom(t)) return t;
            return null;
        }

        /// <summary>Android's data match: a filter naming neither schemes nor types takes no data and no type; else the
        /// intent's scheme is one it names (none named: no data, content: or file:) and its type one it names (none: no type).</summary>
        private static bool MatchesData(IntentFilterAttribute f, Intent intent)
        {
            string scheme = intent.Data?.Scheme ?? "", type = f.DataMimeType;
            if (f.DataSchemes == null && type == null) return intent.Data == null && intent.Type == null;
            if (!(f.DataSchemes?.Contains(scheme) ?? scheme is "" or "content" or "file")) return false;
            return type == null ? intent.Type == null
                : intent.Type != null && (type == "*/*" || type == intent.Type || type.EndsWith("/*") && intent.Type.StartsWith(type[..^1]));
        }

        private static bool IsPicker(Intent intent) => intent.Action == Intent.ActionGetContent || intent.Action == Intent.ActionPick
            || intent.Action == Intent.ActionOpenDocument || intent.Action == Intent.ActionCreateDocument
            || intent.Action == Android.Provider.MediaStore.ActionImageCapture || intent.Action == Intent.ActionOpenDocumentTree;

        private static string Describe(Intent intent)
        {
            var parts = new List<string> { intent.Action ?? "(no action)" };
            if (intent.Type != null) parts.Add(intent.Type);
            if (intent.Data != null) parts.Add(intent.Data.ToString());
            foreach (var key in intent.Extras?.KeySet().ToList() ?? new List<string>())
            {
                object v = intent.Extras.GetRaw(key);
                parts.Add(key.Replace("android.intent.extra.", "") + "=" + (v is string[] a ? string.Join(",", a) : v?.ToString()));
            }
            return string.Join(" ", parts);
        }

        /// <summary>Answers the pending picker with a file (its copy for a camera), or cancels it when file is null.</summary>
        public static void Pick(string file)
        {
            var pending = PendingPicker ?? throw new InvalidOperationException("no picker is waiting");
            PendingPicker = null;
            if (file == null) { pending.OnResult(Result.Canceled, null); return; }
            file = Path.GetFullPath(file);
            if (!File.Exists(file)) throw new FileNotFoundException("no such file: " + file);
            var intent = pending.Intent;
            var data = new Intent();
            if (intent.Action == Android.Provider.MediaStore.ActionImageCapture)
            {
                var output = intent.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) as Android.Net.Uri;
                string target = ContentResolver.FileOf(output);
                if (target != null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target, true);
                }
                else data.SetData(Android.Net.Uri.FromFile(new Java.IO.File(file)));
            }
            else
            {
                var uri = Android.Net.Uri.FromFile(new Java.IO.File(file));
                data.SetData(uri);
                if (intent.GetBooleanExtra(Intent.ExtraAllowMultiple, false)) data.ClipData = ClipData.NewRawUri("", uri);
            }
            pending.OnResult(Result.Ok, data);
        }

        /// <summary>Creates, starts and resumes an activity for the intent at once; the one below pauses and stops.</summary>
        public static Activity Launch(Intent intent) => Launch(intent, Current, null);

        private static Activity Launch(Intent intent, Activity caller, Action<Result, Intent> onResult)
        {
            MarkUiThread();
            if (Application == null) Bind(null);
            if ((intent.Flags & ActivityFlags.ClearTop) != 0 && stack.Any(a => a.GetType() == intent.ComponentType))
            {
                int at = stack.FindLastIndex(a => a.GetType() == intent.ComponentType);
                foreach (var above in stack.Skip(at + 1).ToList()) Finish(above);
                if ((intent.Flags & ActivityFlags.SingleTop) != 0) { Post(() => stack[at].PerformNewIntent(intent)); return stack[at]; }
                Finish(stack[at]);
            }
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
                foreach (var other in stack.ToList()) Finish(other);
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            ExitRequested = false;
            activity.Attach(Application, intent);
            if (onResult != null) requests[activity] = new Request { From = caller, OnResult = onResult };
            var previous = stack.LastOrDefault(a => !a.IsFinishing);
            previous?.PerformPause();
            stack.Add(activity);
            activity.PerformCreate(null);
            if (activity.IsFinishing)
            {
                Remove(activity);
                previous?.PerformResume();
                return activity;
            }
            activity.PerformStart();
            activity.PerformPostCreate(null);
            activity.PerformResume();
            previous?.PerformStop();
            return activity;
        }

        /// <summary>Ends an activity on the UI loop: it pauses, stops and is destroyed; its result goes to its caller.</summary>
        public static void Finish(Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            Post(() =>
            {
                if (!stack.Contains(activity)) return;
                bool top = activity == Current;
                if (top) activity.PerformPause();
                Remove(activity);
                if (top && Current != null)
                {
                    Current.PerformRestart();
                    Current.PerformStart();
                    Current.PerformResume();
                }
                if (top) activity.PerformStop();
                activity.PerformDestroyWindow();
                if (stack.Count == 0) ExitRequested = true;
            });
        }

        private static void Remove(Activity activity)
        {
            stack.Remove(activity);
            foreach (var w in Windows.ToList())
                if ((w as Dialog)?.OwnerActivity == activity || (w as Dialog)?.Context == activity) Windows.Remove(w);
            if (requests.TryGetValue(activity, out var request))
            {
                requests.Remove(activity);
                request.OnResult(activity.ResultCode, activity.ResultData);
            }
            activity.IsDestroyed = true;
            activity.PerformDestroy();
        }

        /// <summary>Makes a new instance of the activity in its place (configuration change, Recreate).</summary>
        public static void Recreate(Activity activity)
        {
            Post(() =>
            {
                int at = stack.IndexOf(activity);
                if (at < 0) return;
                var state = new Bundle();
                activity.PerformSaveInstanceState(state);
                activity.PerformPause();
                activity.PerformStop();
                activity.IsDestroyed = true;
                activity.PerformDestroy();
                activity.PerformDestroyWindow();
                var fresh = (Activity)Activator.CreateInstance(activity.GetType());
                fresh.Attach(Application, activity.Intent);
                stack[at] = fresh;
                if (requests.TryGetValue(activity, out var r)) { requests.Remove(activity); requests[fresh] = r; }
                fresh.PerformCreate(state);
                fresh.PerformStart();
                fresh.PerformRestoreInstanceState(state);
                fresh.PerformPostCreate(state);
                fresh.PerformResume();
            });
        }

        /// <summary>The Back key: cancels the top dialog or popup, else goes to the current activity.</summary>
        public static void Back()
        {
            var top = Windows.LastOrDefault(w => !(w is Dialog d) || d.Context == Current || d.OwnerActivity == Current);
            switch (top)
            {
                case Dialog dialog:
                    if (dialog.IsCancelable) dialog.Cancel();
                    return;
                case Android.Widget.PopupWindow popup:
                    popup.Dismiss();
                    return;
                case Android.Widget.PopupMenu menu:
                    menu.Dismiss();
                    return;
            }
            Current?.PerformBackPressed();
        }

        public static void Exit(int status)
        {
            ExitCode = status;
            ExitRequested = true;
        }

        // The UI loop.

        /// <summary>Queues work for the UI loop (Handler.Post, RunOnUiThread, lifecycle steps).</summary>
        public static void Post(Action action) => PostDelayed(action, 0, null);

        /// <summary>Queues work to run once delayMillis have passed; key names it for RemoveCallbacks.</summary>
        public static void PostDelayed(Action action, long delayMillis, object key)
        {
            lock (queue) queue.Add(new Work { Due = clock.ElapsedMilliseconds + Math.Max(0, delayMillis), Seq = seq++, Action = action, Key = key });
        }

        public static void RemoveCallbacks(object key)
        {
            if (key == null) return;
            lock (queue) queue.RemoveAll(w => Equals(w.Key, key));
        }

        /// <summary>Runs what is due on the UI loop until nothing due is left, then lays out the shown windows.</summary>
        public static int RunPending()
        {
            MarkUiThread();
            int ran = 0;
            while (ran < 100000)
            {
                Work next;
                lock (queue)
                {
                    long now = clock.ElapsedMilliseconds;
                    next = null;
                    foreach (var w in queue)
                        if (w.Due <= now && (next == null || w.Due < next.Due || (w.Due == next.Due && w.Seq < next.Seq))) next = w;
                    if (next == null) break;
                    queue.Remove(next);
                }
                next.Action();
                ran++;
            }
            LayoutWindows();
            return ran;
        }

        /// <summary>Milliseconds until the next queued work is due, or null when nothing is queued.</summary>
        public static long? NextDue
        {
            get
            {
                lock (queue)
                    return queue.Count == 0 ? (long?)null : Math.Max(0, queue.Min(w => w.Due) - clock.ElapsedMilliseconds);
            }
        }

        /// <summary>Runs the UI loop until it has been quiet for quietMillis (work due sooner is waited for), at most maxMillis.</summary>
        public static void RunUntilIdle(int quietMillis = 150, int maxMillis = 5000)
        {
            long start = clock.ElapsedMilliseconds, last = start;
            while (true)
            {
                if (RunPending() > 0) last = clock.ElapsedMilliseconds;
                if (ExitRequested) break;
                long now = clock.ElapsedMilliseconds;
                if (now - start >= maxMillis) break;
                long? due = NextDue;
                if (due != null && due <= quietMillis) { System.Threading.Thread.Sleep((int)Math.Max(1, due.Value)); continue; }
                if (now - last >= quietMillis) break;
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>Measures and lays out the current activity's window and its dialogs where a view asked for it.</summary>
        public static void LayoutWindows()
        {
            var activity = Current;
            if (activity != null) activity.Window.LayoutIfNeeded();
            foreach (var w in Windows.ToList())
            {
                if (w is Dialog d) d.Window?.LayoutIfNeeded();
                else if (w is Android.Widget.PopupWindow p) p.LayoutIfNeeded();
            }
        }
    }
}
