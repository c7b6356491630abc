/*
 * Models a stair polygon whose edges are stair lines or arcs. One edge is marked as tread and one
 * as rise, and the remaining edges are split into right and left side lists. UpdatePoly rebuilds
 * all of these from a geometric polygon by walking its edges from the tread edge round to itself,
 * and XML reading and writing carry the same four pieces after the base polygon data. The static
 * Create helpers build unit polygons for each stair unit style and return the tread and rise edges
 * that the constructor and UpdatePoly need.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace Gartatec.Fep.Model.Shapes {
   public abstract class StairPoly : FramePolygon<IStairLine>, IStairPoly {

      #region  Fields

      /// <summary>
      /// Each Set wrapper hands its private ValueInner method to the shape value as the callback
      /// that stores the value; the one-argument forms log owner warnings.
      /// </summary>
      protected ShapeValueSt<IStairLine> _treadLine;
      protected ShapeValueSt<IStairLine> _riseLine;
      protected void SetTreadLine(IStairLine value) { SetTreadLine(value, true); }
      protected void SetTreadLine(IStairLine value, bool logOwnerWarning) {
         _treadLine.SetValue(this, SetTreadLine_ValueInner, value, logOwnerWarning);
      }
      /// <summary>
      /// Same as SetTreadLine but goes through SetLazyValue instead of SetValue.
      /// </summary>
      protected void SetTreadLineLazy(IStairLine value, bool logOwnerWarning) {
         _treadLine.SetLazyValue(this, SetTreadLine_ValueInner, value, logOwnerWarning);
      }
      void SetTreadLine_ValueInner(IStairLine value) {
         _treadLine.SetValueInner(value);
      }
      protected void SetRiseLine(IStairLine value) { SetRiseLine(value, true); }
      protected void SetRiseLine(IStairLine value, bool logOwnerWarning) {
         _riseLine.SetValue(this, SetRiseLine_ValueInner, value, logOwnerWarning);
      }
      protected void SetRiseLineLazy(IStairLine value, bool logOwnerWarning) {
         _riseLine.SetLazyValue(this, SetRiseLine_ValueInner, value, logOwnerWarning);
      }
      void SetRiseLine_ValueInner(IStairLine value) {
         _riseLine.SetValueInner(value);
      }
      /// <summary>
      /// The editable side lists are owned by this shape; the wrappers built over them in the
      /// constructor are what LeftLines and RightLines expose.
      /// </summary>
      protected readonly ShapeDataList<IStairLine> _leftLines;
      protected readonly ShapeDataList<IStairLine> _rightLines;
      protected readonly IList<IStairLine> _readOnlyLeftLines;
      protected readonly IList<IStairLine> _readOnlyRightLines;

      #endregion

      #region OnPropertyChanged()
      public event PropertyChangedEventHandler PropertyChanged;
      protected void OnPropertyChanged(String name) {
         PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
      }
      #endregion

      #region IShape的类型和布局

      public abstract ShapeType ShapeType { get; }
      public virtual GeoType GeoType { get { return GeoType.Area; } }
      /// <summary>
      /// Unless the enumerator skips this shape, the visit is bracketed by OnEnter and OnLeave
      /// under IStairPoly, and finally makes OnLeave run even if enumeration throws. It returns
      /// true as soon as the enumerator reports true for this shape or any frame line. Tread, rise
      /// and side lines are all in _frameLines, so they are visited through that list.
      /// </summary>
      public virtual bool Traverse(IShapeEnumerator se) {
         if (se.Skip(this))
            return false;
         se.OnEnter(this, typeof(IStairPoly));
         try {
            if (se.EnumrateShape(this))
               return true;
            if (Shape.TraverseShapes(_frameLines, se))
               return true;
            return false;
         } finally {
            se.OnLeave(this, typeof(IStairPoly));
         }
      }

      IShape _parent;
      /// <summary>
      /// Parent storage and model lookup are delegated to the Shape helpers.
      /// </summary>
      public IShape Parent { get { return Shape.GetParent(ref _parent); } set { Shape.SetParent(this, ref _parent, value); } }
      public IModel Model { get { return Shape.GetModel(this); } }
      public bool EverInModel { get { return _everInModel; } set { _everInModel = value; } }
      private bool _everInModel;

      #endregion

      #region ctors

      /// <summary>
      /// The side lists are created with this shape as their owner before the read-only wrappers
      /// are built over them.
      /// </summary>
      protected StairPoly() {
         Init(this);
         _treadLine = new ShapeValueSt<IStairLine>(); _riseLine = new ShapeValueSt<IStairLine>();
         _leftLines = new ShapeDataList<IStairLine>(this);
         _rightLines = new ShapeDataList<IStairLine>(this);
         _readOnlyLeftLines = new ListConverter<IStairLine, IStairLine>(_leftLines, true);
         _readOnlyRightLines = new ListConverter<IStairLine, IStairLine>(_rightLines, true);
      }
      /// <summary>
      /// Builds every edge at once through UpdatePoly, so treadLine and riseLine must be found in
      /// poly.Lines or a ShapeException is thrown.
      /// </summary>
      public StairPoly(Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine)
         : this() {
         UpdatePoly(poly, treadLine, riseLine);
      }

      #endregion

      #region IXmlable Members

      /// <summary>
      /// Reads base data first, then tread and rise as child elements, then fills both side lists
      /// in place. A child that is not an IStairLine becomes null through the as cast.
      /// </summary>
      public override void FromXml(XmlElement xmlEle, IXmlContext cnt) {
         base.FromXml(xmlEle, cnt);
         SetTreadLine(XmlToolkit.FromChildElement(xmlEle, cnt, "treadLine") as IStairLine);
         SetRiseLine(XmlToolkit.FromChildElement(xmlEle, cnt, "riseLine") as IStairLine);
         XmlToolkit.FromChildElement(xmlEle, cnt, "leftLines", _leftLines);
         XmlToolkit.FromChildElement(xmlEle, cnt, "rightLines", _rightLines);
      }

      /// <summary>
      /// Writes in the same order FromXml reads, so the two stay symmetric.
      /// </summary>
      public override void ToXml(XmlElement xmlEle, IXmlContext cnt) {
         base.ToXml(xmlEle, cnt);
         XmlToolkit.ToChildElementLazy(xmlEle, cnt, "treadLine", _treadLine.Value);
         XmlToolkit.ToChildElementLazy(xmlEle, cnt, "riseLine", _riseLine.Value);
         XmlToolkit.ToChildElementLazy(xmlEle, cnt, "leftLines", _leftLines);
         XmlToolkit.ToChildElementLazy(xmlEle, cnt, "rightLines", _rightLines);
      }

      #endregion

      public IStairLine TreadLine { get { return _treadLine.Value; } }
      public IStairLine RiseLine { get { return _riseLine.Value; } }
      public IList<IStairLine> LeftLines { get { return _readOnlyLeftLines; } }
      public IList<IStairLine> RightLines { get { return _readOnlyRightLines; } }

      /// <summary>
      /// Swaps sides and reverses each list: left [a,b,c] and right [d,e] become left [e,d] and
      /// right [c,b,a]. Copies are taken first because both lists are cleared before refilling.
      /// Tread, rise and frame lines are untouched.
      /// </summary>
      internal void MirrorLeftRightLines() {
         List<IStairLine> l_left = new List<IStairLine>(_leftLines);
         List<IStairLine> l_right = new List<IStairLine>(_rightLines);
         l_left.Reverse(); l_right.Reverse();
         _leftLines.Clear(); _leftLines.AddRange(l_right);
         _rightLines.Clear(); _rightLines.AddRange(l_left);
      }

      /// <summary>
      /// Returns false and changes nothing when the current region, tread and rise already match
      /// the inputs geometrically. Otherwise it discards all edges, rebuilds them, and returns
      /// true.
      /// </summary>
      public virtual bool UpdatePoly(Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine) {
         int trIdx = poly.Lines.IndexOf(treadLine);
         int rrIdx = poly.Lines.IndexOf(riseLine);
         if (trIdx == -1 || rrIdx == -1)
            throw new ShapeException("Invalid parameter to create StairStep");
         if (Polygon2dObj.AreGeometoryEqual(GeoRegion, poly) &&
            Line2dObj.AreGeometoryEqual(_treadLine.Value == null ? null : _treadLine.Value.GeoLine, treadLine) &&
            Line2dObj.AreGeometoryEqual(_riseLine.Value == null ? null : _riseLine.Value.GeoLine, riseLine))
            return false;
         // Clearing the rise slot matters: while it is null during the walk, edges go to the right
         // list.
         SetTreadLine(null);
         SetRiseLine(null);
         _leftLines.Clear();
         _rightLines.Clear();
         _frameLines.Clear();
         // The walk starts at the tread index and wraps with modulo until it returns there. For
         // example, with 4 edges, tread 0 and rise 2, edge 1 goes right, edge 2 becomes the rise,
         // and edge 3 goes left. With tread 0 and rise 3, edges 1 and 2 both go right and left
         // stays empty.
         int idx = trIdx;
         do {
            Line2dObj geoLine = poly.Lines[idx];
            IStairLine line;
            if (geoLine is Arc2dAbs)
               line = Shape.Factory.CreateStairArc((Arc2dAbs)geoLine);
            else
               line = Shape.Factory.CreateStairLine(geoLine.From, geoLine.To);
            if (geoLine == treadLine)
               SetTreadLine(line);
            else if (geoLine == riseLine)
               SetRiseLine(line);
            else {
               if (_riseLine.Value == null)
                  _rightLines.Add(line);
               else
                  _leftLines.Add(line);
            }
            // Every edge, including tread and rise, is appended in walk order, so the frame lines
            // always begin with the tread.
            _frameLines.Add(line);
            idx = (idx + 1) % poly.Lines.Count;
         } while (idx != trIdx);
         return true;
      }

      /// <summary>
      /// The shape itself serves as the geometric polygon.
      /// </summary>
      public Polygon2dObj GeoRegion { get { return this; } }

      /// <summary>
      /// Dispatches by style; any unlisted style falls to the regular rectangle. treadWidth is used
      /// only by the straight landing and regular builders.
      /// </summary>
      public static Polygon2dObj CreateUnitPoly(StairUnitStyle style, double stairWidth, double treadWidth,
         out Line2dObj treadLine, out Line2dObj riseLine) {
         switch (style) {
            case StairUnitStyle.RightAngleLanding:
               return CreateRightAngleLandingPoly(stairWidth, out treadLine, out riseLine);
            case StairUnitStyle.StraightLanding:
               return CreateStraightLandingPoly(stairWidth, treadWidth, out treadLine, out riseLine);
            case StairUnitStyle.RightAngleTurn:
               return CreateRightAngleTurnPoly(stairWidth, out treadLine, out riseLine);
            case StairUnitStyle.RightAngleLandingArc:
               return CreateRightAngleLandingPolyArc(stairWidth, out treadLine, out riseLine);
            case StairUnitStyle.StraightLandingArc:
               return CreateStraightLandingPolyArc(stairWidth, out treadLine, out riseLine);
            case StairUnitStyle.RightAngleTurnArc:
               return CreateRightAngleTurnPolyArc(stairWidth, out treadLine, out riseLine);
            default:
               return CreateRegularPoly(stairWidth, treadWidth, out treadLine, out riseLine);
         }
      }
      /// <summary>
      /// The arc styles have no case here, so with a given tread line they fall to the regular
      /// rectangle.
      /// </summary>
      public static Polygon2dObj CreateUnitPoly(StairUnitStyle style, Line2dObj treadLine, double treadWidth, out Line2dObj riseLine) {
         switch (style) {
            case StairUnitStyle.RightAngleLanding:
               return CreateRightAngleLandingPoly(treadLine, out riseLine);
            case StairUnitStyle.StraightLanding:
               return CreateStraightLandingPoly(treadLine, treadWidth, out riseLine);
            case StairUnitStyle.RightAngleTurn:
               return CreateRightAngleTurnPoly(treadLine, out riseLine);
            default:
               return CreateRegularPoly(treadLine, treadWidth, out riseLine);
         }
      }

      /// <summary>
      /// Width-based builders place the tread from the origin along +x with length stairWidth.
      /// </summary>
      public static Polygon2dObj CreateRightAngleLandingPoly(double stairWidth, out Line2dObj treadLine, out Line2dObj riseLine) {
         treadLine = new Line2d(new Point2d(), new Vector2d(stairWidth, 0));
         return CreateRightAngleLandingPoly(treadLine, out riseLine);
      }
      /// <summary>
      /// The landing and turn arc variants both build the same shape through
      /// CreateRightAnglePolyArc.
      /// </summary>
      public static Polygon2dObj CreateRightAngleLandingPolyArc(double stairWidth, out Line2dObj treadLine, out Line2dObj riseLine) {
         Line2dAbs arctreadLine = new Line2d(new Point2d(), new Vector2d(stairWidth, 0));
         treadLine = arctreadLine;
         return CreateRightAnglePolyArc(arctreadLine, out riseLine);
      }
      /// <summary>
      /// Square with side equal to the tread length; the rise is edge 3, closing back to the tread
      /// start. With stairWidth 2 the edges are (0,0)-(2,0), (2,0)-(2,2), (2,2)-(0,2) and
      /// (0,2)-(0,0), the last being the rise.
      /// </summary>
      public static Polygon2dObj CreateRightAngleLandingPoly(Line2dObj treadLine, out Line2dObj riseLine) {
         Polygon2d rectPoly = BuildStairRectPoly(treadLine, treadLine.Length);
         riseLine = rectPoly.Lines[3];
         return rectPoly;
      }
      public static Polygon2dObj CreateRightAngleLandingPolyArc(Line2dAbs treadLine, out Line2dObj riseLine) {
         return CreateRightAnglePolyArc(treadLine, out riseLine);
      }
      /// <summary>
      /// Three edges: the tread, then an arc from the tread end to the rise start, then the rise.
      /// The rise runs from one left-turned tread vector beyond the tread start back to that start,
      /// so tread (0,0)-(2,0) gives rise (0,2)-(0,0). The arc passes through a point at tread
      /// length from the tread start, rotated from the tread direction by half of Angle.Up.
      /// </summary>
      public static Polygon2dObj CreateRightAnglePolyArc(Line2dAbs treadLine, out Line2dObj riseLine) {
         List<Line2dObj> lineList = new List<Line2dObj>();
         Vector2d vec = treadLine.Vector;
         vec.TurnLeft();
         riseLine = new Line2d(treadLine.From + vec, treadLine.From);
         vec = treadLine.Vector;
         double len = vec.Length;
         Angle angle = (Angle)vec;
         angle += Angle.Up.Halve;
         var arcA = new Arc2d(treadLine.To, riseLine.From, treadLine.From +
            (Vector2d)angle * len);
            lineList.Add(treadLine); lineList.Add(arcA); lineList.Add(riseLine);
         var polyA = new Polygon2d(); polyA.CreateDirect(lineList); return polyA;
      }
      /// <summary>
      /// Edges are the tread, a left side of the given height at the tread end, a reversed copy of
      /// the tread offset by that height, and a closing edge to the tread start. The tread is
      /// cloned so the caller's line is not reversed or moved. For tread (0,0)-(3,0) and height 1,
      /// this gives (3,0)-(3,1), (3,1)-(0,1) and (0,1)-(0,0).
      /// </summary>
      internal static Polygon2d BuildStairRectPoly(Line2dObj treadLine, double height) {
         List<Line2dObj> lineList = new List<Line2dObj>();
         lineList.Add(treadLine);
         Vector2d vec = treadLine.To - treadLine.From; Vector2d vecV = vec;
         vecV.TurnLeft(); vecV.SetLength(height);
         Line2d risePre = new Line2d(treadLine.To, vecV);
         lineList.Add(risePre);
         Line2dObj subLine = treadLine.CloneAsLine2dArc2d();
         subLine.ReverseDirection();
         subLine.Offset(vecV);
         lineList.Add(subLine);
         Line2d riseTail = new Line2d(subLine.To, treadLine.From);
         lineList.Add(riseTail);
         Polygon2d resultPoly = new Polygon2d();
         resultPoly.CreateDirect(lineList);
         return resultPoly;
      }

      public static Polygon2dObj CreateStraightLandingPoly(double stairWidth, double treadWidth,
         out Line2dObj treadLine, out Line2dObj riseLine) {
         treadLine = new Line2d(new Point2d(), new Vector2d(stairWidth, 0));
         return CreateStraightLandingPoly(treadLine, treadWidth, out riseLine);
      }
      /// <summary>
      /// Five edges. For tread (0,0)-(2,0) and treadWidth 1: left (2,0)-(2,1), up (2,1)-(-2,1) at
      /// twice the tread length, right (-2,1)-(-2,0), and rise (-2,0)-(0,0). The rise therefore
      /// lies on the tread's line, extended behind it.
      /// </summary>
      public static Polygon2dObj CreateStraightLandingPoly(Line2dObj treadLine, double treadWidth, out Line2dObj riseLine) {
         List<Line2dObj> lineList = new List<Line2dObj>();
         lineList.Add(treadLine);
         Vector2d treadVec = treadLine.To - treadLine.From;
         Vector2d vec = treadVec;
         vec.TurnLeft(); vec.SetLength(treadWidth);
         Line2dObj leftLine = new Line2d(treadLine.To, vec);
         lineList.Add(leftLine);
         Vector2d vecV = treadVec;
         vecV.Reverse(); vecV *= 2;
         Line2dObj upLine = new Line2d(leftLine.To, vecV);
         lineList.Add(upLine);
         Line2dObj rightLine = new Line2d(upLine.To, -vec);
         lineList.Add(rightLine);
         riseLine = new Line2d(rightLine.To, treadLine.From);
         lineList.Add(riseLine);
         Polygon2d resultPoly = new Polygon2d();
         resultPoly.CreateDirect(lineList);
         return resultPoly;
      }
      public static Polygon2dObj CreateStraightLandingPolyArc(double stairWidth, out Line2dObj treadLine, out Line2dObj riseLine) {
         Line2dAbs arctreadLine = new Line2d(new Point2d(), new Vector2d(stairWidth, 0));
         treadLine = arctreadLine;
         return CreateStraightLandingPolyArc(arctreadLine, out riseLine);
      }
      /// <summary>
      /// The rise runs from the tread start minus the tread vector back to the start. The arc goes
      /// from the tread end to the rise start through the left-turned vector. Tread (0,0)-(2,0)
      /// gives rise (-2,0)-(0,0) and an arc (2,0) to (-2,0) through (0,2).
      /// </summary>
      public static Polygon2dObj CreateStraightLandingPolyArc(Line2dAbs treadLine, out Line2dObj riseLine) {
         List<Line2dObj> lineList = new List<Line2dObj>();
         Vector2d vec = treadLine.Vector;
         riseLine = new Line2d(treadLine.From - vec, treadLine.From);
         vec.TurnLeft();
         Arc2d arcA = new Arc2d(treadLine.To, riseLine.From, treadLine.From + vec);
         lineList.Add(treadLine); lineList.Add(arcA); lineList.Add(riseLine);
         Polygon2d polyA = new Polygon2d(); polyA.CreateDirect(lineList); return polyA;
      }

      public static Polygon2dObj CreateRightAngleTurnPoly(double stairWidth, out Line2dObj treadLine, out Line2dObj riseLine) {
         treadLine = new Line2d(new Point2d(), new Vector2d(stairWidth, 0));
         return CreateRightAngleTurnPoly(treadLine, out riseLine);
      }
      public static Polygon2dObj CreateRightAngleTurnPolyArc(double stairWidth, out Line2dObj treadLine, out Line2dObj riseLine) {
         Line2dAbs arctreadLine = new Line2d(new Point2d(), new Vector2d(stairWidth, 0));
         treadLine = arctreadLine;
         return CreateRightAnglePolyArc(arctreadLine, out riseLine);
      }
      /// <summary>
      /// Same square as the right-angle landing, with the rise again at edge 3.
      /// </summary>
      public static Polygon2dObj CreateRightAngleTurnPoly(Line2dObj treadLine, out Line2dObj riseLine) {
         Polygon2d rectPoly = BuildStairRectPoly(treadLine, treadLine.Length);
         riseLine = rectPoly.Lines[3];
         return rectPoly;
      }
      public static Polygon2dObj CreateRightAngleTurnPolyArc(Line2dAbs treadLine, out Line2dObj riseLine) {
         return CreateRightAnglePolyArc(treadLine, out riseLine);
      }

      public static Polygon2dObj CreateRegularPoly(double stairWidth, double treadWidth, out Line2dObj treadLine, out Line2dObj riseLine) {
         treadLine = new Line2d(new Point2d(), new Vector2d(stairWidth, 0));
         return CreateRegularPoly(treadLine, treadWidth, out riseLine);
      }
      /// <summary>
      /// Rectangle of height treadWidth whose rise is edge 2, the reversed offset tread opposite
      /// it. Tread (0,0)-(3,0) with width 0.3 gives rise (3,0.3)-(0,0.3).
      /// </summary>
      public static Polygon2dObj CreateRegularPoly(Line2dObj treadLine, double treadWidth, out Line2dObj riseLine) {
         Polygon2d rectPoly = BuildStairRectPoly(treadLine, treadWidth);
         riseLine = rectPoly.Lines[2];
         return rectPoly;
      }
   }
}
