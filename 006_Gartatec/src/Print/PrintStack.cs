/*
 * Lays out child objects top to bottom as the rows of one area. LayoutWidth gives every child the
 * full content width. LayoutHeight first flattens child stacks marked MergeToParentStack, then
 * places the children one below another and sizes the stack to their total height. It then calls
 * LayoutActual, which can stretch the last child to fill the rest, applies the vertical alignment,
 * and places each child again. GetPreferedLayoutSize takes the widest child width and adds up the
 * heights, and DrawSelf draws horizontal separators with InnerPen.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.Print
{

    /// <summary>
    /// 一个矩形区域（不自动换行）
    /// 包含如下内部对象：若干行
    /// 其父亲对象应当是页面（页面的父亲还是页面）或Row（Row中对象）
    /// </summary>
    [Xmlable.Xmlable("PrintStack", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintStack : PrintContainer
    {
        private bool _lastChildFill = false;

        /// <summary>
        /// Merging is on by default here and in FromXml, so a nested stack is flattened unless it
        /// is turned off.
        /// </summary>
        private bool _mergeToParentStack = true;
        public PrintStack() { }
        protected PrintStack(PrintStack rhs, bool withChildren)
            : base(rhs, withChildren)
        {
            _lastChildFill = rhs._lastChildFill;
            _mergeToParentStack = rhs._mergeToParentStack;
        }
        public override PrintObj Clone(bool withChildren)
        {
            return new PrintStack(this, withChildren);
        }

        /// <summary>
        /// Only dimensions the base leaves empty are computed. Width is the largest child width and
        /// height is the sum of child heights; a child with an empty value makes that dimension
        /// unknown. Each child is measured once. Example: children of 80 by 10 and 60 by 25 give 80
        /// by 35.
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
                if (w == null && h == null)
                {
                    break;
                }

                SizePrt s = po.GetPreferedLayoutSize(ps, pv);

                if (w != null)
                {
                    if (!s.IsWidthEmpty)
                        w = Math.Max(w.Value, s.Width);
                    else
                        w = null;
                }

                if (h != null)
                {
                    if (!s.IsHeightEmpty)
                    {
                        h += s.Height;
                    }
                    else
                    {
                        h = null;
                    }
                }
            }

            if (w != null)
                sz.Width = w.Value;
            if (h != null)
                sz.Height = h.Value;

            return sz;
        }

        public bool LastChildFill
        {
            get { return _lastChildFill; }
            set { _lastChildFill = value; }
        }

        /// <summary>
        /// 是否合并到父亲对象（如果父亲对象的Stack的话）
        /// </summary>
        public bool MergeToParentStack
        {
            get { return _mergeToParentStack; }
            set { _mergeToParentStack = value; }
        }

        public override void LayoutWidth(IPrintSetting ps, IPrintView pv)
        {
            if (Children.Count == 0)
                return;

            // The content rectangle is the bounding rectangle less the margins, and every child
            // gets its full left and width.
            RectPrt r = BoundingRect - Margin;

            for (int i = 0; i < Children.Count; ++i)
            {
                PrintObj po = Children[i];
                po.BoundingRect.SetLeftWidth(r.Left, r.Width);
                po.LayoutWidth(ps, pv);
            }
        }

        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            // A stack with no children is only as tall as its vertical margins.
            if (Children.Count == 0)
            {
                BoundingRect.SetTopHeight(BoundingRect.Top, Margin.VerticalSum);
                return;
            }

            // Merging runs here, after width layout; the lifted children are placed at this
            // stack's actual width again later in LayoutActual.
            MergeChildStack();

            double top = BoundingRect.Top + Margin.TopSide;
            for (int i = 0; i < Children.Count; ++i)
            {
                PrintObj child = Children[i];
                // Each child starts at the running top with zero height, its own LayoutHeight sets
                // the height, and the next child starts below it.
                child.BoundingRect.SetTopHeight(top, 0.0);
                child.LayoutHeight(ps, pv);
                top += child.BoundingRect.Height;
            }

            double mh = 0.0;
            for (int i = 0; i < Children.Count; ++i)
            {
                PrintObj child = Children[i];
                mh += child.BoundingRect.Height;
            }

            // The summed child height goes through GetRowHeight before the margins are added.
            double height = GetRowHeight(mh);
            BoundingRect.SetHeight(height + Margin.VerticalSum);
            LayoutActual(ps, pv);
        }

        public override void LayoutActual(IPrintSetting ps, IPrintView pv)
        {
            base.LayoutActual(ps, pv);

            if (LastChildFill)
            {
                // When the actual rectangle reaches lower than the last child, that child grows by
                // the gap. Example: actual bottom 200 and last child bottom 170 with height 30
                // gives height 60.
                if (Children.Count > 0 && ActualRect.Bottom > Children[Children.Count - 1].BoundingRect.Bottom)
                {
                    PrintObj child = Children[Children.Count - 1];
                    child.BoundingRect.SetHeight(child.BoundingRect.Height + ActualRect.Bottom - child.BoundingRect.Bottom);
                }
            }

            // Top alignment starts at the actual top. Center moves down by half the free space,
            // and any other alignment puts the children at the bottom. Both results are clamped so
            // that content taller than the area still starts at the top. Example: top 0, height
            // 100 and children totalling 40 give 30 for Center and 60 for Bottom.
            double top = ActualRect.Top;
            if (VertAlignment != VertAlignment.Top)
            {
                double mh = 0.0;
                foreach (PrintObj child in Children)
                {
                    mh += child.BoundingRect.Height;
                }
                if (VertAlignment == VertAlignment.Center)
                {
                    top = ActualRect.Top + (ActualRect.Height - mh) / 2;
                    top = Math.Max(top, ActualRect.Top);
                }
                else
                {
                    top = ActualRect.Bottom - mh;
                    top = Math.Max(top, ActualRect.Top);
                }
            }



            for (int i = 0; i < Children.Count; ++i)
            {
                PrintObj child = Children[i];
                // Each child spans the actual width and sits directly below the one before it
                // before laying itself out.
                child.BoundingRect.SetLeftWidth(ActualRect.Left, ActualRect.Width);
                child.BoundingRect.SetTopHeight(top, child.BoundingRect.Height);
                top += child.BoundingRect.Height;
                child.LayoutActual(ps, pv);
            }
        }

        /// <summary>
        /// 合并子Stack
        /// </summary>
        public void MergeChildStack()
        {
            // Each child stack marked MergeToParentStack is replaced in place by its own children
            // in order, and each lifted child with no DataContext takes the stack's. Stepping i
            // back re-checks the first inserted item, so nested marked stacks are flattened too;
            // an empty marked stack simply disappears.
            for (int i = 0; i < Children.Count; i++)
            {
                PrintStack row = Children[i] as PrintStack;
                if (row == null || !row.MergeToParentStack)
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


        protected override void DrawSelf(IPrintView pv, object dc)
        {
            base.DrawSelf(pv, dc);

            if (InnerPen != null)
            {
                for (int i = 1; i < Children.Count; ++i)
                {
                    PrintObj child = Children[i];
                    // A line is drawn at the top of every child after the first, across the
                    // stack's bounding width, except where the child has zero height.
                    if (!PrtMath.IsZero(child.BoundingRect.Height))
                        pv.DrawLine(dc, InnerPen, new PointPrt(BoundingRect.Left, child.BoundingRect.Top), new PointPrt(BoundingRect.Right, child.BoundingRect.Top));
                }
            }
        }

        #region Xml支持


        public override void FromXml(System.Xml.XmlElement xmlEle, Xmlable.IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            // Missing attributes give false for LastChildFill and true for MergeToParentStack,
            // matching the field defaults.
            LastChildFill = Xmlable.XmlToolkit.GetBoolAttribute(xmlEle, "LastChildFill", false);
            MergeToParentStack = Xmlable.XmlToolkit.GetBoolAttribute(xmlEle, "MergeToParentStack", true);
        }

        public override void ToXml(System.Xml.XmlElement xmlEle, Xmlable.IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            Xmlable.XmlToolkit.SetAttribute(xmlEle, "LastChildFill", LastChildFill, false);
            Xmlable.XmlToolkit.SetAttribute(xmlEle, "MergeToParentStack", MergeToParentStack, true);
        }


        #endregion
    }
}
