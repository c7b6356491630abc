/*
 * Holds a mark's geometry as a list of vertices plus a separate list of arc mid points, each tied
 * to a vertex by its Index, together with a thickness and a color kept in shape value wrappers.
 * Lines, polygon and bounding rectangle are all built by ArcMidPt helpers that combine both lists
 * according to IsClosed, which derived classes define. Transforms rewrite every vertex and every
 * arc mid point; each arc entry is replaced by a new ArcMidPt with the same Index. Public setters
 * skip unchanged values and raise PropertyChanged, while XML loading stores through SetThickness
 * and SetColor and raises no events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base class of annotation marks made of points and arc mid points.
	/// Line, Arrow and Call Out shapes are all markup and share this class.
	/// </summary>
	public abstract class Mark : IMark
	{
		/// <summary>
		/// Both lists are created in the constructor with this mark passed as their owner.
		/// </summary>
		private ShapeDataList<Point2d>	 _points;
		private ShapeDataList<ArcMidPt>  _arcPts;
		private ShapeValueSt<double>     _thickness = new ShapeValueSt<double>(0.0);
		/// <summary>
		/// Starting value only; InitValues in the constructor replaces it with DefColor.
		/// </summary>
		private ShapeValueSt<uint>       _color     = new ShapeValueSt<uint>(0xffff0000);

		private IShape                   _parent     = null;
		private bool                     _everInModel = false;

		#region class lifetime
		/// <summary>
		/// InitValues runs here, inside the base constructor, so the derived DefThickness and
		/// DefColor overrides are called before any derived constructor body has run and must not
		/// depend on derived instance state.
		/// </summary>
		protected Mark() { _points = new ShapeDataList<Point2d>(this); _arcPts = new ShapeDataList<ArcMidPt>(this); InitValues(); }
		public Mark(IList<Point2d> pts) : this() { _points.AddRange(pts); }
		#endregion class lifetime

		/// <summary>
		/// Default thickness of the mark.
		/// </summary>
		public abstract double DefThickness { get; }
		public abstract uint   DefColor { get; }

		public virtual double Thickness
		{
			get { return _thickness.Value; }
			// Equality uses the geometric tolerance, so a change smaller than that tolerance is
			// dropped without an event.
			set { if (GeoMath.AreGeoEqual(_thickness.Value, value)) return;
				SetThickness(value);
				OnPropertyChanged("Thickness");
			}
		}
		public virtual uint Color
		{
			get { return _color.Value; }
			set { if (_color.Value == value) return;
				SetColor(value);
				OnPropertyChanged("Color");
			}
		}

		public virtual void InitValues()
		{
			Thickness = DefThickness;
			Color     = DefColor;
		}
		#region property abstract

		/// <summary>
		/// True when the mark forms a closed outline.
		/// </summary>
		public abstract bool IsClosed { get; }
		public abstract bool CanHaveArc { get; }
		#endregion property abstract
		#region public properties
		public IList<Point2d> Points { get { return _points; } }
		public IList<ArcMidPt> ArcPts { get { return _arcPts; } }

		/// <summary>
		/// The self check matters because the lists are cleared before copying, which would
		/// otherwise empty the source as well.
		/// </summary>
		public void SetPoints(IMark src)
		{
			if (src == null || src == this) return;
			_points.Clear();
			_points.AddRange(src.Points);
			_arcPts.Clear();
			_arcPts.AddRange(src.ArcPts);
		}

		/// <summary>
		/// Vertices go in counter clockwise order from bottom left: bottom left, bottom right, top
		/// right, top left.
		/// </summary>
		public void SetRectPoints(Rect2d rc)
		{
			_points.Clear();
			_points.Add(rc.BottomLeft);
			_points.Add(rc.BottomRight);
			_points.Add(rc.TopRight);
			_points.Add(rc.TopLeft);
		}

		/// <summary>
		/// Open marks give null.
		/// </summary>
		public Polygon2dObj GetPolygon()
		{ if (!IsClosed) return null;
			return new Polygon2d(GetLines(), true);
		}
		public IList<Line2dObj> GetLines()
		{ if (_points.Count < 2) return null;
			List<Line2dObj> lines = new List<Line2dObj>();
			ArcMidPt.Points2Lines(_points, _arcPts, IsClosed, lines, null);
			return lines;
		}
		public Line2dObj GetLine(int index)
		{ return ArcMidPt.GetLine(_points, _arcPts, IsClosed, index); 
		}

		/// <summary>
		/// One vertex gives a zero size rectangle at that point; otherwise the bounds of every line
		/// are merged, so arc segments add their own extent, not only their end points.
		/// </summary>
		public virtual Rect2d? BoundingRect
		{ get {
				if (_points.Count == 0) return null;
				IList<Line2dObj> lines = GetLines();
				if (lines == null) return new Rect2d(_points[0]);
				Rect2d ret = lines[0].BoundingRect;
				for (int i = 1; i < lines.Count; ++i)
					ret.ExpandToInclude(lines[i].BoundingRect);
				return ret;
			}
		}
		#endregion public properties
		#region IShape Members
		public virtual bool IsValid { get { return _points.Count > 0; } }
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name) { if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name)); }
		public GeoType GeoType { get { return GeoType.PointAndText; } }
		/// <summary>
		/// A skipped shape gets neither OnEnter nor OnLeave; otherwise the finally block pairs
		/// OnLeave with OnEnter even when EnumrateShape throws, and true is returned only when
		/// EnumrateShape returns true.
		/// </summary>
		public virtual bool Traverse(IShapeEnumerator se)
		{
			if (se.Skip(this)) return false;
			se.OnEnter(this, typeof(ITopPolyLine));
			try {
				if (se.EnumrateShape(this)) return true;
			} finally {
				se.OnLeave(this, typeof(ITopPolyLine));
			}
			return false;
		}

		public abstract ShapeType ShapeType { get; }

		public IShape Parent { get { return Shape.GetParent(ref _parent); } set { Shape.SetParent(this, ref _parent, value); } }
		public IModel Model { get { return Shape.GetModel(this); } }
		public bool EverInModel { get { return _everInModel; } set { _everInModel = value; } }


		/// <summary>
		/// Only the first two and last two vertices are tested, and a negative Contains result
		/// rejects. With 5 points, half is 2, so indexes 0 and 1 are checked, then Max(2, 3) = 3
		/// gives 3 and 4, and index 2 is never tested.
		/// </summary>
		public virtual bool CanFitInto(Polygon2dObj rgn)
		{ if (rgn == null) return false;
			if (_points.Count == 0) return false;
			if (_points.Count == 1) return rgn.Contains(_points[0]) >= 0;
			int half = _points.Count / 2;
			Poly2dInfo info = rgn.PolyInfo;
			for (int i = 0; i < Math.Min(2, half); ++i)
				if (info.Contains(_points[i]) < 0) return false;
			for (int i = Math.Max(half, _points.Count - 2); i < _points.Count; ++i)
				if (info.Contains(_points[i]) < 0) return false;

			return true;
		}
		/// <summary>
		/// An empty mark gives a point with both coordinates NaN.
		/// </summary>
		public virtual Point2d FitPoint { get { return _points.Count > 0 ? _points[0] : new Point2d(double.NaN, double.NaN); } }

		public virtual void Transform(Matrix2d matrix) 
		{	matrix.Transform(_points);
			for (int i = 0; i < _arcPts.Count; ++i) {
				ArcMidPt amp = _arcPts[i]; Point2d pt = amp.MidPt; matrix.Transform(ref pt);
				_arcPts[i] = new ArcMidPt(amp.Index, pt);
			}
			// A reflection flips orientation, so a closed mark's vertex order is reversed, and
			// ReverseClosed keeps the arc entries aligned with it.
			if (IsClosed && matrix.IsReflected) { ArcMidPt.ReverseClosed(_points, _arcPts); }
		}
		public virtual void Rotate(Angle angle)
		{	for (int i = 0; i < _points.Count; ++i) {
				Point2d pt = _points[i]; Point2d.Rotate(ref pt, angle); _points[i] = pt;
			}
			for (int i = 0; i < _arcPts.Count; ++i) {
				ArcMidPt amp = _arcPts[i]; Point2d pt = amp.MidPt; Point2d.Rotate(ref pt, angle);
				_arcPts[i] = new ArcMidPt(amp.Index, pt);
			}
		}

		public virtual void RotateAt(Point2d center, Angle angle)
		{	for (int i = 0; i < _points.Count; ++i) {
				Point2d pt = _points[i]; Point2d.RotateAt(ref pt, center, angle); _points[i] = pt;
			}
			for (int i = 0; i < _arcPts.Count; ++i) {
				ArcMidPt amp = _arcPts[i]; Point2d pt = amp.MidPt; Point2d.RotateAt(ref pt, center, angle);
				_arcPts[i] = new ArcMidPt(amp.Index, pt);
			}
		}

		public virtual void Offset(Vector2d v)
		{	for (int i = 0; i < _points.Count; ++i) {
				_points[i] += v;
			}
			for (int i = 0; i < _arcPts.Count; ++i) {
				ArcMidPt amp = _arcPts[i];
				_arcPts[i] = new ArcMidPt(amp.Index, amp.MidPt + v);
			}
		}
		#endregion // IShape interface
		#region IXmlable Members
		/// <summary>
		/// Missing attributes fall back to DefThickness and DefColor.
		/// </summary>
		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			SetThickness(XmlToolkit.GetDoubleAttribute(xmlEle, "thickness", DefThickness));
			SetColor(XmlToolkit.GetUInt32Attribute(xmlEle, "color", DefColor));
			Point2d.FromString(XmlToolkit.GetAttribute(xmlEle, "points"), _points);
			ArcMidPt.FromString(XmlToolkit.GetAttribute(xmlEle, "arcPts"), _arcPts);
		}
		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "thickness", (double)_thickness, DefThickness);
			XmlToolkit.SetAttribute(xmlEle, "color", (uint)_color, DefColor);
			XmlToolkit.SetAttribute(xmlEle, "points", Point2d.ToString(_points));
			XmlToolkit.SetAttribute(xmlEle, "arcPts", ArcMidPt.ToString(_arcPts));
		}
		#endregion
		#region set value member function
		/// <summary>
		/// Each value has three setters that share one private ValueInner callback, which the
		/// wrapper calls to store the value. The one argument overload passes logOwnerWarning as
		/// true, and the Lazy variant goes through SetLazyValue instead of SetValue.
		/// </summary>
		protected void SetThickness(double value) { SetThickness(value, true); }
		protected void SetThickness(double value, bool logOwnerWarning) {
			_thickness.SetValue(this, new SetShapeValue<double>(SetThickness_ValueInner), value, logOwnerWarning); }
		protected void SetThicknessLazy(double value, bool logOwnerWarning) {
			_thickness.SetLazyValue(this, new SetShapeValue<double>(SetThickness_ValueInner), value, logOwnerWarning); }
		private void SetThickness_ValueInner(double value) { _thickness.SetValueInner(value); }

		protected void SetColor(uint value) { SetColor(value, true); }
		protected void SetColor(uint value, bool logOwnerWarning) {
			_color.SetValue(this, new SetShapeValue<uint>(SetColor_ValueInner), value, logOwnerWarning); }
		protected void SetColorLazy(uint value, bool logOwnerWarning) {
			_color.SetLazyValue(this, new SetShapeValue<uint>(SetColor_ValueInner), value, logOwnerWarning); }
		private void SetColor_ValueInner(uint value) { _color.SetValueInner(value); }
		#endregion set value member function
	}
}
