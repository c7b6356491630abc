/*
 * Connects the tax picker screen to the AndroidX activity-result API. The contract opens
 * TaxesActivity. ParseResult must return a Java object, so it wraps the chosen tax in a holder.
 * The callback unwraps the holder back to a TaxData for the caller's action, and cancelled or
 * empty results reach that action as null.
 */
using Android.Content;
using AndroidX.Activity.Result.Contract;
using Java.Lang;
using Gartatec.Droid.App;
using Gartatec.Fep.FepModel;
using System;
using Object = Java.Lang.Object;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Java-object wrapper that lets a TaxData travel through ParseResult's Object return type.
    /// </summary>
    class TaxHolder : Object
    {
        public TaxData Tax { get; set; }
    }
    public class PickTaxesContract : ActivityResultContract
    {
        public override Intent CreateIntent(Context context, Object input)
        {
            return new Intent(context, typeof(TaxesActivity));
        }

        public override Object ParseResult(int resultCode, Intent intent)
        {
            // A non-OK result code or a missing intent yields null, which ConvertResult then
            // passes on as null.
            if (resultCode != (int)Android.App.Result.Ok || intent == null) { return null; }
            TaxData tax=TaxesActivity.GetSelectedTax(intent);
            if (tax != null)
            {
                return new TaxHolder { Tax = tax };
            }
            return null;
        }
    }

    public class PickTaxesCallback : ActivityResultCallback<TaxData>
    {
        public PickTaxesCallback(Action<TaxData> callback) : base(callback)
        {

        }

        protected override TaxData ConvertResult(Object result)
        {
            // Any result that is not a TaxHolder, including null from ParseResult, gives null.
            var resultHolder = result as TaxHolder;

            if (resultHolder == null) return null;

            return resultHolder.Tax;
        }
    }
}
