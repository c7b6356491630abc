/*
 * Models one wall face as a flat region whose x axis runs along its floor line and whose y axis is
 * height. The wall owns six annotation lists and a photo list. It writes them to XML and reads
 * them back, and it walks them for shape enumerators. CopyWallContents and MirrorContentsByCenterX
 * move wall units, elevations, layer-tree geometry and annotations between walls. GetWallRegion
 * and GetWallLayerSrcRegion start from a length-by-height rectangle and cut holes from wall units
 * and elevations. UpdateInner refreshes the annotations after the base update, and OnUpdated
 * reports each update to a parent Prism.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using static Gartatec.Fep.Model.Shape;

namespace Gartatec.Fep.Model.Shapes
{
    public abstract class Wall : WallAbs, IWall
    {
        /// <summary>
        /// Set by the public constructor or by FromXml. GetWallRegion and the hole helpers read
        /// FloorLine directly, so they expect it to be set.
        /// </summary>
        private IFloorLine _floorLine;

        /// <summary>
        /// Each child list is built with this wall as its owner. Traverse, FromXml and ToXml all
        /// handle the lists in the same fixed order.
        /// </summary>
        private readonly ShapeChildrenList<IPolyLine> _polyLines;
        private readonly ShapeChildrenList<IDimensioning> _dimensions;
        private readonly ShapeChildrenList<INote> _notes;
        private readonly ShapeChildrenList<IHandwriting> _handwritings;
        private readonly ShapeChildrenList<IHighlighter> _highlighters;
        /// <summary>
        /// Stored in XML under the element name "markups".
        /// </summary>
        private readonly ShapeChildrenList<IMarkup> _makups;

        private readonly ObservableCollection<IPhotoData> _photos = new ObservableCollection<IPhotoData>();

        protected Wall()
        {
            _polyLines = new ShapeChildrenList<IPolyLine>(this);
            _dimensions = new ShapeChildrenList<IDimensioning>(this);
            _notes = new ShapeChildrenList<INote>(this);
            _handwritings = new ShapeChildrenList<IHandwriting>(this);
            _highlighters = new ShapeChildrenList<IHighlighter>(this);
            _makups = new ShapeChildrenList<IMarkup>(this);
        }

        public Wall(IFloorLine floorLine)
            : this()
        {
            // A negative default height is clamped to zero. For example, a setting of -5 gives a
            // height of 0.
            SetHeight(Math.Max(0, Shape.Settings.DefaultWallHeight.Value));
            _floorLine = floorLine;
        }

        public override ShapeType ShapeType
        {
            get { return ShapeType.Wall; }
        }

        /// <summary>
        /// If Skip returns true, the method returns false without calling OnEnter or OnLeave.
        /// Otherwise the base shape is traversed first, then each child list. A true result from
        /// any step stops the walk at once and is passed up. The finally block makes sure OnLeave
        /// pairs with OnEnter on every early return and on exceptions.
        /// </summary>
        public override bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this))
                return false;

            se.OnEnter(this, typeof(IWall));
            try
            {
                if (base.Traverse(se))
                    return true;

                if (Shape.TraverseShapes(_polyLines, se))
                    return true;

                if (Shape.TraverseShapes(_dimensions, se))
                    return true;

                if (Shape.TraverseShapes(_notes, se))
                    return true;

                if (Shape.TraverseShapes(_handwritings, se))
                    return true;

                if (Shape.TraverseShapes(_highlighters, se))
                    return true;

                if (Shape.TraverseShapes(_makups, se))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IWall));
            }

            return false;
        }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Loads photos, the floor line and the child lists before base.FromXml, mirroring the
            // element names that ToXml writes.
            XmlModellToolkit.LoadPhotos(this, xmlEle, cnt, "photos");

            // The "as" cast turns any result that is not an IFloorLine into null.
            _floorLine = XmlToolkit.FromChildElement(xmlEle, cnt, "floorLine") as IFloorLine;

            XmlToolkit.FromChildElement(xmlEle, cnt, "polyLines", _polyLines);
            XmlToolkit.FromChildElement(xmlEle, cnt, "dimensions", _dimensions);
            XmlToolkit.FromChildElement(xmlEle, cnt, "notes", _notes);
            XmlToolkit.FromChildElement(xmlEle, cnt, "handwritings", _handwritings);
            XmlToolkit.FromChildElement(xmlEle, cnt, "highlighters", _highlighters);
            XmlToolkit.FromChildElement(xmlEle, cnt, "markups", _makups);

            base.FromXml(xmlEle, cnt);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlModellToolkit.SavePhotos(this, xmlEle, cnt, "photos");

            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "floorLine", _floorLine);

            XmlToolkit.ToChildElement(xmlEle, cnt, "polyLines", _polyLines);
            XmlToolkit.ToChildElement(xmlEle, cnt, "dimensions", _dimensions);
            XmlToolkit.ToChildElement(xmlEle, cnt, "notes", _notes);
            XmlToolkit.ToChildElement(xmlEle, cnt, "handwritings", _handwritings);
            XmlToolkit.ToChildElement(xmlEle, cnt, "highlighters", _highlighters);
            XmlToolkit.ToChildElement(xmlEle, cnt, "markups", _makups);

            base.ToXml(xmlEle, cnt);
        }

        public IList<IPhotoData> Photos
        {
            get { return _photos; }
        }

        public IFloorLine FloorLine
        {
            get { return _floorLine; }
        }

        /// <summary>The doors and windows set in this wall.</summary>
        public IEnumerable<IWallUnit> Units
        {
            // Returns null, not an empty sequence, when there is no floor line.
            get { return _floorLine?.OwnWallUnits; }
        }

        public virtual bool CopyWallContents(IModel model, IPrism thisPrism, IWall src, bool setHeight = true)
        {
            // Returns false, meaning nothing changed, when there is no source, when the source is
            // this wall, or when either wall lacks a floor line.
            if (src == null || src == this)
                return false;

            var thisFl = FloorLine;
            var srcFl = src.FloorLine;
            if (thisFl == null || srcFl == null)
                return false;

            // offsetX is the length along the source floor line from its To end to this wall's To
            // end. delta moves source coordinates into this wall's frame. srcInterval is this
            // wall's span expressed in source coordinates. For example, with offsetX 1000 and this
            // length 3000, delta is (-1000, 0) and srcInterval is [1000, 4000].
            double offsetX = GeoApiLine.GetSubRoute(srcFl.GeoLine, srcFl.GeoLine.To, thisFl.GeoLine.To).Length;
            var delta = new Vector2d(-offsetX, 0);

            var srcInterval = new SrcIntervalHolder { onSrcIntv = new Interval(offsetX, offsetX + thisFl.GeoLine.Length) };

            bool ret = false;
            bool isAdditionalWallUnits = false;

            // Tests for at least one own unit without counting them.
            if (srcFl.OwnWallUnits.GetEnumerator().MoveNext())
            {
                double srcFlFromX = GeoApiLine.GetSubRoute(srcFl.GeoLine, srcFl.GeoLine.From, thisFl.GeoLine.From).Length;
                double lenSrcFL = srcFl.GeoLine.Length;
                double lenThisFL = thisFl.GeoLine.Length;

                foreach (var srcWu in srcFl.OwnWallUnits)
                {
                    // A unit measured from the left is shifted by offsetX. Otherwise it is shifted
                    // by the source's From-side offset. For example, a FromLeft unit at 1500 with
                    // offsetX 1000 lands at 500. With width 800 it ends at 1300, inside a 3000
                    // wall, so it is copied. Units that start before 0 or end past this length are
                    // skipped, using geometric tolerance.
                    double pos = srcWu.Position - (srcWu.FromLeft ? offsetX : srcFlFromX);
                    if (pos.AreGeoLess(0))
                        continue;

                    if ((pos + srcWu.Width).AreGeoGreater(lenThisFL))
                        continue;

                    // The clone gets its position and floor line before it is registered and
                    // updated.
                    var thisWu = srcWu.Clone();
                    thisWu.Position = pos;
                    thisWu.FloorLine = thisFl;

                    WallUnit.AddOwnWallUnit(thisFl, thisWu);
                    thisWu.Update();
                    ret = true;
                    isAdditionalWallUnits = true;
                }

                // The floor is refreshed once after all units are added, and only if some unit was
                // copied.
                if (isAdditionalWallUnits && thisPrism != null)
                {
                    thisPrism.Floor.Update(true);
                }
            }

            if (Model == null)
            {
                // When the wall has no model, its region is rebuilt here from GetWallRegion, so
                // holes for the newly added units are included.
                NeedUpdateHole = true;
                UpdateRegion(GetWallRegion());
                NeedUpdateHole = true;
            }

            var srcRoom = Shape.GetParentShape<IRoom>(src);
            var thisRoom = Shape.GetParentShape<IRoom>(this) ?? thisPrism as IRoom;
            if (srcRoom != null && thisRoom != null)
            {
                // Iterates a snapshot, so the loop is unaffected if AddElevation changes
                // srcRoom.WallElevations, for example when both walls share a room.
                foreach (var srcEle in new List<IElevation>(srcRoom.WallElevations))
                {
                    if (srcEle.Deck != src)
                        continue;

                    // Only elevations decked on the source wall are cloned. Each clone is shifted
                    // by delta and then decked on this wall.
                    var clone = srcEle.CloneWithoutDeck();
                    clone.Floor.GeoRegion.Offset(delta);
                    clone.Deck = this;
                    thisRoom.AddElevation(clone);

                    NeedUpdateHole = true;
                    ret = true;
                }
            }

            var fmt = XmlableFactory.CreateXmlFormatter();
            // The layer tree is deep-copied through the XML formatter. If the result is not an
            // IWallLayerTreeNode, the layer step is skipped entirely.
            var cloneLayerTree = fmt.Clone(src.LayerTreeRoot) as IWallLayerTreeNode;
            if (cloneLayerTree != null)
            {
                LayerTreeRoot = cloneLayerTree;
                NeedUpdateHole = true;

                var layerLines = new List<IWallLayerLine>();
                var layers = new List<IWallLayer>();
                WallLayerTree.GetLayersLines(cloneLayerTree, layerLines, layers);

                foreach (var layerLine in layerLines)
                {
                    var containerRect = layerLine.ContainerRect;
                    containerRect.Offset(delta);
                    layerLine.ContainerRect = containerRect;

                    // Horizontal lines store a y position and move by delta.J, which is 0.
                    // Vertical lines store an x position and move by delta.I, which is -offsetX.
                    layerLine.Position += layerLine.IsHorizontal ? delta.J : delta.I;
                }

                foreach (var layer in layers)
                {
                    var rcLayer = layer.LayerRect;
                    rcLayer.Offset(delta);

                    // A layer's own regions and any border regions are cloned, merged and then
                    // shifted. UpdateLayer receives them together with the shifted layer
                    // rectangle.
                    var rgns = new List<Polygon2dObj>();
                    foreach (var rgn in layer.Regions)
                        rgns.Add(GeoApiPoly.ClonePolygonOrRegion(rgn.GeoRegion));
                    foreach (var border in layer.BorderLines)
                    {
                        var borderRegion = border.GeoBorderRegion;
                        if (borderRegion != null)
                            rgns.Add(GeoApiPoly.ClonePolygonOrRegion(borderRegion));
                    }

                    rgns = GeoApiPoly.MergePolygons(rgns);
                    foreach (var rgn in rgns)
                        rgn.Offset(delta);

                    // The source-coordinate interval is used here because the border lines
                    // themselves have not been shifted.
                    trimBorder(layer.LeftBorderLines, ref srcInterval);
                    trimBorder(layer.RightBorderLines, ref srcInterval);

                    layer.UpdateLayer(rgns, rcLayer);
                }

                ret = true;
            }

            // The height is copied only when the caller allows it and the two heights differ
            // beyond tolerance.
            if (setHeight && !Height.AreGeoEqual(src.Height))
            {
                Height = src.Height;
                ret = true;
            }

            // Annotations move by the same delta as the rest of the copied content.
            if (CopySubContents(src, delta))
                ret = true;

            // Update runs only once, and only if some step reported a change.
            if (ret)
                Update();

            return ret;
        }

        /// <summary>
        /// Overridable hook for copying annotations. The default rejects a null source or a
        /// self-copy, then delegates to Shape.CopyAnnotations with the offset.
        /// </summary>
        protected virtual bool CopySubContents(IWall src, Vector2d vt)
        {
            if (src == null || src == this)
                return false;

            return Shape.CopyAnnotations(src, this, false, vt);
        }

        public virtual void MirrorContentsByCenterX()
        {
            IFloorLine fl = FloorLine;
            if (fl == null)
                return;

            double lenFl = fl.GeoLine.Length;
            // Reflects across the vertical line x = length / 2. For example, with length 4000 the
            // unit interval [500, 1300] becomes [2700, 3500].
            Matrix2d mtxMirrorX = Matrix2d.GetReflect(new Point2d(lenFl / 2, 0), Angle.Up);

            foreach (var wu in fl.OwnWallUnits)
            {
                // Own units flip their measuring side, and doors flip their opening side, so they
                // stay consistent after the swap.
                wu.FromLeft = !wu.FromLeft;
                var iv = wu.IntervalOnFloorLine;
                wu.SetIntervalOnFloorLine(new Interval(lenFl - iv.Max, lenFl - iv.Min));
                var door = wu as IDoor;
                if (door != null)
                    door.OpenLeft = !door.OpenLeft;
            }

            // Dock units only get their interval mirrored.
            foreach (var wu in fl.DockWallUnits)
            {
                var iv = wu.IntervalOnDockLine;
                wu.SetIntervalOnDockLine(new Interval(lenFl - iv.Max, lenFl - iv.Min));
            }

            var room = Shape.GetParentShape<IRoom>(this);
            if (room != null)
            {
                foreach (var ele in room.WallElevations)
                {
                    if (ele.Deck != this)
                        continue;

                    // Only elevations decked on this wall are reflected.
                    ele.Floor.GeoRegion.Transform(mtxMirrorX);
                }
            }

            // The region is rebuilt after the units have moved, so the door holes follow them.
            NeedUpdateHole = true;
            UpdateRegion(GetWallRegion());

            var layerLines = new List<IWallLayerLine>();
            var layers = new List<IWallLayer>();
            WallLayerTree.GetLayersLines(LayerTreeRoot, layerLines, layers);

            foreach (var layerLine in layerLines)
            {
                var containerRect = layerLine.ContainerRect;
                // Each container rectangle's x range is mirrored. Its new left edge is the old
                // right edge reflected.
                containerRect.SetX(lenFl - containerRect.Left, lenFl - containerRect.Right);
                layerLine.ContainerRect = containerRect;

                // Vertical lines get a mirrored x position and swap their children, because the
                // left and right sides trade places. Horizontal lines keep their y position.
                if (!layerLine.IsHorizontal)
                {
                    layerLine.Position = lenFl - layerLine.Position;
                    var lc = layerLine.LeftChild;
                    layerLine.LeftChild = layerLine.RightChild;
                    layerLine.RightChild = lc;
                }
            }

            foreach (var ply in PolyLines)
            {
                foreach (var seg in ply.Segments)
                    seg.GeoLine.Transform(mtxMirrorX);
            }

            NeedUpdateHole = true;
            Update();
        }

        public override IFoldBase FoldBase
        {
            get
            {
                // Prefers the direct parent. Otherwise it looks for the nearest IFoldBase above
                // the floor line.
                var ret = Parent as IFoldBase;
                if (ret != null)
                    return ret;

                return Shape.GetParentShape<IFoldBase>(FloorLine);
            }
        }

        public override Line2dObj GetExpandBaseLine(ref double offsetX, ref double offsetY)
        {
            // offsetX is always reset to zero. offsetY is added to, not reset, by the wall
            // section's thickness. With no floor line, the method returns null and leaves offsetY
            // unchanged.
            offsetX = 0;
            if (_floorLine == null)
                return null;

            if (_floorLine.WallSection != null)
                offsetY += _floorLine.WallSection.Thickness;

            return _floorLine.GeoLine;
        }

        #region Annotations =================================================
        public IList<IPolyLine> PolyLines
        {
            get { return _polyLines; }
        }

        public IList<IDimensioning> Dimensions
        {
            get { return _dimensions; }
        }

        public IList<INote> Notes
        {
            get { return _notes; }
        }

        public IList<IHandwriting> Handwritings
        {
            get { return _handwritings; }
        }

        public IList<IHighlighter> Highlighters
        {
            get { return _highlighters; }
        }

        public IList<IMarkup> Markups
        {
            get { return _makups; }
        }

        public void UpdateAnnotations()
        {
            // Poly lines are adjusted by PolyLineAreaUpdater. The other annotation kinds are only
            // pruned.
            PolyLineAreaUpdater updater = new PolyLineAreaUpdater(this);
            updater.UpdatePolyLines();

            UpdateAnnotationList(_dimensions);
            UpdateAnnotationList(_notes);
            UpdateAnnotationList(_handwritings);
            UpdateAnnotationList(_highlighters);
            UpdateAnnotationList(_makups);
        }

        private void UpdateAnnotationList<T>(ShapeChildrenList<T> lst) where T:IAnnotation
        {
            // Walks backwards, so RemoveAt does not shift items that have not been checked yet.
            // Any annotation that no longer fits GeoRegion is removed.
            for (int i = lst.Count - 1; i >= 0; i--)
            {
                if (!lst[i].CanFitInto(GeoRegion))
                    lst.RemoveAt(i);
            }
        }

        #endregion

        protected override void OnUpdated(bool delayedUpdate)
        {
            // Only a parent of the concrete Prism type is notified.
            var prism = Parent as Prism;
            if (prism != null)
                prism.OnWallUpdated(this, delayedUpdate);
        }

        protected override void UpdateInner(bool delayedUpdate)
        {
            base.UpdateInner(delayedUpdate);
            // Runs after base.UpdateInner, so the fit check sees whatever GeoRegion the base
            // update left.
            UpdateAnnotations();
        }

        #region HoleOnWall

        protected void GetDoorHolesOnWall(ref List<Polygon2dObj> holes)
        {
            // There are no door holes when the floor line has no parent prism, or when that prism
            // is an Elevation. Own units and dock units both contribute holes, with isDock telling
            // them apart.
            var prism = Shape.GetParentShape<IPrism>(FloorLine);
            if (prism == null)
                return;

            if (prism.ShapeType == ShapeType.Elevation)
            {
                return;
            }

            foreach (var wu in FloorLine.OwnWallUnits)
            {
                GetWallUnitHole(ref holes, wu, false);
            }
            foreach (var wu in FloorLine.DockWallUnits)
            {
                GetWallUnitHole(ref holes, wu, true);
            }
        }

        /// <summary>
        /// 指定された建具によるこの壁面にできる穴を取得する
        /// </summary>
        private void GetWallUnitHole(ref List<Polygon2dObj> holes, IWallUnit wu, bool isDock)
        {
            // A null result means the unit cuts nothing. The list is created lazily, so holes
            // stays null when there is nothing to cut.
            var hole = GetWallUnitOnWall(wu, isDock);
            if (hole == null)
                return;

            if (holes == null)
                holes = new List<Polygon2dObj>();

            holes.Add(hole);
        }

        /// <summary>
        /// 指定された床,段差プリズムが覆い被す床の領域と高さの対応辞書を作る
        /// </summary>
        protected static void GetFloorElevationInfos(IPrism prism, double altitude, List<Polygon2dObj> lstEleRgn, Dictionary<Polygon2dObj, double> dictAltitude)
        {
            // Recurses through nested elevations. A sunken one sits at altitude minus its height,
            // and its children start there. A raised one sits at altitude, and its children start
            // at altitude plus its height. For example, from 0, a sunken 150 maps to -150, and a
            // raised 200 maps to 0 with children at 200. Keys are region objects, so a repeated
            // region keeps its last value.
            foreach (var ele in prism.FloorElevations)
            {
                lstEleRgn.Add(ele.Floor.GeoRegion);

                var hgt = (ele.IsSunken ? altitude - ele.MaxWallHeight : altitude);
                dictAltitude[ele.Floor.GeoRegion] = hgt;

                var childAlt = ele.IsSunken ? hgt : hgt + ele.MaxWallHeight;
                GetFloorElevationInfos(ele, childAlt, lstEleRgn, dictAltitude);
            }
        }

        /// <summary>
        /// この壁面に生じる床の段差による穴を点群のリストに追加する
        /// </summary>
        /// <param name="holes">穴のリスト。穴があるときはこれが非 null になる</param>
        protected void GetFloorElevationHolesOnWall(ref List<Polygon2dObj> holes)
        {
            var tag = Shape.GetParentShape<IPrism>(FloorLine);
            if (tag == null)
                return;

            //段差の上側（例えば 上がり段）は切り取らない
            if ((tag is IElevation && !(tag as IElevation).IsSunken) || tag is ITopElevation)
                return;

            var eleRegion = new List<Polygon2dObj>();
            var dictAltitudePrism = new Dictionary<Polygon2dObj, double>();

            // Altitudes are measured from the wall's base, which is 0.
            GetFloorElevationInfos(tag, 0, eleRegion, dictAltitudePrism);
            var eleInfo = Poly2dInfo.GetPolyInfo(eleRegion);

            var oriLine = FloorLine.GeoLine;

            List<Intersection2d> intersections = new List<Intersection2d>();
            // Collects the intersections between the bodies of the elevation outline edges and the
            // body of the floor line.
            GeoApiLineSet.GetIntersectionsWithLine(eleInfo.PolyLines, oriLine, intersections,LinePart.Body,LinePart.Body);

            var floorLength = oriLine.Length;
            var totalInterval = new Interval(0, oriLine.Length);
            for (int i = 0; i < intersections.Count; i++)
            {
                var intersection = intersections[i];
                // Only collided intersections produce holes. Other crossings are ignored.
                if (!intersection.cross.IsCollided)
                    continue;

                Polygon2dObj poly = null;
                var collideLine = eleInfo.GetPolyLine(intersection.indexLhs,ref poly);

                // Each endpoint of the colliding edge becomes an x coordinate: the length of the
                // sub-line from oriLine.To to that point. The value is negated when the sub-line
                // runs the same direction as the floor line.
                var subLine = GeoApiLine.GetSubLine(oriLine, oriLine.To, collideLine.From);
                var intervalL = oriLine.AreCollidedLineSameDirection(subLine) ? -subLine.Length : subLine.Length;
                subLine = GeoApiLine.GetSubLine(oriLine, oriLine.To, collideLine.To);
                var intervalR = oriLine.AreCollidedLineSameDirection(subLine) ? -subLine.Length : subLine.Length;

                var intervalWall = new Interval(intervalL, intervalR);
                var itvIntersect = new Interval();
                // The span is clipped to [0, length]. A span that misses the wall entirely is
                // logged and skipped.
                if (!totalInterval.Intersect(intervalWall, ref itvIntersect))
                {
                    LogModel.LogWarn("Wall.GetFloorElevationHolesOnWall abnormal intervals.");
                    continue;
                }

                var floorLine = collideLine as IFloorLine;
                // The colliding edge must be an IFloorLine whose grandparent is an IElevation.
                // Anything else is logged and skipped.
                var floor = floorLine == null ? null : floorLine.Parent == null ? null : floorLine.Parent.Parent as IElevation;
                if (floorLine == null || floor == null)
                {
                    LogModel.LogWarn("Wall.GetFloorElevationHolesOnWall abnormal collideFl.");
                    continue;
                }

                var wallf = floorLine.Parent as IFloor;
                // The base altitude is looked up by the parent floor's region object, which is the
                // same object used as the key in GetFloorElevationInfos.
                var namlAlt = dictAltitudePrism[wallf.GeoRegion];
                var topAlt = namlAlt + floor.MaxWallHeight;

                // The top is capped one unit below the wall height. For example, a base of 200
                // plus 300 gives 500. On a wall of height 400 this is capped to 399.
                topAlt = Math.Min(topAlt, this.Height - 1);

                Polygon2d poly2d =
                    new Polygon2d(new Rect2d(itvIntersect,
                        new Interval(namlAlt, topAlt)));

                // Each hole edge carries the colliding floor line in its Data.
                foreach (var line in poly2d.Lines)
                {
                    line.Data = collideLine;
                }
                if (holes == null)
                    holes = new List<Polygon2dObj>();
                holes.Add(poly2d);
            }
        }

        protected void GetWallElevationHolesOnWall(ref List<Polygon2dObj> holes)
        {
            // The room is the floor line's grandparent. The floor regions of elevations decked on
            // this wall are added as holes directly, without copying.
            if (FloorLine.Parent == null)
                return;
            var room = FloorLine.Parent.Parent as IRoom;
            if (room == null)
                return;

            foreach (var ele in room.WallElevations)
            {
                if (ele.Deck != this)
                    continue;

                if (holes == null)
                    holes = new List<Polygon2dObj>();

                holes.Add(ele.Floor.GeoRegion);
            }
        }

        /// <summary>
        /// この壁面の領域を取得する。
        /// ドアか半ドアが存在するときは穴あきの壁面領域が取得される
        /// </summary>
        public override Region2dObj GetWallRegion()
        {
            // Starts from a floor-length by Height rectangle. Holes come from wall units and floor
            // elevations, but not wall elevations. With no merged holes, the plain rectangle is
            // returned.
            Polygon2d retPoly = new Polygon2d(new Rect2d(new Size2d(FloorLine.GeoLine.Length, this.Height)));
            var ret = Region2d.CreateDirect(retPoly);

            List<Polygon2dObj> holes = null;
            GetDoorHolesOnWall(ref holes);
            GetFloorElevationHolesOnWall(ref holes);
            var holesMerged = holes == null ? null : GeoApiPoly.MergePolygons(holes);

            if (holesMerged == null || holesMerged.Count == 0)
                return ret;

            //イレギュラーの入り組んだ領域だとGetBooleanでは領域が取得されなかったので、
            //穴をそれぞれRegion2dでCutする
            Poly2dInfo polyWall = retPoly.PolyInfo;
            Poly2dInfo polyHoles = Poly2dInfo.GetPolyInfo(holesMerged);

            List<Polygon2dObj> lstInter = new List<Polygon2dObj>();
            List<Polygon2dObj> lstExter = new List<Polygon2dObj>();

            GeoApiPoly.GetBoolean(polyWall, polyHoles, lstInter, lstExter,
                true, true, true,
                false,
                true);

            // If the boolean operation yields no pieces, the plain rectangle is returned without
            // holes.
            if (lstExter.Count == 0)
                return ret;

            //イレギュラーの入り組んだ領域でここの生成に成功している
            foreach (var holePoly in lstExter)
            {
                // Copied without line data, so the Data tags set on hole edges do not carry into
                // the region.
                Polygon2d poly = new Polygon2d(holePoly, copyLineData: false);
                poly.ReverseDirection();
                ret.AddHole(poly,false);
            }
            
            return ret;
        }

        /// <summary>
        /// 壁面の壁層ツリー発生用の全体領域を取得する。
        /// </summary>
        public override Poly2dInfo GetWallLayerSrcRegion(bool cutEles = true)
        {
            // Door holes are always cut. Floor and wall elevation holes are cut only when cutEles
            // is true.
            List<Polygon2dObj> holes = null;
            GetDoorHolesOnWall(ref holes);
            if (cutEles)
            {
                GetFloorElevationHolesOnWall(ref holes);
                GetWallElevationHolesOnWall(ref holes);
            }

            var holesMerged = holes == null ? null : GeoApiPoly.MergePolygons(holes);
            if (holesMerged == null || holesMerged.Count == 0)
            {
                //穴なしのとき、壁領域は長方形。なので長方形を取得して返す。
                if (GeoRegion.IsRectangleHori)
                {
                    // With no holes, the existing GeoRegion is reused when it is a horizontal
                    // rectangle of exactly this length and height. Otherwise a fresh rectangle is
                    // built.
                    var rectObj = GeoRegion.PolyInfo;
                    if (rectObj.BoundingRect.Height.AreGeoEqual(this.Height) &&
                        rectObj.BoundingRect.Width.AreGeoEqual(FloorLine.GeoLine.Length))
                    {
                        return rectObj;
                    }
                }

                return new Polygon2d(new Rect2d(new Size2d(FloorLine.GeoLine.Length, Height))).PolyInfo;
            }

            Polygon2d polyWall = new Polygon2d(new Rect2d(new Size2d(FloorLine.GeoLine.Length, Height)));
            Poly2dInfo retPoly = polyWall.PolyInfo;
            // With holes, the result is the full rectangle minus the merged holes.
            retPoly -= Poly2dInfo.GetPolyInfo(holesMerged);
            return retPoly;
        }

        /// <summary>
        /// Wraps the source interval so that trimBorder can take it by ref.
        /// </summary>
        private struct SrcIntervalHolder
        {
            public Interval onSrcIntv;
        }

        private static void trimBorder(IList<IWallLayerBorder> vbs, ref SrcIntervalHolder holder)
        {
            if (vbs == null || vbs.Count == 0)
                return;

            // Only the first border's start x is checked. If Contains returns a negative value for
            // it, the whole list is cleared. For example, with the interval [1000, 4000], a first
            // x of 500 clears the list.
            double onLeftX = vbs[0].GeoLine.From.X;
            if (holder.onSrcIntv.Contains(onLeftX) < 0)
                vbs.Clear();
        }

        #endregion
    }
}
