/*
 * Holds a product with its label shape and assignment list. The properties are set only by the
 * constructor, but the list object itself can still be changed by whoever holds it.
 */
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
    public class ByRoomItem
    {
        public IProduct Product { get; private set; }
        public ILabelShape Shape { get; private set; }
        public List<IAssignment> Assignments { get; private set; }

        public ByRoomItem(IProduct product, ILabelShape shape, List<IAssignment> assignments)
        {
            this.Product = product;
            this.Shape = shape;
            this.Assignments = assignments;
        }
    }
}
