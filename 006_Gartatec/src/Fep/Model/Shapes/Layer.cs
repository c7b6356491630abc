/*
 * Holds one layer of a drawing model as thirteen typed child lists of top-level shapes, plus name,
 * color, size, duplication and view-area values. AddTopLevel, RemoveTopLevel and MoveTopLevel
 * route a shape to its list by ShapeType. TopLevelShapes and TopLevel3DShapes flatten the lists
 * into fresh read-only snapshots in fixed orders. Adding or removing a room flags the wall-hung
 * doors and windows for an update, which runs through Update, Shape.UpdateDelayShape and
 * UpdateInner, and waits while Delayed is set and a delayed update is asked for. FromXml and ToXml
 * use the same attribute and child-element names, and Traverse walks the layer and then each list
 * for an IShapeEnumerator.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    /// <summary> 图层 </summary>
    public abstract class Layer : ILayer, IDelayUpdate, ITrackableShape
    {
        /// <summary>
        /// Each list is created in the constructor with this layer as owner and is exposed
        /// unchanged through the matching IList property; Traverse, FromXml and ToXml visit the
        /// lists in the order the fields are declared here.
        /// </summary>
        private readonly ShapeChildrenList<IRoom> _rooms;
        private readonly ShapeChildrenList<ITopElevation> _topElevations;
        private readonly ShapeChildrenList<IStairway> _stairs;
        private readonly ShapeChildrenList<ITopNote> _notes;
        private readonly ShapeChildrenList<ITopHandwriting> _handwritings;
        private readonly ShapeChildrenList<ITable> _tables;
        private readonly ShapeChildrenList<ITopDimensioning> _dimensions;
        private readonly ShapeChildrenList<ITopPolyLine> _polyLines;
        private readonly ShapeChildrenList<IWalk3DRoute> _walk3dRoutes;
        private readonly ShapeChildrenList<IDrawRegion> _drawRegions;
        private readonly ShapeChildrenList<IDrawImage> _drawImages;
        private readonly ShapeChildrenList<ITopHighlighter> _highlighters;
        private readonly ShapeChildrenList<ITopMarkup> _markups;
        /// <summary>
        /// Backing store for Parent, read and written only through Shape.GetParent and
        /// Shape.SetParent.
        /// </summary>
        private IShape _parent;

        /// <summary>
        /// SetName passes true for logOwnerWarning by default, while the Lazy variant calls
        /// SetLazyValue instead of SetValue; both hand over SetName_ValueInner as the callback that
        /// stores the raw value, and the other three values below follow the same pattern.
        /// </summary>
        private ShapeValueSt<string> _name = new ShapeValueSt<string>();
        protected void SetName(string value) { SetName(value, true); }
        protected void SetName(string value, bool logOwnerWarning)
        { _name.SetValue(this, SetName_ValueInner, value, logOwnerWarning); }
        protected void SetNameLazy(string value, bool logOwnerWarning)
        { _name.SetLazyValue(this, SetName_ValueInner, value, logOwnerWarning); }
        private void SetName_ValueInner(string value) { _name.SetValueInner(value); }

        /// <summary>
        /// Defaults to 0xFFFFFF, the same value FromXml falls back to when the color attribute is
        /// missing and that ToXml passes as its default.
        /// </summary>
        private ShapeValueSt<uint> _color = new ShapeValueSt<uint>(0xFFFFFF);
        protected void SetColor(uint value) { SetColor(value, true); }
        protected void SetColor(uint value, bool logOwnerWarning)
        { _color.SetValue(this, SetColor_ValueInner, value, logOwnerWarning); }
        protected void SetColorLazy(uint value, bool logOwnerWarning)
        { _color.SetLazyValue(this, SetColor_ValueInner, value, logOwnerWarning); }
        private void SetColor_ValueInner(uint value) { _color.SetValueInner(value); }

        private ShapeValueSt<Size2d> _size = new ShapeValueSt<Size2d>();
        protected void SetSize(Size2d value) { SetSize(value, true); }
        protected void SetSize(Size2d value, bool logOwnerWarning)
        { _size.SetValue(this, SetSize_ValueInner, value, logOwnerWarning); }
        protected void SetSizeLazy(Size2d value, bool logOwnerWarning)
        { _size.SetLazyValue(this, SetSize_ValueInner, value, logOwnerWarning); }
        private void SetSize_ValueInner(Size2d value) { _size.SetValueInner(value); }

        /// <summary>
        /// Defaults to 1; the Duplication setter raises anything below 1 to 1 before storing it.
        /// </summary>
        private ShapeValueSt<int> _duplication = new ShapeValueSt<int>(1);
        protected void SetDuplication(int value) { SetDuplication(value, true); }
        protected void SetDuplication(int value, bool logOwnerWarning)
        { _duplication.SetValue(this, SetDuplication_ValueInner, value, logOwnerWarning); }
        protected void SetDuplicationLazy(int value, bool logOwnerWarning)
        { _duplication.SetLazyValue(this, SetDuplication_ValueInner, value, logOwnerWarning); }
        private void SetDuplication_ValueInner(int value) { _duplication.SetValueInner(value); }

        /// <summary>
        /// Optional view rectangle with no change notification; ToXml writes it only when it has a
        /// value.
        /// </summary>
        private Rect2d? _viewArea;

        /// <summary>
        /// Creates all thirteen child lists with this layer as their owner; the fields are
        /// readonly, so this is the only place they get their lists, and the public constructor
        /// chains here first.
        /// </summary>
        protected Layer()
        {
            _rooms = new ShapeChildrenList<IRoom>(this);
            _topElevations = new ShapeChildrenList<ITopElevation>(this);
            _stairs = new ShapeChildrenList<IStairway>(this);
            _notes = new ShapeChildrenList<ITopNote>(this);
            _handwritings = new ShapeChildrenList<ITopHandwriting>(this);
            _tables = new ShapeChildrenList<ITable>(this);
            _dimensions = new ShapeChildrenList<ITopDimensioning>(this);
            _polyLines = new ShapeChildrenList<ITopPolyLine>(this);
            _walk3dRoutes = new ShapeChildrenList<IWalk3DRoute>(this);
            _drawRegions = new ShapeChildrenList<IDrawRegion>(this);
            _drawImages = new ShapeChildrenList<IDrawImage>(this);
            _highlighters = new ShapeChildrenList<ITopHighlighter>(this);
            _markups = new ShapeChildrenList<ITopMarkup>(this);
        }


        /// <summary> new Layer(name, size)</summary>
        public Layer(string name, Size2d size)
            : this()
        {
            // Goes through the Name setter, so PropertyChanged fires for Name, while SetSize
            // stores the size without the model notifications that the LayerSize setter sends.
            Name = name;
            SetSize(size);
        }


        public string ShapeId { get; set; }
        public string Name
        {
            get { return _name; }
            set
            {
                // An unchanged name returns early, so assigning the same value raises no
                // PropertyChanged event.
                if (_name.Value == value) return;
                SetName(value);
                OnPropertyChanged("Name");
            }
        }
        public uint Color
        {
            // Relies on ShapeValueSt converting implicitly to its value type, as the other value
            // getters do.
            get { return _color; }
            set
            {
                if (_color.Value == value) return;
                SetColor(value);
                OnPropertyChanged("Color");
            }
        }
        public Size2d LayerSize
        {
            get { return _size; }
            set
            {
                // Width and height are compared one by one; only a real change is wrapped in
                // OnShapeChanging and OnShapeChanged, and this setter raises no PropertyChanged
                // event.
                if (_size.Value.Width == value.Width && _size.Value.Height == value.Height)
                    return;

                // The model is looked up once so that both notifications reach the same model; a
                // layer with no model just stores the size.
                IModel md = Model;
                if (md != null) md.OnShapeChanging(this);

                SetSize(value);

                if (md != null) md.OnShapeChanged(this);
            }
        }
        public int Duplication
        {
            get { return _duplication; }
            set 
            {
                // The clamp runs before the equality check, e.g. assigning 0 or -3 becomes 1, and
                // if 1 is already stored the setter returns without raising PropertyChanged.
                value = System.Math.Max(1, value);
                if (_duplication.Value == value) return;
                SetDuplication(value);
                OnPropertyChanged("Duplication"); 
            }
        }
        public Rect2d? ViewArea
        {
            get { return _viewArea; }
            set { _viewArea = value; }
        }


        /// <summary>
        /// The list properties return the owning ShapeChildrenList itself, so adding or removing
        /// through them changes the layer directly.
        /// </summary>
        public IList<IRoom> Rooms
        {
            get { return _rooms; }
        }
        public IList<ITopElevation> TopElevations
        {
            get { return _topElevations; }
        }
        public IList<IStairway> Stairs
        {
            get { return _stairs; }
        }
        public IList<ITopNote> Notes
        {
            get { return _notes; }
        }
        public IList<ITopHandwriting> Handwritings
        {
            get { return _handwritings; }
        }
        public IList<ITable> Tables
        {
            get { return _tables; }
        }
        public IList<ITopDimensioning> Dimensions
        {
            get { return _dimensions; }
        }
        public IList<ITopPolyLine> PolyLines
        {
            get { return _polyLines; }
        }
        public IList<IWalk3DRoute> Walk3DRoutes
        {
            get { return _walk3dRoutes; }
        }
        public IList<IDrawRegion> DrawRegions
        {
            get { return _drawRegions; }
        }
        public IList<IDrawImage> DrawImages
        {
            get { return _drawImages; }
        }
        public IList<ITopHighlighter> Highlighters
        {
            get { return _highlighters; }
        }
        public IList<ITopMarkup> Markups
        {
            get { return _markups; }
        }
        /// <summary>
        /// Sums all thirteen list sizes without building a list, so it matches TopLevelShapes.Count
        /// unless a subclass overrides only one of the two.
        /// </summary>
        public virtual int TopLevelShapesCount
        {
            get 
            {
                return _rooms.Count + _topElevations.Count + _stairs.Count
                     + _notes.Count + _handwritings.Count + _tables.Count + _dimensions.Count + _polyLines.Count + _walk3dRoutes.Count
                     + _drawRegions.Count + _drawImages.Count + _highlighters.Count + _markups.Count;
            }
        }
        /// <summary> “天花板”图元，即没地方放置的图元 </summary>
        public virtual IList<ITopLevelShape> TopLevelShapes
        {
            get
            { 
                // A new list is built on each read and wrapped read-only, so the result is a
                // snapshot that later adds or removes on the layer do not change.
                List<ITopLevelShape> list = new List<ITopLevelShape>();
                GetTopLevelShapesInner(list);
                return list.AsReadOnly();
            }
        }
        /// <summary>
        /// Fills tops in an order that differs from the field order: images first, then rooms,
        /// elevations, stairs, regions, tables, highlighters, markups, polylines, routes and
        /// dimensions, with notes and handwritings last; overrides can extend or replace this
        /// order.
        /// </summary>
        protected virtual void GetTopLevelShapesInner(List<ITopLevelShape> tops)
        {
            for (int i = 0; i < _drawImages.Count; ++i) tops.Add(_drawImages[i]);
            for (int i = 0; i < _rooms.Count; ++i) tops.Add(_rooms[i]);
            for (int i = 0; i < _topElevations.Count; i++) tops.Add(_topElevations[i]);
            for (int i = 0; i < _stairs.Count; i++) tops.Add(_stairs[i]);
            for (int i = 0; i < _drawRegions.Count; ++i) tops.Add(_drawRegions[i]);
            for (int i = 0; i < _tables.Count; ++i) tops.Add(_tables[i]);
            for (int i = 0; i < _highlighters.Count; ++i) tops.Add(_highlighters[i]);
            for (int i = 0; i < _markups.Count; ++i) tops.Add(_markups[i]);
            for (int i = 0; i < _polyLines.Count; ++i) tops.Add(_polyLines[i]);
            for (int i = 0; i < _walk3dRoutes.Count; ++i) tops.Add(_walk3dRoutes[i]);
            for (int i = 0; i < _dimensions.Count; ++i) tops.Add(_dimensions[i]);
            for (int i = 0; i < _notes.Count; ++i) tops.Add(_notes[i]);
            for (int i = 0; i < _handwritings.Count; ++i) tops.Add(_handwritings[i]);
        }


        public virtual int TopLevel3DShapesCount
        {
            get 
            {
                // Rooms, elevations, stairs and polylines count in full, but markups count only
                // when their MarkupType is Symbol; e.g. 2 rooms, 1 polyline and 3 markups, one of
                // them a symbol, give 4.
                int iRet = _rooms.Count + _topElevations.Count + _stairs.Count + _polyLines.Count;
                foreach(IMarkup mk in _markups) if (mk.MarkupType == MarkupType.Symbol) ++iRet;

                return iRet;
            }
        }
        /// <summary> 三维中的“天花板”图元，即没地方放置的图元 </summary>
        public virtual IList<ITopLevelShape> TopLevel3DShapes
        {
            get
            {
                // Same snapshot pattern as TopLevelShapes, filled by GetTopLevel3DShapeInner.
                List<ITopLevelShape> list = new List<ITopLevelShape>();
                GetTopLevel3DShapeInner(list);
                return list.AsReadOnly();
            }
        }
        /// <summary>
        /// Adds rooms, elevations, stairs, polylines and then markups, in that order; the base
        /// version leaves the other eight lists out of the 3D set.
        /// </summary>
        protected virtual void GetTopLevel3DShapeInner(List<ITopLevelShape> tops)
        {
            for (int i = 0; i < _rooms.Count; ++i) tops.Add(_rooms[i]);
            for (int i = 0; i < _topElevations.Count; i++) tops.Add(_topElevations[i]);
            for (int i = 0; i < _stairs.Count; i++) tops.Add(_stairs[i]);
            for (int i = 0; i < _polyLines.Count; ++i) tops.Add(_polyLines[i]);
            for (int i = 0; i < _markups.Count; ++i) tops.Add(_markups[i]);
        }


        public virtual void AddTopLevel(ITopLevelShape ts)
        {
            // A null shape is ignored, and a ShapeType with no case below, such as Layer, is
            // dropped without any error.
            if (ts == null) return;

            // Each case casts with as and adds through the public list property for that type.
            switch (ts.ShapeType)
            {
                // Adding a room requests a door and window refresh using the default delay of
                // true.
                case ShapeType.Room: Rooms.Add(ts as IRoom); UpdateDoorWindow(); break;
                case ShapeType.TopElevation: TopElevations.Add(ts as ITopElevation); break;
                case ShapeType.Stairway: Stairs.Add(ts as IStairway); break;
                case ShapeType.TopNote: Notes.Add(ts as ITopNote); break;
                case ShapeType.TopHandwriting: Handwritings.Add(ts as ITopHandwriting); break;
                case ShapeType.Table: Tables.Add(ts as ITable); break;
                case ShapeType.TopDimensioning: Dimensions.Add(ts as ITopDimensioning); break;
                case ShapeType.TopPolyLine: PolyLines.Add(ts as ITopPolyLine); break;
                case ShapeType.Walk3dRoute: Walk3DRoutes.Add(ts as IWalk3DRoute); break;
                case ShapeType.DrawRegion: DrawRegions.Add(ts as IDrawRegion); break;
                case ShapeType.DrawImage: DrawImages.Add(ts as IDrawImage); break;
                case ShapeType.TopHighlighter: Highlighters.Add(ts as ITopHighlighter); break;
                case ShapeType.TopMarkup: Markups.Add(ts as ITopMarkup); break;
            }
        }
        public virtual bool RemoveTopLevel(ITopLevelShape ts)
        {
            // Returns false for null and for any ShapeType that has no case below.
            if (ts == null) return false;

            switch (ts.ShapeType)
            {
                case ShapeType.Room:
                    {
                        // The door and window refresh is requested only when a room was actually
                        // removed.
                        bool ret = Rooms.Remove(ts as IRoom);
                        if (ret) UpdateDoorWindow();
                        return ret;
                    }
                case ShapeType.TopElevation: return TopElevations.Remove(ts as ITopElevation);
                case ShapeType.Stairway: return Stairs.Remove(ts as IStairway);
                case ShapeType.TopNote: return Notes.Remove(ts as ITopNote);
                case ShapeType.TopHandwriting: return Handwritings.Remove(ts as ITopHandwriting);
                case ShapeType.Table: return Tables.Remove(ts as ITable);
                case ShapeType.TopDimensioning: return Dimensions.Remove(ts as ITopDimensioning);
                case ShapeType.TopPolyLine: return PolyLines.Remove(ts as ITopPolyLine);
                case ShapeType.Walk3dRoute: return Walk3DRoutes.Remove(ts as IWalk3DRoute);
                case ShapeType.DrawRegion: return DrawRegions.Remove(ts as IDrawRegion);
                case ShapeType.DrawImage: return DrawImages.Remove(ts as IDrawImage);
                case ShapeType.TopHighlighter: return Highlighters.Remove(ts as ITopHighlighter);
                case ShapeType.TopMarkup: return Markups.Remove(ts as ITopMarkup);
            }

            return false;
        }
        public virtual bool MoveTopLevel(ITopLevelShape lhs, ITopLevelShape rhs, bool before)
        {
            // Both shapes must be non-null and share a ShapeType, because a move happens within
            // one child list; otherwise nothing moves and the method returns false.
            if (lhs == null || rhs == null || lhs.ShapeType != rhs.ShapeType)
                return false;

            switch (lhs.ShapeType)
            {
                // before is passed unchanged to ShapeChildrenList.Move, and whatever that call
                // returns is returned here.
                case ShapeType.Room: return _rooms.Move(lhs as IRoom, rhs as IRoom, before);
                case ShapeType.TopElevation: return _topElevations.Move(lhs as ITopElevation, rhs as ITopElevation, before);
                case ShapeType.Stairway: return _stairs.Move(lhs as IStairway, rhs as IStairway, before);
                case ShapeType.TopNote: return _notes.Move(lhs as ITopNote, rhs as ITopNote, before);
                case ShapeType.TopHandwriting: return _handwritings.Move(lhs as ITopHandwriting, rhs as ITopHandwriting, before);
                case ShapeType.Table: return _tables.Move(lhs as ITable, rhs as ITable, before);
                case ShapeType.TopDimensioning: return _dimensions.Move(lhs as ITopDimensioning, rhs as ITopDimensioning, before);
                case ShapeType.TopPolyLine: return _polyLines.Move(lhs as ITopPolyLine, rhs as ITopPolyLine, before);
                case ShapeType.Walk3dRoute: return _walk3dRoutes.Move(lhs as IWalk3DRoute, rhs as IWalk3DRoute, before);
                case ShapeType.DrawRegion: return _drawRegions.Move(lhs as IDrawRegion, rhs as IDrawRegion, before);
                case ShapeType.DrawImage: return _drawImages.Move(lhs as IDrawImage, rhs as IDrawImage, before);
                case ShapeType.TopHighlighter: return _highlighters.Move(lhs as ITopHighlighter, rhs as ITopHighlighter, before);
                case ShapeType.TopMarkup: return _markups.Move(lhs as ITopMarkup, rhs as ITopMarkup, before);
            }

            return false;
        }


        /// <summary>
        /// Set by UpdateDoorWindow and cleared by UpdateDoorWindowInner, so several requests made
        /// while an update is waiting collapse into a single run.
        /// </summary>
        private bool _doorWndNeedUpdate = false;
        /// <summary> 更新挂在墙上的门窗 </summary>
        /// <remarks> 支持延迟更新 </remarks>
        public void UpdateDoorWindow(bool delay = true) 
        { _doorWndNeedUpdate = true; if (delay) Update(true); else Update(false); }
        /// <summary> UpdateDoorWindow()的实际更新动作 </summary>
        private void UpdateDoorWindowInner()
        {
            // Clearing the flag first makes repeat calls do nothing until UpdateDoorWindow sets it
            // again; with delay true and Delayed set, UpdateDelayShape returns before this point
            // and the flag stays set for a later Update, while delay false reaches here at once.
            if (!_doorWndNeedUpdate) return; else _doorWndNeedUpdate = false;

            // Every room's own wall units are updated in one full pass before any room's docked
            // wall units, so the second pass runs after all rooms are refreshed; each IRoom is
            // cast to Room.
            foreach (IRoom rm in Rooms) (rm as Room).UpdateOwnWallUnit();
            foreach (IRoom rm in Rooms) (rm as Room).UpdateDockWallUnit();
        }


        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// A layer reports ShapeType.Layer and GeoType.None whatever it contains.
        /// </summary>
        public ShapeType ShapeType { get { return ShapeType.Layer; } }
        public GeoType GeoType { get { return GeoType.None; } }

        public virtual bool Traverse(IShapeEnumerator se)
        {
            // A skipped layer returns false at once, and neither OnEnter nor OnLeave is called.
            if (se.Skip(this)) return false;

            // OnLeave sits in the finally block so that it pairs with this OnEnter on every exit,
            // including the early true returns and exceptions.
            se.OnEnter(this, typeof(ILayer));
            try
            {
                // A true result means the enumerator wants to stop, so no children are visited and
                // true is passed up.
                if (se.EnumrateShape(this)) return true;

                // Children are visited list by list in field order, and the first list whose
                // traversal returns true ends the walk.
                if (Shape.TraverseShapes(_rooms, se)) return true;
                if (Shape.TraverseShapes(_topElevations, se)) return true;
                if (Shape.TraverseShapes(_stairs, se)) return true;
                if (Shape.TraverseShapes(_notes, se)) return true;
                if (Shape.TraverseShapes(_handwritings, se)) return true;
                if (Shape.TraverseShapes(_tables, se)) return true;
                if (Shape.TraverseShapes(_dimensions, se)) return true;
                if (Shape.TraverseShapes(_polyLines, se)) return true;
                if (Shape.TraverseShapes(_walk3dRoutes, se)) return true;
                if (Shape.TraverseShapes(_drawRegions, se)) return true;
                if (Shape.TraverseShapes(_drawImages, se)) return true;
                if (Shape.TraverseShapes(_highlighters, se)) return true;
                if (Shape.TraverseShapes(_markups, se)) return true;
            }
            finally { se.OnLeave(this, typeof(ILayer)); }

            return false;
        }


        /// <summary>
        /// Parent storage and lookup go through Shape helpers, and Model is resolved through
        /// Shape.GetModel on every read instead of being cached.
        /// </summary>
        public IShape Parent { get { return Shape.GetParent(ref _parent); } set { Shape.SetParent(this, ref _parent, value); } }
        public IModel Model { get { return Shape.GetModel(this); } }
        /// <summary> 最近是否曾今被加入过模型 </summary>
        public bool EverInModel { get; set; }

        /// <summary> 系统从文件转化 </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Attributes go through the Set methods rather than the properties, so loading fires
            // no per-property events or model notifications; a missing color or duplication falls
            // back to 0xFFFFFF or 1, and a missing size keeps the current size.
            ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");
            SetName(XmlToolkit.GetAttribute(xmlEle, "name"));
            SetColor(XmlToolkit.GetUInt32Attribute(xmlEle, "color", 0xFFFFFF));
            SetSize(XmlGeoToolkit.GetSize2dAttribute(xmlEle, "size", _size.Value));
            SetDuplication(XmlToolkit.GetInt32Attribute(xmlEle, "duplication", 1));
            _viewArea = XmlGeoToolkit.GetAttributeAsRect2d(xmlEle, "viewArea");

            // These child element names must match the ones ToXml writes, including drawImgs for
            // the image list.
            XmlToolkit.FromChildElement(xmlEle, cnt, "rooms", _rooms);
            XmlToolkit.FromChildElement(xmlEle, cnt, "topElevations", _topElevations);
            XmlToolkit.FromChildElement(xmlEle, cnt, "stairs", _stairs);
            XmlToolkit.FromChildElement(xmlEle, cnt, "notes", _notes);
            XmlToolkit.FromChildElement(xmlEle, cnt, "handwritings", _handwritings);
            XmlToolkit.FromChildElement(xmlEle, cnt, "tables", _tables);
            XmlToolkit.FromChildElement(xmlEle, cnt, "dimensions", _dimensions);
            XmlToolkit.FromChildElement(xmlEle, cnt, "polyLines", _polyLines);
            XmlToolkit.FromChildElement(xmlEle, cnt, "walk3dRoutes", _walk3dRoutes);
            XmlToolkit.FromChildElement(xmlEle, cnt, "drawRegions", _drawRegions);
            XmlToolkit.FromChildElement(xmlEle, cnt, "drawImgs", _drawImages);
            XmlToolkit.FromChildElement(xmlEle, cnt, "highlighters", _highlighters);
            XmlToolkit.FromChildElement(xmlEle, cnt, "markups", _markups);

            // A null property name in PropertyChangedEventArgs signals that every property may
            // have changed, standing in for the individual events skipped above.
            OnPropertyChanged(null);
        }
        /// <summary> 系统输出为文件 </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Color and duplication are given the same defaults that FromXml falls back to.
            XmlToolkit.SetAttribute(xmlEle, "shapeId", ShapeId);
            XmlToolkit.SetAttribute(xmlEle, "name", _name);
            XmlToolkit.SetAttribute(xmlEle, "color", _color, 0xFFFFFF);
            XmlGeoToolkit.SetAttribute(xmlEle, "size", _size);
            XmlToolkit.SetAttribute(xmlEle, "duplication", _duplication, 1);
            // viewArea is written only when set, so an unset view area leaves no attribute in the
            // output.
            if (_viewArea.HasValue) XmlGeoToolkit.SetAttribute(xmlEle, "viewArea", _viewArea.Value);

            // Children are written in field order under the element names FromXml reads.
            XmlToolkit.ToChildElement<IRoom>(xmlEle, cnt, "rooms", _rooms);
            XmlToolkit.ToChildElement<ITopElevation>(xmlEle, cnt, "topElevations", _topElevations);
            XmlToolkit.ToChildElement<IStairway>(xmlEle, cnt, "stairs", _stairs);
            XmlToolkit.ToChildElement<ITopNote>(xmlEle, cnt, "notes", _notes);
            XmlToolkit.ToChildElement<ITopHandwriting>(xmlEle, cnt, "handwritings", _handwritings);
            XmlToolkit.ToChildElement<ITable>(xmlEle, cnt, "tables", _tables);
            XmlToolkit.ToChildElement<ITopDimensioning>(xmlEle, cnt, "dimensions", _dimensions);
            XmlToolkit.ToChildElement<ITopPolyLine>(xmlEle, cnt, "polyLines", _polyLines);
            XmlToolkit.ToChildElement<IWalk3DRoute>(xmlEle, cnt, "walk3dRoutes", _walk3dRoutes);
            XmlToolkit.ToChildElement<IDrawRegion>(xmlEle, cnt, "drawRegions", _drawRegions);
            XmlToolkit.ToChildElement<IDrawImage>(xmlEle, cnt, "drawImgs", _drawImages);
            XmlToolkit.ToChildElement<ITopHighlighter>(xmlEle, cnt, "highlighters", _highlighters);
            XmlToolkit.ToChildElement<ITopMarkup>(xmlEle, cnt, "markups", _markups);
        }


        /// <summary> 是否是延迟更新 </summary>
        public bool Delayed { get; set; }
        /// <summary> 请求更新 </summary>
        public void Update(bool delay)
        { Shape.UpdateDelayShape(this, delay, UpdateInner); }
        /// <summary> Update()的实际更新动作 </summary>
        protected virtual void UpdateInner(bool delayedUpdate)
        {
            // An override that does not call this base method leaves door and window updates
            // flagged but not run by this path.
            UpdateDoorWindowInner();
        }
    }
}
