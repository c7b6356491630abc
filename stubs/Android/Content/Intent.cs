// Stand-in for the Android host: Intent, an explicit (target class) or implicit (action) request to
// start a screen, with its data address, type, flags and extras.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionCreateDocument = "android.intent.action.CREATE_DOCUMENT";
        public const string ActionOpenDocumentTree = "android.intent.action.OPEN_DOCUMENT_TREE";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        private readonly List<string> categories = new List<string>();

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Intent(Context packageContext, Type type) { ComponentType = type; }

        public Intent(Context packageContext, Java.Lang.Class cls) { ComponentType = cls.Type; }

        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) { Action = action; Data = uri; ComponentType = type; }

        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; ComponentType = other.ComponentType; Type = other.Type; Flags = other.Flags;
            ClipData = other.ClipData;
            categories.AddRange(other.categories);
            Extras = other.Extras == null ? null : new Bundle(other.Extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string Type { get; set; }

        public ActivityFlags Flags { get; set; }

        public ClipData ClipData { get; set; }

        /// <summary>The activity class this intent names, when it is explicit.</summary>
        public Type ComponentType { get; set; }

        public Bundle Extras { get; private set; }

        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }

        public Intent SetType(string type) { Type = type; Data = null; return this; }

        public Intent SetAction(string action) { Action = action; return this; }

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        /// <summary>
        /// Categories go in a list here, so adding one twice keeps both, unlike Android, which
        /// holds an intent's categories as a set.
        /// </summary>
        public Intent AddCategory(string category) { categories.Add(category); return this; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            // The title extra is put even when the title is null in this stub, whereas Android
            // adds it only when a title is given.
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutExtras(Bundle extras) { Bundle().PutAll(extras); return this; }
        /// <summary>
        /// A text extra that is not a plain string is turned into one here, where Android's
        /// getStringExtra gives null for a value of another type.
        /// </summary>
        public string GetStringExtra(string name) => Extras?.Get(name, (string)null) ?? Extras?.Get(name, (Java.Lang.ICharSequence)null)?.ToString();
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => Extras == null ? defaultValue : Extras.GetDouble(name, defaultValue);
        public float[] GetFloatArrayExtra(string name) => Extras?.GetFloatArray(name);
        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.GetParcelable(name);

        private Intent Put(string name, object value) { Bundle().Put(name, value); return this; }

        private Bundle Bundle() => Extras ??= new Bundle();

        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "")
            + (Type != null ? "typ=" + Type + " " : "") + (ComponentType != null ? "cmp=" + ComponentType.FullName + " " : "") + (Extras != null ? "(has extras) " : "") + "}";
    }

    public sealed class ClipData : Java.Lang.Object
    {
        private readonly List<Item> items = new List<Item>();

        /// <summary>
        /// The MIME types passed in are dropped in this stub, unlike Android, which keeps them in
        /// the clip's description.
        /// </summary>
        public ClipData(string label, string[] mimeTypes, Item item) { Label = label; items.Add(item); }

        public string Label { get; }

        public int ItemCount => items.Count;

        public Item GetItemAt(int index) => items[index];

        public static ClipData NewRawUri(string label, Android.Net.Uri uri) => new ClipData(label, new[] { "*/*" }, new Item(uri));

        public sealed class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }

            public Item(Android.Net.Uri uri) { Uri = uri; }

            public string Text { get; }

            public Android.Net.Uri Uri { get; }
        }
    }
}
