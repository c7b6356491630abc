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
        public const string ActionEdit = "android.intent.action.EDIT";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
        public const string ActionCreateDocument = "android.intent.action.CREATE_DOCUMENT";
        public const string ActionOpenDocumentTree = "android.intent.action.OPEN_DOCUMENT_TREE";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendMultiple = "android.intent.action.SEND_MULTIPLE";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionInsert = "android.intent.action.INSERT";
        public const string ActionMediaScannerScanFile = "android.intent.action.MEDIA_SCANNER_SCAN_FILE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryOpenable = "android.intent.category.OPENABLE";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraCc = "android.intent.extra.CC";
        public const string ExtraBcc = "android.intent.extra.BCC";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraHtmlText = "android.intent.extra.HTML_TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraMimeTypes = "android.intent.extra.MIME_TYPES";
        public const string ExtraLocalOnly = "android.intent.extra.LOCAL_ONLY";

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

        public string DataString => Data?.ToString();

        public string Type { get; set; }

        public string Package { get; set; }

        public ActivityFlags Flags { get; set; }

        public ClipData ClipData { get; set; }

        public ICollection<string> Categories => categories;

        /// <summary>The activity class this intent names, when it is explicit.</summary>
        public Type ComponentType { get; set; }

        public ComponentName Component => ComponentType == null ? null : new ComponentName(null, ComponentType);

        public Bundle Extras { get; private set; }

        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }

        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }

        public Intent SetType(string type) { Type = type; Data = null; return this; }

        public Intent SetAction(string action) { Action = action; return this; }

        public Intent SetPackage(string packageName) { Package = packageName; return this; }

        public Intent SetClass(Context packageContext, Type type) { ComponentType = type; return this; }

        public Intent SetClassName(Context packageContext, string className) { ComponentType = Android.App.ActivityThread.FindAppType(className); return this; }

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public Intent AddCategory(string category) { categories.Add(category); return this; }

        public bool HasCategory(string category) => categories.Contains(category);

        public ComponentName ResolveActivity(Android.Content.PM.PackageManager pm) =>
            ComponentType != null ? Component : new ComponentName("android", "Chooser");

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);
        public Intent PutExtra(string name, float value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, int[] value) => Put(name, value);
        public Intent PutExtra(string name, float[] value) => Put(name, value);
        public Intent PutExtra(string name, double[] value) => Put(name, value);
        public Intent PutExtra(string name, byte[] value) => Put(name, value);
        public Intent PutExtra(string name, Bundle value) => Put(name, value);
        public Intent PutExtra(string name, IParcelable value) => Put(name, value);
        public Intent PutExtra(string name, Java.IO.ISerializable value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) => Put(name, value);
        public Intent PutStringArrayListExtra(string name, IList<string> value) => Put(name, value == null ? null : new List<string>(value));
        public Intent PutParcelableArrayListExtra(string name, IList<IParcelable> value) => Put(name, value == null ? null : new List<IParcelable>(value));
        public Intent PutExtras(Bundle extras) { Bundle().PutAll(extras); return this; }
        public Intent PutExtras(Intent src) { if (src.Extras != null) Bundle().PutAll(src.Extras); return this; }
        public void RemoveExtra(string name) => Extras?.Remove(name);

        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);
        public string GetStringExtra(string name) => Extras?.Get(name, (string)null) ?? Extras?.Get(name, (Java.Lang.ICharSequence)null)?.ToString();
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => Extras == null ? defaultValue : Extras.GetLong(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => Extras == null ? defaultValue : Extras.GetDouble(name, defaultValue);
        public float GetFloatExtra(string name, float defaultValue) => Extras == null ? defaultValue : Extras.GetFloat(name, defaultValue);
        public float[] GetFloatArrayExtra(string name) => Extras?.GetFloatArray(name);
        public double[] GetDoubleArrayExtra(string name) => Extras?.GetDoubleArray(name);
        public int[] GetIntArrayExtra(string name) => Extras?.GetIntArray(name);
        public string[] GetStringArrayExtra(string name) => Extras?.GetStringArray(name);
        public byte[] GetByteArrayExtra(string name) => Extras?.GetByteArray(name);
        public IList<string> GetStringArrayListExtra(string name) => Extras?.GetStringArrayList(name);
        public Bundle GetBundleExtra(string name) => Extras?.GetBundle(name);
        public Java.Lang.Object GetParcelableExtra(string name) => Extras?.GetParcelable(name);
        public Java.IO.ISerializable GetSerializableExtra(string name) => Extras?.GetSerializable(name);
        public Java.Lang.ICharSequence GetCharSequenceExtra(string name) => Extras?.GetCharSequence(name);

        private Intent Put(string name, object value) { Bundle().Put(name, value); return this; }

        private Bundle Bundle() => Extras ??= new Bundle();

        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "")
            + (Type != null ? "typ=" + Type + " " : "") + (ComponentType != null ? "cmp=" + ComponentType.FullName + " " : "") + (Extras != null ? "(has extras) " : "") + "}";
    }

    public sealed class ClipData : Java.Lang.Object
    {
        private readonly List<Item> items = new List<Item>();

        public ClipData(string label, string[] mimeTypes, Item item) { Label = label; items.Add(item); }

        public string Label { get; }

        public int ItemCount => items.Count;

        public Item GetItemAt(int index) => items[index];

        public void AddItem(Item item) => items.Add(item);

        public static ClipData NewPlainText(string label, string text) => new ClipData(label, new[] { "text/plain" }, new Item(text));

        public static ClipData NewUri(ContentResolver resolver, string label, Android.Net.Uri uri) => new ClipData(label, new[] { "*/*" }, new Item(uri));

        public static ClipData NewRawUri(string label, Android.Net.Uri uri) => new ClipData(label, new[] { "*/*" }, new Item(uri));

        public sealed class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }

            public Item(Android.Net.Uri uri) { Uri = uri; }

            public string Text { get; }

            public Android.Net.Uri Uri { get; }
        }
    }

    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }

        public bool HasPrimaryClip => PrimaryClip != null;
    }
}
