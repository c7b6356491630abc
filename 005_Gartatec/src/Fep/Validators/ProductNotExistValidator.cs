/*
 * Rejects a product id that another product in Products already uses as its FepID. The product
 * being edited may keep its own ProductId.
 */
#nullable enable

using Android.Content;
using Gartatec.Droid;
using Gartatec.Droid.Validators;
using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.Validators
{
    public class ProductNotExistValidator : Validator
    {
        public ProductNotExistValidator(Context context) : base(context) { }

        public IEnumerable<IProduct>? Products { get; set; }

        public string? ProductId { get; set; }

        public override bool Validate(object value)
        {
            var id = value as string;
            // An id equal to ProductId passes before the duplicate search, so saving a product
            // with its unchanged id is not reported as existing.
            if (id.Equals(ProductId))
            {
                return true;
            }
            if (Products.Any(p => p.FepID == id))
            {
                Message = _context.GetString(Resource.String.error_already_exists, TargetItem.Title);
                return false;
            }
            return true;
        }
    }
}
