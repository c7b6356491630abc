// Stand-in for the Android host: the part of the system that the host (stubs/Host) drives. It keeps the
// app's Application, the back stack of activities and the single UI loop, and runs their lifecycle.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public static class ActivityThread
    {
        private static readonly List<Activity> stack = new List<Activity>();
        private static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

        /// <summary>The app's files, preferences and projects live here.</summary>
        public static string DataDir { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gartatec-data");

        public static Application Application { get; private set; }

        public static IReadOnlyList<Activity> Stack => stack;

        public static Activity Current => stack.Count == 0 ? null : stack[stack.Count - 1];

        /// <summary>Makes the app's Application (its own class, or the plain one) and calls its OnCreate.</summary>
        public static Application Bind(Type applicationType)
        {
            Application = applicationType == null ? new Application() : (Application)Activator.CreateInstance(applicationType);
            Application.OnCreate();
            return Application;
        }

        public static void StartActivity(Context from, Intent intent, Android.OS.Bundle options)
        {
            if (intent.ComponentType == null)
                throw new InvalidOperationException("No activity found to handle intent " + intent.Action);
            Post(() => Launch(intent));
        }

        public static Activity Launch(Intent intent)
        {
            Application ??= new Application();
            var activity = (Activity)Activator.CreateInstance(intent.ComponentType);
            activity.Intent = intent;
            var previous = Current;
            previous?.PerformPause();
            stack.Add(activity);
            activity.PerformCreate(null);
            if (activity.IsFinishing) { Remove(activity); previous?.PerformResume(); return activity; }
            activity.PerformStart();
            activity.PerformResume();
            previous?.PerformStop();
            return activity;
        }

        public static void Finish(Activity activity)
        {
            if (activity.IsFinishing) return;
            activity.IsFinishing = true;
            Post(() =>
            {
                if (!stack.Contains(activity)) return;
                bool top = activity == Current;
                if (top) { activity.PerformPause(); activity.PerformStop(); }
                Remove(activity);
                if (top && Current != null) { Current.PerformStart(); Current.PerformResume(); }
            });
        }

        private static void Remove(Activity activity)
        {
            stack.Remove(activity);
            activity.IsDestroyed = true;
            activity.PerformDestroy();
        }

        /// <summary>Queues work for the UI loop (Handler.Post, RunOnUiThread, lifecycle steps).</summary>
        public static void Post(Action action) => queue.Enqueue(action);

        /// <summary>Runs the UI loop until nothing is left to do.</summary>
        public static void RunPending()
        {
            while (queue.TryDequeue(out var action)) action();
        }
    }
}
