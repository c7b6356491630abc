/*
 * Accepts a duplication value only when it reads as an integer of at least 1. Otherwise it sets
 * Message with the field's title and the limit "1".
 */
using Android.Content;
using Gartatec.Droid.Validators;
using Gartatec.ValvoLio;

namespace Gartatec.ValvoLio.Validators
{
    public class DuplicationValidator : Validator
    {
        public DuplicationValidator(Context context) : base(context)
        {
        }

        /// <summary>
        /// Examples: "3" passes; "0" and "-2" fail. "abc" also fails, because a failed TryParse
        /// leaves duplication at 0.
        /// </summary>
        public override bool Validate(object value)
        {
            bool result = false;
            try
            {
                int.TryParse(value.ToString(), out int duplication);

                if (duplication >= 1)
                {
                    result = true;
                }
                else
                {
                    result = false;
                    Message = _context.GetString(Resource.String.param_can_not_smaller_than_value, TargetItem.Title, "1");
                }
            }
            catch
            {
                // A null value makes value.ToString() throw. The code ends up here, result stays
                // false, and the same message is set.
                Message = _context.GetString(Resource.String.param_can_not_smaller_than_value, TargetItem.Title, "1");
            }

            return result;
        }
    }
}
