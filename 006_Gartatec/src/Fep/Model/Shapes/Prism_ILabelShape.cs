/*
 * Label text goes through Shape.SetLabel, and the position uses an equality-checked setter.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism
	{
		#region ILabelShape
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

		public Point2d LabelPosition
		{
			get { return _labelPos; }
			set
			{
				if (_labelPos.Value == value) return;
				SetLabelPos(value);
			}
		}
		public virtual void UpdateLabelPos()
		{
			// Asks GeoApiPoly for a point inside the floor region. This needs Floor to be set, or
			// it throws.
			Point2d pt = GeoApiPoly.GetPointInPoly(this.Floor.GeoRegion, 2);

			LabelPosition = pt;
		}
		#endregion ILabelShape
	}
}
