/*
 * A product kind that adds no data of its own to ProductBase. The protected constructor, used by
 * Clone, sets the unit to square meters, while the public one leaves setup to ProductBase. Clone
 * builds a blank instance and fills it through CopyDataFrom, which only forwards to the base.
 */
using System.Linq;

using Gartatec.Xmlable;

namespace Gartatec.Production
{
    [Xmlable("AreaProduct", IsUnique = true)]
    public class AreaProduct : ProductBase, IAreaProduct
    {
        protected AreaProduct()
        {
            _unit = ProductUnit.SquareMeter;
        }

        public AreaProduct(ProductTypeExt typeExt)
            : base(typeExt)
        {
        }

        public override IProduct Clone()
        {
            AreaProduct ap = new AreaProduct();
            ap.CopyDataFrom(this, ProdCompareType.All, false);
            return ap;
        }

        public override void CopyDataFrom(IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false)
        {
            base.CopyDataFrom(rhsI, pct, modifyInModel);
        }
    }
}
