/*
 * An add-on variant of AreaProduct whose Clone returns this same subclass, filled through
 * CopyDataFrom with ProdCompareType.All.
 */
using Gartatec.Xmlable;

namespace Gartatec.Production
{
    [Xmlable("AreaAddOnProduct", IsUnique = true)]
    internal class AreaAddOnProduct : AreaProduct
    {
        protected AreaAddOnProduct()
        { }

        public override IProduct Clone()
        {
            AreaAddOnProduct ap = new AreaAddOnProduct();
            ap.CopyDataFrom(this, ProdCompareType.All, false);
            return ap;
        }
    }
}
