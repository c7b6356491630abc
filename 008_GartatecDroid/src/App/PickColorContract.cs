/*
 * Activity-result contract and callback for the color picker: CreateIntent opens
 * PickColorActivity, ParseResult hands back the picked ARGB int as a Java object, and
 * PickColorCallback turns that into a nullable Color.
 */
using System;
using Android.Content;
using AndroidX.Activity.Result.Contract;
using Android.Graphics;
using Java.Lang;
using Android.App;

namespace Gartatec.Droid.App
{
	public class PickColorContract : ActivityResultContract
    {
        public override Intent CreateIntent(Context context, Java.Lang.Object input)
        {
            return new Intent(context, typeof(PickColorActivity));
        }

        public override Java.Lang.Object ParseResult(int resultCode, Intent intent)
        {
            // Any result other than Ok, or a missing intent, yields null, which PickColorCallback
            // reports as a null Color.
            if (((int)Result.Ok) != resultCode || intent == null)
                return null;
            return PickColorActivity.GetColorArgbFromData(intent);
        }
    }

    public class PickColorCallback : ActivityResultCallback<Color?>
    {
        public PickColorCallback(Action<Color?> callback) : base(callback)
        {
        }

        protected override Color? ConvertResult(Java.Lang.Object result)
        {
            if (result == null)
                return null;
            return new Color((int)result);
        }
    }
}
