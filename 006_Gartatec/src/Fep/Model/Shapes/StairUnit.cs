/*
 * An abstract stair unit shape that holds a list of child steps and per-unit settings for turn
 * direction, step count, tread width, nosing, step thickness and rise height, and writes them to
 * and reads them from XML. Public setters drop out-of-range values and hand the rest to protected
 * Set methods. Those route each write through the field's ShapeValueSt wrapper, passing a private
 * inner callback that stores the raw value. StairWidth is not stored; it is derived from the tread
 * line, and assigning it rebuilds the unit polygon.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using static Gartatec.Fep.Model.Shape;

namespace Gartatec.Fep.Model.Shapes
{
	public abstract class StairUnit : StairPoly,IStairUnit
	{
		/// <summary>
		/// Created in both constructors with this unit passed in, so Steps is never null.
		/// </summary>
		protected ShapeChildrenList<IStairStep> _steps;
		protected StairUnitStyle _style = StairUnitStyle.Regular;
		/// <summary>
		/// Defaults to true here, matching the FromXml default when the attribute is absent.
		/// </summary>
		protected ShapeValueSt<bool> _turnsLeft = new ShapeValueSt<bool>(true);
		protected ShapeValueSt<int> _stepCount;
		protected ShapeValueSt<double> _treadWidth;
		protected ShapeValueSt<double> _nosing;
		protected ShapeValueSt<double> _stepThickness;
		protected ShapeValueSt<double> _riseHeight;
		protected StairUnit() 
		{ _steps = new ShapeChildrenList<IStairStep>(this); }
		public StairUnit(StairUnitStyle style, Polygon2dObj poly, Line2dObj treadLine, Line2dObj riseLine)
			: base(poly, treadLine, riseLine)
		{
			_style = style;
			_steps = new ShapeChildrenList<IStairStep>(this);
		}
		public override ShapeType ShapeType { get { return ShapeType.StairUnit; } }
		public StairUnitStyle UnitStyle { get { return _style; } }
		public bool TurnsLeft { get { return _turnsLeft; } set { SetTurnsLeft(value); } }
		public int StepCount 
		{
			get { return _stepCount.Value; }
			set 
			{ if (value <= 0) return; SetStepCount(value); }
		}
		public virtual double TreadWidth {
			get { return _treadWidth.Value; }
			// Values that GeoMath judges less than or equal to zero are ignored, so tread width
			// stays positive.
			set { if (GeoMath.AreGeoLessOrEqual(value,0,null)) return; SetTreadWidth(value); }
		}
		public virtual double StairWidth {
			get {
				if (_treadLine.Value == null) return 0.0;
				// Width is the straight distance between the tread line's endpoints; for From
				// (0,0) and To (1200,0) it is 1200.
				return ((ILineShape)_treadLine.Value).GeoLine.From.Distance(((ILineShape)_treadLine.Value).GeoLine.To);
			}
			set {
				// An unchanged or non-positive width returns early without rebuilding the polygon.
				if (AreEqual(StairWidth, value) || GeoMath.AreGeoLessOrEqual(value,0.0,null)) return;
				Line2dObj treadLine,riseLine;
				Polygon2dObj poly;
				if (_treadLine.Value != null) {
				    // Works on a copy so the current tread line is not changed before UpdatePoly
				    // receives the new geometry.
				    treadLine = GeoApiLine.CloneAsLine2dArc2d(((ILineShape)_treadLine.Value).GeoLine);
					Vector2d vector = treadLine.To - treadLine.From;
					// Keeps the start point and direction and rescales only the length: a line
					// from (0,0) to (1000,0) with value 1200 gets To at (1200,0).
					vector.SetLength(value);
					treadLine.To = treadLine.From + vector;
					poly = CreateUnitPoly(UnitStyle, treadLine, TreadWidth, out riseLine);
				} else {
					// With no tread line, this CreateUnitPoly overload returns the tread and rise
					// lines through out parameters along with the polygon.
					poly = CreateUnitPoly(UnitStyle, value,TreadWidth,out treadLine,out riseLine);
				}
				UpdatePoly(poly, treadLine, riseLine);
			}
		}
		public virtual double Nosing {
			get { return _nosing.Value; }
			// Unlike tread width, a nosing of zero is accepted; only negative values are rejected.
			set { if (GeoMath.AreGeoLess(value,0.0,null)) return;  SetNosing(value); }
		}
		public IList<IStairStep> Steps { get { return _steps; } } 

		public virtual double StepThickness {
			get { return _stepThickness.Value; }
			set { if (GeoMath.AreGeoLess(value,0.0,null)) return; SetStepThickness(value); }
		}
		public virtual double RiseHeight {
			get { return _riseHeight.Value; }
			set { if (GeoMath.AreGeoLessOrEqual(value,0,null)) return;  SetRiseHeight(value); }
		}
		public override bool Traverse(IShapeEnumerator se)
		{
			// The visit order is the unit itself, then its steps, then the frame lines, and a true
			// result from any stage ends the traversal at once.
			if (se.Skip(this)) return false;
			se.OnEnter(this, typeof(IStairUnit));
			try {
				if (se.EnumrateShape(this)) return true;
				if (TraverseShapes(_steps, se)) return true;
				if (TraverseShapes(_frameLines, se)) return true;
			} finally {
				// Runs even on an early return, so each OnEnter is paired with an OnLeave.
				se.OnLeave(this, typeof(IStairUnit));
			}
			return false;
		}
		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			// Missing attributes fall back to style 0, turnsLeft true, 7 steps, tread width 280,
			// and 0 for the rest. The protected Set methods skip the public range checks, so a
			// rise height of 0 loads here even though the RiseHeight setter would reject it.
			_style = (StairUnitStyle)xmlEle.GetInt32Attribute("style", 0);
			SetTurnsLeft(xmlEle.GetBoolAttribute("turnsLeft", true));
			SetStepCount(xmlEle.GetInt32Attribute("stepCount", 7));
			SetTreadWidth(xmlEle.GetDoubleAttribute("treadWidth",280));
			SetNosing(xmlEle.GetDoubleAttribute("nosing", 0));
			XmlToolkit.FromChildElement(xmlEle, cnt, "steps", _steps);
			SetStepThickness(xmlEle.GetDoubleAttribute("stepThickness", 0));
			SetRiseHeight(xmlEle.GetDoubleAttribute("riseHeight", 0));
		
		}
		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			// Writes the same attribute names and the same steps child element that FromXml reads.
			base.ToXml(xmlEle, cnt);
			xmlEle.SetAttribute("style", (int)_style);
			xmlEle.SetAttribute("turnsLeft", _turnsLeft.Value, true);
			xmlEle.SetAttribute("stepCount", _stepCount.Value);
			xmlEle.SetAttribute("treadWidth", _treadWidth.Value);
			xmlEle.SetAttribute("nosing", _nosing.Value);
			XmlToolkit.ToChildElement(xmlEle, cnt, "steps", _steps, null);
			xmlEle.SetAttribute("stepThickness", _stepThickness.Value);
			xmlEle.SetAttribute("riseHeight", _riseHeight.Value);
		
		}
		/// <summary>
		/// Each one-argument overload passes logOwnerWarning as true.
		/// </summary>
		protected void SetTurnsLeft(bool value) { SetTurnsLeft(value,true);}
		protected void SetTurnsLeft(bool value, bool logOwnerWarning) 
		{ _turnsLeft.SetValue(this, SetTurnsLeft_ValueInner, value, logOwnerWarning); }
		/// <summary>
		/// The lazy variants differ only in calling SetLazyValue instead of SetValue.
		/// </summary>
		protected void SetTurnsLeftLazy(bool value, bool logOwnerWarning) 
		{ _turnsLeft.SetLazyValue(this, SetTurnsLeft_ValueInner, value, logOwnerWarning); }
		/// <summary>
		/// The wrapper calls this back to store the raw value.
		/// </summary>
		private void SetTurnsLeft_ValueInner(bool value) { _turnsLeft.SetValueInner(value); }
		protected void SetStepCount(int value) { SetStepCount(value,true); }
		protected void SetStepCount(int value, bool logOwnerWarning ) 
		{ _stepCount.SetValue(this,SetStepCount_ValueInner,value,logOwnerWarning); }
		protected void SetStepCountLazy(int value, bool logOwnerWarning) 
		{ _stepCount.SetLazyValue(this,SetStepCount_ValueInner,value,logOwnerWarning); }
		private void SetStepCount_ValueInner(int value) { _stepCount.SetValueInner(value); }
		protected void SetTreadWidth(double value) { SetTreadWidth(value,true); }
		protected void SetTreadWidth(double value, bool logOwnerWarning ) 
		{ _treadWidth.SetValue(this,SetTreadWidth_ValueInner,value,logOwnerWarning); }
		protected void SetTreadWidthLazy(double value, bool logOwnerWarning) 
		{ _treadWidth.SetLazyValue(this,SetTreadWidth_ValueInner,value,logOwnerWarning); }
		private void SetTreadWidth_ValueInner(double value) { _treadWidth.SetValueInner(value); }
		protected void SetNosing(double value) { SetNosing(value,true); }
		protected void SetNosing(double value, bool logOwnerWarning ) 
		{ _nosing.SetValue(this,SetNosing_ValueInner,value,logOwnerWarning); }
		protected void SetNosingLazy(double value, bool logOwnerWarning) 
		{ _nosing.SetLazyValue(this,SetNosing_ValueInner,value,logOwnerWarning); }
		private void SetNosing_ValueInner(double value) { _nosing.SetValueInner(value); }
		protected void SetStepThickness(double value) { SetStepThickness(value,true); }
		protected void SetStepThickness(double value, bool logOwnerWarning ) 
		{ _stepThickness.SetValue(this,SetStepThickness_ValueInner,value,logOwnerWarning); }
		protected void SetStepThicknessLazy(double value, bool logOwnerWarning) 
		{ _stepThickness.SetLazyValue(this,SetStepThickness_ValueInner,value,logOwnerWarning); }
		private void SetStepThickness_ValueInner(double value) { _stepThickness.SetValueInner(value); }
		protected void SetRiseHeight(double value) { SetRiseHeight(value,true); }
		protected void SetRiseHeight(double value, bool logOwnerWarning ) 
		{ _riseHeight.SetValue(this,SetRiseHeight_ValueInner,value,logOwnerWarning); }
		protected void SetRiseHeightLazy(double value, bool logOwnerWarning) 
		{ _riseHeight.SetLazyValue(this,SetRiseHeight_ValueInner,value,logOwnerWarning); }
		private void SetRiseHeight_ValueInner(double value) { _riseHeight.SetValueInner(value); }
	}
}
