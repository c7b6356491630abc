/*
 * Defines print elements for room detail pages. The floor and wall elements only mark themselves
 * as extended, and the wall element also carries a PartMode flag stored as an XML attribute. The
 * unfold element is bound to an IFoldBase. When its children are generated, it appends a legend to
 * its parent stack and measures that stack in a temporary row laid out over the document's margin
 * area. It then puts a clone of the stack back in its row, splitting itself out beside the stack
 * when it is short.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Gartatec.Xmlable;
using Gartatec.Print;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepPrint
{
    [Xmlable(xmlTag = "PrintRoomDetailFloor", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintRoomDetailFloor : PrintElement
    {
        public PrintRoomDetailFloor()
        { }

        protected PrintRoomDetailFloor(PrintRoomDetailFloor rhs)
            : base(rhs)
        { }

        public override PrintObj Clone(bool withChildren)
        {
            return new PrintRoomDetailFloor(this);
        }

        public override bool IsExtended { get { return true; } }
    }

    [Xmlable(xmlTag = "PrintRoomDetailWall", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintRoomDetailWall : PrintElement
    {
        public PrintRoomDetailWall()
        { }

        protected PrintRoomDetailWall(PrintRoomDetailWall rhs)
            : base(rhs)
        {
            // Copy constructor used by Clone; PartMode is carried over along with the base state.
            PartMode = rhs.PartMode;
        }

        public override PrintObj Clone(bool withChildren)
        {
            return new PrintRoomDetailWall(this);
        }

        public override bool IsExtended { get { return true; } }

        public bool PartMode { get; set; }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // A missing attribute reads as false.
            PartMode = xmlEle.GetBoolAttribute("PartMode", false);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            xmlEle.SetAttribute("PartMode", PartMode, false);
        }
    }

    [Xmlable(xmlTag = "PrintUnfold", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintUnfold : PrintElement
    {
        public PrintUnfold()
        { }

        protected PrintUnfold(PrintUnfold rhs)
            : base(rhs)
        {
            LegendOption = rhs.LegendOption;
        }

        public UnfoldLegendOption LegendOption { get; set; }

        public override PrintObj Clone(bool withChildren)
        {
            return new PrintUnfold(this);
        }

        public override bool IsExtended { get { return true; } }

        /// <summary>
        /// The folding source is stored as the DataContext, so IsDataBinded reports true only while
        /// that context is an IFoldBase.
        /// </summary>
        public IFoldBase FoldBase { get { return DataContext as IFoldBase; } set { DataContext = value; } }

        public override bool IsDataBinded
        {
            get
            {
                if (FoldBase == null)
                    return false;
                else
                    return true;
            }
            set
            {
                // Setting the flag only reaches the base; the getter above still depends on
                // FoldBase alone.
                base.IsDataBinded = value;
            }
        }

        private bool _generated = false;
        public override void GenerateChildren(IPrintSetting ps, IPrintView pv)
        {
            // The flag is set before any check, so this body runs at most once, even when it
            // returns early.
            if (_generated) return;
            _generated = true;

            IFepPrintSetting fps = ps as IFepPrintSetting;
            if (fps == null) return;

            // Takes the legend option from the setting; it is cleared below once a legend has been
            // appended.
            LegendOption = fps.UnfoldLegendOption;

            PrintDocument doc = Document;
            PrintStack pkStk = Parent as PrintStack;
            PrintRow pkRow = pkStk?.Parent as PrintRow;
            PrintContainer pkCtn = pkRow?.Parent as PrintContainer;
            // Needs the chain stack, row and container plus a document; otherwise nothing is
            // changed.
            if (!(pkStk != null && pkRow != null && pkCtn != null && doc != null))
                return;

            int pos = pkStk.Children.IndexOf(this);
            // Acts only when this element is the stack's last child.
            if (pos != pkStk.Children.Count - 1)
                return;

            ILabelShape labelShape = FoldBase as ILabelShape;

            // Takes itself out so the legend is appended in front of it, then goes back to the end
            // of the stack.
            pkStk.Children.Remove(this);
            bool appended = PrintRoomsDetail.AppendLegend(pkStk, labelShape, ps);
            pkStk.Children.Add(this);
            if (!appended)
                return;
            // The legend now sits in the stack, so this element's own legend option is cleared.
            LegendOption = UnfoldLegendOption.None;

            // Detaches the stack and lays it out alone in an empty clone of the row, sized to the
            // document's margin rectangle; the temporary row is then emptied and removed, leaving
            // the measured stack out of the tree.
            int posRow = pkRow.Children.IndexOf(pkStk);
            pkRow.Children.Remove(pkStk);
            PrintRow cloneRow = pkRow.Clone(false) as PrintRow;
            cloneRow.Children.Add(pkStk);
            pkCtn.Children.Add(cloneRow);
            doc.SetActualWidthByMargin();
            doc.SetActualHeightByMargin();
            cloneRow.ProcessTemplate(true);
            cloneRow.BoundingRect.Set(doc.ActualRect);
            cloneRow.LayoutWidth(ps, pv);
            cloneRow.LayoutHeight(ps, pv);
            cloneRow.Children.Clear();
            pkCtn.Children.Remove(cloneRow);

            // If this element is under three quarters of the stack's height, for example 250
            // against a 400-high stack (limit 300), it moves out beside a top-aligned clone of the
            // stack and takes that stack's column width and row height; at 350 a full clone of the
            // stack goes back with this element still inside.
            if (this.BoundingRect.Height < pkStk.ActualRect.Height * 3.0 / 4.0)
            {
                pkStk.VertAlignment = VertAlignment.Top;
                pkStk.Children.Remove(this);
                pkStk.LastChildFill = false;
                pkStk.RemoveIfContentEmpty = false;
                // A clone, not the measured stack itself, goes back into the row at the stack's
                // old index.
                pkRow.Children.Insert(posRow, pkStk.Clone(true));
                ColumnWidth = pkStk.ColumnWidth;
                RowHeight = pkStk.RowHeight;
                pkRow.Children.Insert(posRow + 1, this);
            }
            else
            {
                pkRow.Children.Insert(posRow, pkStk.Clone(true));
            }
        }

        public override void LayoutWidth(IPrintSetting ps, IPrintView pv)
        {
            base.LayoutWidth(ps, pv);
        }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
        }
    }
}
