/*
 * Accepts a length that is already a PrecisionDouble or parses as one from a string. It rejects
 * unparsable text or a negative precise value with a message that names the item.
 */
#nullable enable

using Android.Content;
using Gartatec.Droid;
using Gartatec.Droid.Validators;
using Gartatec.Measurement;
using System;

namespace Gartatec.Fep.Validators
{
    public class PrecisionLengthValidator : Validator
    {
        public PrecisionLengthValidator(Context context) : base(context) { }

        public override bool Validate(object value)
        {
            var newValue = value is PrecisionDouble pv ? (PrecisionDouble?)pv: Measure.StringToPrecisionLength(value as string);
            if (!newValue.HasValue)
            {
                Message = _context.GetString(Resource.String.error_param_is_not_valid_length, TargetItem.Title);
                return false;
            }
            // Zero passes here; only values below zero are rejected.
            if(newValue.Value.PreciseValue < 0)
            {
                Message = _context.GetString(Resource.String.error_param_should_greater_than_zero, TargetItem.Title);
                return false;
            }
            return true;
        }
    }
}
