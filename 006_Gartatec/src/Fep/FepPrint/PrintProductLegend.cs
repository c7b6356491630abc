/*
 * A page element whose data is an IProduct taken from DataContext. Product is read-only here, and
 * the element counts as bound exactly when that cast succeeds.
 */
using Gartatec.GeometryLib;
using Gartatec.Print;
using Gartatec.Xmlable;
using Gartatec.Production;

namespace Gartatec.Fep.FepPrint
{
    [Xmlable("PrintProductLegend", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintProductLegend : PrintElement
    {
        public PrintProductLegend()
        {}

        protected PrintProductLegend(PrintProductLegend rhs)
            : base(rhs)
        {
        }

        public override PrintObj Clone(bool withChildren)
        {
            PrintProductLegend pp = new PrintProductLegend(this);
            return pp;
        }

        #region IPrintObj Interface
        public override bool IsExtended { get { return true; } }
        #endregion IPrintObj Interface

        #region Private
        public IProduct Product
        {
            get { return this.DataContext as IProduct; }
        }

        public override bool IsDataBinded
        {
            get
            {
                return Product != null;
            }
            // The value passed in goes only to the base class. The getter always recomputes the
            // result from DataContext.
            set
            {
                base.IsDataBinded = value;
            }
        }

        #endregion Private
    }
}
