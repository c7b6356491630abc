/*
 * Carries the choices made in the new quotation item dialog: the product, floor, room shape and
 * trade, plus flags for which of floor, room and trade are asked for.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    public class QuotationNewItemInfo
    {
        public IProduct Product { get; set; }

        public ILayer Floor { get; set; }

        public ITopLevelShape Shape { get; set; }

        public TradeType Trade { get; set; }

        public bool IsByFloor { get; set; }

        public bool IsByRoom { get; set; }
        public bool IsByTrade { get; set; }
    }

}
