/*
 * A product kind with no data of its own. Both constructors defer to ProductBase and set no unit.
 * Clone makes a blank instance through the protected constructor and fills it by CopyDataFrom with
 * ProdCompareType.All. That override only forwards to the base copy.
 */
using System.Linq;

using Gartatec.Xmlable;

namespace Gartatec.Production
{
    [Xmlable("CountProduct", IsUnique = true)]
    public class CountProduct : ProductBase, ICountProduct
    {
        protected CountProduct()
        { }

        public CountProduct(ProductTypeExt typeExt)
            : base(typeExt)
        {
        }

        public override IProduct Clone()
        {
            CountProduct cp = new CountProduct();
            cp.CopyDataFrom(this, ProdCompareType.All, false);
            return cp;
        }

        public override void CopyDataFrom(IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false)
        {
            base.CopyDataFrom(rhsI, pct, modifyInModel);
        }
    }
}
