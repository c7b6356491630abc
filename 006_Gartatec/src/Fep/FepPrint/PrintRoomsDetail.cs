/*
 * Expands a single placeholder print element into per-shape detail blocks for the layer it is
 * bound to. Each block is one of: a floor drawing or unfolded view, per-wall panels, a key/value
 * form parsed from shape XML data, or a photo. GenerateChildren builds all blocks in a child-less
 * scratch copy of the parent row. It then moves them into the original row at this element's
 * position and swaps that row for a deep clone. Before being added, every block is measured by
 * ProcessLayoutInRow, which lays it out alone in a temporary sibling row. The on/off options are
 * strings that count as set only when they trim to "True", compared case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Gartatec.Fep.Model;
using Gartatec.Print;
using Gartatec.Revertible;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.FepModel;
using Gartatec.Production;

namespace Gartatec.Fep.FepPrint
{
    /// <summary>
    /// Print element bound to an ILayer that turns itself into room, top elevation and stair detail
    /// blocks the first time GenerateChildren runs.
    /// </summary>
    [Xmlable("PrintRoomsDetail", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintRoomsDetail : PrintElement
    {
        public PrintRoomsDetail()
        {
        }
        /// <summary>
        /// Copies the option strings, their binding strings and both form fonts; Clone always goes
        /// through here and returns a new element whatever withChildren is.
        /// </summary>
        protected PrintRoomsDetail(PrintRoomsDetail rhs)
            : base(rhs)
        {
            ShowWall = rhs.ShowWall;
            ShowWallBinding = rhs.ShowWallBinding;
            ShowPhoto = rhs.ShowPhoto;
            ShowPhotoBinding = rhs.ShowPhotoBinding;
            AutoWidth = rhs.AutoWidth;
            AutoWidthBinding = rhs.AutoWidthBinding;
            WallLayout = rhs.WallLayout;
            WallLayoutBinding = rhs.WallLayoutBinding;
            ShowHtmlForm = rhs.ShowHtmlForm;
            ShowHtmlFormBinding = rhs.ShowHtmlFormBinding;
            HtmlHeaderFont = rhs.HtmlHeaderFont;
            HtmlValueFont = rhs.HtmlValueFont;
        }

        public override PrintObj Clone(bool withChildren)
        {
            return new PrintRoomsDetail(this);
        }

        public override bool IsExtended
        {
            get { return true; }
        }

        public ILayer Layer
        {
            // Null whenever DataContext holds something other than an ILayer.
            get { return DataContext as ILayer; }
            set { DataContext = value; }
        }

        public override bool IsDataBinded
        {
            // Reports binding purely from whether DataContext is an ILayer; the setter forwards to
            // the base, but this getter never reads it back.
            get { return Layer!=null;  }
            set
            {
                base.IsDataBinded = value;
            }
        }

        public string ShowWall { get; set; }
        /// <summary>
        /// A null ShowWall reaches Compare as null and yields false; " true " or "TRUE" yield true.
        /// The other Is* flags below follow the same rule.
        /// </summary>
        bool IsShowWall { get { return string.Compare(ShowWall?.Trim(), "True", true)==0; } }
        public string ShowWallBinding { get; set; }

        public string ShowHtmlForm { get; set; }
        bool IsShowHtmlForm { get { return string.Compare(ShowHtmlForm?.Trim(), "True", true) == 0; } }
        public string ShowHtmlFormBinding { get; set; }
        public PrintFont HtmlHeaderFont { get; set; }
        public PrintFont HtmlValueFont { get; set; }

        public string ShowPhoto { get; set; }
        bool IsShowPhoto { get { return string.Compare(ShowPhoto?.Trim(), "True", true) == 0; } }
        public string ShowPhotoBinding { get; set; }

        public string WallLayout { get; set; }
        bool IsWallLayout { get { return string.Compare(WallLayout?.Trim(), "True", true) == 0; } }
        public string WallLayoutBinding { get; set; }

        public string AutoWidth { get; set; }
        bool IsAutoWidth { get { return string.Compare(AutoWidth?.Trim(), "True", true) == 0; } }
        public string AutoWidthBinding { get; set; }

        /// <summary>
        /// Reads the five option strings and their five binding strings; any attribute that is
        /// absent is left to XmlToolkit.GetAttribute's result.
        /// </summary>
        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            ShowWall = XmlToolkit.GetAttribute(xmlEle, "ShowWall");
            ShowWallBinding = XmlToolkit.GetAttribute(xmlEle, "ShowWallBinding");
            ShowPhoto = XmlToolkit.GetAttribute(xmlEle, "ShowPhoto");
            ShowPhotoBinding = XmlToolkit.GetAttribute(xmlEle, "ShowPhotoBinding");
            WallLayout = XmlToolkit.GetAttribute(xmlEle, "WallLayout");
            WallLayoutBinding = XmlToolkit.GetAttribute(xmlEle, "WallLayoutBinding");
            AutoWidth = XmlToolkit.GetAttribute(xmlEle, "AutoWidth");
            AutoWidthBinding = XmlToolkit.GetAttribute(xmlEle, "AutoWidthBinding");
            ShowHtmlForm = XmlToolkit.GetAttribute(xmlEle, "ShowHtmlForm");
            ShowHtmlFormBinding = XmlToolkit.GetAttribute(xmlEle, "ShowHtmlFormBinding");
        }
        /// <summary>
        /// Writes only the five option strings; the binding strings and the two fonts are not
        /// written by this override.
        /// </summary>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "ShowWall", ShowWall);
            XmlToolkit.SetAttribute(xmlEle, "ShowPhoto", ShowPhoto);
            XmlToolkit.SetAttribute(xmlEle, "WallLayout", WallLayout);
            XmlToolkit.SetAttribute(xmlEle, "AutoWidth", AutoWidth);
            XmlToolkit.SetAttribute(xmlEle, "ShowHtmlForm", ShowHtmlForm);
        }

        /// <summary>
        /// Makes GenerateChildren run once per instance, because that method removes this element
        /// from its row and rebuilds the row.
        /// </summary>
        bool _generated = false;
        public override void GenerateChildren(IPrintSetting ps, IPrintView pv)
        {
            if (_generated) return;
            _generated = true;

            // Generation needs the layout PrintContainer > PrintRow > this element; with any other
            // parentage nothing is generated.
            var rowTest = Parent as PrintRow;
            var container = rowTest?.Parent as PrintContainer;
            if (rowTest==null || container==null) return;
            var doc = Document;
            // The document is sized to its margins and the row is given the document rectangle, so
            // the two layout passes give this element a real ActualRect. That rectangle feeds the
            // empty check below and the half-height tests in GenerateFloor and GeneratePhoto.
            doc.SetActualWidthByMargin();
            doc.SetActualHeightByMargin();

            rowTest.BoundingRect.Set(doc.ActualRect);

            rowTest.LayoutWidth(ps, pv);
            rowTest.LayoutHeight(ps, pv);
            var rect = ActualRect;
            // When there is no area to draw into, or walls, photos and forms are all off, the
            // placeholder is removed, and the row goes too if that leaves it empty.
            if (rect.IsEmpty || (!IsShowWall && !IsShowPhoto && !IsShowHtmlForm))
            {
                rowTest.Children.Remove(this);
                if (rowTest.Children.Count == 0) container.Children.Remove(rowTest);
                return;
            }
            var layer = Layer;
            // The scratch row is added to the container before generation, because
            // ProcessLayoutInRow adds its temporary row to row.Parent.
            var newrow = rowTest.Clone(false) as PrintRow;

            container.Children.Add(newrow);
            if (IsShowHtmlForm)
            {
                // Project-level and layer-level forms come first; passing true for floorGenerated
                // keeps GenerateHtmlForm from drawing a floor for them.
                GenerateHtmlForm(newrow, layer.Model, true, ps, pv);
                GenerateHtmlForm(newrow, layer, true, ps, pv);
            }
            // Block order is rooms, then top elevations, then stairs, each group handled by
            // GenerateTopShape.
            GenerateTopShape(layer.Rooms, newrow, ps, pv);
            GenerateTopShape(layer.TopElevations, newrow, ps, pv);
            GenerateTopShape(layer.Stairs, newrow, ps, pv);

            // Removing the placeholder and inserting the generated children backwards at its old
            // index keeps their order. Example: scratch [A,B,C] with xindex 2 inserts C, then B,
            // then A at 2, giving A,B,C at positions 2 to 4.
            int xindex = rowTest.Children.IndexOf(this);
            rowTest.Children.RemoveAt(xindex);
            for (int index = newrow.Children.Count - 1; index >= 0; index--)
            {
                var ele = newrow.Children[index];
                newrow.Children.RemoveAt(index);
                rowTest.Children.Insert(xindex, ele);
            }
            container.Children.Remove(newrow);
            // The row is replaced by a deep clone so the container holds a freshly copied row; if
            // no children are left, the row is dropped.
            if (rowTest.Children.Count > 0) container.Children[container.Children.IndexOf(rowTest)] = rowTest.Clone(true);
            else container.Children.Remove(rowTest);
        }
        /// <summary>
        /// Renders every shape in lst, optionally limited to the engine's selected phase, in Label
        /// order.
        /// </summary>
        void GenerateTopShape<T>(IList<T> lst, PrintRow newrow, IPrintSetting ps, IPrintView pv) where T : ITopLevelShape
        {
            var list = lst.ToList();
            // Phase filtering applies only when the document's DataContext is a FepPrintEngine
            // with a SelectedPhase; otherwise all shapes are kept.
            var phase = (Document.DataContext as FepPrintEngine)?.SelectedPhase;
            if (phase != null)
            {
                var mod = Layer.Model;
                list = list.Where(t => mod.GetPhase(t) == phase).ToList();
            }
            // Sorts by Label with AlphanumericCmper, wrapped in a StableComparer built over the
            // list.
            list.Sort(new StableComparer<T>(list, (l, r) => AlphanumericCmper.Instance.Compare(l.Label, r.Label)));
            foreach (var ts in list)
            {
                // done records whether GenerateFloorWall already drew this shape's floor, so the
                // form does not add a second floor. Each shape's blocks come in the order walls,
                // form, photos.
                bool done = false;
                if (IsShowWall) done = GenerateFloorWall(newrow, ts, ps, pv);
                if (IsShowHtmlForm) GenerateHtmlForm(newrow,ts,done,ps,pv);
                if (IsShowPhoto) GeneratePhoto(newrow, ts, ps, pv);
            }
        }
        /// <summary>
        /// One form line; Value may gather several values joined by CRLF when a key repeats.
        /// </summary>
        class HtmlData
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
        /// <summary>
        /// Adds a stack holding a title line and one key/value row per entry. Nothing is added, not
        /// even a floor, when the shape has no usable data.
        /// </summary>
        void GenerateHtmlForm(PrintRow row, IShape ts, bool floorGenerated, IPrintSetting ps, IPrintView pv)
        {
            var list = LoadHtmlData(ts);
            if (list == null || list.Count == 0) return;
            // For a model or layer, ts as ITopLevelShape is null and GenerateFloor returns at
            // once, so only labelled top-level shapes get a floor here.
            if (!floorGenerated) GenerateFloor(row, ts as ITopLevelShape, true, ps, pv);
            var sp = new PrintStack()
            {
                ColumnWidthBinding= "doc$.Options.['Diagram_RoomDetail_Width']",
                RowHeightBinding = "doc$.Options.['Diagram_RoomDetail_Height']",
                VertAlignment = VertAlignment.Top,
            };
            // The title is "Project" for the model, the layer name for a layer, the label for a
            // labelled shape, and otherwise empty.
            string str = string.Empty;
            if (ts is IModel) str = "Project";
            else if (ts is ILayer) str =  (ts as ILayer).Name;
            else if (ts is ILabelShape) str = (ts as ILabelShape).Label;
            sp.Children.Add(new PrintText()
            {
                Text = str,
                HoriAlignment = HoriAlignment.Left,
            });
            foreach (var l in list)
            {
                var r = new PrintRow()
                {
                    Margin = new BorderPrt(1, 1, 1, 1),
                };
                // Key and value share the row through "*" column widths and use the header and
                // value fonts; a null font is passed through as is.
                var t2 = new PrintText()
                {
                    Text = l.Key,
                    ColumnWidth = "*",
                    Font = HtmlHeaderFont,
                    HoriAlignment = HoriAlignment.Left,
                    VertAlignment = VertAlignment.Top,
                };
                var t3 = new PrintText()
                {
                    Text = l.Value,
                    ColumnWidth = "*",
                    Font = HtmlValueFont,
                    HoriAlignment = HoriAlignment.Left,
                    VertAlignment = VertAlignment.Top,
                };
                r.Children.Add(t2);
                r.Children.Add(t3);
                sp.Children.Add(r);
            }
            // The stack is measured first and only then added, so its size is known before it
            // joins the row.
            ProcessLayoutInRow(row, sp, ps, pv);
            row.Children.Add(sp);
        }

        /// <summary>
        /// Returns entries in first-seen key order, or null for no data, unparsable XML, an empty
        /// root or no valid entries, never an empty list.
        /// </summary>
        List<HtmlData> LoadHtmlData(IShape ts)
        {
            string xml=null;
            // With a null ts the null-conditional skips the call, xml stays null and the method
            // returns null.
            ts?.Model.GetShapeHtmlData(ts, out xml);
            if (string.IsNullOrEmpty(xml)) return null;
            var doc = new XmlDocument();
            // With XmlResolver cleared, LoadXml does not fetch external DTDs or entities while
            // parsing the shape's XML.
            doc.XmlResolver = null;
            try
            { doc.LoadXml(xml); }
            catch { return null; }
            if (doc.DocumentElement == null || doc.DocumentElement.FirstChild == null) return null;
            var lst = new List<HtmlData>();
            var lstE = new Dictionary<string, HtmlData>();
            foreach (XmlElement e in doc.DocumentElement.ChildNodes)
            {
                if (e == null) continue;
                var k = e.GetAttribute("m2Name");
                var v = e.GetAttribute("m2Value");
                // Entries need both an m2Name and an m2Value attribute; those missing either are
                // skipped.
                if (string.IsNullOrEmpty(k) || string.IsNullOrEmpty(v))
                {
                    continue;
                }
                // Repeated keys merge into the first entry. Example: Color=Red then Color=Blue
                // give a single entry Color = "Red\r\nBlue".
                HtmlData h;
                lstE.TryGetValue(k, out h);
                if (h != null)
                {
                    h.Value += "\r\n" + v;
                }
                else { h = new HtmlData { Key = k, Value = v }; lstE[k] = h; lst.Add(h); }
            }
            if (lst.Count == 0) return null;
            return lst;
        }

        /// <summary>
        /// Prisms qualify when at least one foldable passes ShouldWallBePrinted; stairways when any
        /// product is assigned by area; every other shape type is refused.
        /// </summary>
        bool CanShowWall(ILabelShape ts)
        {
            if (ts is IPrism)
                return (ts as IPrism).Foldables.Any(w => ShouldWallBePrinted(w));
            if (ts is IStairway)
                return FepShape.DetectAssignedAnyProduct(ts, AssignType.Area);
            return false;
        }

        /// <summary>
        /// Formats the total usage of prod on ts, or returns an empty string when GetTotalUsage
        /// gives no value.
        /// </summary>
        static string GetUsage(ILabelShape ts, IProduct prod)
        {
            var lst = new List<IAssignment>();
            FepShape.GetShapeAssignment(ts, lst, false, prod, null);
            double? usage = FepShape.GetTotalUsage(lst, prod);
            if (!usage.HasValue) return string.Empty;
            IProduct prod2 = prod;
            // For products sold by box, the estimate is built from a clone with SellByBox cleared,
            // so the shared product object is left unchanged.
            if (prod.SellByBox)
            {
                prod2 = prod.Clone();
                prod2.SellByBox = false;
            }
            var model = ts.Model as IFepModel;
            var res = EstimateResult.CreateResult(model.GetEstimateArea(ts), prod2, false);
            res.Usage = usage.Value;
            return res.UsageString;
        }
        /// <summary>
        /// Returns false only when CanShowWall refuses the shape, and then nothing is drawn.
        /// Otherwise the floor is drawn, and with WallLayout set each printable wall or ceiling of
        /// a prism gets its own panel.
        /// </summary>
        bool GenerateFloorWall(PrintRow row, ILabelShape ts, IPrintSetting ps, IPrintView pv)
        {
            if (!CanShowWall(ts)) return false;
            GenerateFloor(row, ts, false, ps, pv);
            if (!IsWallLayout) return true;
            if (ts is IPrism)
            {
                // Each panel is inserted at this index, captured before the loop, so panels end up
                // in reverse Foldables order.
                int insertIndex = row.Children.Count;
                var prism = ts as IPrism;
                var height = prism.MaxWallHeight;
                foreach (var f in prism.Foldables)
                {
                    if (!ShouldWallBePrinted(f)) continue;
                    // DataContext = f binds the panel, and the PrintRoomDetailWall inside it, to
                    // this wall or ceiling.
                    var stWall = new PrintStack() { DataContext = f, ColumnWidthBinding = "doc$.Options.['Diagram_RoomDetail_Width']", RowHeightBinding = "doc$.Options.['Diagram_RoomDetail_Height']", LastChildFill = true };
                    var w = f as IWall;
                    var c = f as ICeiling;
                    PrintText txt = new PrintText();
                    txt.HoriAlignment = HoriAlignment.Left;
                    // Wall captions carry the 1-based wall index, for example "Kitchen #3" for
                    // index 2; ceilings get the label plus a frame symbol.
                    if (w != null)
                        txt.Text = string.Format("{0} #{1}", prism.Label, Shape.GetWallIndex(w.FloorLine) + 1);
                    else
                        txt.Text = prism.Label + " ⬚";

                    stWall.Children.Add(txt);

                    var wall = new PrintRoomDetailWall();
                    stWall.Children.Add(wall);
                    ProcessLayoutInRow(row, stWall, ps, pv);
                    // AutoWidth either switches a wall to part mode or sets the column width from
                    // the shape's aspect ratio. Example: length 400, height 250 and stack height
                    // 200 give 1.6 × 200 = 320 px, raised to at least 50 and capped at the row
                    // width.
                    if (IsAutoWidth)
                    {
                        if (w != null && CanPartMode(w, stWall, height))
                        {
                            wall.PartMode = true;
                            txt.Text += " " + Document.GetString("RoomDetail_EnlargedDetailView");
                        }
                        else
                        {
                            double ratio;
                            if (w != null)
                                ratio = w.FloorLine.GeoLine.Length / height;
                            else
                                ratio = c.GeoRegion.BoundingRect.Width / height;
                            var colWidth = Math.Max(ratio * stWall.BoundingRect.Height, 50);
                            colWidth = Math.Min(colWidth, row.ActualRect.Width);
                            stWall.ColumnWidthValue.SetPixel(colWidth);
                            wall.ActualRect.SetWidth(colWidth);
                        }
                    }
                    row.Children.Insert(insertIndex, stWall);
                }
                // Elevations nested under the prism, other than the prism itself, are passed
                // through this method recursively; their blocks are added after this prism's
                // panels.
                Shape.TraverseShape(ts, c =>
                {
                    if (c is IElevation && c != ts)
                        GenerateFloorWall(row, c as IElevation, ps, pv);
                    return false;
                });
            }
            return true;
        }
        /// <summary>
        /// Builds a stack of label, optional product legend and drawing. The drawing is a
        /// PrintRoomDetailFloor when floorOnly or WallLayout is set, and a PrintUnfold otherwise.
        /// </summary>
        void GenerateFloor(PrintRow row, ILabelShape ts, bool floorOnly, IPrintSetting ps, IPrintView pv)
        {
            if (ts == null) return;
            var stInfo = new PrintStack() { MergeToParentStack = false, };
            stInfo.Children.Add(new PrintText()
            {
                Text = ts.Label,
                HoriAlignment = HoriAlignment.Left,
            });
            bool flegend = AppendLegend(stInfo, ts, ps);

            PrintStack st = new PrintStack() { MergeToParentStack = false, VertAlignment = VertAlignment.Top, ColumnWidthBinding = "doc$.Options.['Diagram_RoomDetail_Width']", RowHeightBinding = "doc$.Options.['Diagram_RoomDetail_Height']", LastChildFill = true };
            st.Children.Add(stInfo);

            PrintObj o;
            if (floorOnly || IsWallLayout)
            {
                var pdf = new PrintRoomDetailFloor() { DataContext = ts };
                o = pdf;
                st.Children.Add(pdf);
                ProcessLayoutInRow(row, st, ps, pv);
                row.Children.Add(st);
            }
            else
            {
                var pdf = new PrintUnfold() { DataContext = ts };
                o = pdf;
                st.Children.Add(pdf);
                ProcessLayoutInRow(row, st, ps, pv);
                row.Children.Add(st);
            }
            // When the legend takes more than half of this element's height, the drawing is taken
            // out of the stack and added as its own block sized by the options bindings.
            if (flegend && stInfo.BoundingRect.Height > ActualRect.Height / 2)
            {
                //修改过长的FepList布局
                st.Children.Remove(o);
                st.LastChildFill = false;
                o.ColumnWidthBinding = "doc$.Options.['Diagram_RoomDetail_Width']";
                o.RowHeightBinding = "doc$.Options.['Diagram_RoomDetail_Height']";
                ProcessLayoutInRow(row, o, ps, pv);
                row.Children.Add(o);
            }
        }
        /// <summary>
        /// Adds one legend row per product: an icon plus a text line built from bindings, with a
        /// usage text when the option is LegendUsage. Returns true only when rows were added.
        /// </summary>
        internal static bool AppendLegend(PrintStack stInfo, ILabelShape ts, IPrintSetting ps)
        {
            if (ts == null) return false;
            // The product list comes from the EstimationList products of the shape; with legend
            // option None, or no products, nothing is added and false is returned.
            var fps = ps as IFepPrintSetting;
            var option = fps.UnfoldLegendOption;
            if (option == UnfoldLegendOption.None) return false;

            var lst = new List<IProduct>();
            FepShape.GetShapeProducts(ts, lst, AssignedProductsType.EstimationList, true);
            if (lst.Count == 0) return false;
            bool usages = option==UnfoldLegendOption.LegendUsage;
            foreach (var p in lst)
            {
                var row = new PrintRow() { DataContext = p };
                row.Children.Add(new PrintProductLegend() { DataContext = p, ColumnWidthBinding = "doc$.Options.['Misc_LegendIcon_Width']", RowHeightBinding = "doc$.Options.['Misc_LegendIcon_Height']", Condition = "Misc_LegendIcon", Margin = new BorderPrt(2) });
                var textRow = new PrintRow();
                textRow.Children.Add(new PrintText() { TextBinding = "FepID", IsContent = true, HoriAlignment = HoriAlignment.Left });
                textRow.Children.Add(new PrintText() { TextBinding = "SizeDesc", MergeToPrevText = true, Condition = "Misc_LegendSize" });
                textRow.Children.Add(new PrintText() { TextBinding = "Unit|ProductUnitToString", MergeToPrevText = true, Condition = "Misc_LegendUnit" });
                textRow.Children.Add(new PrintText() { TextBinding = "FepDesc", MergeToPrevText = true, Condition = "Misc_LegendDesc" });
                if (usages) textRow.Children.Add(new PrintText() { Text = GetUsage(ts, p), MergeToPrevText = true });
                row.Children.Add(textRow);
                stInfo.Children.Add(row);
            }
            return true;
        }
        /// <summary>
        /// A wall prints only with a floor line, with that floor line not marked missing, with a
        /// height not equal to 0 and with a non-base assignment. A ceiling prints only with an
        /// assigned product; any other foldable never prints.
        /// </summary>
        static bool ShouldWallBePrinted(IFoldable f)
        {
            IWall w = f as IWall;
            if (w != null)
            {
                if (w.FloorLine == null || w.FloorLine.MissingWall || GeoMath.AreGeoEqual(w.Height, 0, null))
                    return false;
                return FepShape.DetectNonBaseAssignment(w);
            }
            var c = f as ICeiling;
            if (c != null)
            {
                return FepShape.DetectAssignedAnyProduct(c);
            }
            return false;
        }

        /// <summary>
        /// Decides whether a wall may be drawn in part mode instead of being fitted to the panel
        /// width.
        /// </summary>
        static bool CanPartMode(IWall w, PrintStack stWall, double wallHeight)
        {
            //长度与高度比小于打印比，则无法分段。
            if (!w.GeoRegion.IsRectangle && w.LayerLines.All(l => l.IsHorizontal)) return false;
            // Example: a wall 300 long and 250 high has ratio 1.2; a 200×200 panel has ratio 1, so
            // this test passes, while a wall of length 150 (ratio 0.6) would fail.
            if (w.FloorLine.GeoLine.Length / wallHeight < stWall.BoundingRect.Width / stWall.BoundingRect.Height) return false;

            var lst = new List<IAssignment>();
            FepShape.GetShapeAssignment(w, lst, false, null, null);
            // Tile replacements, randomized tile patterns, elevations on the deck, plan areas with
            // more than one region and plan counts each rule out part mode.
            if (lst.Any(a => a.HasTileReplacement || (a.FirstProduct as ITilePattern)?.HasRandomizer == true)) return false;
            if (Shape.GetDirectElevationsOnDeck(w).Count > 0) return false;
            bool hasDividerEa = false;
            Shape.TraverseShape(w, s =>
            {
                if ((s is IPlanArea && (s as IPlanArea).PlanRegions.Count > 1)
                || s is IPlanCount)
                { hasDividerEa = true; return true; }
                return false;
            });
            if (hasDividerEa) return false;
            return true;
        }

        /// <summary>
        /// The row must have a Parent. The temporary copy is removed afterwards, and the target is
        /// detached by Clear, so the caller can add it to the real row and read its laid-out
        /// BoundingRect.
        /// </summary>
        void ProcessLayoutInRow(PrintRow row, PrintObj tar, IPrintSetting ps, IPrintView pv)//从Row中分离打印对象，计算大小，然后放回Row
        {
            var newrow = row.Clone(false) as PrintRow;
            row.Parent.Children.Add(newrow);
            newrow.Children.Add(tar);
            newrow.ProcessTemplate(true);
            newrow.LayoutWidth(ps, pv);
            newrow.LayoutHeight(ps, pv);
            newrow.Children.Clear();
            row.Parent.Children.Remove(newrow);
        }
        /// <summary>
        /// Adds one stack per photo of the shape: a caption, with the shape label placed before the
        /// description only for the first photo, and the image below it.
        /// </summary>
        void GeneratePhoto(PrintRow row, ITopLevelShape ts, IPrintSetting ps, IPrintView pv)
        {
            var first = true;
            foreach (var p in Shape.GetAllPhotos(ts))
            {
                var sp = new PrintStack() { MergeToParentStack = false, };
                sp.Children.Add(new PrintText()
                {
                    Text = (first ? ts.Label + " " + p.Description : p.Description)?.Trim(),
                    HoriAlignment = HoriAlignment.Left,
                    IsContent = true,
                });

                PrintStack st = new PrintStack() { MergeToParentStack = false, VertAlignment = VertAlignment.Top, ColumnWidthBinding = "doc$.Options.['Diagram_RoomDetail_Width']", RowHeightBinding = "doc$.Options.['Diagram_RoomDetail_Height']", LastChildFill = true };
                st.Children.Add(sp);

                var pdf = new PrintImage() { ImageFile = p.FilePath, IsContent = true, Margin = new BorderPrt(2), BorderColor = 0xffffff };
                st.Children.Add(pdf);
                ProcessLayoutInRow(row, st, ps, pv);
                row.Children.Add(st);
                // Only the first caption is checked for height: if it exceeds half of this
                // element's height, the image moves out into a separate block sized by the options
                // bindings, as in GenerateFloor.
                if (first && !string.IsNullOrEmpty(p.Description) && sp.BoundingRect.Height > ActualRect.Height / 2)
                {
                    //修改过长的FepList布局
                    st.Children.Remove(pdf);
                    st.LastChildFill = false;
                    pdf.ColumnWidthBinding = "doc$.Options.['Diagram_RoomDetail_Width']";
                    pdf.RowHeightBinding = "doc$.Options.['Diagram_RoomDetail_Height']";
                    ProcessLayoutInRow(row, pdf, ps, pv);
                    row.Children.Add(pdf);
                }
            }
        }
    }
}
