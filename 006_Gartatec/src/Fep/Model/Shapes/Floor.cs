/*
 * An abstract area shape for one floor, whose outline is a FloorPolygon frame plus a list of
 * FloorPolygon holes, and which owns six annotation lists. Edits that change the outline run a
 * GeoApiPoly boolean operation and pass the single resulting polygon to UpdateByBooleanResult.
 * That method rebuilds the frame and holes from floor lines made by GetFloorlines, then requests a
 * delayed Update. Update reaches UpdateInner through Shape.UpdateDelayShape; UpdateInner drops
 * annotations that no longer fit and notifies the parent Prism. Moves, rotations and transforms
 * carry along the parent's label position, the parent prism's floor elevations and every
 * annotation. FromXml and ToXml round-trip the mirrored flag, shape id, frame, holes and
 * annotation lists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{

    /// <summary>
    /// An Area Shape representing a single Floor of a building in FEP
    /// Note that the Floor 'haz-a' Polygon (and hence Frame and Holes list)
    /// and that this is intentional and not a 'hack'. The model for Floor contains a 
    /// polygon which defines it's area.
    /// This is very different to a polygon on which the Floor 'is-a' polygon because
    /// it introduces additional operations on a Floor. For example Floor is allowed
    /// to override 'Move' & 'Rotate' to optionally move and rotate its annotations.
    /// </summary>
    public abstract class Floor : ShapeRegion2dObj, IFloor
    {
        /// <summary>
        /// Outer boundary. The protected constructor leaves it null; the public constructors and
        /// FromXml assign it.
        /// </summary>
        private FloorPolygon _frame;

        /// <summary>
        /// Holes owned by this floor. The base class sees them only through _polygon2dObjHoles,
        /// typed as Polygon2dObj.
        /// </summary>
        private readonly ShapeDataList<FloorPolygon> _holes;             // attention: this member should never be modified out of its scope

        /// <summary>
        /// Wraps _holes so that the Holes override can return it as an IList of Polygon2dObj.
        /// </summary>
        private readonly ListConverter<Polygon2dObj, FloorPolygon> _polygon2dObjHoles;

        private readonly ShapeChildrenList<IPolyLine> _polyLines;
        private readonly ShapeChildrenList<IDimensioning> _dimensions;
        private readonly ShapeChildrenList<INote> _notes;
        private readonly ShapeChildrenList<IHandwriting> _handwritings;
        private readonly ShapeChildrenList<IHighlighter> _highlighters;
        private readonly ShapeChildrenList<IMarkup> _makups;

        /// <summary>
        /// Creates every child list with this floor as owner, but not the frame.
        /// </summary>
        protected Floor()
        {
            _holes = new ShapeDataList<FloorPolygon>(this);
            _polygon2dObjHoles = new ListConverter<Polygon2dObj, FloorPolygon>(_holes, false);
            _polyLines = new ShapeChildrenList<IPolyLine>(this);
            _dimensions = new ShapeChildrenList<IDimensioning>(this);
            _notes = new ShapeChildrenList<INote>(this);
            _handwritings = new ShapeChildrenList<IHandwriting>(this);
            _highlighters = new ShapeChildrenList<IHighlighter>(this);
            _makups = new ShapeChildrenList<IMarkup>(this);
        }

        public Floor(IPrism prism) : this()
        {
            Parent = prism;
            _frame = new FloorPolygon(this);
        }

        /// <summary>
        /// Copies the outline of rhs into a new frame. When rhs is a Region2dObj, each of its holes
        /// is also copied into a FloorPolygon owned by this floor.
        /// </summary>
        public Floor(IPrism prism, Polygon2dObj rhs, bool copyLineData) : this()
        {
            Parent = prism;
            _frame = new FloorPolygon(this, rhs, copyLineData);
            Region2dObj region = rhs as Region2dObj;
            if ( region != null )
            {
                for ( int i=0; i<region.HoleCount; ++i )
                    _holes.Add(new FloorPolygon(this, region.GetHole(i), copyLineData));
            }
        }

        public string       ShapeId     { get; set; }

        // True if floor has been mirrored in the floor editor
        private ShapeValueSt<bool?> _mirrored = new ShapeValueSt<bool?>(false);

        protected void SetMirrored(bool? value)
        {
            SetMirrored(value, true);
        }

        protected void SetMirrored(bool? value, bool logOwnerWarning)
        {
            _mirrored.SetValue(this, SetMirrored_ValueInner, value, logOwnerWarning);
        }

        protected void SetMirroredLazy(bool? value, bool logOwnerWarning)
        {
            _mirrored.SetLazyValue(this, SetMirrored_ValueInner, value, logOwnerWarning);
        }

        private void SetMirrored_ValueInner(bool? value)
        {
            _mirrored.SetValueInner(value);
        }

        public bool? Mirrored { get { return _mirrored.Value; } }

        public override Polygon2dObj Frame
        {
            get { return _frame; }
        }

        protected override IList<Polygon2dObj> Holes
        {
            get { return this._polygon2dObjHoles; }
        }

        public override void Clear()
        {
            this._frame.Clear();
            this._holes.Clear();
        }

        public override IList<Line2dObj> Lines
        {
            get { return _frame.Lines; }
        }

        public override Poly2dInfo PolyInfo
        {
            get { return new Region2dObjInfo(this); }
        }

        // overriding the AddHole method to make it create FloorPolygon objects instead of the more general Polygon2dObj
        public override void AddHole(Polygon2dObj hole, bool checkClockwise)
        {
            IModel model = this.ModelShape.Model;
            if ( model != null ) model.OnShapeChanging(ModelShape);

            if (checkClockwise && hole.IsAntiClockwise)
            {
                hole = GeoApiPoly.ClonePolygonOrRegion(hole,false);
                hole.MakeClockwise();
            }
            FloorPolygon fpHole = new FloorPolygon(this, hole, false);
            _holes.Add(fpHole);
            if ( model != null ) model.OnShapeChanged(ModelShape);
        }

        /// <summary>
        /// Unlike AddHole, this keeps the given FloorPolygon, reorients it in place and takes
        /// ownership of it.
        /// </summary>
        internal void AddFloorHole(FloorPolygon hole, bool checkClockwise)
        {
            IModel model = this.ModelShape.Model;
            if ( model != null ) model.OnShapeChanging(ModelShape);

            hole.Floor = this; // need to set floor explicitly

            if (checkClockwise)
            {
                hole.MakeClockwise();
            }
            _holes.Add(hole);

            if ( model != null ) model.OnShapeChanged(ModelShape);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged( string name ){
            if (PropertyChanged != null)PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public virtual ShapeType ShapeType { get { return ShapeType.Floor; } }
        public GeoType GeoType
        {
            get { return GeoType.Area; }
        }

        // define the traverse routine (except for the prism, that should be done on each derived class)
		public virtual bool Traverse (IShapeEnumerator se) 
		{
            if (se.Skip(this)) 
                return false;

            se.OnEnter(this, typeof(IFloor));
            try
            {
                if (se.EnumrateShape(this)) 
                    return true;

                if ( ! se.SkipLines )
                {
                    // floor lines should be enumerated before any other object
                    foreach (FloorPolygon hole in _holes)
                    {
                        if ( Shape.TraverseShapes(hole.FrameLines, se) ) 
                            return true;
                    }
                    if ( Shape.TraverseShapes(_frame.FrameLines, se) ) 
                        return true;
                }


                if ( Shape.TraverseShapes(_polyLines, se) ) 
                    return true;
                if ( Shape.TraverseShapes(_dimensions, se) ) 
                    return true;
                if ( Shape.TraverseShapes(_notes, se) ) 
                    return true;
                if ( Shape.TraverseShapes(_handwritings, se) ) 
                    return true;
                if ( Shape.TraverseShapes(_highlighters, se) ) 
                    return true;
                if ( Shape.TraverseShapes(_makups, se) ) 
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IFloor));
            }
			return false;	
		}

        // must be in sync with derived classes (otherwise traverse fails)
        public override IShape ModelShape
        {
            get
            {
                return this;
            }
        }

        // requirement from IShapeChild
        private IShape _parent = null;
        public IShape Parent
        {
            get
            {
                // Reading and writing go through Shape.GetParent and Shape.SetParent.
                return Shape.GetParent(ref _parent);
            }
            set
            {
                Shape.SetParent(this, ref _parent, value);
            }
        }

        // requirement from IShape
        public IModel Model
        {
            get
            {
                return Shape.GetModel(this);
            }
        }

        // requirement from IShape
        private bool _everInModel = false;
        public bool EverInModel
        {
            get
            {
                return _everInModel;
            }
            set
            {
                _everInModel = value;
            }
        }

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Goes through SetMirrored, so the owner warning is logged.
            this.SetMirrored(XmlToolkit.GetAttributeAsBool(xmlEle, "mirrored"));
            this.ShapeId = XmlToolkit.GetAttribute(xmlEle, "shapeId");

            // When the XML yields no FloorPolygon frame, an empty frame is created. Otherwise the
            // loaded frame is re-attached to this floor.
            _frame = XmlToolkit.FromChildElement(xmlEle, cnt, "frame") as FloorPolygon;
            if( null == _frame )
                _frame = new FloorPolygon(this); // assume existing frame
            else
                _frame.Floor = this;
            
            // Holes and annotations are read into the existing lists rather than replacing them.
            XmlToolkit.FromChildElement<FloorPolygon>(xmlEle, cnt, "holes", _holes);            

            XmlToolkit.FromChildElement<IPolyLine>(xmlEle, cnt, "polyLines", _polyLines);
            XmlToolkit.FromChildElement(xmlEle, cnt, "dimensions", _dimensions);

            XmlToolkit.FromChildElement(xmlEle, cnt, "notes", _notes);
            XmlToolkit.FromChildElement(xmlEle, cnt, "handwritings", _handwritings);
            XmlToolkit.FromChildElement(xmlEle, cnt, "highlighters", _highlighters);
            XmlToolkit.FromChildElement(xmlEle, cnt, "markups", _makups);

            // A null property name tells listeners that all properties may have changed.
            OnPropertyChanged(null);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // A null Mirrored value writes no attribute at all.
            if ( Mirrored != null ) XmlToolkit.SetAttribute(xmlEle, "mirrored", Mirrored.Value);

            XmlToolkit.SetAttribute(xmlEle, "shapeId", this.ShapeId);

            XmlToolkit.ToChildElement(xmlEle, cnt, "frame", this._frame);
            XmlToolkit.ToChildElement(xmlEle, cnt, "holes", this._holes);

            XmlToolkit.ToChildElement(xmlEle, cnt, "polyLines", this._polyLines);
            XmlToolkit.ToChildElement(xmlEle, cnt, "dimensions", this._dimensions);

            XmlToolkit.ToChildElement(xmlEle, cnt, "notes", this._notes);
            XmlToolkit.ToChildElement(xmlEle, cnt, "handwritings", this._handwritings);
            XmlToolkit.ToChildElement(xmlEle, cnt, "highlighters", this._highlighters);
            XmlToolkit.ToChildElement(xmlEle, cnt, "markups", this._makups);
        }

        public IList<IPolyLine>    PolyLines    { get { return this._polyLines; } }
        public IList<IDimensioning> Dimensions  { get { return this._dimensions; } }

        public IList<INote>         Notes       { get { return this._notes; } }
        public IList<IHandwriting> Handwritings { get { return this._handwritings; } }
        public IList<IHighlighter> Highlighters { get { return this._highlighters; } }
        public IList<IMarkup>      Markups      { get { return this._makups; } }

        /// <summary>
        /// Polylines are recomputed by PolyLineAreaUpdater, not filtered here. The annotation lists
        /// are filtered by UpdateAnnotationList.
        /// </summary>
        public void UpdateAnnotations()
        {
            // first update the polylines because the annotations depend on the polyline for projecting
            PolyLineAreaUpdater updater = new PolyLineAreaUpdater(this);
            updater.UpdatePolyLines();

            // update the annotations
            UpdateAnnotationList(_dimensions);
            UpdateAnnotationList(_notes);
            UpdateAnnotationList(_handwritings);
            UpdateAnnotationList(_highlighters);
            UpdateAnnotationList(_makups);
        }

        /// <summary>
        /// Removes every item whose CanFitInto fails for the current region. Walking backwards
        /// keeps RemoveAt from shifting unvisited items: with 3 items, removing index 2 and then
        /// index 0 still visits index 1.
        /// </summary>
        private void UpdateAnnotationList<T>(ShapeChildrenList<T> lst) where T : IAnnotation
        {
            for ( int i=lst.Count-1; i>=0; --i )
            {
                if (! lst[i].CanFitInto(this.GeoRegion) )
                {
                    lst.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Builds a new list on each call, with the frame lines first and then each hole's lines in
        /// list order.
        /// </summary>
        public IEnumerable<IFloorLine> FloorLines
        {
            get
            {
                List<IFloorLine> lstLines = new List<IFloorLine>();
                lstLines.AddRange(this._frame.FrameLines);
                foreach ( FloorPolygon hole in _holes )
                    lstLines.AddRange(hole.FrameLines);
                return lstLines;
            }
        }

        public void Remove0LengthLines()
        {
            _frame.Remove0LengthLines();
            foreach ( FloorPolygon hole in _holes )
                hole.Remove0LengthLines();
        }

        /// <summary>
        /// Sums the lengths of the base lines of every floor line. It is 0 when there are none;
        /// base lines of lengths 3 and 4 give 7.
        /// </summary>
        public double BaseParameter
        {
            get
            {
                double ret = 0;
                foreach ( Line2dObj line in BaseLines )
                    ret += line.Length;
                return ret;
            }
        }

        public IList<Line2dObj> BaseLines
        {
            get
            {
                List<Line2dObj> lst = new List<Line2dObj>();
                foreach ( IFloorLine line in this.FloorLines )
                {
                    lst.AddRange(line.BaseLines);
                }
                return lst;
            }
        }

        /// <summary>
        /// Returns without changes when there are no holes. Starting from a clockwise copy of the
        /// frame, each hole, from last to first, is made anticlockwise and combined with the
        /// running result. The result is replaced only when the second output list holds exactly
        /// one polygon; otherwise that hole leaves it unchanged. The final result then rebuilds the
        /// frame and holes.
        /// </summary>
        public void UpdateHoles()
        {
            int n = _holes.Count;
            if ( n == 0 ) return;

            Polygon2d clockwise = new Polygon2d();
            clockwise.CreateDirect(this.Frame.Lines);
            Polygon2dObj result = clockwise;

            List<Polygon2dObj> lstTmp1 = new List<Polygon2dObj>();
            List<Polygon2dObj> lstUnion = new List<Polygon2dObj>();

            // update the holes one by one
            for ( int i=n-1; i>=0; --i )
            {
                lstTmp1.Clear();
                lstUnion.Clear();

                Polygon2d aHole = new Polygon2d();
                aHole.CreateDirect(_holes[i].Lines);
                aHole.MakeAntiClockwise();

                // do the "update"
                using ( ObjDataStore.StoreAndClearLinesData(result, true) )
                using ( ObjDataStore.StoreAndClearLinesData(aHole, true) )
                {
                    // Line data of both operands is stored and cleared for the duration of the
                    // boolean call.
                    GeoApiPoly.GetBoolean(result.PolyInfo, aHole.PolyInfo, lstTmp1, lstUnion, false, true, true, true, true);
                }

                if ( lstUnion.Count == 1 )
                    result = lstUnion[0];          // store temporarily
            }

            this.UpdateByBooleanResult(result);
        }

        // Crop as a Boolean 2nd operand, as a "trim" command would.
        // Return true if things went OK, false otherwise.
        public bool Crop(Poly2dInfo rhs)
        {
            if ( rhs == null ) return false;

            // clone operand (second argument in boolean) before modifying any floor information
            rhs = rhs.Clone(true);

            List<Polygon2dObj> lstOne = new List<Polygon2dObj>();
            List<Polygon2dObj> lstTwo = new List<Polygon2dObj>();

            Poly2dInfo thisInfo = this.GeoRegion.PolyInfo;
            using (ObjDataStore.StoreAndClearLinesData(this.GeoRegion, true))
            {
                GeoApiPoly.GetBoolean(thisInfo, rhs, lstOne, lstTwo, false, true, true, true, true);
            }

            if ( lstTwo.Count != 1 ) return false;

            Polygon2dObj result = lstTwo[0];
            UpdateByBooleanResult(result);
            return true;
        }

        /// <summary>
        /// Clears the lines of the frame and of each hole, then drops the holes themselves.
        /// </summary>
        public void ClearAllLines()
        {
            this._frame.Lines.Clear();
            foreach (FloorPolygon poly in _holes)
                poly.Lines.Clear();
            this._holes.Clear();
        }

        /// <summary>
        /// Reads the parent prism's MaxWallHeight before clearing, so that new lines can get a
        /// default wall height. The outer lines of ret become the frame, each hole of a Region2dObj
        /// becomes a new FloorPolygon, and a delayed Update follows.
        /// </summary>
        public void UpdateByBooleanResult(Polygon2dObj ret)
        {
            double? wallHeight = null;
            IPrism prism = Parent as IPrism;
            if (prism != null) 
                wallHeight = prism.MaxWallHeight;

            ClearAllLines();

            this._frame.UpdateLines(GetFloorlines(this, ret.Lines, wallHeight));

            Region2dObj rg = ret as Region2dObj;
            if ( rg != null )
            {
                for ( int i=0; i<rg.HoleCount; ++i )
                {
                    FloorPolygon hole = new FloorPolygon(this);
                    hole.CreateDirect(GetFloorlines(this, rg.GetHole(i).Lines, wallHeight));
                    _holes.Add(hole);
                }
            }

            this.Update(true);
        }

        /// <summary>
        /// Returns an empty list when the floor or its model is null, so no lines are produced in
        /// that case. A line that is already an IFloorLine is kept as is. Any other line becomes a
        /// new floor line or arc, which copies the contents of its source floor line when one
        /// exists, or otherwise takes wallHeight when that is given.
        /// </summary>
        public static IList<IFloorLine> GetFloorlines(IFloor floor, IList<Line2dObj> lines, double? wallHeight)
        {
            List<IFloorLine> ret = new List<IFloorLine>();

            IModel model = floor == null ? null : floor.Model;
            if ( model == null ) 
                return ret;

            foreach ( Line2dObj line in lines )
            {
                IFloorLine fLine = line as IFloorLine;
                if ( fLine == null )                                    // it should be always null because we deleted the lines
                {
                    fLine = Shape.Factory.CreateFloorLineOrArc(line);
                    // if sourceshape corresponds to a floor line/arc, clone it

                    IFloorLine source = Shape.GetLineSourceShape<IFloorLine>(line);
                    if ( source != null )
                    {
                        fLine.CopyContentsFromSource(model, source);
                    }
                    // otherwise set default altitude/height/etc
                    else if ( wallHeight != null )
                    {
                        fLine.Wall.Height = wallHeight.Value;
                    }
                }
                
                ret.Add(fLine);
            }
            return ret;
        }

        public Polygon2dObj GeoRegion
        {
            get { return this; }
        }

        public bool Delayed { get; set; }

        /// <summary>
        /// Passes UpdateInner to Shape.UpdateDelayShape as the callback, along with the delay flag.
        /// </summary>
        public void Update(bool delay)
        {
            Shape.UpdateDelayShape(this, delay, this.UpdateInner);
        }

        /// <summary>
        /// Annotations are updated even when the parent is not a Prism; in that case an error is
        /// logged instead of notifying the prism.
        /// </summary>
        protected virtual void UpdateInner( bool delayedUpdate )
        {
            // the basic operation is update all annotations
            UpdateAnnotations();

            Prism p = this.Parent as Prism;
            if ( p == null )
            {
                LogModel.LogError("Floor has no Prism parent.");
            }
            else p.OnFloorUpdated(delayedUpdate);
        }

        /// <summary>
        /// Moves by the same vector the parent's label position, the floor region of each elevation
        /// of the parent prism, and every annotation.
        /// </summary>
        public override void Offset( Vector2d vt )
        {
            base.Offset( vt );

            ILabelShape label = this.Parent as ILabelShape;
            if ( label != null )
            {
                Point2d pt = label.LabelPosition;
                pt += vt;
                label.LabelPosition = pt;
            }

            // update Elevations
            IPrism prism = this.Parent as IPrism;
            foreach ( IElevation elev in prism.FloorElevations )
            {
                elev.Floor.GeoRegion.Offset(vt);
            }

            // also shift and rotate annotations
            foreach ( IPolyLine item in this._polyLines ) item.Offset(vt);
            foreach ( IDimensioning item in this._dimensions ) item.Offset(vt);
            foreach ( INote item in this._notes ) item.Offset(vt);
            foreach ( IHandwriting item in this._handwritings ) item.Offset(vt);
            foreach ( IHighlighter item in this._highlighters ) item.Offset(vt);
            foreach ( IMarkup item in this._makups ) item.Offset(vt);
        }

        /// <summary>
        /// Non-reflecting matrices go to the base transform. Reflecting ones go through
        /// Region2dObjTransform between change notifications, with OnShapeChanged in a finally
        /// block, and flip Mirrored when it is known. Children are then transformed, and a delayed
        /// Update follows.
        /// </summary>
        public override void Transform( Matrix2d matrix )
        {
            if ( !matrix.IsReflected )
            {
                base.Transform(matrix);
            }
            else
            {
                IModel model = this.ModelShape.Model;
                if ( model != null ) model.OnShapeChanging(ModelShape);

                try
                {
                    Region2dObjTransform(matrix);
                    if (Mirrored != null) 
                        SetMirrored(!Mirrored.Value);
                }
                finally
                {
                    if ( model != null ) model.OnShapeChanged(ModelShape);
                }
            }

            // transform children
            TransformChildren(matrix);

            // do an update (re-calculate FrameLines, LineInfo. etc...)
            this.Update(true);
        }

        /// <summary>
        /// Applies the matrix to the parent's label position, to the floor region of each elevation
        /// of the parent prism, and to every annotation.
        /// </summary>
        protected virtual void TransformChildren(Matrix2d matrix)
        {
            // transform label
            ILabelShape label = this.Parent as ILabelShape;
            if ( label != null )
            {
                Point2d pt = label.LabelPosition;
                matrix.Transform(ref pt);
                label.LabelPosition = pt;
            }

            // transform Elevations
            IPrism prism = Parent as IPrism;
            foreach ( IElevation elev in prism.FloorElevations )
            {
                elev.Floor.GeoRegion.Transform(matrix);
            }

            // also shift and rotate annotations
            foreach ( IPolyLine item in this._polyLines )   item.Transform(matrix);
            foreach ( IDimensioning item in this._dimensions )   item.Transform(matrix);
            foreach ( INote item in this._notes )   item.Transform(matrix);
            foreach ( IHandwriting item in this._handwritings )   item.Transform(matrix);
            foreach ( IHighlighter item in this._highlighters )   item.Transform(matrix);
            foreach ( IMarkup item in this._makups )   item.Transform(matrix);
        }

        /// <summary>
        /// Does nothing when the angle is invalid or equals Angle.Right. Otherwise it rotates the
        /// region, label position, elevation floors and annotations by the same angle.
        /// </summary>
        public override void Rotate( Angle angle )
        {
            if ( !angle.IsValid || angle == Angle.Right ) return;

            base.Rotate(angle);

            // rotate label
            ILabelShape label = this.Parent as ILabelShape;
            if ( label != null )
            {
                Point2d pt = label.LabelPosition;
                Point2d.Rotate(ref pt, angle);
                label.LabelPosition = pt;
            }

            // update Elevations
            IPrism prism = this.Parent as IPrism;
            foreach ( IElevation elev in prism.FloorElevations )
            {
                elev.Floor.GeoRegion.Rotate(angle);
            }

            // also shift and rotate annotations
            foreach ( IPolyLine item in this._polyLines ) item.Rotate(angle);
            foreach ( IDimensioning item in this._dimensions ) item.Rotate(angle);
            foreach ( INote item in this._notes ) item.Rotate(angle);
            foreach ( IHandwriting item in this._handwritings ) item.Rotate(angle);
            foreach ( IHighlighter item in this._highlighters ) item.Rotate(angle);
            foreach ( IMarkup item in this._makups ) item.Rotate(angle);
        }

        /// <summary>
        /// Uses the same guard as Rotate, but rotates everything about center instead of the
        /// origin.
        /// </summary>
        public override void RotateAt( Point2d center, Angle angle )
        {
            if ( !angle.IsValid || angle == Angle.Right ) return;

            base.RotateAt(center, angle);

            // rotate label
            ILabelShape label = this.Parent as ILabelShape;
            if ( label != null )
            {
                Point2d pt = label.LabelPosition;
                Point2d.RotateAt(ref pt, center, angle);
                label.LabelPosition = pt;
            }

            // update Elevations
            IPrism prism = this.Parent as IPrism;
            foreach ( IElevation elev in prism.FloorElevations )
            {
                elev.Floor.GeoRegion.RotateAt(center, angle );
            }

            // also shift and rotate annotations
            foreach ( IPolyLine item in this._polyLines ) item.RotateAt(center, angle);
            foreach ( IDimensioning item in this._dimensions ) item.RotateAt(center, angle);
            foreach ( INote item in this._notes ) item.RotateAt(center, angle);
            foreach ( IHandwriting item in this._handwritings ) item.RotateAt(center, angle);
            foreach ( IHighlighter item in this._highlighters ) item.RotateAt(center, angle);
            foreach ( IMarkup item in this._makups ) item.RotateAt(center, angle);
        }
    }
}
