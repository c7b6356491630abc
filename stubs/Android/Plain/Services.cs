// Plain stand-ins for outside services the app reports to or asks: Firebase Analytics and App Center
// (events and errors go to the host's log), the Play in-app review (the flow completes, nothing is
// shown but a line printed), and AndroidHUD (a progress overlay the host lists while it shows).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        private static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        /// <summary>The events logged, name and parameters (tests and the host read them).</summary>
        public static readonly List<(string Name, Bundle Parameters)> Logged = new List<(string, Bundle)>();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        public string UserId { get; private set; }

        public Bundle DefaultParameters { get; private set; }

        public void LogEvent(string name, Bundle parameters)
        {
            lock (Logged) Logged.Add((name, parameters));
            Android.Util.Log.Debug("FirebaseAnalytics", "event " + name);
        }

        public void SetUserId(string id) => UserId = id;

        public void SetDefaultEventParameters(Bundle parameters) => DefaultParameters = parameters;

        public static class Param
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments) =>
            Android.Util.Log.Warn("AppCenter", "error " + exception?.GetType().Name + ": " + exception?.Message);
    }

    public class ErrorAttachmentLog
    {
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}

namespace Com.Google.Android.Play.Core.Tasks
{
    public interface IOnCompleteListener
    {
        void OnComplete(Task task);
    }

    /// <summary>A finished task: successful with its result, or failed with an exception.</summary>
    public class Task : Java.Lang.Object
    {
        private readonly Java.Lang.Object result;

        internal Task(Java.Lang.Object result, Java.Lang.Exception exception) { this.result = result; Exception = exception; }

        public bool IsSuccessful => Exception == null;

        public Java.Lang.Exception Exception { get; }

        public Java.Lang.Object GetResult(Java.Lang.Class exceptionType) => result;

        public Task AddOnCompleteListener(IOnCompleteListener listener)
        {
            global::Android.App.ActivityThread.Post(() => listener.OnComplete(this));
            return this;
        }
    }
}

namespace Com.Google.Android.Play.Core.Review
{
    public class ReviewInfo : Java.Lang.Object { }

    public interface IReviewManager
    {
        Com.Google.Android.Play.Core.Tasks.Task RequestReviewFlow();

        Com.Google.Android.Play.Core.Tasks.Task LaunchReviewFlow(global::Android.App.Activity activity, ReviewInfo reviewInfo);
    }

    public static class ReviewManagerFactory
    {
        public static IReviewManager Create(Context context) => new Manager();

        private sealed class Manager : Java.Lang.Object, IReviewManager
        {
            public Com.Google.Android.Play.Core.Tasks.Task RequestReviewFlow() => new Com.Google.Android.Play.Core.Tasks.Task(new ReviewInfo(), null);

            public Com.Google.Android.Play.Core.Tasks.Task LaunchReviewFlow(global::Android.App.Activity activity, ReviewInfo reviewInfo)
            {
                global::Android.App.ActivityThread.Out.WriteLine("review: the in-app review flow ran");
                return new Com.Google.Android.Play.Core.Tasks.Task(null, null);
            }
        }
    }
}

namespace AndroidHUD
{
    public enum MaskType
    {
        Black = 3,
    }

    /// <summary>The progress overlay: Show puts it up (with its status text), Dismiss takes it down.</summary>
    public class AndHUD
    {
        public static AndHUD Shared { get; } = new AndHUD();

        public bool IsShowing { get; private set; }

        public string Status { get; private set; }

        public void Show(Context context, string status = null, int progress = -1, MaskType maskType = MaskType.Black, TimeSpan? timeout = null,
            Action clickCallback = null, bool centered = true, Action cancelCallback = null)
        {
            IsShowing = true;
            Status = status;
            Android.Util.Log.Debug("AndHUD", "show " + status);
        }

        public void Dismiss(Context context = null)
        {
            IsShowing = false;
            Status = null;
        }
    }
}
