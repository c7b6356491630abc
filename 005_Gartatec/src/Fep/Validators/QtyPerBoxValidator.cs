/*
 * Validates a per-box quantity only for a Product sold by the box; for other products any value
 * passes. The quantity may arrive as a PrecisionDouble or as text read with the length parser, and
 * it must be a number greater than zero.
 */
#nullable enable

using Android.Content;
using Gartatec.Fep;
using Gartatec.Droid;
using Gartatec.Droid.Validators;
using Gartatec.Measurement;
using Gartatec.Production;
using System;

namespace Gartatec.Fep.Validators
{
    public class QtyPerBoxValidator : Validator
    {
        public QtyPerBoxValidator(Context context) : base(context) { }
        public IProduct? Product { get; set; }

        public override bool Validate(object value)
        {
            if (!Product.SellByBox)
            {
                return true;
            }
            var newValue = value is PrecisionDouble pv ? (PrecisionDouble?)pv : Measure.StringToPrecisionLength(value as string);
            if (!newValue.HasValue)
            {
                Message = _context.GetString(Resource.String.error_param_is_not_number, TargetItem.Title);
                return false;
            }
            // Unlike the length check, zero is rejected here, so a box must hold a positive
            // quantity.
            if (newValue.Value.PreciseValue <= 0)
            {
                Message = _context.GetString(Resource.String.error_param_should_greater_than_zero, TargetItem.Title);
                return false;
            }
            return true;
        }
    }
}
