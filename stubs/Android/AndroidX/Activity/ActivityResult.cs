// Stand-in for the Android host: the AndroidX Activity Result API. A launcher starts the contract's intent
// for a result (through the UI loop, or the host's `pick FILE` for pickers) and hands the parsed result to
// its callback.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using AndroidX.Activity.Result.Contract;

namespace AndroidX.Activity.Result
{
    public interface IActivityResultCallback
    {
        void OnActivityResult(Java.Lang.Object result);
    }

    public interface IActivityResultCaller
    {
        ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, IActivityResultCallback callback);

        ActivityResultLauncher RegisterForActivityResult(ActivityResultContract contract, ActivityResultRegistry registry, IActivityResultCallback callback);
    }

    public sealed class ActivityResult : Java.Lang.Object
    {
        public ActivityResult(int resultCode, Intent data) { ResultCode = resultCode; Data = data; }

        public int ResultCode { get; }

        public Intent Data { get; }

        public override string ToString() => "ActivityResult{resultCode=" + ResultCode + ", data=" + Data + "}";
    }

    public abstract class ActivityResultLauncher : Java.Lang.Object
    {
        public abstract ActivityResultContract Contract { get; }

        public void Launch(Java.Lang.Object input) => Launch(input, null);

        public abstract void Launch(Java.Lang.Object input, AndroidX.Core.App.ActivityOptionsCompat options);

        public abstract void Unregister();
    }

    /// <summary>Launches a contract's intent from a context; the result goes to the callback on the UI loop.</summary>
    public class ActivityResultRegistry : Java.Lang.Object
    {
        internal static ActivityResultRegistry For(Func<Context> context) => new ActivityResultRegistry { context = context };

        private Func<Context> context;

        /// <summary>
        /// Key and owner are ignored in this stub; AndroidX stores the callback under the key and
        /// ties it to the owner's lifecycle.
        /// </summary>
        public ActivityResultLauncher Register(string key, AndroidX.Lifecycle.ILifecycleOwner owner, ActivityResultContract contract, IActivityResultCallback callback) =>
            new Launcher(context, contract, callback);

        private sealed class Launcher : ActivityResultLauncher
        {
            private readonly Func<Context> context;
            private readonly ActivityResultContract contract;
            private IActivityResultCallback callback;

            public Launcher(Func<Context> context, ActivityResultContract contract, IActivityResultCallback callback)
            {
                this.context = context; this.contract = contract; this.callback = callback;
            }

            public override ActivityResultContract Contract => contract;

            /// <summary>
            /// Options are ignored in this stub; AndroidX hands them on when it starts the
            /// activity.
            /// </summary>
            public override void Launch(Java.Lang.Object input, AndroidX.Core.App.ActivityOptionsCompat options)
            {
                var ctx = context();
                var sync = contract.GetSynchronousResult(ctx, input);
                if (sync != null) { Android.App.ActivityThread.Post(() => callback?.OnActivityResult(sync.Value)); return; }
                var intent = contract.CreateIntent(ctx, input);
                Android.App.ActivityThread.StartActivityForResult(ctx, intent, (code, data) => callback?.OnActivityResult(contract.ParseResult((int)code, data)));
            }

            /// <summary>
            /// Here unregistering only drops the callback, so a later launch still starts the
            /// activity; AndroidX throws IllegalStateException when an unregistered launcher is
            /// launched.
            /// </summary>
            public override void Unregister() => callback = null;
        }
    }
}

namespace AndroidX.Activity.Result.Contract
{
    public abstract class ActivityResultContract : Java.Lang.Object
    {
        public abstract Intent CreateIntent(Context context, Java.Lang.Object input);

        public abstract Java.Lang.Object ParseResult(int resultCode, Intent intent);

        public virtual SynchronousResult GetSynchronousResult(Context context, Java.Lang.Object input) => null;

        public sealed class SynchronousResult : Java.Lang.Object
        {
            public SynchronousResult(Java.Lang.Object value) { Value = value; }

            public Java.Lang.Object Value { get; }
        }
    }

    public static class ActivityResultContracts
    {
        private const int Ok = -1;

        public class StartActivityForResult : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input) => (Intent)input;

            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => new AndroidX.Activity.Result.ActivityResult(resultCode, intent);
        }

        public class GetContent : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input) =>
                new Intent(Intent.ActionGetContent).AddCategory(Intent.CategoryOpenable).SetType(input?.ToString() ?? "*/*");

            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => resultCode == Ok ? intent?.Data : null;
        }

        public class GetMultipleContents : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input) =>
                new Intent(Intent.ActionGetContent).AddCategory(Intent.CategoryOpenable).SetType(input?.ToString() ?? "*/*").PutExtra(Intent.ExtraAllowMultiple, true);

            public override Java.Lang.Object ParseResult(int resultCode, Intent intent)
            {
                var list = new Android.Runtime.JavaList();
                if (resultCode != Ok || intent == null) return list;
                // AndroidX merges Data with the ClipData items and drops duplicates; this stub
                // uses ClipData alone when it is present and keeps duplicates.
                if (intent.ClipData != null)
                    for (int i = 0; i < intent.ClipData.ItemCount; i++) list.Add(intent.ClipData.GetItemAt(i).Uri);
                else if (intent.Data != null) list.Add(intent.Data);
                return list;
            }
        }

        public class OpenDocument : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input)
            {
                // The input, which AndroidX passes on as the array of MIME types, is ignored in
                // this stub.
                return new Intent(Intent.ActionOpenDocument).AddCategory(Intent.CategoryOpenable).SetType("*/*");
            }

            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => resultCode == Ok ? intent?.Data : null;
        }

        public class CreateDocument : ActivityResultContract
        {
            private readonly string mimeType;

            public CreateDocument() : this("*/*") { }

            public CreateDocument(string mimeType) { this.mimeType = mimeType; }

            public override Intent CreateIntent(Context context, Java.Lang.Object input) =>
                new Intent(Intent.ActionCreateDocument).SetType(mimeType).PutExtra(Intent.ExtraTitle, input?.ToString());

            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => resultCode == Ok ? intent?.Data : null;
        }

        public class TakePicture : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input) =>
                new Intent(Android.Provider.MediaStore.ActionImageCapture).PutExtra(Android.Provider.MediaStore.ExtraOutput, (Android.OS.IParcelable)input);

            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => new Java.Lang.Boolean(resultCode == Ok);
        }

        /// <summary>The stand-in phone grants every permission at once.</summary>
        public class RequestPermission : ActivityResultContract
        {
            public override Intent CreateIntent(Context context, Java.Lang.Object input) => new Intent("androidx.activity.result.contract.action.REQUEST_PERMISSIONS");

            public override Java.Lang.Object ParseResult(int resultCode, Intent intent) => Java.Lang.Boolean.True;

            /// <summary>
            /// Grants every request without asking; AndroidX gives a synchronous result only when
            /// the permission is already granted and otherwise reports the user's answer.
            /// </summary>
            public override SynchronousResult GetSynchronousResult(Context context, Java.Lang.Object input) => new SynchronousResult(Java.Lang.Boolean.True);
        }

    }
}

namespace AndroidX.Core.App
{
    public class ActivityOptionsCompat : Java.Lang.Object
    {
    }
}
