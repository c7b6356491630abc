/*
 * Lays out child objects side by side as the columns of one row. LayoutWidth runs once per
 * instance: it flattens child rows marked MergeToParentRow, sizes each child by its column width
 * type, optionally wraps the overflow into cloned rows placed in a PrintStack, and then places the
 * children left to right. LayoutHeight then gives every child the same top, makes the row as tall
 * as its tallest child, and calls LayoutActual, which stretches each child to the row's actual
 * rectangle. DrawSelf adds vertical separator lines with InnerPen, and GetPreferedLayoutSize adds
 * up child widths and takes the largest child height.
 */
using System;
using System.Collections.Generic;

using Gartatec.Xmlable;

namespace Gartatec.Print
{

    /// <summary>
    /// 一行
    /// 包含如下内部对象：若干列
    /// 其父亲对象应当是页面（页面的父亲还是页面）或HStack、Vstack（HStack或Vstack的父亲还是页面）
    /// </summary>
    [Xmlable("PrintRow", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintRow : PrintContainer
    {
        private bool _allowWrap = false;
        /// <summary>
        /// Set on the first LayoutWidth call and never cleared here, so later calls return at once.
        /// The copy constructor does not copy it, so a clone starts out not laid out.
        /// </summary>
        private bool _widthLayouted = false;

        private bool _mergeToParentRow = false;

        public PrintRow() { }
        /// <summary>
        /// Copies both layout flags but not _widthLayouted.
        /// </summary>
        protected PrintRow(PrintRow rhs, bool withChildren)
            : base(rhs, withChildren)
        {
            _allowWrap = rhs._allowWrap;
            _mergeToParentRow = rhs._mergeToParentRow;
        }
        public override PrintObj Clone(bool withChildren)
        {
            return new PrintRow(this, withChildren);
        }

        /// <summary>
        /// Only a dimension that the base leaves empty is computed from the children. Width is the
        /// sum of Pixel widths and the preferred widths of Question children; any other width type,
        /// or a Question child with no preferred width, makes the width unknown. Height is the
        /// largest child height, and becomes unknown if any child has no preferred height. Example:
        /// Pixel children of 50 and 30 with heights 10 and 20 give 80 by 20.
        /// </summary>
        public override SizePrt GetPreferedLayoutSize(IPrintSetting ps, IPrintView pv)
        {
            SizePrt sz = base.GetPreferedLayoutSize(ps, pv);
            double? w = null;
            if (sz.IsWidthEmpty) 
                w = 0.0;
            double? h = null;
            if (sz.IsHeightEmpty) 
                h = 0.0;

            foreach (PrintObj po in this.Children)
            {
                // Once both dimensions are unknown, looking at further children cannot change the
                // result.
                if (w == null && h == null)
                {
                    break;
                }

                // Keeps a Question child's measured size so the height step does not ask for it a
                // second time.
                SizePrt s = null;
                if (w != null)
                {
                    PrintColumnWidth pcw = po.ColumnWidthValue;
                    if (pcw.WidthType == ColWidthType.Pixel)
                        w += pcw.WidthValue;
                    else if (pcw.WidthType == ColWidthType.Question)
                    {
                        s = po.GetPreferedLayoutSize(ps, pv);
                        if (!s.IsWidthEmpty)
                            w += s.Width;
                        else
                            w = null;
                    }
                    else
                        w = null;
                }

                if (h != null)
                {
                    if (s == null)
                        s = po.GetPreferedLayoutSize(ps, pv);
                    if (!s.IsHeightEmpty)
                    {
                        h = Math.Max(h.Value, s.Height);
                    }
                    else
                    {
                        h = null;
                    }
                }
            }

            // A dimension that stayed unknown is returned as the base gave it.
            if (w != null)
                sz.Width = w.Value;
            if (h != null)
                sz.Height = h.Value;

            return sz;
        }

        /// <summary>
        /// 是否允许在水平方向自动换行
        /// </summary>
        public bool AllowWrap
        {
            get { return _allowWrap; }
            set { _allowWrap = value; }
        }

        /// <summary>
        /// 是否合并到父亲对象（如果父亲对象是Row的话）
        /// </summary>
        public bool MergeToParentRow
        {
            get { return _mergeToParentRow; }
            set { _mergeToParentRow = value; }
        }

        public override void LayoutWidth(IPrintSetting ps, IPrintView pv)
        {
            if (_widthLayouted)
                return;

            // The flag is set before any work is done.
            _widthLayouted = true;

            // Merging runs first because it changes Children, which the emptiness check and every
            // later step read.
            MergeChildRow();

            if (Children.Count == 0)
                return;

            //计算宽度
            CalcChildrenWidth(ps, pv);
            //自动换行
            WrapChildren(ps, pv);
            //进行宽度布局
            LayoutChildrenWidth(ps, pv);
        }

        /// <summary>
        /// 合并子Row
        /// </summary>
        public void MergeChildRow()
        {
            // Each child row marked MergeToParentRow is replaced in place by its own children in
            // order, and each lifted child with no DataContext takes the row's. Stepping i back
            // re-examines the first inserted item, so nested marked rows are flattened as well.
            // Example: [A, R(B, C), D] with R marked becomes [A, B, C, D]; an empty marked row
            // simply disappears.
            for (int i = 0; i < Children.Count; i++)
            {
                PrintRow row = Children[i] as PrintRow;
                if (row == null || !row.MergeToParentRow)
                    continue;

                object dc = row.DataContext;
                List<PrintObj> items = new List<PrintObj>(row.Children);
                row.Children.Clear();
                Children.RemoveAt(i);

                int index = i;
                foreach (PrintObj item in items)
                {
                    if (item.DataContext == null)
                        item.DataContext = dc;

                    Children.Insert(index, item);
                    ++index;
                }

                --i;
            }
        }

        /// <summary>
        /// The content width is the row width less its horizontal margins. Question, Pixel, Percent
        /// and Text children get fixed widths; Star children, Question children without a preferred
        /// width, and any other type receive weights, and whatever width is left is shared out in
        /// proportion to those weights. Example: content 200 with Pixel 50, Star 1 and Star 3
        /// leaves 150, so one part is 37.5 and the stars get 37.5 and 112.5.
        /// </summary>
        private void CalcChildrenWidth(IPrintSetting ps, IPrintView pv)
        {
            if (Children.Count == 0)
                return;

            double cw = BoundingRect.Width - Margin.HorizontalSum;
            double totalW = 0.0;
            List<KeyValuePair<PrintObj, double>> weightedChildren = new List<KeyValuePair<PrintObj, double>>();

            foreach (PrintObj po in Children)
            {
                switch (po.ColumnWidthValue.WidthType)
                {
                    case ColWidthType.Question:
                        SizePrt szp = po.GetPreferedLayoutSize(ps, pv);
                        if (!szp.IsWidthEmpty)
                        {
                            po.BoundingRect.SetWidth(szp.Width);
                            totalW += po.BoundingRect.Width;
                        }
                        else
                        {
                            weightedChildren.Add(new KeyValuePair<PrintObj, double>(po, 1.0));
                        }
                        break;
                    case ColWidthType.Pixel:
                        po.BoundingRect.SetWidth(po.ColumnWidthValue.WidthValue);
                        totalW += po.BoundingRect.Width;
                        break;
                    case ColWidthType.Percent:
                        po.BoundingRect.SetWidth(cw * po.ColumnWidthValue.WidthValue / 100.0);
                        totalW += po.BoundingRect.Width;
                        break;
                    case ColWidthType.Text:
                        po.BoundingRect.SetWidth(po.ColumnWidthValue.CalcTextWidth(pv, po));
                        totalW += po.BoundingRect.Width;
                        break;
                    case ColWidthType.Star:
                        weightedChildren.Add(new KeyValuePair<PrintObj, double>(po, Math.Abs(po.ColumnWidthValue.WidthValue)));
                        break;
                    default:
                        weightedChildren.Add(new KeyValuePair<PrintObj, double>(po, 1.0));
                        break;
                }
            }

            if (weightedChildren.Count != 0)
            {
                double rw = cw - totalW;

                double total = 0.0;
                foreach (KeyValuePair<PrintObj, double> kv in weightedChildren)
                    total += kv.Value;

                double part;
                // When the fixed widths already overflow, the weighted children get zero width
                // rather than a negative one.
                if (PrtMath.IsNegative(rw))
                    part = 0.0;
                else
                    part = rw / total;

                // If all the weights are zero, the division gives an infinity or NaN, and the
                // children get zero width instead.
                if (!PrtMath.IsFinite(part))
                    part = 0.0;

                foreach (KeyValuePair<PrintObj, double> kv in weightedChildren)
                {
                    kv.Key.BoundingRect.SetWidth(part * kv.Value);
                }
            }
        }


        /// <summary>
        /// Packs the children greedily into lines of the content width. A new line starts when the
        /// next child no longer fits and the current line is not empty, so a child wider than the
        /// whole row still gets a line of its own. Returns false when wrapping is off or everything
        /// fits on one line. Example: content 100 with widths 60, 50 and 30 gives lines [60] and
        /// [50, 30].
        /// </summary>
        private bool WrapChildren(IPrintSetting ps, IPrintView pv)
        {
            if (!AllowWrap)
                return false;

            double cw = BoundingRect.Width - Margin.HorizontalSum;

            List<List<PrintObj>> rows = new List<List<PrintObj>>();
            double left = cw;
            List<PrintObj> row = null;
            foreach (PrintObj po in Children)
            {
                if (PrtMath.AreLess(left, po.BoundingRect.Width) && row != null && row.Count != 0)
                {
                    rows.Add(row);
                    row = null;
                }

                if (row == null)
                {
                    row = new List<PrintObj>();
                    left = cw;
                }
                row.Add(po);
                left -= po.BoundingRect.Width;
            }
            if (row != null && row.Count != 0)
                rows.Add(row);

            if (rows.Count == 1)
                return false;

            // If the parent is a stack, the extra lines are inserted right after this row.
            // Otherwise a new stack with this row's pen and rectangle takes the row's place in the
            // parent, and the row becomes the stack's first child.
            PrintStack stk = Parent as PrintStack;
            int start;
            if (stk == null)
            {
                stk = new PrintStack();
                stk.InnerPen = InnerPen;
                stk.BoundingRect.Set(BoundingRect);
                Parent.Children[Parent.Children.IndexOf(this)] = stk;
                stk.Children.Add(this);
                start = 1;
            }
            else
            {
                start = stk.Children.IndexOf(this) + 1;
            }

            // This row keeps the first line. Each later line goes into a clone without children,
            // inserted in order after this row, and is placed through LayoutChildrenWidth, which
            // keeps the widths already set instead of computing them again.
            Children.Clear();
            for (int i = 0; i < rows.Count; ++i)
            {
                List<PrintObj> Rows = rows[i];

                if (i == 0)
                {
                    AppendChildren(Rows);
                }
                else
                {
                    PrintRow newRow = Clone(false) as PrintRow;
                    stk.Children.Insert(start, newRow);
                    newRow.AppendChildren(Rows);
                    newRow.LayoutChildrenWidth(ps, pv);
                    ++start;
                }
            }

            return true;
        }


        /// <summary>
        /// Places the children edge to edge from the left margin, each keeping its width, and then
        /// lets each child lay out its own width. Example: row left 10 with margin 5 and widths 30
        /// and 40 gives lefts 15 and 45.
        /// </summary>
        private void LayoutChildrenWidth(IPrintSetting ps, IPrintView pv)
        {
            double left = BoundingRect.Left + Margin.LeftSide;
            for (int i = 0; i < Children.Count; ++i)
            {
                PrintObj po = Children[i];
                po.BoundingRect.SetLeftWidth(left, po.BoundingRect.Width);
                po.LayoutWidth(ps, pv);
                left += po.BoundingRect.Width;
            }
        }

        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            // A row with no children is only as tall as its vertical margins.
            if (Children.Count == 0)
            {
                BoundingRect.SetTopHeight(BoundingRect.Top, Margin.VerticalSum);
                return;
            }

            double top = BoundingRect.Top + Margin.TopSide;
            double mh = 0.0;
            for (int i = 0; i < Children.Count; ++i)
            {
                PrintObj child = Children[i];
                child.BoundingRect.SetTopHeight(top, child.BoundingRect.Height);
                child.LayoutHeight(ps, pv);
                mh = Math.Max(mh, child.BoundingRect.Height);
            }

            // The tallest child height goes through GetRowHeight before the margins are added.
            mh = GetRowHeight(mh);
            BoundingRect.SetHeight(mh + Margin.VerticalSum);

            LayoutActual(ps, pv);
        }

        public override void LayoutActual(IPrintSetting ps, IPrintView pv)
        {
            base.LayoutActual(ps, pv);

            for (int i = 0; i < Children.Count; ++i)
            {
                PrintObj child = Children[i];
                // Every column is stretched to the full actual height of the row, so all columns
                // share the same top and bottom.
                child.BoundingRect.SetTopHeight(ActualRect.Top, ActualRect.Height);
                child.LayoutActual(ps, pv);
            }
        }

        /// <summary>
        /// 进行绘制
        /// </summary>
        protected override void DrawSelf(IPrintView pv, object dc)
        {
            // A separator is drawn at the left edge of every child after the first, across the
            // row's full bounding height. A closing line at the last child's right edge is drawn
            // only when that edge ends more than 10 units short of the actual right edge.
            base.DrawSelf(pv, dc);

            //画列线
            if (InnerPen != null)
            {
                for (int i = 1; i < Children.Count; ++i)
                {
                    PrintObj child = Children[i];
                    pv.DrawLine(dc, InnerPen, new PointPrt(child.BoundingRect.Left, BoundingRect.Top), new PointPrt(child.BoundingRect.Left, BoundingRect.Bottom));
                }

                if (Children.Count > 0)
                {
                    PrintObj last = Children[Children.Count - 1];
                    if (PrtMath.AreLess(last.BoundingRect.Right, ActualRect.Right - 10.0))
                    {
                        pv.DrawLine(dc, InnerPen, new PointPrt(last.BoundingRect.Right, BoundingRect.Top), new PointPrt(last.BoundingRect.Right, BoundingRect.Bottom));
                    }
                }
            }
        }

        public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            // Both flags are false when their attributes are missing.
            AllowWrap = XmlToolkit.GetBoolAttribute(xmlEle, "AllowWrap", false);
            MergeToParentRow = XmlToolkit.GetBoolAttribute(xmlEle, "MergeToParentRow", false);
        }

        public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "AllowWrap", AllowWrap);
            XmlToolkit.SetAttribute(xmlEle, "MergeToParentRow", MergeToParentRow);
        }
    }
}
