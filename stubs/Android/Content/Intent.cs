// Stand-in for the Android host: Intent, an explicit (target class) or implicit (action) request to
// start a screen, with its data address and extras.
using System;

namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(Context packageContext, Type type) { ComponentType = type; }

        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; ComponentType = other.ComponentType;
            Extras = other.Extras == null ? null : new Android.OS.Bundle(other.Extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        /// <summary>The activity class this intent names, when it is explicit.</summary>
        public Type ComponentType { get; set; }

        public Android.OS.Bundle Extras { get; private set; }

        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }

        public Intent SetAction(string action) { Action = action; return this; }

        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, double value) => Put(name, value);
        public Intent PutExtras(Android.OS.Bundle extras) { Bundle().PutAll(extras); return this; }

        public bool HasExtra(string name) => Extras != null && Extras.ContainsKey(name);
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => Extras == null ? defaultValue : Extras.GetDouble(name, defaultValue);

        private Intent Put(string name, object value) { Bundle().Put(name, value); return this; }

        private Android.OS.Bundle Bundle() => Extras ??= new Android.OS.Bundle();
    }
}
