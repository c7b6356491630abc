/*
 * A product kind that adds only construction defaults to ProductBase. It gives each new instance a
 * fixed display color, and the protected constructor also sets the unit to square meters. Clone
 * builds a blank instance through that constructor and fills it by CopyDataFrom, which only
 * forwards to the base.
 */
using System.Linq;

using Gartatec.Xmlable;

namespace Gartatec.Production
{
    [Xmlable("GeneralProduct", IsUnique = true)]
    public class GeneralProduct : ProductBase, IGeneralProduct
    {
        protected GeneralProduct()
        {
            _unit = ProductUnit.SquareMeter;
            _displayColor = 0xFF808080;
        }

        public GeneralProduct(ProductTypeExt typeExt)
            : base(typeExt)
        {
            // This constructor does not run the protected one, so the color is set again here; the
            // square-meter unit, in contrast, is set only in the protected constructor.
            _displayColor = 0xFF808080;
        }

        public override IProduct Clone()
        {
            GeneralProduct gp = new GeneralProduct();
            gp.CopyDataFrom(this, ProdCompareType.All, false);
            return gp;
        }

        public override void CopyDataFrom(IProduct rhsI, ProdCompareType pct = ProdCompareType.All, bool modifyInModel = false)
        {
            base.CopyDataFrom(rhsI, pct, modifyInModel);
        }
    }
}
