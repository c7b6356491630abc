/*
 * Prints a layer's 3D view as a page element bound to an IFepLayer through DataContext. It counts
 * as bound only when the layer has more than zero top-level 3D shapes. Copies carry only base
 * state.
 */
using System.Xml;
using Gartatec.Fep.FepModel;
using Gartatec.GeometryLib;
using Gartatec.Print;
using Gartatec.Xmlable;
using System;

namespace Gartatec.Fep.FepPrint
{
    [Xmlable("PrintDiagram3D", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintDiagram3D : PrintElement
    {
        public PrintDiagram3D()
        { }

        protected PrintDiagram3D(PrintDiagram3D rhs)
            : base(rhs)
        {
        }

        public override PrintObj Clone(bool withChildren)
        {
            PrintDiagram3D pp = new PrintDiagram3D(this);
            return pp;
        }

        #region IPrintObj Interface
        public override bool IsExtended { get { return true; } }
        #endregion IPrintObj Interface

        #region Private
        public IFepLayer Layer
        {
            get { return this.DataContext as IFepLayer; }
            set { this.DataContext = value; }
        }

        public override bool IsDataBinded
        {
            get
            {
                return Layer != null && Layer.TopLevel3DShapesCount > 0; 
            }
            set
            {
                base.IsDataBinded = value;
            }
        }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
        }
        #endregion Private

        #region Printing
        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            // The row height is used unless it is zero or negative, or exceeds the printable
            // height, in which case the printable height replaces it. For example, with a
            // printable height of 1000, both 0 and 1500 become 1000. The bounding height is at
            // least one printable page unless pages are merging.
            double h = GetRowHeight(Height);
            if (Document != null && (h.AreLessOrEqual(0) || h > Document.ActualRect.Height))
                h = Document.ActualRect.Height;
            ActualRect.SetHeight(h);
            if (Document != null && !Document.IsMergingPages)
                h = Math.Max(h, Document.ActualRect.Height);
            BoundingRect.SetHeight(h);
        }
        #endregion Printing
    }
}
