/*
 * Wraps 2D geometry (polygons and regions made of frame lines) so that it belongs to a model shape
 * and reports its edits to that shape's model. Most edits follow the same pattern: call
 * OnShapeChanging on the model, then make the change. If the model has a ModifyCommand, the change
 * is made inside a WrapCommand scope and registered as a redo/undo pair of delegates.
 * OnShapeChanged is raised afterwards, in a finally block wherever one is used. Each class also
 * writes itself to XML and reads itself back through XmlToolkit.
 */
using System;
using Gartatec.GeometryLib;
using System.Collections.Generic;
using Gartatec.Log;
using System.Linq;
using System.Xml;
using Gartatec.Revertible;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    /// <summary>
    /// Base for polygons whose edges are typed frame lines L owned by a parent shape. The same
    /// lines are also exposed as plain Line2dObj edges through a list adapter.
    /// </summary>
    public abstract class FramePolygon<L> : ShapePolygon2dObj, IXmlable
      where L : class, IFrameLine
    {
        /// <summary>
        /// The owning shape; FepShape returns it and FloorPolygon reads and writes it through
        /// Floor.
        /// </summary>
        protected IShape _parentShape;
        /// <summary>
        /// The stored edges; both FrameLines and Lines expose this one list, so an edit through
        /// either is visible through the other.
        /// </summary>
        protected ShapeChildrenList<L> _frameLines;
        /// <summary>
        /// Adapter that lets geometry code read and edit _frameLines as Line2dObj; it is built with
        /// the flag false.
        /// </summary>
        protected ListConverter<Line2dObj, L> _line2dObjFrameLines;

        /// <summary>
        /// Leaves every field null; a caller must run Init, directly or through FromXml, before any
        /// member touches the lines.
        /// </summary>
        protected FramePolygon() {}

        public FramePolygon(IShape parent)
        {
            Init(parent);
        }

        /// <summary>
        /// Both the public constructor and FromXml run this. It replaces the child list, so any
        /// lines loaded before a call are dropped.
        /// </summary>
        protected void Init(IShape parent)
        {
            _parentShape = parent;
            _frameLines = new ShapeChildrenList<L>(parent);
            _line2dObjFrameLines = new ListConverter<Line2dObj, L>(_frameLines, false);
        }

        public override IShape FepShape
        {
            get { return _parentShape; }
        }

        public override PolyType PolyType
        {
            get { return PolyType.Solid; }
        }

        public override void Clear()
        {
            _frameLines.Clear();
        }

        public override IList<Line2dObj> Lines
        {
            get { return _line2dObjFrameLines; }
        }

        public override Poly2dInfo PolyInfo
        {
            get { return new Polygon2dObjInfo(this); }
        }

        public IList<L> FrameLines
        {
            get { return _frameLines; }
        }

        /// <summary>
        /// Removes edges whose length is geometrically zero, going through Lines so the underlying
        /// frame lines are removed too. The loop stops once fewer than three edges remain. Example:
        /// lengths [5,0,0,4]; at i=1 the edge is removed, giving [5,0,4]; --i makes the loop
        /// re-check index 1, which removes the next zero edge to give [5,4]; the count is now 2, so
        /// the loop breaks.
        /// </summary>
        public void Remove0LengthLines()
        {
            for (int i = 0; i < Lines.Count; ++i)
            {
                if (Lines.Count < 3)
                    break;

                if (GeoMath.AreGeoEqual(Lines[i].Length, 0.0))
                {
                    Lines.RemoveAt(i);
                    // The next element has shifted into index i, so i is stepped back to check
                    // that element on the next pass.
                    --i;
                }
            }
        }

        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // Init must run before the lines are loaded, because the lines are read into the list
            // that Init creates.
            Init(XmlToolkit.FromChildElement(xmlEle, cnt, "parentShape") as IShape);
            XmlToolkit.FromChildElement(xmlEle, cnt, "lines", _frameLines);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "parentShape", _parentShape);
            XmlToolkit.ToChildElement(xmlEle, cnt, "lines", _frameLines);
        }

        /// <summary>
        /// Replaces the stored lines with the given list by passing it to ShapeChildrenList.Update.
        /// </summary>
        public void UpdateLines(IList<L> lines)
        {
            _frameLines.Update(lines);
        }
    }

    /// <summary>
    /// A polygon of plain Line2dObj edges tied to one shape. Clear registers an undo step with the
    /// model's modify command when one exists.
    /// </summary>
    [Xmlable("ShapePolygon2d", IsUnique = false, OnlyRefByOwner = true)]
    public class ShapePolygon2d : ShapePolygon2dObj, IXmlable
    {
        private IShape _shape;
        /// <summary>
        /// Adapter over _lines built with the flag true. Lines returns this adapter, while the
        /// class itself always edits _lines directly.
        /// </summary>
        private ListConverter<Line2dObj, Line2dObj> _readonlyLines;

        public static ShapePolygon2d DumbInstance
        {
            get { return _dumbInstance; }
        }

        /// <summary>
        /// Only wraps _lines; _shape stays null until a public constructor or FromXml sets it.
        /// </summary>
        private ShapePolygon2d()
        {
            _readonlyLines = new ListConverter<Line2dObj, Line2dObj>(_lines, true);
        }
        public ShapePolygon2d(IShape shape)
          : this()
        {
            _shape = shape;
        }

        /// <summary>
        /// Builds this polygon from another one, adding edges in the same order. Each edge is
        /// produced by GeoApiLine.CloneAsLine2dArc2d, not taken straight from rhs.Lines.
        /// </summary>
        public ShapePolygon2d(IShape shape, Polygon2dObj rhs)
          : this(shape)
        {
            for (int i = 0; i < rhs.Lines.Count; ++i)
            {
                Line2dObj rl = rhs.Lines[i];
                Line2dObj l2 = GeoApiLine.CloneAsLine2dArc2d(rl);
                _lines.Add(l2);
            }
        }

        public override IShape FepShape
        {
            get { return _shape; }
        }

        public override PolyType PolyType
        {
            get { return PolyType.Solid; }
        }

        /// <summary>
        /// Uses FepShape.Model, so _shape must be set. Without a modify command the list is just
        /// cleared. Otherwise the lines are copied before clearing: redo clears the list, and undo
        /// appends that copy back.
        /// </summary>
        public override void Clear()
        {
            IModel model = FepShape.Model;
            if (model != null)
                model.OnShapeChanging(FepShape);
            try
            {
                Command modifyCmd = model == null ? null : model.ModifyCommand;
                if (modifyCmd == null)
                    _lines.Clear();
                else
                {
                    using (CommandWrapperDisposer ewCmd = model.CommandMgr.WrapCommand())
                    {
                        // This copy must be taken before the clear below, because the undo
                        // delegate restores exactly these lines.
                        List<Line2dObj> lns = new List<Line2dObj>(_lines);
                        modifyCmd.AddChange(
                          delegate
                          {
                              _lines.Clear();
                          },
                          delegate
                          {
                              _lines.AddRange(lns);
                          });
                        _lines.Clear();
                    }
                }
            }
            finally
            {
                if (model != null)
                    model.OnShapeChanged(FepShape);
            }
        }

        public override IList<Line2dObj> Lines
        {
            get { return _readonlyLines; }
        }

        public override Poly2dInfo PolyInfo
        {
            get { return new Polygon2dObjInfo(this); }
        }

        /// <summary>
        /// Reverses the edges in place through GeoApiLineSet and returns this same object. No
        /// change notifications or undo step are produced.
        /// </summary>
        public override Polygon2dObj ReverseDirection()
        {
            GeoApiLineSet.ReverseDirection(_lines);
            return this;
        }

        /// <summary>
        /// The shape is read from a child element. The edges come from the "points" and "arcPts"
        /// attributes, which must together describe a closed set of lines.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _shape = XmlToolkit.FromChildElement(xmlEle, cnt, "shape") as IShape;
            String pts = XmlToolkit.GetAttribute(xmlEle, "points");
            String arcPts = XmlToolkit.GetAttribute(xmlEle, "arcPts");
            // If the strings cannot be turned into closed lines, the list is emptied so that no
            // partly parsed edges are kept.
            if (!GeoApiLineSet.StringToClosedLines(pts, arcPts, _lines))
                _lines.Clear();
        }

        /// <summary>
        /// Mirrors FromXml: the edges are written as the two strings from ClosedLinesToString, so
        /// both attributes always appear together.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.ToChildElementLazy(xmlEle, cnt, "shape", _shape);
            String pts, arcPts;
            GeoApiLineSet.ClosedLinesToString(_lines, out pts, out arcPts);
            XmlToolkit.SetAttribute(xmlEle, "points", pts);
            XmlToolkit.SetAttribute(xmlEle, "arcPts", arcPts);
        }
        /// <summary>
        /// Shared instance attached to Shape.DumbShape and created once during static
        /// initialisation.
        /// </summary>
        private static ShapePolygon2d _dumbInstance = new ShapePolygon2d(Shape.DumbShape);
        /// <summary>
        /// Instance field initialisers run before any constructor body, so _lines already exists
        /// when the private constructor wraps it, even though it is declared last.
        /// </summary>
        private List<Line2dObj> _lines = new List<Line2dObj>();
    }

    /// <summary>
    /// A region built from a ShapePolygon2d frame and a list of ShapePolygon2d holes, all tied to
    /// the frame's shape.
    /// </summary>
    [Xmlable("ShapeRegion2d", IsUnique = false, OnlyRefByOwner = true)]
    public class ShapeRegion2d : ShapeRegion2dObj, IXmlable
    {
        /// <summary>
        /// Builds the adapter that exposes _holes as Polygon2dObj through the Holes property;
        /// _frame stays null until another constructor or FromXml sets it.
        /// </summary>
        private ShapeRegion2d()
        {
            _poly2dObjHoles = new ListConverter<Polygon2dObj, ShapePolygon2d>(_holes, false);
        }

        public ShapeRegion2d(IShape shape)
          : this()
        {
            _frame = new ShapePolygon2d(shape);
        }

        private ShapeRegion2d(IShape shape, Polygon2dObj frame)
          : this()
        {
            _frame = new ShapePolygon2d(shape, frame);
        }

        /// <summary>
        /// _frame must be set before the loop. AddHole is the ShapeRegion2dObj override, which
        /// reads ModelShape (the frame's shape), notifies the model and wraps each hole in a
        /// further ShapePolygon2d.
        /// </summary>
        private ShapeRegion2d(IShape shape, Region2dObj rhs)
          : this()
        {
            _frame = new ShapePolygon2d(shape, rhs.Frame);
            for (int i = 0; i < rhs.HoleCount; ++i)
            {
                Polygon2dObj h = rhs.GetHole(i);
                AddHole(new ShapePolygon2d(shape, h), false);
            }
        }

        public static ShapeRegion2d FromPolygon(IShape shape, Polygon2dObj poly)
        {
            return new ShapeRegion2d(shape, poly);
        }

        /// <summary>
        /// A Solid polygon becomes the frame of a region with no holes. Any other PolyType is cast
        /// to Region2dObj, and its frame and holes are copied.
        /// </summary>
        public static ShapeRegion2d FromRegion(IShape shape, Polygon2dObj poly)
        {
            if (poly.PolyType == PolyType.Solid)
                return new ShapeRegion2d(shape, poly);
            else
                return new ShapeRegion2d(shape, poly as Region2dObj);
        }

        public override IShape ModelShape
        {
            get { return _frame.FepShape; }
        }

        public override Polygon2dObj Frame
        {
            get { return _frame; }
        }

        protected override IList<Polygon2dObj> Holes
        {
            get { return _poly2dObjHoles; }
        }

        /// <summary>
        /// The frame's Clear may record an undo step, but the hole list is emptied directly,
        /// without notifications.
        /// </summary>
        public override void Clear()
        {
            _frame.Clear();
            _holes.Clear();
        }

        /// <summary>
        /// The region's edges are the frame's edges only; holes are reached through Holes.
        /// </summary>
        public override IList<Line2dObj> Lines
        {
            get { return _frame.Lines; }
        }

        public override Poly2dInfo PolyInfo
        {
            get { return new Region2dObjInfo(this); }
        }

        /// <summary>
        /// The frame is read as a child element and cast to ShapePolygon2d, and the holes are
        /// loaded into _holes.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _frame = XmlToolkit.FromChildElement(xmlEle, cnt, "frame") as ShapePolygon2d;
            XmlToolkit.FromChildElement(xmlEle, cnt, "holes", _holes);
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.ToChildElement(xmlEle, cnt, "frame", _frame);
            XmlToolkit.ToChildElement(xmlEle, cnt, "holes", _holes);
        }
        private ShapePolygon2d _frame;
        private readonly ListConverter<Polygon2dObj, ShapePolygon2d> _poly2dObjHoles;
        private readonly List<ShapePolygon2d> _holes = new List<ShapePolygon2d>();
    }

    /// <summary>
    /// Region base that routes its geometric edits and hole changes through the model of
    /// ModelShape. Transforms, rotations, offsets and reflections can record undo steps; hole edits
    /// only send notifications.
    /// </summary>
    public abstract class ShapeRegion2dObj : Region2dObj
    {
		public abstract IShape ModelShape { get; }

        /// <summary>
        /// Transforms with an undo step when possible. No step is recorded, and the base transform
        /// runs directly, when the model has no modify command, when the region has arc lines and
        /// the matrix has no uniform scale, or when the matrix cannot be inverted. Otherwise redo
        /// reapplies a copy of the matrix and undo applies its inverse.
        /// </summary>
        public override void Transform(Matrix2d matrix)
        {
            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            try
            {
                Command modifyCmd = model == null ? null : model.ModifyCommand;
                if (modifyCmd == null || (HasArcLines(false)
                                          && (!matrix.GetUniformScale().HasValue)))
                    base.Transform(matrix);
                else
                {
                    // The inverse is computed first. If Invert fails, the region is still
                    // transformed but no undo step is recorded.
                    Matrix2d revertM = new Matrix2d(matrix);
                    if (!revertM.Invert())
                        base.Transform(matrix);
                    else
                    {
                        using (CommandWrapperDisposer ewCmd = model.CommandMgr.WrapCommand())
                        {
                            // Redo replays this separate Matrix2d built from the argument, not the
                            // argument object itself.
                            Matrix2d copy = new Matrix2d(matrix);
                            modifyCmd.AddChange(
                                delegate
                                    {
                                        base.Transform(copy);
                                    },
                                delegate
                                    {
                                        base.Transform(revertM);
                                    });
                            base.Transform(matrix);
                        }
                    }
                }
            }
            finally
            {
                if (model != null)
                    model.OnShapeChanged(ModelShape);
            }
        }

        /// <summary>
        /// Returns early, with no notifications, when the angle is not valid or equals Angle.Right.
        /// Otherwise redo rotates by the angle and undo rotates by its negation.
        /// </summary>
        public override void Rotate(Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;
            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            try
            {
                Command modifyCmd = model == null ? null : model.ModifyCommand;
                if (modifyCmd == null)
                    base.Rotate(angle);
                else
                {
                    using (CommandWrapperDisposer ewCmd = model.CommandMgr.WrapCommand())
                    {
                        modifyCmd.AddChange(
                          delegate
                          {
                              base.Rotate(angle);
                          },
                          delegate
                          {
                              base.Rotate(-angle);
                          });
                        base.Rotate(angle);
                    }
                }
            }
            finally
            {
                if (model != null)
                    model.OnShapeChanged(ModelShape);
            }
        }

        /// <summary>
        /// Same pattern as Rotate, but about the given centre; undo rotates about that same centre
        /// by the negated angle.
        /// </summary>
        public override void RotateAt(Point2d center, Angle angle)
        {
            if (!angle.IsValid || angle == Angle.Right)
                return;
            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            try
            {
                Command modifyCmd = model == null ? null : model.ModifyCommand;
                if (modifyCmd == null)
                    base.RotateAt(center, angle);
                else
                {
                    using (CommandWrapperDisposer ewCmd = model.CommandMgr.WrapCommand())
                    {
                        modifyCmd.AddChange(
                          delegate
                          {
                              base.RotateAt(center, angle);
                          },
                          delegate
                          {
                              base.RotateAt(center, -angle);
                          });
                        base.RotateAt(center, angle);
                    }
                }
            }
            finally
            {
                if (model != null)
                    model.OnShapeChanged(ModelShape);
            }
        }

        /// <summary>
        /// Redo offsets by vt and undo offsets by -vt, which cancels the move.
        /// </summary>
        public override void Offset(Vector2d vt)
        {
            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            try
            {
                Command modifyCmd = model == null ? null : model.ModifyCommand;
                if (modifyCmd == null)
                    base.Offset(vt);
                else
                {
                    using (CommandWrapperDisposer ewCmd = model.CommandMgr.WrapCommand())
                    {
                        modifyCmd.AddChange(
                          delegate
                          {
                              base.Offset(vt);
                          },
                          delegate
                          {
                              base.Offset(-vt);
                          });
                        base.Offset(vt);
                    }
                }
            }
            finally
            {
                if (model != null)
                    model.OnShapeChanged(ModelShape);
            }
        }

        /// <summary>
        /// Both delegates run the same reflection, since reflecting twice in the same point and
        /// angle returns the region to where it started.
        /// </summary>
        public override void Reflect(Point2d pt, Angle angle)
        {
            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            try
            {
                Command modifyCmd = model == null ? null : model.ModifyCommand;
                if (modifyCmd == null)
                    base.Reflect(pt, angle);
                else
                {
                    using (CommandWrapperDisposer ewCmd = model.CommandMgr.WrapCommand())
                    {
                        modifyCmd.AddChange(
                          delegate
                          {
                              base.Reflect(pt, angle);
                          },
                          delegate
                          {
                              base.Reflect(pt, angle);
                          });
                        base.Reflect(pt, angle);
                    }
                }
            }
            finally
            {
                if (model != null)
                    model.OnShapeChanged(ModelShape);
            }
        }

        /// <summary>
        /// Reflection in a point is its own inverse, so undo repeats the same call.
        /// </summary>
        public override void Reflect(Point2d pt)
        {
            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            try
            {
                Command modifyCmd = model == null ? null : model.ModifyCommand;
                if (modifyCmd == null)
                    base.Reflect(pt);
                else
                {
                    using (CommandWrapperDisposer ewCmd = model.CommandMgr.WrapCommand())
                    {
                        modifyCmd.AddChange(
                          delegate
                          {
                              base.Reflect(pt);
                          },
                          delegate
                          {
                              base.Reflect(pt);
                          });
                        base.Reflect(pt);
                    }
                }
            }
            finally
            {
                if (model != null)
                    model.OnShapeChanged(ModelShape);
            }
        }

        /// <summary>
        /// The incoming hole is not stored itself: a new ShapePolygon2d tied to ModelShape is built
        /// from it and passed to the base. Notifications are sent, but no undo step is recorded.
        /// </summary>
        public override void AddHole(Polygon2dObj hole, bool checkClockwise)
        {
            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            ShapePolygon2d newHole = new ShapePolygon2d(ModelShape, hole);
            base.AddHole(newHole, checkClockwise);
            if (model != null)
                model.OnShapeChanged(ModelShape);
        }

        /// <summary>
        /// An index outside the hole list returns silently, before any notification is sent.
        /// </summary>
        public override void RemoveHole(int ind)
        {
            if (ind < 0 || ind >= Holes.Count)
                return;

            IModel model = ModelShape.Model;
            if (model != null)
                model.OnShapeChanging(ModelShape);
            base.RemoveHole(ind);
            if (model != null)
                model.OnShapeChanged(ModelShape);
        }

        /// <summary>
        /// With no holes, nothing happens and no notifications are sent.
        /// </summary>
        public override void ClearHole()
        {
            if (HoleCount == 0)
                return;

            IModel model = ModelShape.Model;
          if (model != null)
            model.OnShapeChanging(ModelShape);
          base.ClearHole();
          if (model != null)
            model.OnShapeChanged(ModelShape);
        }

        protected ShapeRegion2dObj() { }
    }

    /// <summary>
    /// Polygon whose edges are floor lines owned by an IFloor.
    /// </summary>
    [Xmlable("FloorPolygon", IsUnique = false, OnlyRefByOwner = true)]
    class FloorPolygon : FramePolygon<IFloorLine>
    {
        protected FloorPolygon() { }
        public FloorPolygon(IFloor floor)
            : base(floor)
        {}

        /// <summary>
        /// Turns each source edge into a floor line. Edges that are Arc2dAbs become floor arcs; all
        /// others become straight lines between their end points. When copyLineData is true, the
        /// source edge's Data is also copied onto the new line's GeoLine.
        /// </summary>
        public FloorPolygon(IFloor floor, Polygon2dObj rhs, bool copyLineData)
            : this(floor)
        {
            for (int i = 0; i < rhs.Lines.Count; ++i)
            {
                Line2dObj rl = rhs.Lines[i];
                IFloorLine l;
                Arc2dAbs arcLine = rl as Arc2dAbs;
                if (arcLine != null)
                    l = Shape.Factory.CreateFloorArc(arcLine);
                else
                    l = Shape.Factory.CreateFloorLine(rl.From, rl.To);
                if (copyLineData)
                    l.GeoLine.Data = rl.Data;
                _frameLines.Add(l);
            }
        }

        /// <summary>
        /// Replaces the current edges with the given floor lines, in order. The lines are added as
        /// they are, not copied.
        /// </summary>
        public void CreateDirect(IList<IFloorLine> lines)
        {
            _frameLines.Clear();
            for (int i = 0; i < lines.Count; ++i)
                _frameLines.Add(lines[i]);
        }

        /// <summary>
        /// Setting this changes only _parentShape. The child list created by Init keeps the parent
        /// it was built with.
        /// </summary>
        internal IFloor Floor
        {
            get { return _parentShape as IFloor; }
            set { _parentShape = value; }
        }

        /// <summary>
        /// Matrices without reflection go to the base transform. Reflecting matrices are applied
        /// through Polygon2dObjTransform between the change notifications, and no undo step is
        /// recorded.
        /// </summary>
        public override void Transform(Matrix2d matrix)
        {
            if (!matrix.IsReflected)
                base.Transform(matrix);
            else
            {
                IModel model = FepShape.Model;
                if (model != null)
                    model.OnShapeChanging(FepShape);
                try
                {
                    Polygon2dObjTransform(matrix);
                }
                finally
                {
                    if (model != null)
                        model.OnShapeChanged(FepShape);
                }
            }
        }
    }

    public abstract class StairTread { protected  StairTread() {}}
}
