/*
 * Rejects a product name that is null, empty or only whitespace, setting the required-field
 * message with the item's title.
 */
#nullable enable

using Android.Content;
using Gartatec.Droid;
using Gartatec.Droid.Validators;
using System;

namespace Gartatec.Fep.Validators
{
    public class ProductNameValidator : Validator
    {
        public ProductNameValidator(Context context) : base(context)
        {
        }

        public override bool Validate(object value)
        {
            // The cast requires the value to be a string; any other type throws
            // InvalidCastException.
            if (string.IsNullOrWhiteSpace((string)value))
            {
                Message = _context.GetString(Resource.String.error_param_required, TargetItem.Title);
                return false;
            }
            return true;
        }
    }
}
