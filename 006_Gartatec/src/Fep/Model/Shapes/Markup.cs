/*
 * Adds a markup type to the mark, and that type decides whether the outline is closed and how
 * validity is judged. It also holds an optional icon symbol whose size and direction are kept in a
 * vector and whose mirroring is kept in a flag. The symbol vector follows rotations and transforms
 * of the points but keeps its length through Transform. For symbols the bounding rectangle grows
 * by half the vector length. Symbol settings are written to XML only for the Symbol type.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	public abstract class Markup : Mark, IMarkup, ISymbolVectorShape
	{
		/// <summary>
		/// DefThickness and DefColor return these fields, so InitValues in the base constructor
		/// starts every markup at thickness 2.0.
		/// </summary>
		public new static readonly double ThicknessDef = 2.0;
		public new static readonly double ThicknessMin = 0.25;
		public new static readonly double ThicknessMax = 8.0;
		public new static readonly uint ColorDef = 0xffff0000;

		/// <summary>
		/// The default vector points right with length 32 * 25.4 = 812.8.
		/// </summary>
		public static readonly Vector2d SymbolVectorDef = Vector2d.NormalRight * 32.0 * 25.4;

		public static readonly double Symbol_MinSize = 40.64 * 10; /// << mm = 16 inch * 25.4

		protected ShapeValueSt<MarkupType>     _markupType      = new ShapeValueSt<MarkupType>(MarkupType.Line);
		protected ShapeValue<IconSymbol>       _symbol          = new ShapeValue<IconSymbol>();
		protected ShapeValueSt<Vector2d>       _symbolVector    = new ShapeValueSt<Vector2d>(SymbolVectorDef);
		protected ShapeValueSt<bool>           _symbolReflected = new ShapeValueSt<bool>(false);

		protected Markup() { }
		public Markup(IList<Point2d> pts)
			: base(pts) { }

		/// <summary>
		/// Outside the Symbol type the top byte is forced to 0xff, so a stored 0x00123456 reads
		/// back as 0xff123456. Symbols return the stored value unchanged, and the setter always
		/// stores the value as given.
		/// </summary>
		public override uint Color
		{
			get { return MarkupType == MarkupType.Symbol 
					? base.Color
					: base.Color | 0xff000000; 
				}
			set { base.Color = value; }
		}
		public override double DefThickness { get { return ThicknessDef; } }
		public override uint DefColor { get { return ColorDef; } }

		/// True for all types except line and arrow, when there are more than 2 points
		public override bool IsClosed { get { switch (MarkupType) {
				case MarkupType.Line: case MarkupType.Arrow: return false;
				} return Points.Count > 2;
			} }
		public override bool CanHaveArc { get { return false; } }

		public override Rect2d? BoundingRect
		{ get {
				Rect2d? v = base.BoundingRect;
				if (!v.HasValue) return null;
				if (MarkupType == MarkupType.Symbol) {
					Rect2d r = v.Value;
					// With the default vector of length 812.8, the box is inflated by 406.4.
					r.Inflate(SymbolVector.Length / 2.0);
					return r;
				}
				return v.Value; }
		}

		#region public properties
		public MarkupType MarkupType
		{
			get { return _markupType.Value; }
			// IsClosed is also raised because its result depends on the markup type.
			set { if (_markupType.Value == value) return;
				SetMarkupType(value);
				OnPropertyChanged("MarkupType");
				OnPropertyChanged("IsClosed");
			}
		}

		public IconSymbol Symbol
		{
			get { return _symbol.Value; }
			set { if (_symbol.Value == value) return;
				_symbol.SetValue(this, value, true);
				OnPropertyChanged("Symbol");
			}
		}

		public Vector2d SymbolVector
		{
			get { return _symbolVector.Value; }
			// Vectors shorter than Symbol_MinSize are dropped silently, for example length 300
			// against 406.4, and the current value stays.
			set { if (_symbolVector.Value == value || value.Length < Symbol_MinSize) return;
				SetSymbolVector(value);
				OnPropertyChanged("SymbolVector");
			}
		}

		public bool SymbolReflected
		{
			get { return _symbolReflected.Value; }
			set { if (_symbolReflected.Value == value) return;
				SetSymbolReflected(value);
				OnPropertyChanged("SymbolReflected");
			}
		}
		/// <summary>
		/// Grows a box one point at a time and returns true as soon as width or height passes 1.0.
		/// Arc mid points are tried only after all vertices, and fewer than two vertices give false
		/// without looking at arcs.
		/// </summary>
		protected bool SizeAbove1
		{ get {
				if (Points.Count < 2) return false;
				Rect2d r = new Rect2d(Points[0]);
				for (int i = 1; i < Points.Count; ++i) {
					r.ExpandToInclude(Points[i]);
					if (r.Width > 1.0 || r.Height > 1.0) return true;
				}
				for (int i = 0; i < ArcPts.Count; ++i) {
					r.ExpandToInclude(ArcPts[i].MidPt);
					if (r.Width > 1.0 || r.Height > 1.0) return true;
				}
				return false;
			}
		}
		#endregion public properties
		
		public override bool IsValid
		{ get { if (!base.IsValid) return false;
				switch (MarkupType) {
				// A line of three or more vertices is valid however small it is.
				case MarkupType.Line: return Points.Count > 2 || SizeAbove1;
				case MarkupType.Arrow: return SizeAbove1;
				case MarkupType.Oval: case MarkupType.Cloud: case MarkupType.Polygon: return SizeAbove1;
				// Any type not listed falls through to false.
				case MarkupType.Symbol: return Symbol != null && SymbolVector.Length >= 25.4;
				}
				return false;
			}
		}
		public override ShapeType ShapeType { get { return ShapeType.Markup; } }
		/// <summary>
		/// The vector's direction is transformed and then its old length is restored, so scaling
		/// does not resize the symbol. A reflection toggles SymbolReflected. Nothing happens to the
		/// vector when there is no symbol.
		/// </summary>
		public override void Transform(Matrix2d matrix)
		{
			base.Transform(matrix);
			if (Symbol != null) {
				Vector2d sv = SymbolVector;
				double len = sv.Length;
				matrix.Transform(ref sv);
				sv.SetLength(len);
				SymbolVector = sv;

				if (matrix.IsReflected) SymbolReflected = !SymbolReflected;
			}
		}

		/// <summary>
		/// Unlike Transform, the vector is rotated even when Symbol is null.
		/// </summary>
		public override void Rotate(Angle angle)
		{
			base.Rotate(angle);
			Vector2d vec = SymbolVector;
			vec.Rotate(angle);
			SymbolVector = vec;
		}
		public override void RotateAt(Point2d center, Angle angle)
		{
			base.RotateAt(center, angle);
			Vector2d vec = SymbolVector;
			vec.Rotate(angle);
			SymbolVector = vec;
		}
		#region IXmlable Members
		/// <summary>
		/// The type is set first without events, while the symbol values go through the public
		/// setters, which raise events and apply the SymbolVector minimum. The attribute name
		/// symbolVecotr matches the one ToXml writes, so both must change together.
		/// </summary>
		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			SetMarkupType(XmlToolkit.GetEnumAttribute<MarkupType>(xmlEle, "markupType", MarkupType.Line));

			Symbol = XmlToolkit.FromChildElement(xmlEle, cnt, "symbol") as IconSymbol;
			SymbolVector = XmlGeoToolkit.GetVector2dAttribute(xmlEle, "symbolVecotr", SymbolVectorDef);
			SymbolReflected = XmlToolkit.GetBoolAttribute(xmlEle, "symbolReflected", false);

			base.FromXml(xmlEle, cnt);
		}
		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			XmlToolkit.SetEnumAttribute(xmlEle, "markupType", (MarkupType)_markupType, MarkupType.Line);
			// Other types write no symbol data, so on reload they get the defaults.
			if (MarkupType == MarkupType.Symbol) {
				XmlToolkit.ToChildElement(xmlEle, cnt, "symbol", _symbol.Value);
				XmlGeoToolkit.SetAttribute(xmlEle, "symbolVecotr", _symbolVector.Value);
				XmlToolkit.SetAttribute(xmlEle, "symbolReflected", _symbolReflected.Value, false);
			}
		}
		#endregion 
		#region Set Inner Value
		/// <summary>
		/// Same three setter pattern as in Mark, each sharing a private ValueInner callback.
		/// </summary>
		protected void SetMarkupType(MarkupType value) { SetMarkupType(value, true); }
		protected void SetMarkupType(MarkupType value, bool logOwnerWarning) {
			_markupType.SetValue(this, new SetShapeValue<MarkupType>(SetMarkupType_ValueInner), value, logOwnerWarning); }
		protected void SetMarkupTypeLazy(MarkupType value, bool logOwnerWarning) {
			_markupType.SetLazyValue(this, new SetShapeValue<MarkupType>(SetMarkupType_ValueInner), value, logOwnerWarning); }
		private void SetMarkupType_ValueInner(MarkupType value) { _markupType.SetValueInner(value); }

		protected void SetSymbolVector(Vector2d value) { SetSymbolVector(value, true); }
		protected void SetSymbolVector(Vector2d value, bool logOwnerWarning) {
			_symbolVector.SetValue(this, new SetShapeValue<Vector2d>(SetSymbolVector_ValueInner), value, logOwnerWarning); }
		protected void SetSymbolVectorLazy(Vector2d value, bool logOwnerWarning) {
			_symbolVector.SetLazyValue(this, new SetShapeValue<Vector2d>(SetSymbolVector_ValueInner), value, logOwnerWarning); }
		private void SetSymbolVector_ValueInner(Vector2d value) { _symbolVector.SetValueInner(value); }

		protected void SetSymbolReflected(bool value) { SetSymbolReflected(value, true); }
		protected void SetSymbolReflected(bool value, bool logOwnerWarning) {
			_symbolReflected.SetValue(this, new SetShapeValue<bool>(SetSymbolReflected_ValueInner), value, logOwnerWarning); }
		protected void SetSymbolReflectedLazy(bool value, bool logOwnerWarning) {
			_symbolReflected.SetLazyValue(this, new SetShapeValue<bool>(SetSymbolReflected_ValueInner), value, logOwnerWarning); }
		private void SetSymbolReflected_ValueInner(bool value) { _symbolReflected.SetValueInner(value); }

		#endregion Set Inner Value
	}
}
