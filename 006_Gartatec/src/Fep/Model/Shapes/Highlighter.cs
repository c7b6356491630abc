/*
 * Abstract base for point-based highlighter marks. It adds a closed flag and an end-cap style to
 * Mark, clamps stroke thickness, widens the bounds of open strokes and collapses very short
 * strokes to one point. Both flags sit in ShapeValueSt fields and are written only through the
 * SetClosed and SetEndsCap chains, which hand ShapeValueSt a callback into the matching private
 * ValueInner method. Public setters skip unchanged values and raise PropertyChanged after the
 * write, while FromXml writes through the helpers without raising events.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 标记工具之基类。
	/// </summary>
	public abstract class Highlighter : Mark, IHighlighter
	{
		#region 字段

		/// <summary>
		/// Thickness limits used by the Thickness setter; ThicknessDef is what DefThickness
		/// reports.
		/// </summary>
		public static readonly double ThicknessDef = 406.4;
		public static readonly double ThicknessMin = 203.2;
		public static readonly double ThicknessMax = 3251.2;
		public static readonly uint ColorDef = 0xffff0000;//red opaque
        public static readonly byte OpacityMin = 15;
        public static readonly byte OpacityMax = 255;
        public static readonly byte OpacityDef = 127;
		public static readonly HighlighterEndsCap EndsCapDef = HighlighterEndsCap.Flat;

		private ShapeValueSt<bool> _closed = new ShapeValueSt<bool>(false);
		private ShapeValueSt<HighlighterEndsCap> _endsCap = new ShapeValueSt<HighlighterEndsCap>(HighlighterEndsCap.Flat);

		#endregion 字段

		#region 构建

		/// <summary>
		/// 构造函数
		/// </summary>
		protected Highlighter() { }

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="pts"></param>
		public Highlighter(IList<Point2d> pts) : base(pts) { }

		#endregion 构建

		#region IHighlighter 成员

		public override double Thickness
		{
			get { return base.Thickness; }
			set
			{
				// Clamps into [ThicknessMin, ThicknessMax] before storing, so 100 becomes 203.2
				// and 5000 becomes 3251.2.
				value = Math.Max(value, ThicknessMin);
				value = Math.Min(value, ThicknessMax);
				base.Thickness = value;
			}
		}

		public override double DefThickness
		{
			get { return ThicknessDef; }
		}

		public override uint DefColor
		{
			get { return ColorDef; }
		}

		/// <summary>
		/// 检测是否封闭
		/// </summary>
		/// <returns></returns>
		public override bool IsClosed
		{
			// Needs both the flag and at least three points, so a flagged shape with two points
			// still reads as open.
			get { return _closed.Value && Points.Count > 2; }
		}

		public override bool CanHaveArc
		{
			get { return IsClosed; }
		}

		public override Rect2d? BoundingRect
		{
			get
			{
				Rect2d? r = base.BoundingRect;
				// A null rectangle passes through unchanged, and a closed shape keeps the base
				// rectangle.
				if (r == null || IsClosed) 
					return r;

				// An open stroke is widened by half its thickness so the drawn width fits inside;
				// at the default 406.4 that is 203.2.
				Rect2d rr = r.Value;
				rr.Inflate(Thickness / 2);
				return rr;
			}
		}

		public void SetIsClosed(bool closed)
		{
			// An equal value returns early, so no PropertyChanged is raised.
			if (closed == _closed.Value) 
				return;

			SetClosed(closed);
			OnPropertyChanged("IsClosed");
		}

		public HighlighterEndsCap EndsCap
		{
			get { return _endsCap.Value; }
			set 
			{
				if (_endsCap.Value == value) 
					return;

				SetEndsCap(value);
				OnPropertyChanged("EndsCap");
			}
		}

		public Point2d? DegenPoint
		{
			get
			{
				// With one point, that point is returned. Two points nearer than half the
				// thickness collapse to their midpoint: (0,0) and (100,0) at thickness 406.4 give
				// (50,0). Any other case gives null.
				if (Points.Count == 1) 
					return Points[0];
				else if (Points.Count == 2 && Points[0].Distance(Points[1]) < Thickness / 2)
				    return Points[0] + (Points[1] - Points[0]) / 2;				
				else 
					return null;
			}
		}

		#endregion

		#region IShape 成员

		/// <summary>
		/// 图形类型
		/// </summary>
		public override ShapeType ShapeType
		{
			get { return ShapeType.Highlighter; }
		}

		#endregion

		#region IXmlable 成员

		/// <summary>
		/// Closed and end cap are read before base.FromXml; missing attributes fall back to false
		/// and EndsCapDef.
		/// </summary>
		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			SetClosed(XmlToolkit.GetBoolAttribute(xmlEle, "closed", false));
			SetEndsCap(XmlToolkit.GetEnumAttribute<HighlighterEndsCap>(xmlEle, "endsCap", EndsCapDef));
			base.FromXml(xmlEle, cnt);
		}

		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			XmlToolkit.SetAttribute(xmlEle, "closed", _closed.Value, false);
			XmlToolkit.SetEnumAttribute<HighlighterEndsCap>(xmlEle, "endsCap", _endsCap.Value, EndsCapDef);
		}

		#endregion IXmlable 成员

		/// <summary>
		/// Shorthand that passes logOwnerWarning as true; SetClosed below follows the same pattern.
		/// </summary>
		protected void SetEndsCap(HighlighterEndsCap value)
		{
			this.SetEndsCap(value, true);
		}

		protected void SetEndsCap(HighlighterEndsCap value, bool logOwnerWarning)
		{
			_endsCap.SetValue(this, new SetShapeValue<HighlighterEndsCap>(SetEndsCap_ValueInner), value, logOwnerWarning);
		}

		/// <summary>
		/// Same callback as SetEndsCap, but routed through ShapeValueSt.SetLazyValue.
		/// </summary>
		protected void SetEndsCapLazy(HighlighterEndsCap value, bool logOwnerWarning)
		{
			_endsCap.SetLazyValue(this, new SetShapeValue<HighlighterEndsCap>(SetEndsCap_ValueInner), value, logOwnerWarning);
		}

		private void SetEndsCap_ValueInner(HighlighterEndsCap value)
		{
			_endsCap.SetValueInner(value);
		}


		protected void SetClosed(bool value)
		{
			this.SetClosed(value, true);
		}

		protected void SetClosed(bool value, bool logOwnerWarning)
		{
			_closed.SetValue(this, new SetShapeValue<bool>(SetClosed_ValueInner), value, logOwnerWarning);
		}

		protected void SetClosedLazy(bool value, bool logOwnerWarning)
		{
			_closed.SetLazyValue(this, new SetShapeValue<bool>(SetClosed_ValueInner), value, logOwnerWarning);
		}

		private void SetClosed_ValueInner(bool value)
		{
			_closed.SetValueInner(value);
		}

	}
}
