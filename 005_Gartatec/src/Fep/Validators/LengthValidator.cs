/*
 * Checks that a length typed as text lies within an inclusive minimum and maximum. When it does
 * not, it sets a localized message naming the item's title and the bound that was broken. The
 * single-argument form accepts anything from double.MinValue to double.MaxValue.
 */
#nullable enable

using Android.Content;
using Gartatec.Droid;
using Gartatec.Droid.Validators;
using Gartatec.Dimensions;
using Gartatec.Measurement;
using System;

namespace Gartatec.Fep.Validators
{
    public class LengthValidator : Validator
    {
        private Length _maxLength;
        private Length _minLength;

        public LengthValidator(Context context, Length minLength, Length maxLength) : base(context)
        {
            // Equal bounds are allowed and leave exactly one valid length; only a maximum below
            // the minimum is rejected.
            if (maxLength < minLength)
            {
                throw new ArgumentException("MaxLength can not smaller than MinLength");
            }
            _minLength = minLength;
            _maxLength = maxLength;
        }

        public LengthValidator(Context context) : this(context, new Length(double.MinValue), new Length(double.MaxValue))
        {
        }

        public override bool Validate(object value)
        {
            var newValue = new Length(Measure.StringToDoubleLength(value.ToString()));
            var isValid = true;

            // Values equal to either bound pass: with bounds 10 and 20, an entry of 20 is valid
            // and 25 sets the not-larger-than message quoting 20.
            if (newValue > _maxLength)
            {
                Message = _context.GetString(Resource.String.param_can_not_larger_than_value, TargetItem.Title, Measure.LengthToString(_maxLength.Value));
                isValid = false;
            }
            else if (newValue < _minLength)
            {
                Message = _context.GetString(Resource.String.param_can_not_smaller_than_value, TargetItem.Title, Measure.LengthToString(_minLength.Value));
                isValid = false;
            }
            return isValid;
        }
    }
}
