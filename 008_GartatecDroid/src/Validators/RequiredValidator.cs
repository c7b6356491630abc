/*
 * Fails a null, empty or whitespace-only string and sets Message to the required-field text naming
 * TargetItem.Title.
 */
using Android.Content;
using System;
using System.Text;

namespace Gartatec.Droid.Validators
{
    public class RequiredValidator : Validator
    {
        public RequiredValidator(Context context) : base(context)
        {
        }

        public override bool Validate(object value)
        {
            // The cast means a non-null value that isn't a string throws InvalidCastException.
            var isValid = value != null && !string.IsNullOrWhiteSpace((string)value);
            if (!isValid)
            {
                Message = _context.GetString(Resource.String.error_param_required, TargetItem.Title);
            }
            return isValid;
        }
    }
}
