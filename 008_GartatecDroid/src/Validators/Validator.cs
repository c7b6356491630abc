/*
 * Base for field validators: Validate reports pass or fail for a value of TargetItem, and a
 * subclass sets Message on failure.
 */
using Android.Content;
using Gartatec.Droid.DetailItems;

namespace Gartatec.Droid.Validators
{
    public abstract class Validator
    {
        protected Context _context;

        public string Message { get; set; }
        public BaseDetailItem TargetItem { get; set; }

        public abstract bool Validate(object value);

        public Validator(Context context)
        {
            _context = context;
        }
    }
}
