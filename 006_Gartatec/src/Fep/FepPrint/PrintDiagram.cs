/*
 * Places a 2D layer diagram on printed pages. ProcessItemsSource expands each bound diagram into
 * one item per phase whose shapes appear in the layer. The first LayoutHeight call runs
 * LayoutDiagram and then SplitDiagram. LayoutDiagram picks a zoom and a logical top-left that fit
 * the layer's shape rectangle to the paper area. SplitDiagram tiles an oversized diagram into
 * extra PrintDiagram siblings on the same PrintPage. HoriWholePaper and VertWholePaper then make
 * positioning stretch both the element and its page to the document's full bounding rectangle.
 */
using System.Collections.Generic;
using System.Xml;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Print;
using Gartatec.Xmlable;
using System;

namespace Gartatec.Fep.FepPrint
{
    [Xmlable("PrintDiagram", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintDiagram : PrintElement
    {
        private double _zoom = 1;
        private Point2d _logicalTopLeft;

        /// <summary>
        /// Set to false on the first LayoutHeight so that layout and splitting run once per
        /// instance. Tiles made by SplitDiagram are also set to false, so they keep the zoom and
        /// origin given to them.
        /// </summary>
        private bool _needLayout = true;            // Started as true;  Finished as false;

        public bool HoriWholePaper { get; set; }
        public bool VertWholePaper { get; set; }
        public IPhase Phase{ get; set; }

        public PrintDiagram()
        {}

        /// <summary>
        /// A remainder in device units no larger than this adds no extra tile row or column in
        /// GetRowColCount.
        /// </summary>
        const double Diagram_Pixels_CanIgnore = 3;

        /// <summary>
        /// Copies all layout state, including _needLayout, so a copy made after layout is not laid
        /// out again. Phase is copied as a reference.
        /// </summary>
        protected PrintDiagram(PrintDiagram rhs)
            : base(rhs)
        {
            _logicalTopLeft = rhs._logicalTopLeft;
            _zoom = rhs._zoom;
            _needLayout = rhs._needLayout;
            HoriWholePaper = rhs.HoriWholePaper;
            VertWholePaper = rhs.VertWholePaper;
            Phase = rhs.Phase;
        }

        /// <summary>
        /// withChildren has no effect here. The copy comes entirely from the copy constructor.
        /// </summary>
        public override PrintObj Clone(bool withChildren)
        {
            PrintDiagram pp = new PrintDiagram(this);
            return pp;
        }

        #region IPrintObj Interface
        public override bool IsExtended { get { return true; } }
        #endregion IPrintObj Interface

        #region Private
        public Point2d LogicalTopLeft
        {
            get { return _logicalTopLeft; }
            set { _logicalTopLeft = value; }
        }

        public double Zoom
        {
            get { return _zoom; }
            set { _zoom = value; }
        }

        public IFepLayer Layer
        {
            get { return this.DataContext as IFepLayer; }
            set { this.DataContext = value; }
        }

        public override bool IsDataBinded
        {
            get
            {
                // The element counts as bound only when the layer has at least one top-level
                // shape. MoveNext checks this without walking the whole sequence. The setter only
                // forwards to the base class, so this getter ignores any value set.
                if (Layer == null)
                    return false;
                if (!Layer.TopLevelShapes.GetEnumerator().MoveNext())
                    return false;

                return true;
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
        /// <summary>
        /// Items that are not PrintDiagrams, have no Layer, or have no FepPrintEngine pass through
        /// unchanged. With AllPhases set, the original is replaced by one clone per model phase
        /// that has shapes in the layer. Otherwise the original is kept only if the selected phase
        /// matches, and it is dropped if not. A null SelectedPhase matches any non-null layer, so
        /// the diagram is yielded with Phase null.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<PrintObj> ProcessItemsSource()
        {
            var doc = this.Document;
            var eng = doc == null ? null : (doc.DataContext as FepPrintEngine);

            foreach (var obj in base.ProcessItemsSource())
            {
                var pd = obj as PrintDiagram;
                if (pd == null || pd.Layer == null || eng == null)
                {
                    yield return obj;
                    continue;
                }

                if (eng.AllPhases)
                {
                    foreach (var ph in eng.Model.Phases)
                    {
                        if (!HasPhase(pd.Layer, ph))
                        {
                            continue;
                        }

                        // The clone carries over the layout state, and its Phase is then replaced.
                        var clone = (pd.Clone(true)) as PrintDiagram;
                        clone.Phase = ph;
                        yield return clone;
                    }
                }
                else
                {
                    if(HasPhase(pd.Layer, eng.SelectedPhase))
                    {
                        pd.Phase = eng.SelectedPhase;
                        yield return pd;
                    }
                }
            }
        }

        /// <summary>
        /// A null phase matches any non-null layer. Otherwise the layer matches when any top-level
        /// shape's phase equals the phase name according to Shape.ArePhaseEqual.
        /// </summary>
        private static bool HasPhase(ILayer layer, IPhase phase)
        {
            if (layer == null)
                return false;
            if (phase == null)
                return true;

            foreach (var d in layer.TopLevelShapes)
            {
                if (Shape.ArePhaseEqual(d.Phase, phase.Name))
                    return true;
            }

            return false;
        }

        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            // SplitDiagram must follow LayoutDiagram, because it divides the laid-out Width and
            // Height into paper-sized tiles.
            if (_needLayout)
            {
                _needLayout = false;
                LayoutDiagram(ps, pv);
                SplitDiagram(ps, pv);
            }
            // In whole-paper mode, the bounding height becomes the document's full height and
            // ActualRect is left untouched.
            if (VertWholePaper)
            {
                //Height是此Row中所有Diagram的最大Height， 不适合于VertWholePaper
                BoundingRect.SetHeight(Document.BoundingRect.Height);
                return;
            }

            ActualRect.SetHeight(Height);

            // The bounding height is the row height. Unless pages are merging, it is at least one
            // printable page height.
            double h = GetRowHeight(Height);
            if (!Document.IsMergingPages)
                h = Math.Max(h, Document.ActualRect.Height);

            BoundingRect.SetHeight(h);
        }

        private void LayoutDiagram(IPrintSetting ps, IPrintView pv)
        {
            // Reset first, so any failed precondition or missing rectangle below leaves a
            // zero-height diagram.
            Height = 0;

            var fepPS = ps as IFepPrintSetting;
            var fepPV = pv as IFepPrintView;
            var layer = this.Layer;
            var doc = Document;
            if (fepPS == null || fepPV == null || layer == null || doc == null)
                return;

            // The source rectangle is the layer's view area when printing the current view.
            // Otherwise it is the shape rectangle, optionally ignoring images. If ignoring images
            // yields nothing, it falls back to the rectangle with images.
            Rect2d? rcAll = null;
            if (fepPS.DiagramPrintCurrentView)
                rcAll = layer.ViewArea;

            if (!rcAll.HasValue)
                rcAll = fepPV.GetAllShapeRect(doc, layer, fepPS.DiagramFitIgnoreImage);

            if (!rcAll.HasValue && fepPS.DiagramFitIgnoreImage)
                rcAll = fepPV.GetAllShapeRect(doc, layer, false);

            if (!rcAll.HasValue)
                return;

            //If diagram is OnePaper
            bool isSingleDiagram = !(Parent is PrintPage);

            //Calc page size of diagram
            double wd = (isSingleDiagram) ? Width : (fepPS.DiagramIgnoreMargin) ? doc.BoundingRect.Width : doc.ActualRect.Width;
            // Height starts as one paper height. Inside a PrintPage, the target area is scaled by
            // FitPageCount. For example, a count of 2 on a 1000 by 1400 area gives a target of
            // 2000 by 2800.
            var ht = fepPS.DiagramIgnoreMargin ? doc.BoundingRect.Height : doc.ActualRect.Height;
            Height = ht;
            if (!isSingleDiagram)
            {
                wd *= GetFitPageCount(fepPS);
                ht *= GetFitPageCount(fepPS);
            }

            var actual_doc_width = doc.ActualRect.Width;

            //计算场景大小
            var rc = rcAll.Value;

            // Pads the rectangle using a provisional zoom. The gap is the smaller of 1/40 of the
            // document's shorter bounding side and one centimetre of printer pixels. It is
            // converted to logical units at that zoom. For example, bounds of 4000 by 6000 at 600
            // PPI give min(100, about 236.2), which is 100 device units.
            if (!fepPS.DiagramIgnoreMargin || layer.DrawImages.Count == 0)
            {
                double firstZoom = GetDiagramZoom(wd, ht, rc, fepPS, fepPV);
                double gapDevice = Math.Min(Math.Min(doc.BoundingRect.Width, doc.BoundingRect.Height) / 40, fepPV.PrinterDCPixelPerInch / 2.54);
                double gapLogical = fepPV.DeviceToLogicalLength(firstZoom, gapDevice);
                rc.Inflate(gapLogical);
            }

            // The zoom is recomputed on the padded rectangle. A standalone diagram is capped at
            // the auto-fit zoom so that both dimensions fit its area.
            Zoom = GetDiagramZoom(wd, ht, rc, fepPS, fepPV);
            if (isSingleDiagram)            //是单页
            {
                Zoom = Math.Min(Zoom, GetAutoFitZoom(wd, ht, rc, fepPV));
            }

            // The device size can exceed one paper, and that is what makes SplitDiagram create
            // tiles.
            Width = fepPV.LogicalToDeviceLength(Zoom, rc.Width);
            Height = fepPV.LogicalToDeviceLength(Zoom, rc.Height);
            LogicalTopLeft = rc.TopLeft;
        }

        /// <summary>
        /// Chooses the zoom by DiagramZoomScaleType. Any value not listed falls through to
        /// auto-fit.
        /// </summary>
        private static double GetDiagramZoom(double drawWidth, double drawHeight, Rect2d rcAll, IFepPrintSetting ps, IFepPrintView pv)
        {
            switch (ps.DiagramZoomScaleType)
            {
                case DiagramZoomScaleType.FitHorizontal:
                    return GetFitHorizontalZoom(drawWidth, rcAll, pv);

                case DiagramZoomScaleType.FitVertical:
                    return GetFitVerticalZoom(drawHeight, rcAll, pv);

                case DiagramZoomScaleType.ByZoom:
                    return ps.DiagramZoom;

                case DiagramZoomScaleType.ByPrintScale:
                    return GetPrintScaleZoom(ps, pv);

                default:
                    return GetAutoFitZoom(drawWidth, drawHeight, rcAll, pv);
            }

        }
        /// <summary>
        /// Taking the smaller of the two fits keeps both width and height inside the target.
        /// </summary>
        private static double GetAutoFitZoom(double drawWidth, double drawHeight, Rect2d rcAll, IFepPrintView pv)
        {
            var zh = GetFitHorizontalZoom(drawWidth, rcAll, pv);
            var zv = GetFitVerticalZoom(drawHeight, rcAll, pv);
            var z = Math.Min(zh, zv);
            return z;
        }
        /// <summary>
        /// Divides the target width by the rectangle's device width at zoom 1. A zero-width
        /// rectangle yields an infinite or NaN zoom.
        /// </summary>
        private static double GetFitHorizontalZoom(double drawWidth, Rect2d rcAll, IFepPrintView pv)
        {
            //沿X向均分
            var wdLogical = pv.LogicalToDeviceLength(1, rcAll.Width); 
            var z = drawWidth / wdLogical;
            return z;
        }

        private static double GetFitVerticalZoom(double drawHeight, Rect2d rcAll, IFepPrintView pv)
        {
            var htLogical = pv.LogicalToDeviceLength(1, rcAll.Height); 
            var z = drawHeight / htLogical;
            return z;
        }

        /// <summary>
        /// mm is the device length of 25.4 logical units at zoom 1, and the zoom is PPI divided by
        /// mm and by DiagramBlueScale. For example, with PPI 600 and mm 600, a scale of 100 gives a
        /// zoom of 0.01.
        /// </summary>
        private static double GetPrintScaleZoom(IFepPrintSetting ps, IFepPrintView pv)
        {
            var mm = pv.LogicalToDeviceLength(1, 25.4);
            var z = pv.PrinterDCPixelPerInch / mm / ps.DiagramBlueScale;
            return z;
        }

        /// <summary>
        /// Clamps the value to the range 1 to 3, so 0 becomes 1 and 5 becomes 3.
        /// </summary>
        private static int GetFitPageCount(IFepPrintSetting ps)
        {
            int FitPageCount = ps.FitPageCount;
            if (FitPageCount < 1) FitPageCount = 1;
            if (FitPageCount > 3) FitPageCount = 3;
            return FitPageCount;
        }

        /// <summary>
        /// Runs only for diagrams inside a PrintPage. Tiles are visited row by row. The first tile
        /// is this element, and each other tile is a new copy whose LogicalTopLeft is shifted by j
        /// paper widths in x and minus i paper heights in y.
        /// </summary>
        private void SplitDiagram(IPrintSetting ps, IPrintView pv)
        {
            bool isSingleDiagram = !(Parent is PrintPage);
            if (isSingleDiagram)
                return;

            var fepPS = ps as IFepPrintSetting;
            var fepPV = pv as IFepPrintView;
            if (fepPS == null || fepPV == null)
                return;

            var doc = Document;
            if (doc == null)
                return;

            //Calc page size of diagram
            var wd = fepPS.DiagramIgnoreMargin ? doc.BoundingRect.Width : doc.ActualRect.Width;
            var ht = fepPS.DiagramIgnoreMargin ? doc.BoundingRect.Height : doc.ActualRect.Height;

            var colCount = GetRowColCount(Width, wd);
            var rowCount = GetRowColCount(Height, ht);

            // Parent is known to be a PrintPage here, because standalone diagrams returned above.
            var page = Parent as PrintPage;
            var index = page.Children.IndexOf(this);

            var logicalPaperWidth = fepPV.DeviceToLogicalLength(Zoom, wd);
            var logicalPaperHeight = fepPV.DeviceToLogicalLength(Zoom, ht);
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    PrintDiagram pd = null;
                    if (i == 0 && j == 0)
                    {
                        // The element shrinks to one paper only when there is more than one tile.
                        // A single tile keeps its laid-out size.
                        if (colCount > 1 || rowCount > 1)
                        {
                            Width = wd;
                            Height = ht;
                        }
                        pd = this;
                    }
                    else
                    {
                        var tile = new PrintDiagram(this);
                        // Marked as laid out so that its own LayoutHeight keeps the zoom and
                        // origin set here.
                        tile._needLayout = false;
                        tile.Width = wd;
                        tile.Height = ht;
                        Vector2d v = new Vector2d(j * logicalPaperWidth, -i * logicalPaperHeight);
                        tile.Zoom = Zoom;
                        tile.LogicalTopLeft = LogicalTopLeft + v;
                        // Inserting after the last inserted tile keeps all tiles in row-major
                        // order directly after this element.
                        page.Children.Insert(index + 1, tile);
                        ++index;
                        pd = tile;
                    }

                    // When margins are ignored, a tile wider or taller than the printable area is
                    // marked to span the whole paper in that direction.
                    if (fepPS.DiagramIgnoreMargin)
                    {
                        if (pd.Width.AreGreater(doc.ActualRect.Width))
                            pd.HoriWholePaper = true;
                        if (pd.Height.AreGreater(doc.ActualRect.Height))
                            pd.VertWholePaper = true;
                    }
                }
            }

            if (HoriWholePaper)
                BoundingRect.SetLeftWidth(0, doc.BoundingRect.Width);
            if (VertWholePaper)
                BoundingRect.SetTopHeight(0, doc.BoundingRect.Height);
        }

        /// <summary>
        /// Takes the whole number of papers and adds one when the remainder exceeds
        /// Diagram_Pixels_CanIgnore. A non-finite ratio gives 1, and the result is never below 1.
        /// For example, 2500 over 1000 gives 2 plus a remainder of 500, so 3. And 1002 over 1000
        /// gives 1 with a remainder of 2, so 1.
        /// </summary>
        private static int GetRowColCount(double diagramLength, double paperLength)
        {
            var rate = diagramLength / paperLength;
            if (!GeoMath.IsFinite(rate))
                return 1;
            int count = (int)(rate);
            double mod = diagramLength - paperLength * count;
            if (mod > Diagram_Pixels_CanIgnore)
                ++count;
            //至少一个
            return (count < 1) ? 1 : count;
        }
        #endregion Printing

        public override void PositionActualRectHori()
        {
            var page = Parent as PrintPage;
            // In whole-paper mode inside a page, the element and its page both take the document's
            // bounding left and width. The page is also flagged HoriNoMargin.
            if (HoriWholePaper && Document != null && page != null)
            {
                var rcDoc = Document.BoundingRect;
                ActualRect.SetLeftWidth(rcDoc.Left, rcDoc.Width);
                BoundingRect.SetLeftWidth(rcDoc.Left, rcDoc.Width);
                page.HoriNoMargin = true;
                page.ActualRect.SetLeftWidth(rcDoc.Left, rcDoc.Width);
                page.BoundingRect.SetLeftWidth(rcDoc.Left, rcDoc.Width);
            }
            else
                base.PositionActualRectHori();
        }

        public override void PositionActualRectVert()
        {
            var page = Parent as PrintPage;
            // This is the vertical counterpart of PositionActualRectHori. It uses the document's
            // bounding top and height and sets VertNoMargin on the page.
            if (VertWholePaper && Document != null && page != null)
            {
                //不能留空
                var rcDoc = Document.BoundingRect;
                ActualRect.SetTopHeight(rcDoc.Top, rcDoc.Height);
                BoundingRect.SetTopHeight(rcDoc.Top, rcDoc.Height);
                page.VertNoMargin = true;
                page.ActualRect.SetTopHeight(rcDoc.Top, rcDoc.Height);
                page.BoundingRect.SetTopHeight(rcDoc.Top, rcDoc.Height);
            }
            else
                base.PositionActualRectVert();
        }
    }
}
