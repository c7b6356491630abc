/*
 * Checks that a string parses as a length in the system length unit and lies within an inclusive
 * minimum and maximum. When a bound is broken it sets Message to a localized text that names the
 * target item's title and the broken bound, formatted in the same unit. Inputs that are not
 * strings, or that fail to parse, are rejected without setting a message.
 */
using System;
using System.Text;
using Android.Content;
using Gartatec.Droid.Validators;
using Gartatec.Dimensions;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;
using DroidResource = Gartatec.Droid.Resource;

namespace Gartatec.Fep.Converters
{
    public class SystemLengthValidator : Validator
    {
        private Length _maxLength;
        private Length _minLength;

        public SystemLengthValidator(Context context, Length minLength, Length maxLength) : base(context)
        {
            // Inverted bounds are refused at construction, so Validate can test max and min one
            // after the other.
            if (maxLength < minLength)
            {
                throw new ArgumentException("MaxLength can not smaller than MinLength");
            }

            _minLength = minLength;
            _maxLength = maxLength;
        }

        /// <summary>
        /// Using double.MinValue and double.MaxValue as bounds leaves, in effect, only the parse
        /// check.
        /// </summary>
        public SystemLengthValidator(Context context) : this(context, new Length(double.MinValue),
            new Length(double.MaxValue))
        {
        }

        public override bool Validate(object value)
        {
            // A value that is not a string is always invalid.
            if (value is string l)
            {
                try
                {
                    var unit = FepShapeSettings.DefaultMeasureSetting.LengthUnitSetting;
                    var p = Measure.StringToPrecisionLength(l, unit);
                    var pp = p.Value;
                    var length = new Length(pp.Value);

                    var isValid = true;

                    // The maximum is tested first, so a value can only get one message; equal to a
                    // bound counts as valid.
                    if (length > _maxLength)
                    {
                        Message = _context.GetString(DroidResource.String.param_can_not_larger_than_value, TargetItem.Title,
                            Measure.LengthToString(_maxLength.Value, unit));
                        isValid = false;
                    }
                    else if (length < _minLength)
                    {
                        Message = _context.GetString(DroidResource.String.param_can_not_smaller_than_value, TargetItem.Title,
                            Measure.LengthToString(_minLength.Value, unit));
                        isValid = false;
                    }

                    return isValid;
                }
                catch
                {
                    // An unparsable string or missing parse result fails quietly, leaving Message
                    // as it was.
                    return false;
                }
            }

            return false;
        }
    }
}
