/*
 * Builds a cut-sheet printout from a roll estimate. For each roll it emits a title, a drawing for
 * each roll cut and a zero-width block, packing them left to right into rows that are copies of
 * this row. GenerateChildren drives the layout, and AppendChild places an item or starts a
 * continuation row. AppendRollCut recursively splits a cut that is wider than the space left
 * across as many rows as it needs. The current row is passed along by reference or return value,
 * so callers must keep using the row they get back.
 */
using System;
using System.Linq;
using System.Text;
using Gartatec.Print;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Fep.FepModel;
using Gartatec.GeometryLib;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepPrint
{
    [Xmlable("PrintCutSheet", IsUnique = false, OnlyRefByOwner = true)]
    class PrintCutSheet : PrintRow
    {
        /// <summary>
        /// _generated makes GenerateChildren run once per instance. The copy constructor carries
        /// the flag over, so rows copied during generation already count as generated.
        /// </summary>
        private bool _newLinePerRoll = false;
        private bool _generated = false;

        public PrintCutSheet()
        {
        }
        protected PrintCutSheet(PrintCutSheet rhs, bool withChildren)
            : base(rhs,withChildren)
        {
            _generated = rhs._generated;
            _newLinePerRoll = rhs._newLinePerRoll;
        }

        public override PrintObj Clone(bool withChildren)
        {
            return new PrintCutSheet(this, withChildren);
        }                

        public bool NewLinePerRoll
        {
            get { return _newLinePerRoll; }
            set { _newLinePerRoll = value; }
        }

        public IRollEstimateResult RollEstimateResult
        {
            get { return DataContext as IRollEstimateResult; }
        }
        /// <summary>
        /// Bound state is derived from DataContext holding an IRollEstimateResult; the setter
        /// forwards to the base, but the getter ignores what was set.
        /// </summary>
        public override bool IsDataBinded
        {
            get { return RollEstimateResult != null; }
            set
            {
                base.IsDataBinded = value;
            }
        }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            this.NewLinePerRoll = xmlEle.GetBoolAttribute("NewLinePerRoll",false);
        }
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            xmlEle.SetAttribute("NewLinePerRoll", NewLinePerRoll,false);
        }

        public override void GenerateChildren(IPrintSetting ps, IPrintView pv)
        {
            if (_generated) return;
            // Set before the data checks, so a call that finds no estimate, or no print view or
            // setting of the Fep types, is not retried later.
            _generated = true;
            IRollEstimateResult res = this.RollEstimateResult;
            IFepPrintView fepPV = pv as IFepPrintView;
            IFepPrintSetting fepPS = ps as IFepPrintSetting;
            if (res == null || fepPV == null || fepPS==null) return;


            // Row width is the document width less this row's horizontal margins. If that is zero
            // or negative, it falls back to the document width, but at least 100: an 80-wide
            // document with margins of 100 gets width 100.
            double width = this.Document.ActualRect.Width - this.Margin.HorizontalSum;
            if (PrtMath.AreLessOrEqual(width, 0))
                width = Math.Max(this.Document.ActualRect.Width, 100);
            this.BoundingRect.SetWidth(width);
            this.AllowWrap = false;

            // When the parent is not a PrintStack, this row is swapped out at its own index and
            // placed inside a new stack with the same pen and bounds, so the extra rows created
            // below have a stack to join.
            PrintStack stack = this.Parent as PrintStack;
            if (stack == null)
            {
                stack = new PrintStack();
                stack.InnerPen = this.InnerPen;
                stack.BoundingRect.Set(this.BoundingRect);
                this.Parent.Children[this.Parent.Children.IndexOf(this)] = stack;
                stack.Children.Add(this);
            }

            double zoom = GetCutSheetZoom(fepPS, fepPV);

            PrintCutSheet curRow = null;

            // curRow is null only before the first roll, so roll 0 always lands in this row. Later
            // rolls share the current row unless NewLinePerRoll asks for a fresh, borderless copy
            // each time.
            for (int i = 0; i < res.Rolls.Count; ++i)
            {
                IRoll roll = res.Rolls[i];

                if (this.NewLinePerRoll || curRow == null)
                {
                    if (i == 0)
                        curRow = this;
                    else
                    {
                        curRow = new PrintCutSheet(this, false);
                        curRow.BorderPen = null;
                        stack.Children.Add(curRow);
                    }
                }

                //Title
                PrintStack title = new PrintStack();
                // The title is "#" plus the 1-based roll number, then the dyelot on its own line
                // if present, then the margined width when the roll width differs from the default
                // roll length. Roll 3 with dyelot A and the default width gives "#3", a newline
                // and "A".
                string rollStr = "#" + (i + 1).ToString();
                if (!string.IsNullOrEmpty(roll.Dyelot))
                {
                    rollStr += Environment.NewLine;
                    rollStr += roll.Dyelot;
                }
                if (!GeoMath.AreGeoEqual(roll.Width, res.DefaultRollLength))
                {
                    rollStr += Environment.NewLine;
                    rollStr += Measure.LengthToString(roll.MarginedWidth);
                }
                PrintText rollStrText = new PrintText();
                rollStrText.Text = rollStr;
                rollStrText.Font = this.Document.GetFont("Bold");
                rollStrText.Rotation = Rotation.None;
                rollStrText.BoundingRect.SetWidth(PrintColumnWidth.GetTextWidth(pv, rollStrText, null, null));
                rollStrText.BoundingRect.SetHeight(fepPV.LogicalToDeviceLength(zoom, roll.Height));
                rollStrText.VertAlignment = Gartatec.Print.VertAlignment.Top;
                rollStrText.HoriAlignment = Gartatec.Print.HoriAlignment.Left;
                title.Children.Add(rollStrText);

                double usedLen = roll.GetUsedLinearLength(res);              
                PrintText lenStrText = new PrintText();
                // Shows the used linear length and, on the next line, the margined width minus
                // that length.
                lenStrText.Text = Measure.LengthToString(usedLen) + Environment.NewLine + Measure.LengthToString(roll.MarginedWidth - usedLen);
                lenStrText.Rotation = Rotation.None;
                lenStrText.BoundingRect.SetWidth(PrintColumnWidth.GetTextWidth(pv, lenStrText, null, null));
                lenStrText.BoundingRect.SetHeight(fepPV.LogicalToDeviceLength(zoom, roll.Height));
                lenStrText.VertAlignment = Gartatec.Print.VertAlignment.Top;
                lenStrText.HoriAlignment = Gartatec.Print.HoriAlignment.Left;
                title.Children.Add(lenStrText);

                title.VertAlignment = Gartatec.Print.VertAlignment.Top;
                title.BoundingRect.SetWidth(Math.Max(rollStrText.BoundingRect.Width, lenStrText.BoundingRect.Width));

                title.ColumnWidthValue.SetPixel(title.BoundingRect.Width);
                // The title's column is fixed to the wider of its two texts; AppendChild may
                // return a new row, which becomes curRow.
                curRow = curRow.AppendChild(title);

                GenerateRollCuts(ref curRow, roll, fepPV, zoom);

                // Placed after each roll's cuts. Having no width, it fits unless the row already
                // overflows by more than 1, and if the row then has 10 or less left, AppendChild
                // moves on to a new row.
                PrintBlock block = new PrintBlock();
                block.ColumnWidthValue.SetPixel(0);
                curRow = curRow.AppendChild(block);
            }
        }

        private PrintCutSheet AppendChild(PrintObj po)
        {
            // An item may exceed the remaining width by up to 1 and still be placed. Anything
            // wider starts a borderless copy of this row under the same parent, and that branch
            // does not set the item's left edge.
            if (po.BoundingRect.Width > this.RemainedWidth + 1)
            {
                PrintCutSheet nrow = new PrintCutSheet(this, false);
                nrow.BorderPen = null;
                this.Parent.Children.Add(nrow);
                nrow.Children.Add(po);
                return nrow;
            }
            else
            {
                // Items sit edge to edge: the first at the row's left, later ones at the previous
                // item's right edge.
                if (this.Children.Count == 0)
                    po.BoundingRect.SetLeftWidth(this.BoundingRect.Left, po.BoundingRect.Width);
                else
                {
                    PrintObj lastPO = this.Children[this.Children.Count - 1];
                    po.BoundingRect.SetLeftWidth(lastPO.BoundingRect.Right, po.BoundingRect.Width);
                }

                this.Children.Add(po);

                // Once 10 or less remains, for example 5 on a 500-wide row whose last item ends at
                // 495, a new row is started at once and returned; this copy keeps the border pen.
                if (this.RemainedWidth > 10) return this;

                PrintCutSheet nrow = new PrintCutSheet(this, false);
                this.Parent.Children.Add(nrow);
                return nrow;
            }
        }
        private double RemainedWidth
        {
            get
            {
                if (this.Children.Count == 0) return this.BoundingRect.Width;
                else
                {
                    PrintObj lastPO = this.Children[this.Children.Count - 1];
                    return this.BoundingRect.Right - lastPO.BoundingRect.Right;
                }
            }
        }

        private static void GenerateRollCuts(ref PrintCutSheet row, IRoll roll, IFepPrintView pv, double zoom)
        {
            if (roll == null || row==null) return;

            for (int i = 0; i < roll.RollCuts.Count; ++i)
            {
                IRollCut rollCut = roll.RollCuts[i];
                AppendRollCut(ref row, rollCut, 0, pv, zoom);
            }
        }

        private static void AppendRollCut(ref PrintCutSheet row, IRollCut rollCut, double xOffset, IFepPrintView pv, double zoom)
        {
            // Ends the recursion once the offset has consumed the whole cut width.
            if (xOffset >= rollCut.RollCutRect.Width) return;

            PrintRollCut prc = new PrintRollCut();
            prc.Margin.Set(0, 5, 0, 1);
            prc.Zoom = zoom;
            prc.RollCut = rollCut;
            prc.LogicalDrawOffset = xOffset;
            prc.LogicalDrawWidth = rollCut.RollCutRect.Width - prc.LogicalDrawOffset;
            prc.Width = prc.GetWidth(pv);
            prc.Height = prc.GetHeight(pv);

            if (prc.Width <= row.RemainedWidth)
            {
                prc.BoundingRect.SetWidth(prc.Width + prc.Margin.HorizontalSum);
                prc.ColumnWidthValue.SetPixel(prc.BoundingRect.Width);
                PrintStack ps = new PrintStack();
                ps.BoundingRect.SetWidth(prc.BoundingRect.Width);
                ps.ColumnWidthValue.Set(prc.ColumnWidthValue);
                prc.HoriAlignment = Gartatec.Print.HoriAlignment.Left;
                ps.Children.Add(prc);

                PrintText text = new PrintText();
                StringBuilder header = new StringBuilder();
                double length = rollCut.RollCutLength;
                // Only the roll's first cut, at index 0, has half the roll margin width added to
                // its labelled length; a cut whose Roll is null shows its bare length.
                if (rollCut.Roll != null && rollCut.Roll.RollCuts.IndexOf(rollCut) == 0)
                    length += rollCut.Roll.Margin.Width / 2;
                header.Append(rollCut.RollCutLabel);
                header.Append(" ");
                header.Append(pv.GetLengthLabel(length));
                text.Text = header.ToString();
                text.Font = null; 
                text.ColumnWidthValue.Set(prc.ColumnWidthValue);
                text.HoriAlignment = Gartatec.Print.HoriAlignment.Right;
                ps.VertAlignment = Gartatec.Print.VertAlignment.Top;
                ps.Children.Add(text);

                double textWidth = PrintColumnWidth.GetTextWidth(pv, text, null, null);
                // A label wider than the drawing widens the column before it is placed, because the
                // fit check above used only the drawing width.
                if (textWidth > prc.BoundingRect.Width)
                {
                    ps.BoundingRect.SetWidth(textWidth);
                    ps.ColumnWidthValue.SetPixel(textWidth);
                }

                row = row.AppendChild(ps);
            }
            else
            {
                // The piece is shrunk to the space left, and that device width is converted back
                // to a logical length and added to the offset. Recursion then continues in the row
                // AppendChild returns: a 300-long cut whose first piece covers 120 recurses with
                // offset 120 and draws the remaining 180.
                prc.Width = row.RemainedWidth;
                prc.LogicalDrawWidth = pv.DeviceToLogicalLength(zoom, prc.Width);
                xOffset += prc.LogicalDrawWidth;
                prc.BoundingRect.SetWidth(prc.Width + prc.Margin.HorizontalSum);
                prc.ColumnWidthValue.SetPixel(prc.BoundingRect.Width);
                prc.VertAlignment = Gartatec.Print.VertAlignment.Top;
                row = row.AppendChild(prc);
                AppendRollCut(ref row, rollCut, xOffset, pv, zoom);
            }
        }

        public double GetCutSheetZoom(IFepPrintSetting ps, IFepPrintView pv)
        {
            if (ps.CutSheetZoomScaleType == CutSheetZoomScaleType.ByPrintScale)
            {
                // r is the device length of one inch at zoom 1, so the zoom is printer pixels per
                // inch divided by r and then by the blue scale. When r equals the printer's pixels
                // per inch and the scale is 48, the zoom is 1/48.
                double r = pv.LogicalToDeviceLength(1, Measure.INCH_MM);
                return pv.PrinterDCPixelPerInch / r / ps.CutSheetBlueScale;
            }
            else
                return ps.CutSheetZoom;
        }                

        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            base.LayoutHeight(ps, pv);
        }
    }
}
