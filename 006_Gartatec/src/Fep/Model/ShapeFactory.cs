using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// This abstract class creates all shapes in a model
    /// </summary>
    public abstract class ShapeFactory
    {
        #region Floor-Related Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a floor shape
        /// </summary>
        public abstract IFloor CreateFloor(IPrism room);

        /// <summary>
        /// Returns a new instance of implementation of a floor shape from a polygon
        /// </summary>
        public abstract IFloor CreateFloor(IPrism room, Polygon2dObj rhs, bool copyLineData = false);

        /// <summary>
        /// Returns a new instance of implementation of a floor arc shape
        /// </summary>
        public abstract IFloorLine CreateFloorArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn);

        /// <summary>
        /// Returns a new instance of implementation of a floor arc shape
        /// </summary>
        public abstract IFloorLine CreateFloorArc(Arc2dAbs rhs);

        /// <summary>
        /// Returns a new instance of implementation of a floor line shape
        /// </summary>
        public abstract IFloorLine CreateFloorLine(Point2d ptFrom, Point2d ptTo);

        /// <summary>
        /// Returns a new instance of implementation of a floor line shape from another line
        /// </summary>
        public abstract IFloorLine CreateFloorLine(Line2dAbs rhs);

        /// <summary>
        /// Returns a new instance of a line or arc for floor according to the rhs line/arc
        /// </summary>
        public abstract IFloorLine CreateFloorLineOrArc(Line2dObj ln);

        /// <summary>
        /// Returns a new instance of implementation of a layer that contains floors and rooms
        /// 
        /// A layer is a synonym of level or floor
        /// </summary>
        /// <param name="name">Name of the layer</param>
        /// <param name="size">Size of the building</param>
        public abstract ILayer CreateLayer(string name, Size2d size);
        
        /// <summary>
        /// Creates a floor with region 
        /// The right hand side region boundary must be of polygon shape
        /// </summary>
        public abstract IRoom CreateRoom(Polygon2dObj rhs, bool copyLineData = false);

        /// <summary>
        /// Returns a new instance of implementation of a ceiling shape
        /// </summary>
        public abstract ICeilingLine CreateCeilingLine(Point2d ptFrom, Point2d ptTo);

        /// <summary>
        /// Returns a new instance of implementation of a ceiling shape
        /// </summary>
        public abstract ICeilingLine CreateCeilingArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn);

        /// <summary>
        /// Returns a new instance of implementation of a ceiling shape from a room
        /// </summary>
        public abstract ICeiling CreateCeiling(IRoom rm);

        /// <summary>
        /// Returns a new instance of implementation of a top elevation shape from a polygon
        /// </summary>
        public abstract ITopElevation CreateTopElevation(Polygon2dObj rhs, double height, bool copyLineData = false);

        /// <summary>
        /// Returns a new instance of implementation of a elevation shape from a polygon
        /// </summary>
        public abstract IElevation CreateElevation(Polygon2dObj rhs, double height, bool copyLineData = false);

        /// <summary>
        /// Clones a elevation as topElevation
        /// </summary>
        public virtual ITopElevation CloneAsTopElevation(IElevation ele)
        {
            // Null in gives null out, which lets callers pass a missing elevation through without
            // a check.
            if (ele == null) return null;

            // ele.Floor must implement IAreaShape; otherwise the as-cast yields null and reading
            // GeoRegion throws. The new top elevation takes the floor outline and MaxWallHeight,
            // and copyLineData keeps its default of false, so the outline's line data is not
            // copied by this call.
            ITopElevation res = CreateTopElevation((ele.Floor as IAreaShape).GeoRegion, ele.MaxWallHeight);

            // CopyData takes the target first and the source second, so res must exist before it
            // can be filled from ele. Swapping the arguments would write the new shape's data into
            // ele.
            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, ele);

            return res;
        }

        /// <summary>
        /// Casts a topEle as elevation
        /// </summary>
        public virtual IElevation CloneAsElevation(ITopElevation topEle)
        {
            if (topEle == null) return null;

            // Same rule as CloneAsTopElevation: topEle.Floor must implement IAreaShape, or the
            // as-cast gives null and GeoRegion throws.
            IElevation res = CreateElevation((topEle.Floor as IAreaShape).GeoRegion, topEle.MaxWallHeight);
            // The elevation is created first from the outline and height; CopyData then fills it
            // from topEle, target before source.
            XmlableFactory.CreateXmlFormatter().CopyData(res, topEle);

            return res;
        }

        #endregion

        #region Wall-Related Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a wall shape
        /// </summary>
        public abstract IWall CreateWall(IFloorLine fl);

        /// <summary>
        /// Returns a new instance of implementation of a wall layer line shape
        /// </summary>
        public abstract IWallLayerLine CreateWallLayerLine(double postion, bool isHorizontal, bool isWallbaseLine = false);

        /// <summary>
        /// Returns a new instance of implementation of a wall layer split line shape
        /// </summary>
        public abstract IWallLayerSplitLine CreateWallLayerSplitLine(Point2d ptFrom, Point2d ptTo);

        /// <summary>
        /// Returns a new instance of implementation of a wall layer split line shape
        /// </summary>
        public abstract IWallLayerSplitLine CreateWallLayerSplitLine(Line2dAbs rhs);

        /// <summary>
        /// Returns a new instance of a wall layer 
        /// </summary>
        public abstract IWallLayer CreateWallLayer(IList<Polygon2dObj> rgns, Rect2d rc, bool isWallbase);

        /// <summary>
        /// Returns a new instance of a wall layer region
        /// </summary>
        public abstract IWallLayerRegion CreateWallLayerRegion(Polygon2dObj rgn);

        /// <summary>
        /// Returns a new instance of a wall layer border
        /// </summary>
        public abstract IWallLayerBorder CreateWallLayerBorder(Point2d from, Point2d to);

        /// <summary>
        /// Returns a new instance of a wall section
        /// </summary>
        public abstract IWallSection CreateWallSection(IFloorLine fl);

        #endregion

        #region Door, Window-Related Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a door shape
        /// </summary>
        public abstract IDoor CreateDoor();

        /// <summary>
        /// Returns a new instance of implementation of a window shape
        /// </summary>
        public abstract IWindow CreateWindow();

        #endregion

        #region Annotation-Related Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a note shape
        /// </summary>
        public abstract INote CreateNote(Point2d notePos, Point2d labelPos, string label);

        /// <summary>
        /// Returns a new instance of implementation of a note shape
        /// </summary>
        public abstract ITopNote CreateTopNote(Point2d notePos, Point2d labelPos, string label);

        /// <summary>
        /// Clones a note as a topNote
        /// </summary>
        public virtual ITopNote CloneAsTopNote(INote note)
        {
            // Null in gives null out; GetAsTopNote relies on this for a null note.
            if (note == null) return null;

            // The new top note is seeded with the arrow position, label position and label.
            // CopyData then copies the remaining data from note, target first.
            ITopNote res = CreateTopNote(note.ArrowPosition, note.LabelPosition, note.Label);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, note);

            return res;
        }

        /// <summary>
        /// Casts a topNote as a note
        /// </summary>
        public virtual INote CloneAsNote(ITopNote topNote)
        {
            if (topNote == null) return null;

            // Seeded from the same three values; the rest comes from topNote through CopyData.
            INote res = CreateNote(topNote.ArrowPosition, topNote.LabelPosition, topNote.Label);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, topNote);

            return res;
        }

        /// <summary>
        /// Returns topNote if given note is a note
        /// </summary>
        public virtual ITopNote GetAsTopNote(INote note)
        {
            // An ITopNote is returned as the same instance, not a copy; any other note yields a
            // new top note. Null gives null, since the is-test fails and CloneAsTopNote returns
            // null.
            if (note is ITopNote)
                return note as ITopNote;
            else
                return CloneAsTopNote(note);
        }

        /// <summary>
        /// Casts a topNote as a note if it, otherwize returns itself
        /// </summary>
        public virtual INote GetAsNote(INote note)
        {
            // Only an ITopNote is cloned into a plain note. Any other note, including null, is
            // returned unchanged, so a caller may get back the very object it passed in.
            if (note is ITopNote)
                return CloneAsNote(note as ITopNote);
            else
                return note;
        }

        /// <summary>
        /// Returns a new instance of implementation of a x cross or check mark shape
        /// </summary>
        public abstract IHandwriting CreateHandwriting(Point2d notePos, Point2d labelPos);

        /// <summary>
        /// Returns a new instance of implementation of a x cross or check mark shape
        /// </summary>
        public abstract ITopHandwriting CreateTopHandwriting(Point2d notePos, Point2d labelPos);

        /// <summary>
        /// Clones a handwriting as a topHandwriting
        /// </summary>
        public virtual ITopHandwriting CloneAsTopHandwriting(IHandwriting Handwriting)
        {
            if (Handwriting == null) return null;

            // Only the two positions seed the new shape; CopyData carries the rest from
            // Handwriting.
            ITopHandwriting res = CreateTopHandwriting(Handwriting.ArrowPosition, Handwriting.LabelPosition);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, Handwriting);

            return res;
        }

        /// <summary>
        /// Casts a topHandwriting as a handwriting
        /// </summary>
        public virtual IHandwriting CloneAsHandwriting(ITopHandwriting topHandwriting)
        {
            if (topHandwriting == null) return null;

            // Same seeding as CloneAsTopHandwriting, with the positions from topHandwriting.
            IHandwriting res = CreateHandwriting(topHandwriting.ArrowPosition, topHandwriting.LabelPosition);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, topHandwriting);

            return res;
        }

        /// <summary>
        /// Returns topHandwriting if given handwriting is a handwriting
        /// </summary>
        public virtual ITopHandwriting GetAsTopHandwriting(IHandwriting Handwriting)
        {
            // An ITopHandwriting is returned as the same instance; any other input is cloned, and
            // null gives null.
            if (Handwriting is ITopHandwriting)
                return Handwriting as ITopHandwriting;
            else
                return CloneAsTopHandwriting(Handwriting);
        }

        /// <summary>
        /// Casts a topHandwriting as a handwriting if it is, otherwize returns itself
        /// </summary>
        public virtual IHandwriting GetAsHandwriting(IHandwriting Handwriting)
        {
            // Only an ITopHandwriting is cloned; anything else, including null, is returned
            // unchanged.
            if (Handwriting is ITopHandwriting)
                return CloneAsHandwriting(Handwriting as ITopHandwriting);
            else
                return Handwriting;
        }

        /// <summary>
        /// Returns a new instance of implementation of a x cross or check mark shape
        /// </summary>
        public abstract IHandwriting CreateHandwriting(Point2d notePos, Point2d labelPos, IList<Point2dPair> pps);

        /// <summary>
        /// Returns a new instance of implementation of a x cross or check mark shape
        /// </summary>
        public abstract ITopHandwriting CreateTopHandwriting(Point2d notePos, Point2d labelPos, IList<Point2dPair> pps);

        /// <summary>
        /// Returns a new instance of implementation of a dimension shape using a line as dimension line
        /// </summary>
        public abstract IDimensioning CreateDimension(Point2d from, Point2d to);

        /// <summary>
        /// Returns a new instance of implementation of a dimension shape using a line as dimension line
        /// </summary>
        public abstract ITopDimensioning CreateTopDimension(Point2d from, Point2d to);

        /// <summary>
        /// Clones a dimension as a topDimension
        /// </summary>
        public virtual ITopDimensioning CloneAsTopDimensioning(IDimensioning dim)
        {
            if (dim == null) return null;

            // The end points seed the new top dimension; CopyData then copies the rest from dim.
            ITopDimensioning res = CreateTopDimension(dim.From, dim.To);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, dim);

            return res;
        }

        /// <summary>
        /// Casts a topDimension as a dimension
        /// </summary>
        public virtual IDimensioning CloneAsDimensioning(ITopDimensioning topDim)
        {
            if (topDim == null) return null;

            // The end points are read through IDimensioning, so every ITopDimensioning passed here
            // must also implement IDimensioning; otherwise the as-cast gives null and From throws.
            IDimensioning res = CreateDimension((topDim as IDimensioning).From, (topDim as IDimensioning).To);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, topDim);

            return res;
        }

        /// <summary>
        /// Returns topDimension if given dimension is a dimension
        /// </summary>
        public virtual ITopDimensioning GetAsTopDimensioning(IDimensioning dim)
        {
            // An ITopDimensioning is returned as the same instance; any other dimension is cloned,
            // and null gives null.
            if (dim is ITopDimensioning)
                return dim as ITopDimensioning;
            else
                return CloneAsTopDimensioning(dim);
        }

        /// <summary>
        /// Casts a topDimension as a dimension if it is, otherwize returns itself
        /// </summary>
        public virtual IDimensioning GetAsDimensioning(IDimensioning dim)
        {
            // Only an ITopDimensioning is cloned into a plain dimension; anything else, including
            // null, is returned unchanged.
            if (dim is ITopDimensioning)
                return CloneAsDimensioning(dim as ITopDimensioning);
            else
                return dim;
        }

        #endregion

        #region Walk3d Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a segment arc shape
        /// </summary>
        public abstract ISegmentLine CreateSegmentArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn);

        /// <summary>
        /// Returns a new instance of implementation of a segment arc shape
        /// </summary>
        public abstract ISegmentLine CreateSegmentArc(Arc2dAbs rhs);

        /// <summary>
        /// Returns a new instance of implementation of a segment line shape
        /// </summary>
        public abstract ISegmentLine CreateSegmentLine(Point2d ptFrom, Point2d ptTo);

        /// <summary>
        /// Returns a new instance of implementation of a segment line shape
        /// </summary>
        public abstract ISegmentLine CreateSegmentLine(Line2dAbs rhs);

        /// <summary>
        /// With walkLine set, the Walk3D shapes are built directly and no overridable factory
        /// method is called. Without it, the segment comes from CreateSegmentArc or
        /// CreateSegmentLine, so a subclass decides the type. rhs must not be null, since its
        /// IsValidArc is read before anything else.
        /// </summary>
        public ISegmentLine CreateSegmentLineOrArc(Line2dObj rhs, bool walkLine)
        {
            if (walkLine)
            {
                // IsValidArc alone picks the shape kind; a line reporting a valid arc is passed on
                // as Arc2dAbs, and the as-cast hands over null if it is not one.
                if (!rhs.IsValidArc)
                    return new Shapes.Walk3DLine(rhs.From, rhs.To);
                else
                    return new Shapes.Walk3DArc(rhs as Arc2dAbs);
            }
            else
                return rhs.IsValidArc ? CreateSegmentArc(rhs as Arc2dAbs) : CreateSegmentLine(rhs.From, rhs.To);
        }

        /// <summary>
        /// The route is built directly rather than through an abstract method; a subclass overrides
        /// this to use another route type.
        /// </summary>
        public virtual IWalk3DRoute CreateWalk3dRoute()
        {
            return new Shapes.Walk3dRoute();
        }

        /// <summary>
        /// The lines are handed to the route as given; overriding this and the empty overload
        /// together keeps both routes the same type.
        /// </summary>
        public virtual IWalk3DRoute CreateWalk3dRoute(IList<Line2dObj> lines)
        {
            return new Shapes.Walk3dRoute(lines);
        }

        #endregion

        #region PolyLine-Related Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a poly line
        /// </summary>
        public abstract IPolyLine CreatePolyLine();

        /// <summary>
        /// Returns a new instance of implementation of a poly line from lines
        /// </summary>
        public abstract IPolyLine CreatePolyLine(IList<Line2dObj> lines);

        /// <summary>
        /// Returns a new instance of implementation of a top poly line
        /// </summary>
        public abstract ITopPolyLine CreateTopPolyLine();

        /// <summary>
        /// Returns a new instance of implementation of a top poly line from lines
        /// </summary>
        public abstract ITopPolyLine CreateTopPolyLine(IList<Line2dObj> lines);

        /// <summary>
        /// Clones a poly line as a top poly line
        /// </summary>
        public virtual ITopPolyLine CloneAsTopPolyLine(IPolyLine pl)
        {
            if (pl == null) return null;

            // Unlike the other clones, the top poly line starts empty, so CopyData is the only
            // source of its lines.
            ITopPolyLine res = CreateTopPolyLine();
            XmlableFactory.CreateXmlFormatter().CopyData(res, pl);

            return res;
        }

        /// <summary>
        /// Clones a top poly line as a poly line
        /// </summary>
        public virtual IPolyLine CloneAsPolyLine(ITopPolyLine topPL)
        {
            if (topPL == null) return null;

            // The poly line starts empty as well; all of its geometry comes from topPL through
            // CopyData.
            IPolyLine res = CreatePolyLine();
            XmlableFactory.CreateXmlFormatter().CopyData(res, topPL);

            return res;
        }

        /// <summary>
        /// Returns the top poly line itself if it is one, otherwise a top poly line clone
        /// </summary>
        public virtual ITopPolyLine GetAsTopPolyLine(IPolyLine pl)
        {
            // A top poly line is returned as the same instance; any other poly line is cloned, and
            // null gives null.
            if (pl is ITopPolyLine)
                return pl as ITopPolyLine;
            else
                return CloneAsTopPolyLine(pl);
        }

        /// <summary>
        /// Casts a top poly line as a poly line if it is, otherwize returns itself
        /// </summary>
        public virtual IPolyLine GetAsPolyLine(IPolyLine pl)
        {
            // Only a top poly line is cloned; any other poly line, including null, is returned
            // unchanged.
            if (pl is ITopPolyLine)
                return CloneAsPolyLine(pl as ITopPolyLine);
            else
                return pl;
        }

        #endregion

        #region Stair-Related Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a arc Stair shape
        /// </summary>
        public abstract IStairLine CreateStairArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn);

        /// <summary>
        /// Returns a new instance of implementation of a arc Stair shape
        /// </summary>
        public abstract IStairLine CreateStairArc(Arc2dAbs rhs);

        /// <summary>
        /// Returns a new instance of implementation of a Stair shape
        /// </summary>
        public abstract IStairLine CreateStairLine(Point2d ptFrom, Point2d ptTo);

        /// <summary>
        /// Returns a new instance of implementation of a Stair shape
        /// </summary>
        public abstract IStairLine CreateStairLine(Line2dAbs rhs);

        /// <summary>
        /// Returns a new instance of implementation of a stringer shape
        /// </summary>
        public abstract IStairStringer CreateStairStringer(Point2d ptFrom, Point2d ptTo);

        /// <summary>
        /// Returns a new instance of implementation of a stringer shape
        /// </summary>
        public abstract IStairStringer CreateStairStringer(Line2dAbs rhs);

        /// <summary>
        /// Returns a new instance of implementation of a step in stair   
        /// </summary>
        public abstract IStairStep CreateStairStep(Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine);

        /// <summary>
        /// Returns a new instance of implementation of a stair unit with constant tread-width and riser
        /// </summary>
        public abstract IStairUnit CreateStairUnitRegular(int stepCount, double stairWidth, double treadWidth);

        /// <summary>
        /// Returns a new instance of implementation of a U turn right angle landing stair unit
        /// </summary>
        public abstract IStairUnit CreateStairUnitRightAngleLanding(double stairWidth, bool arc);

        /// <summary>
        /// Returns a new instance of implementation of a U turn straight landing stair unit
        /// </summary>
        public abstract IStairUnit CreateStairUnitStraightLanding(double stairWidth, double treadWidth, bool arc);

        /// <summary>
        /// Returns a new instance of implementation of a right angle turn stair unit
        /// </summary>
        public abstract IStairUnit CreateStairUnitRightAngleTurn(int stepCount, double stairWidth, bool arc);

        /// <summary>
        /// Returns a new instance of implementation of a multiple-level Stairway
        /// </summary>
        public abstract IStairway CreateStairway(IStairUnit unit);

        /// <summary>
        /// Returns a new instance of a stair unit with different styles
        /// </summary>
        public virtual IStairUnit CreateStairUnit(StairUnitStyle style, int stepCount, double stairWidth, double treadWidth)
        {
            // The arc variants call the same methods as their straight forms, with arc set to
            // true. The landing styles ignore stepCount, RightAngleLanding also ignores
            // treadWidth, and RightAngleTurn ignores treadWidth. Regular and any value not listed
            // fall to the default regular unit.
            switch (style)
            {
                case StairUnitStyle.RightAngleLanding:
                    return CreateStairUnitRightAngleLanding(stairWidth, false);
                case StairUnitStyle.StraightLanding:
                    return CreateStairUnitStraightLanding(stairWidth, treadWidth, false);
                case StairUnitStyle.RightAngleTurn:
                    return CreateStairUnitRightAngleTurn(stepCount, stairWidth, false);
                case StairUnitStyle.RightAngleLandingArc:
                    return CreateStairUnitRightAngleLanding(stairWidth, true);
                case StairUnitStyle.StraightLandingArc:
                    return CreateStairUnitStraightLanding(stairWidth, treadWidth, true);
                case StairUnitStyle.RightAngleTurnArc:
                    return CreateStairUnitRightAngleTurn(stepCount, stairWidth, true);
                default:
                    return CreateStairUnitRegular(stepCount, stairWidth, treadWidth);
            }
        }

        #endregion

        #region DrawingData-Related Factory Functions

        /// <summary>
        /// Create a arc shapes
        /// </summary>
        public virtual IDrawLine CreateDrawArc(Point2d ptFrom, Point2d ptTo, Point2d ptOn)
        {
            return new Shapes.DrawArc(ptFrom, ptTo, ptOn);
        }

        /// <summary>
        /// Create a arc shapes from a right arc
        /// </summary>
        public virtual IDrawLine CreateDrawArc(Arc2dAbs rhs)
        {
            return new Shapes.DrawArc(rhs);
        }

        /// <summary>
        /// Create a line shape from a right line
        /// </summary>
        public virtual IDrawLine CreateDrawLine(Point2d ptFrom, Point2d ptTo)
        {
            return new Shapes.DrawLine(ptFrom, ptTo);
        }

        /// <summary>
        /// Create a line shape from a right line
        /// </summary>
        public virtual IDrawLine CreateDrawLine(Line2dAbs rhs)
        {
            return new Shapes.DrawLine(rhs);
        }

        /// <summary>
        /// Create a double layer region shape from a polygon
        /// </summary>
        public virtual IDrawRegion CreateDrawRegion(Polygon2dObj rgn, bool withHole, bool copyLineData = false)
        {
            IDrawRegion nr = new Shapes.DrawRegion(rgn, copyLineData);
            // Without withHole, holes are dropped and only the outer polygon is kept.
            if (!withHole)
                return nr;

            // A polygon that is not a Region2dObj has no holes to copy, so asking for holes still
            // returns the outer region only.
            Region2dObj r = rgn as Region2dObj;
            if (r == null)
                return nr;

            // Holes are added in index order; for a region with HoleCount 2, GetHole(0) and then
            // GetHole(1) are added. copyLineData is passed on, so holes copy line data the same
            // way as the boundary.
            for (int i = 0; i < r.HoleCount; i++)
            {
                nr.AddHole(r.GetHole(i), false, copyLineData);
            }

            return nr;
        }

        /// <summary>
        /// Create a imgage shape from a image file
        /// </summary>
        public virtual IDrawImage CreateDrawImage(string imgFile, double dpiX, double dpiY)
        {
            IDrawImage nr = new Shapes.DrawImage(imgFile, dpiX, dpiY);

            return nr;
        }

        #endregion

        #region Project Data Factory Functions

        /// <summary>
        /// Creates project info
        /// </summary>
        public virtual IProjectInfo CreateProjectInfo()
        {
            return new PrjExt.ProjectInfo();
        }

        /// <summary>
        /// Creates contact info
        /// </summary>
        public virtual IContactInfo CreateContactInfo()
        {
            return new PrjExt.ContactInfo();
        }

        /// <summary>
        /// Creates address info
        /// </summary>
        public virtual IAddressInfo CreateAddressInfo()
        {
            return new PrjExt.AddressInfo();
        }

        #endregion

        #region HTML Data Related Factory Functions

        /// <summary>
        /// Creates an instance of HtmlForm
        /// </summary>
        public virtual IHtmlForm CreateHtmlForm()
        {
            return new HtmlForm();
        }

        /// <summary>
        /// Creates an instance of HtmlFormInfo
        /// </summary>
        public virtual IHtmlFormInfo CreateHtmlFormInfo()
        {
            return new HtmlFormInfo();
        }

        #endregion

        #region ElevationUpdater Related Factory Functions

        /// <summary>
        /// Create instance of ElevationUpdater
        /// </summary>
        public virtual ElevationUpdater CreateElevationUpdater(IAreaShape deck, IList<IElevation> eles, bool delayedUpdate)
        {
            return new ElevationUpdater(deck, eles, delayedUpdate);
        }

        #endregion

        #region PhotoData Related Factory Functions

        /// <summary>
        /// Creates an instance of PhotoData
        /// </summary>
        public IPhotoData CreatePhotoData(string path, string description = "")
        {
            // This method is not virtual, so every factory creates the same PhotoData type.
            return new PhotoData(path, description);
        }

        #endregion

        #region Table Related Factory Functions

        /// <summary>
        /// Creates an instance of Table
        /// </summary>
        public abstract ITable CreateTable(int rowCnt, int colCnt, double rowHeight, double colWidth, ModelFont font, uint background);

        /// <summary>
        /// Creates an instance of Cell
        /// </summary>
        public abstract ICell CreateCell(ModelFont font, uint background);

        #endregion

        #region Model-Related Factory Functions

        /// <summary>
        /// Raised when a model is created
        /// </summary>
        public abstract event EventHandler ModelCreated;

        /// <summary>
        /// Creates a model instance
        /// </summary>
        public abstract IModel CreateModel();

        #endregion

        #region Highlighter Related Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a top highlighter
        /// </summary>
        public abstract ITopHighlighter CreateTopHighlighter();

        /// <summary>
        /// Returns a new instance of implementation of a top highlighter
        /// </summary>
        public abstract ITopHighlighter CreateTopHighlighter(IList<Point2d> pts);

        /// <summary>
        /// Returns a new instance of implementation of a highlighter
        /// </summary>
        public abstract IHighlighter CreateHighlighter();

        /// <summary>
        /// Returns a new instance of implementation of a highlighter
        /// </summary>
        public abstract IHighlighter CreateHighlighter(IList<Point2d> pts);

        /// <summary>
        /// Creates an instance of TopHighlighter from an highlighter
        /// </summary>
        public virtual ITopHighlighter CloneAsTopHighlighter(IHighlighter highlighter)
        {
            if (highlighter == null) return null;

            // The points seed the new top highlighter; CopyData copies the remaining data from
            // highlighter.
            ITopHighlighter res = CreateTopHighlighter(highlighter.Points);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, highlighter);

            return res;
        }

        /// <summary>
        /// Creates an instance of Highlighter from an topHighlighter
        /// </summary>
        public virtual IHighlighter CloneAsHighlighter(ITopHighlighter topHighlighter)
        {
            if (topHighlighter == null) return null;

            // Seeded from topHighlighter's points, then filled by CopyData, target first.
            IHighlighter res = CreateHighlighter(topHighlighter.Points);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, topHighlighter);

            return res;
        }

        /// <summary>
        /// Returns an instance of TopHighlighter if the rhs is a highlighter
        /// </summary>
        public virtual ITopHighlighter GetAsTopHighlighter(IHighlighter highlighter)
        {
            // A top highlighter is returned as the same instance; any other highlighter is cloned,
            // and null gives null.
            if (highlighter is ITopHighlighter)
                return highlighter as ITopHighlighter;
            else
                return CloneAsTopHighlighter(highlighter);
        }

        /// <summary>
        /// Returns an instance of Highlighter if the rhs is a topHighlighter
        /// </summary>
        public virtual IHighlighter GetAsHighlighter(IHighlighter highlighter)
        {
            // Only a top highlighter is cloned; anything else, including null, is returned
            // unchanged.
            if (highlighter is ITopHighlighter)
                return CloneAsHighlighter(highlighter as ITopHighlighter);
            else
                return highlighter;
        }

        #endregion

        #region Markup Related Factory Functions

        /// <summary>
        /// Returns a new instance of implementation of a top markup
        /// </summary>
        public abstract ITopMarkup CreateTopMarkup();

        /// <summary>
        /// Returns a new instance of implementation of a top markup
        /// </summary>
        public abstract ITopMarkup CreateTopMarkup(IList<Point2d> pts);

        /// <summary>
        /// Returns a new instance of implementation of a markup
        /// </summary>
        public abstract IMarkup CreateMarkup();

        /// <summary>
        /// Returns a new instance of implementation of a markup
        /// </summary>
        public abstract IMarkup CreateMarkup(IList<Point2d> pts);

        /// <summary>
        /// Creates an instance of TopMarkup from an highlighter
        /// </summary>
        public virtual ITopMarkup CloneAsTopMarkup(IMarkup highlighter)
        {
            if (highlighter == null) return null;

            // The explicit cast to IMark throws InvalidCastException when the markup does not
            // implement IMark, rather than giving null.
            ITopMarkup res = CreateTopMarkup(((IMark)highlighter).Points);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, highlighter);

            return res;
        }

        /// <summary>
        /// Creates an instance of Markup from an topHighlighter
        /// </summary>
        public virtual IMarkup CloneAsMarkup(ITopMarkup topMarkup)
        {
            if (topMarkup == null) return null;

            // Same cast rule as CloneAsTopMarkup: a top markup that is not an IMark throws here.
            IMarkup res = CreateMarkup(((IMark)topMarkup).Points);

            IXmlFormatter fm = XmlableFactory.CreateXmlFormatter();
            fm.CopyData(res, topMarkup);

            return res;
        }

        /// <summary>
        /// Returns an instance of TopMarkup if the rhs is a markup
        /// </summary>
        public virtual ITopMarkup GetAsTopMarkup(IMarkup highlighter)
        {
            // A top markup is returned as the same instance; any other markup is cloned, and null
            // gives null.
            if (highlighter is ITopMarkup)
                return highlighter as ITopMarkup;
            else
                return CloneAsTopMarkup(highlighter);
        }

        /// <summary>
        /// Returns an instance of Markup if the rhs is a topMarkup
        /// </summary>
        public virtual IMarkup GetAsMarkup(IMarkup highlighter)
        {
            // Only a top markup is cloned into a plain markup; anything else, including null, is
            // returned unchanged.
            if (highlighter is ITopMarkup)
                return CloneAsMarkup(highlighter as ITopMarkup);
            else
                return highlighter;
        }

        #endregion
    }
}
