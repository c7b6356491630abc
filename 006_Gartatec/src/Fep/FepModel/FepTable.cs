/*
 * Table shape for this model layer that adds IFepTable to Table; its public constructor passes the
 * row and column counts, sizes, font and background straight to the base.
 */
using Gartatec.Fep.Model.Shapes;
using Gartatec.Xmlable;
using Gartatec.Production;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel
{
    [XmlableAttribute("FepTable", IsUnique = true)]
    internal class FepTable : Table, IFepTable
    {
        protected FepTable() { }

        public FepTable(int rowCnt, int colCnt, double rowHeight, double columWidth,
           ModelFont font, uint background)
            : base(rowCnt, colCnt, rowHeight, columWidth, font, background) { }
    }
}
