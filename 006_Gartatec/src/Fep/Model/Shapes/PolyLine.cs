/*
 * An abstract polyline shape that owns an ordered list of segment children, a pen, a text label
 * and a label position. When built from geometry lines, each line becomes a segment arc or a
 * straight segment created through Shape.Factory. Traverse enters the shape, offers it to the
 * enumerator, then walks the segments, with OnLeave paired to OnEnter. Every geometric transform
 * first changes each segment's GeoLine and then moves the label position the same way.
 * UpdateLabelPos instead derives a fresh position from the first segment. XML round-trips the
 * label, label position, segments and pen.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// PolyLine，必须使用工厂 IExtFactory 来创建实例
	/// </summary>
	public abstract class PolyLine : IPolyLine
	{
		/// <summary>
		/// The list is created once with this shape as its owner. FromXml fills it in place rather
		/// than replacing it.
		/// </summary>
		protected readonly ShapeChildrenList<ISegmentLine> _lines;
		/// <summary>
		/// FromXml replaces the pen, so outside references to the old pen go stale after a load.
		/// </summary>
		protected ModelPen _pen;

		#region Constructors

		protected PolyLine()
		{
			_lines = new ShapeChildrenList<ISegmentLine>(this);
			_pen = new ModelPen(this);
		}

		public PolyLine(IList<Line2dObj> lines)
			: this()
		{
			foreach (var l in lines)
			{
				// Only lines that report a valid arc are converted with the arc factory. Any other
				// line keeps only its From and To points.
				if (l.IsValidArc)
					_lines.Add(Shape.Factory.CreateSegmentArc((l as Arc2dAbs)));
				else
					_lines.Add(Shape.Factory.CreateSegmentLine(l.From, l.To));
			}
		}

		#endregion Constructors

		#region IPolyLine Members

		public IList<ISegmentLine> Segments
		{
			get { return _lines; }
		}

		public ModelPen LinePen
		{
			get { return _pen; }
		}

		#endregion IPolyLine Members

		#region IUpdatable Members

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		#endregion IUpdatable Members

		#region Gartatec.Fep.Model.IBaseShape

		public virtual ShapeType ShapeType
		{
			get { return ShapeType.PolyLine; }
		}

		public GeoType GeoType
		{
			get { return GeoType.Line; }
		}

		public virtual bool Traverse(IShapeEnumerator se)
		{
			// A skipped shape gets neither OnEnter nor OnLeave.
			if (se.Skip(this)) return false;
			se.OnEnter(this, typeof(IPolyLine));
			try
			{
				// A true result from EnumrateShape stops the traversal at once. The finally block
				// still calls OnLeave, also when an exception is thrown.
				if (se.EnumrateShape(this)) return true;

				if (Shape.TraverseShapes(_lines, se))
					return true;
			}
			finally
			{
				se.OnLeave(this, typeof(IPolyLine));
			}
			return false;
		}

		private IShape _parent;
		public IShape Parent
		{
			get { return Shape.GetParent(ref _parent); }
			set
			{
				Shape.SetParent(this, ref _parent, value);
			}
		}
		public IModel Model
		{
			get { return Shape.GetModel(this); }
		}

		bool _everInModel = false;
		public bool EverInModel
		{
			get { return _everInModel; }
			set { _everInModel = value; }
		}

		#endregion Gartatec.Fep.Model.IBaseShape

		#region Gartatec.Xmlable.IXmlable

		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			SetLabel(XmlToolkit.GetAttribute(xmlEle, "label"));
			// When labelPos is absent from the XML, the current position is kept as the default.
			SetLabelPos(XmlGeoToolkit.GetPoint2dAttribute(xmlEle, "labelPos", _labelPos.Value));

			XmlToolkit.FromChildElement(xmlEle, cnt, "lines", _lines);

			_pen = XmlToolkit.FromChildElement(xmlEle, cnt, "pen") as ModelPen;
			// Falls back to a new pen when there is no pen child or it does not load as a
			// ModelPen.
			if (_pen == null) _pen = new ModelPen(this);

			OnPropertyChanged(null);
		}

		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.SetAttribute(xmlEle, "label", _label.Value);
			XmlGeoToolkit.SetAttribute(xmlEle, "labelPos", _labelPos.Value);

			XmlToolkit.ToChildElement(xmlEle, cnt, "lines", _lines);
			XmlToolkit.ToChildElement(xmlEle, cnt, "pen", _pen);
		}

		#endregion Gartatec.Xmlable.IXmlable

		#region Gartatec.Fep.Model.ILabelShape

		protected ShapeValueSt<string> _label = new ShapeValueSt<string>(string.Empty);
		public string Label
		{
			get { return _label.Value; }
			set
			{
				Shape.SetLabel(this, _label, SetLabel, value);
			}
		}

		public bool IsLabelEditable
		{
			get { return true; }
		}

		protected ShapeValueSt<Point2d> _labelPos = new ShapeValueSt<Point2d>();
		public Point2d LabelPosition
		{
			get { return _labelPos; }
			set
			{
				// Assigning the same point is a no-op.
				if (_labelPos.Value == value) return;
				SetLabelPos(value);
			}
		}

		/// <summary>
		/// Places the label beside the first segment's midpoint, offset perpendicular to it by a
		/// tenth of its length, capped at 1000. Example: a segment from (0,0) to (100,0) has
		/// midpoint (50,0), and the label goes 10 units off it after TurnRight. A segment 20000
		/// long is offset by 1000. If SetLength reports failure, the label sits on the midpoint.
		/// With no segments the label goes to the default point.
		/// </summary>
		public virtual void UpdateLabelPos()
		{
			if (_lines.Count == 0)
			{
				LabelPosition = new Point2d();
			}
			else
			{
				// The first segment is assumed to implement ILineShape, and this cast throws if it
				// does not.
				Line2dObj l = ((ILineShape)_lines[0]).GeoLine;
				Vector2d v = (l.To - l.From);
				if (!v.SetLength(Math.Min(v.Length / 10, 1000)))
				{
					LabelPosition = l.MidPoint;
					return;
				}

				v.TurnRight();
				LabelPosition = l.MidPoint + v;
			}
		}

		/// <summary>
		/// Rejects the region when the label position gets a negative Contains result. It accepts
		/// as soon as any segment endpoint gets a positive result, and endpoints scoring zero do
		/// not count. It returns false for a null region or when no endpoint qualifies.
		/// </summary>
		public bool CanFitInto(Polygon2dObj rgn)
		{
			if (rgn == null) return false;
			if (rgn.Contains(LabelPosition) < 0) return false;

			foreach (ILineShape l in _lines)
			{
				if (rgn.Contains(l.GeoLine.From) > 0 || rgn.Contains(l.GeoLine.To) > 0)
					return true;
			}

			return false;
		}

		public Point2d FitPoint
		{
			get
			{
				// The start of the first segment, or the label position when there are no
				// segments.
				if (_lines.Count > 0) return ((ILineShape)_lines[0]).GeoLine.From;
				return LabelPosition;
			}
		}

		#endregion Gartatec.Fep.Model.ILabelShape

		#region Gartatec.Fep.Model.ITransformableShape
		/// <summary>
		/// Segment geometry is changed in place, and the label goes through the LabelPosition
		/// setter so the change is recorded by SetLabelPos.
		/// </summary>
		public virtual void Transform(Matrix2d matrix)
		{
			foreach (ILineShape l in _lines) l.GeoLine.Transform(matrix);

			Point2d pt = LabelPosition;
			matrix.Transform(ref pt);
			LabelPosition = pt;
		}

		public virtual void Rotate(Angle angle)
		{
			// For an invalid angle or Angle.Right, neither the segments nor the label move.
			if (!angle.IsValid || angle == Angle.Right) return;

			foreach (ILineShape l in _lines) l.GeoLine.Rotate(angle);

			Point2d pt = LabelPosition;
			Point2d.Rotate(ref pt, angle);
			LabelPosition = pt;
		}

		public virtual void RotateAt(Point2d center, Angle angle)
		{
			// Same guard as Rotate, but here the rotation is about the given center.
			if (!angle.IsValid || angle == Angle.Right) return;

			foreach (ILineShape l in _lines) l.GeoLine.RotateAt(center, angle);

			Point2d pt = LabelPosition;
			Point2d.RotateAt(ref pt, center, angle);
			LabelPosition = pt;
		}

		public virtual void Offset(Vector2d vt)
		{
			foreach (ILineShape l in _lines) l.GeoLine.Offset(vt);

			// The += reads and writes the property, so the new position goes through SetLabelPos.
			LabelPosition += vt;
		}

		public virtual void Reflect(Point2d pt, Angle angle)
		{
			foreach (ILineShape l in _lines) l.GeoLine.Reflect(pt, angle);

			Point2d lpt = LabelPosition;
			Point2d.Reflect(ref lpt, pt, angle);
			LabelPosition = lpt;
		}

		public virtual void Reflect(Point2d pt)
		{
			foreach (ILineShape l in _lines) l.GeoLine.Reflect(pt);

			Point2d lpt = LabelPosition;
			Point2d.Reflect(ref lpt, pt);
			LabelPosition = lpt;
		}

		#endregion Gartatec.Fep.Model.ITransformableShape

		#region Implement

		/// <summary>
		/// Label and position change only through these overloads, which give ShapeValueSt the
		/// private callback that stores the value. The two-argument forms pass the logOwnerWarning
		/// flag on.
		/// </summary>
		protected void SetLabel(string value)
		{
			SetLabel(value, true);
		}
		protected void SetLabel(string value, bool logOwnerWarning)
		{
			_label.SetValue(this, SetLabel_ValueInner, value, logOwnerWarning);
		}
		protected void SetLabelLazy(string value, bool logOwnerWarning)
		{
			_label.SetLazyValue(this, SetLabel_ValueInner, value, logOwnerWarning);
		}
		private void SetLabel_ValueInner(string value)
		{
			// A null label is stored as the empty string.
			value = value == null ? string.Empty : value;
			_label.SetValueInner(value);
		}

		protected void SetLabelPos(Point2d value)
		{
			SetLabelPos(value, true);
		}
		protected void SetLabelPos(Point2d value, bool logOwnerWarning)
		{
			_labelPos.SetValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
		}
		protected void SetLabelPosLazy(Point2d value, bool logOwnerWarning)
		{
			_labelPos.SetLazyValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
		}
		private void SetLabelPos_ValueInner(Point2d value)
		{
			_labelPos.SetValueInner(value);
		}

		#endregion Implement
	}
}
