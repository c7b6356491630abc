/*
 * Keeps a room's ceiling in step with its floor: the outline and holes are rebuilt from the
 * floor's geometry, mirrored left to right, and the ceiling holds its own annotation children.
 * When an update runs, UpdateInner first rebuilds the region in UpdateCeilingRegion, then drops
 * annotations that no longer fit it, then tells the parent Room. Holes the user removes are
 * recorded as floor lines in _voidFloorHoles, so later rebuilds skip those floor holes until
 * RestoreHoles clears the record. FromXml and ToXml use the same child element names, so a saved
 * ceiling reloads with its frame, holes, voided floor holes, annotations and photos.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Gartatec.Fep.Model.Shapes;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    /// <summary>
    /// 天花板
    /// </summary>
    public class Ceiling
        : ShapeRegion2dObj
        , ICeiling
    {
        /// <summary>
        /// Set by the public constructor or by FromXml. The protected constructor leaves it unset,
        /// so Clear, Lines and the update methods depend on one of those running first.
        /// </summary>
        private CeilingPolygon _frame;
        /// <summary>
        /// 外框
        /// </summary>
        public override Polygon2dObj Frame { get { return _frame; } }

        /// <summary>
        /// Owned by this ceiling, and rebuilt by UpdateCeilingRegion from the floor's holes.
        /// </summary>
        private readonly ShapeDataList<CeilingPolygon> _holes;
        /// <summary>
        /// Gives the base class a Polygon2dObj view of _holes, so base hole operations act on the
        /// same list.
        /// </summary>
        private readonly ListConverter<Polygon2dObj, CeilingPolygon> _polygon2dObjHoles;
        /// <summary>
        /// 孔洞
        /// </summary>
        protected override IList<Polygon2dObj> Holes { get { return _polygon2dObjHoles; } }
        /// <summary>
        /// 空间中的独立线条
        /// </summary>
        private readonly ShapeChildrenList<IPolyLine> _polyLines;
        /// <summary>
        /// 空 Hole 對映至地板 Line
        /// </summary>
        private readonly ShapeDictionary<IFloorLine, Object> _voidFloorHoles;

        /// <summary>
        /// The annotation lists below are all created with this ceiling as owner. They are
        /// transformed, traversed, saved and fitted to the region as a group, so a new list must be
        /// added in each of those places.
        /// </summary>
        private readonly ShapeChildrenList<IDimensioning> _dimensions;

        private readonly ShapeChildrenList<INote> _notes;

        private readonly ShapeChildrenList<IHandwriting> _handwritings;

        private readonly ShapeChildrenList<IHighlighter> _highlighters;

        private readonly ShapeChildrenList<IMarkup> _makups;

        private readonly ObservableCollection<IPhotoData> _photos = new ObservableCollection<IPhotoData>();
        /// <summary>
        /// 标记形状自创建后是否在数据模型里存在过。
        /// </summary>
        private Boolean _everInModel = false;
        /// <summary>
        /// Read and written only through the Shape.GetParent and Shape.SetParent helpers in Parent.
        /// </summary>
        private IShape _parent;

        /// <summary>
        /// 建構，讀檔時使用
        /// </summary>
        protected Ceiling()
        {
            // Each collection gets this ceiling as its owner. FromXml fills them later, which is
            // why this constructor is used when reading a file.
            _holes = new ShapeDataList<CeilingPolygon>(this);
            _polygon2dObjHoles = new ListConverter<Polygon2dObj, CeilingPolygon>(_holes, false);
            _polyLines = new ShapeChildrenList<IPolyLine>(this);
            _voidFloorHoles = new ShapeDictionary<IFloorLine, Object>(this);
            _dimensions = new ShapeChildrenList<IDimensioning>(this);
            _notes = new ShapeChildrenList<INote>(this);
            _handwritings = new ShapeChildrenList<IHandwriting>(this);
            _highlighters = new ShapeChildrenList<IHighlighter>(this);
            _makups = new ShapeChildrenList<IMarkup>(this);
        }

        /// <summary>
        /// 建構
        /// </summary>
        /// <param name="rm">設定給此 IShape 的 parent</param>
        public Ceiling(IRoom rm)
            : this()
        {
            // Starts with an empty outline. The real shape comes from the floor on the next
            // update.
            _frame = new CeilingPolygon(this);
        }

        /// <summary>
        /// The ceiling is its own model shape, so change notifications in AddHole are raised for
        /// this object.
        /// </summary>
        public override IShape ModelShape
        {
            get { return this; }
        }

        /// <summary>
        /// Empties only the outline and holes. Annotation lists, photos and the voided-hole record
        /// are kept.
        /// </summary>
        public override void Clear()
        {
            _frame.Clear();
            _holes.Clear();
        }

        /// <summary>
        /// Only the outer frame's lines are returned here; the hole lines are not included.
        /// </summary>
        public override IList<Line2dObj> Lines { get { return _frame.Lines; } }
        /// <summary>
        /// A new info object is built on every read, so callers should keep the result rather than
        /// read it again in a loop.
        /// </summary>
        public override Poly2dInfo PolyInfo { get { return new Region2dObjInfo(this); } }

        /// <summary>
        /// 增加一個孔
        /// </summary>
        /// <param name="hole"></param>
        /// <param name="checkClockwise">是否要依循規則要為順時針</param>
        public override void AddHole(Polygon2dObj hole, Boolean checkClockwise)
        {
            // The model is looked up once, so OnShapeChanging and OnShapeChanged go to the same
            // model around the change. Both are skipped when the ceiling is not in a model.
            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            // Holes must run clockwise when checking is asked for. An anticlockwise hole is cloned
            // and the clone is reversed, so the polygon the caller passed in is not changed.
            if (checkClockwise && hole.IsAntiClockwise)
            {
                hole = hole.ClonePolygonOrRegion(false);
                hole.MakeClockwise();
            }
            CeilingPolygon p = new CeilingPolygon(this, hole, false);
            _holes.Add(p);
            if (model != null)
                model.OnShapeChanged(ModelShape);
        }

        /// <summary>
        /// An index out of range is ignored silently.
        /// </summary>
        public override void RemoveHole(Int32 ind)
        {
            if (ind < 0 || ind >= _holes.Count)
                return;
            // The floor hole behind this ceiling hole is recorded as void before removal. Without
            // that, the next UpdateCeilingRegion would create the hole again from the floor.
            CeilingPolygon p = _holes[ind];
            IFloorLine l = p.FloorPolygon;
            if (l != null)
                _voidFloorHoles[l] = null;
            base.RemoveHole(ind);
        }
        /// <summary>
        /// Records every hole's floor line as void before the base clears the list, for the same
        /// reason as RemoveHole.
        /// </summary>
        public override void ClearHole()
        {
            if (_holes.Count == 0)
                return;
            foreach (CeilingPolygon p in _holes)
            {
                IFloorLine l = p.FloorPolygon;
                if (l != null)
                    _voidFloorHoles[l] = null;
            }
            base.ClearHole();
        }

        /// <summary>
        /// 取得所有組成的線條
        /// </summary>
        public IEnumerable<ICeilingLine> CeilingLines
        {
            // Builds a new list on each read: the frame lines come first, then each hole's lines
            // in hole order.
            get
            {
                List<ICeilingLine> list = new List<ICeilingLine>();
                list.AddRange(_frame.FrameLines);
                foreach (CeilingPolygon hole in _holes)
                    list.AddRange(hole.FrameLines);
                return list;
            }
        }

        /// <summary>
        /// True while at least one floor hole is suppressed.
        /// </summary>
        public Boolean CanRestoreHoles { get { return _voidFloorHoles.Count != 0; } }

        /// <summary>
        /// Forgets every suppressed floor hole and rebuilds right away, so all floor holes come
        /// back as ceiling holes.
        /// </summary>
        public void RestoreHoles()
        {
            if (_voidFloorHoles.Count == 0)
                return;
            _voidFloorHoles.Clear();
            UpdateInner(false);
        }

        /// <summary>
        /// The region is transformed first, then the children, so both end up in the same
        /// coordinates.
        /// </summary>
        public override void Transform(Matrix2d matrix)
        {
            base.Transform(matrix);
            TransformChildren(matrix);
        }
        /// <summary>
        /// The room's ceiling elevation signs are moved here as well, but only when the parent is a
        /// room.
        /// </summary>
        protected virtual void TransformChildren(Matrix2d matrix)
        {
            // 更新 ElevationSign 
            if (Parent is IRoom)
            {
                IRoom r = Parent as IRoom;
                foreach (IElevation ts in r.CeilingElevations)
                    ts.Floor.GeoRegion.Transform(matrix);
            }
            // 更新對象內部的座標
            foreach (IPolyLine obj in _polyLines)
                obj.Transform(matrix);
            foreach (IDimensioning obj in _dimensions)
                obj.Transform(matrix);
            foreach (INote obj in _notes)
                obj.Transform(matrix);
            foreach (IHandwriting obj in _handwritings)
                obj.Transform(matrix);
            foreach (IHighlighter obj in _highlighters)
                obj.Transform(matrix);
            foreach (IMarkup obj in _makups)
                obj.Transform(matrix);
        }

        #region INotifyPropertyChanged 成員

        /// <summary>
        /// A null property name raised from FromXml is the usual way to signal that all properties
        /// may have changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion INotifyPropertyChanged 成員

        #region IShape 成员

        public ShapeType ShapeType { get { return ShapeType.Ceiling; } }
        public GeoType GeoType
        {
            get { return GeoType.Area; }
        }
        /// <summary>
        /// 遍歷內定 Shape 下的所有 Shape
        /// </summary>
        /// <param name="se"></param>
        /// <returns></returns>
        public virtual Boolean Traverse(IShapeEnumerator se)
        {
            // Returns true to stop the whole walk. When Skip is true, this ceiling and everything
            // below it are passed over without stopping the walk.
            if (se.Skip(this))
                return false;
            if (se.EnumrateShape(this))
                return true;
            // SkipLines leaves out only the boundary lines: hole lines, then frame lines. Child
            // shapes are still visited.
            if (!se.SkipLines)
            {
                for (Int32 i = 0; i < _holes.Count; i++)
                {
                    if (Shape.TraverseShapes(_holes[i].FrameLines, se))
                        return true;
                }
                if (Shape.TraverseShapes(_frame.FrameLines, se))
                    return true;
            }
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
            return false;
        }
        /// <summary>
        /// 上屬
        /// </summary>
        public IShape Parent { get { return Shape.GetParent(ref _parent); } set { Shape.SetParent(this, ref _parent, value); } }
        /// <summary>
        /// 根（Model）
        /// </summary>
        public IModel Model { get { return Shape.GetModel(this); } }

        /// <summary>
        /// 批示形状自创建后是否在数据模型里存在过。
        /// </summary>
        public Boolean EverInModel { get { return _everInModel; } set { _everInModel = value; } }

        #endregion IShape 成员

        #region IXmlable 成员

        /// <summary>
        /// Rebuilds state in the order ToXml writes it. The frame is read before the holes so that
        /// every polygon is owned by this ceiling.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // id
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");

            // frame
            _frame = xmlEle.FromChildElement(cnt, "frame") as CeilingPolygon;
            // A missing or non-ceiling frame element gives an empty outline. A loaded frame gets
            // its owner set back to this ceiling.
            if (_frame == null)
                _frame = new CeilingPolygon(this);
            else
                _frame.Ceiling = this;

            // holes
            xmlEle.FromChildElement<CeilingPolygon>(cnt, "holes", _holes);
            xmlEle.FromChildElement<IPolyLine>(cnt, "polyLines", _polyLines);

            // Void holes are read into a temporary list because the map keys on lines. Null
            // entries, such as lines that could not be resolved, are dropped.
            _voidFloorHoles.Clear();
            List<IFloorLine> voidHoles = new List<IFloorLine>();
            xmlEle.FromChildElement<IFloorLine>(cnt, "voidFloorHoles", voidHoles);
            foreach (IFloorLine voidHole in voidHoles)
            {
                if (voidHole != null)
                    _voidFloorHoles[voidHole] = null;
            }

            xmlEle.FromChildElement<IDimensioning>(cnt, "dimensions", _dimensions);
            xmlEle.FromChildElement<INote>(cnt, "notes", _notes);
            xmlEle.FromChildElement<IHandwriting>(cnt, "handwritings", _handwritings);
            xmlEle.FromChildElement<IHighlighter>(cnt, "highlighters", _highlighters);
            xmlEle.FromChildElement<IMarkup>(cnt, "markups", _makups);
            xmlEle.FromChildElement<IPhotoData>(cnt, "photos", _photos);

            OnPropertyChanged(null);
        }

        /// <summary>
        /// Only the keys of the void-hole map are written, since the values are always null.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // id
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);

            // frame
            xmlEle.ToChildElement(cnt, "frame", _frame);

            // holes
            xmlEle.ToChildElement<CeilingPolygon>(cnt, "holes", _holes);
            xmlEle.ToChildElement<IPolyLine>(cnt, "polyLines", _polyLines);
            xmlEle.ToChildElementLazy<IFloorLine>(cnt, "voidFloorHoles", _voidFloorHoles.Keys);
            xmlEle.ToChildElement<IDimensioning>(cnt, "dimensions", _dimensions);
            xmlEle.ToChildElement<INote>(cnt, "notes", _notes);
            xmlEle.ToChildElement<IHandwriting>(cnt, "handwritings", _handwritings);
            xmlEle.ToChildElement<IHighlighter>(cnt, "highlighters", _highlighters);
            xmlEle.ToChildElement<IMarkup>(cnt, "markups", _makups);
            xmlEle.ToChildElement<IPhotoData>(cnt, "photos", _photos);
        }

        #endregion IXmlable 成員

        #region IAreaShape 成員

        /// <summary>
        /// 取得區域形兩物件
        /// </summary>
        public Polygon2dObj GeoRegion { get { return this; } }

        #endregion IAreaShape 成員

        #region IDelayUpdate

        public Boolean Delayed { get; set; }

        public void Update(Boolean delay)
        {
            // Shape.UpdateDelayShape decides, from the delay flag, whether UpdateInner runs now.
            // It is handed UpdateInner as the callback.
            Shape.UpdateDelayShape(this, delay, UpdateInner);
        }

        /// <summary>
        /// 根據內部的設定，向上層設定相關的對象。
        /// </summary>
        /// <param name="delayedUpdate"></param>
        protected virtual void UpdateInner(bool delayedUpdate)
        {
            // The order matters. Annotations are checked against GeoRegion, which is this ceiling,
            // so the region must be rebuilt first. The room is told only after both steps are
            // done.
            UpdateCeilingRegion();
            UpdateAnnotations();
            OnUpdated(delayedUpdate);
        }

        protected virtual void OnUpdated(Boolean delayedUpdate)
        {
            // Only a concrete Room gets the callback. Other IRoom parents are not told.
            Room r = Parent as Room;
            if (r != null)
                r.OnCeilingUpdated(this, delayedUpdate);
        }

        /// <summary>
        /// 根據地板更新天花板區域
        /// </summary>
        protected virtual void UpdateCeilingRegion()
        {
            // Without a room parent that has a concrete Floor, the ceiling keeps its current
            // shape.
            if (!(Parent is IRoom))
                return;
            IRoom prism = Parent as IRoom;
            if (!(prism.Floor is Floor))
                return;
            Floor floor = prism.Floor as Floor;
            // 有 Floor 時

            Rect2d bounding = floor.GeoRegion.BoundingRect;
            // Shifts the floor's bounding corner to the origin, then appends a reflection about
            // the upward line through x = width/2. Example: with corner (10,5) and width 8, the
            // floor point (10,5) moves to (0,0) and then reflects to (8,0), while (18,5) ends at
            // (0,0).
            var mat = new Matrix2d(-(Vector2d)bounding.BottomLeft);
            var mat2 = Matrix2d.GetReflect(new Point2d(bounding.Width / 2, 0), Angle.Up);
            mat.Multiply(mat2, Matrix2dOrder.Matrix2dOrderAppend);

            // Void 孔洞的線條無對應的 Floor Hole Line。
            foreach (var line in new List<IFloorLine>(_voidFloorHoles.Keys))
                if (line != null && line.Parent != floor)
                    _voidFloorHoles.Remove(line);

            // The outline always follows the floor frame, using the same mirroring matrix as the
            // holes.
            _frame.UpdatePolygon((floor.Frame as FloorPolygon), mat, true);

            // A floor with no holes clears every ceiling hole. The void-hole record is left
            // untouched.
            if (floor.HoleCount == 0)
            {
                _holes.Clear();
            }
            else
            {
                // Matches each existing ceiling hole to the floor hole that now holds its floor
                // line, so that existing CeilingPolygon objects are reused. If two ceiling holes
                // point to the same floor hole, the later one wins.
                var heleMap = new Dictionary<FloorPolygon, CeilingPolygon>();
                Poly2dInfo floorInfo = floor.GeoRegion.PolyInfo;
                foreach (var obj in _holes)
                {
                    if (obj.FloorPolygon == null)
                        continue;
                    // A ceiling hole whose floor line is no longer in the floor's polygons is left
                    // out of the map. It is dropped when the new hole list replaces the old one.
                    Int32 ln = floorInfo.PolyLines.IndexOf(obj.FloorPolygon.GeoLine);
                    if (ln < 0)
                        continue;
                    Polygon2dObj polygon = null;
                    Int32 index = 0;
                    floorInfo.MapLineIndex(ln, ref polygon, ref index);
                    FloorPolygon finded = polygon as FloorPolygon;
                    if (finded != null)
                        heleMap[finded] = obj;
                }
                List<CeilingPolygon> newHoles = new List<CeilingPolygon>();
                for (Int32 i = 0; i < floor.HoleCount; i++)
                {
                    FloorPolygon p = floor.GetHole(i) as FloorPolygon;
                    // 檢查是否為 Void
                    bool isVoid = false;
                    // A floor hole counts as void when any one of its frame lines is in the void
                    // record.
                    for (Int32 j = 0; j < p.FrameLines.Count && !isVoid; j++)
                        isVoid = _voidFloorHoles.ContainsKey(p.FrameLines[j]);
                    if (isVoid)
                        continue;
                    CeilingPolygon holeResult;
                    // If no existing hole matches, a new empty CeilingPolygon is created and then
                    // shaped from the floor hole.
                    heleMap.TryGetValue(p, out holeResult);
                    if (holeResult == null)
                        holeResult = new CeilingPolygon(this);
                    holeResult.UpdatePolygon(p, mat, true);
                    newHoles.Add(holeResult);
                }
                // Replaces the hole list with the new list, ordered like the floor's holes.
                _holes.Update(newHoles);
            }
        }

        #endregion IDelayUpdate

        #region ISpace 成員

        public IList<IPolyLine> PolyLines { get { return _polyLines; } }
        public IList<IDimensioning> Dimensions { get { return _dimensions; } }
        public IList<INote> Notes { get { return _notes; } }
        public IList<IHandwriting> Handwritings { get { return _handwritings; } }
        public IList<IHighlighter> Highlighters { get { return _highlighters; } }
        public IList<IMarkup> Markups { get { return _makups; } }

        /// <summary>
        /// 根據地板辦更新 PolyLines 及其他 Annotations
        /// </summary>
        public void UpdateAnnotations()
        {
            // 更新 PolyLines
            PolyLineAreaUpdater polyLineUpdater = new PolyLineAreaUpdater(this);
            // The polyline updater is built on this ceiling, so it works against the region that
            // was just rebuilt.
            polyLineUpdater.UpdatePolyLines();

            // 更新註記
            UpdateAnnotationList<IDimensioning>(_dimensions);
            UpdateAnnotationList<INote>(_notes);
            UpdateAnnotationList<IHandwriting>(_handwritings);
            UpdateAnnotationList<IHighlighter>(_highlighters);
            UpdateAnnotationList<IMarkup>(_makups);
        }

        /// <summary>
        /// 根據地板辦更新指定的註解物件集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="lst"></param>
        private void UpdateAnnotationList<T>(ShapeChildrenList<T> lst)
            where T : IAnnotation
        {
            // Walks backwards so that RemoveAt does not shift items that have not been checked
            // yet.
            for (Int32 i = lst.Count - 1; i >= 0; i--)
            {
                IAnnotation obj = lst[i];
                // Any annotation that no longer fits the current ceiling region is discarded, not
                // moved.
                if (!obj.CanFitInto(this.GeoRegion))
                    lst.RemoveAt(i);
            }
        }
        #endregion ISpace 成員

        #region 照片

        /// <summary>
        /// 取得這個 Shape 所屬的所有照片
        /// </summary>
        public IList<IPhotoData> Photos
        {
            get { return _photos; }
        }
        #endregion 照片


        #region ITrackableShape, 需編號物件

        /// <summary>
        /// 形狀編號
        /// </summary>
        /// <remarks>
        /// 外部設計
        /// </remarks>
        [XmlData("shapeId")]
        public String ShapeId { get; set; }

        #endregion // ITrackableShape, 需編號物件

        #region IFoldable, 可摺疊物件

        /// <summary>
        /// 取得可以摺疊的物件
        /// </summary>
        /// <returns></returns>
        public virtual IFoldBase FoldBase { get { return Parent as IFoldBase; } }

        /// <summary>
        /// Uses the bounding rectangle of the ceiling region, which is this object.
        /// </summary>
        public virtual Rect2d FoldableRect { get { return GeoRegion.BoundingRect; } }

        /// <summary>
        /// 取得展開時作為基準的線條
        /// </summary>
        /// <returns></returns>
        public virtual Line2dObj GetExpandBaseLine(ref double offsetX, ref double offsetY)
        {
            // offsetY is always reset to 0, while the offsetX the caller passes in is only read.
            offsetY = 0;
            IRoom room = Parent as IRoom;
            IFloor floor = room == null ? null : room.Floor;
            // Returns null when there is no room parent or the room has no floor.
            if (floor == null)
                return null;
            Rect2d floorBounding = floor.GeoRegion.BoundingRect;
            Point2d basePoint = floorBounding.BottomLeft;
            // The base line sits to the right of the floor by the floor width plus the maximum
            // wall height plus twice offsetX. Example: with bottom-left (0,0), width 10,
            // MaxWallHeight 3 and offsetX 1, the base point is (15,0).
            basePoint += new Vector2d(floorBounding.Width + room.MaxWallHeight + offsetX * 2, 0);
            return new Line2d(basePoint, Vector2d.NormalLeft);
        }

        #endregion // IFoldable, 可摺疊物件
    }
}
