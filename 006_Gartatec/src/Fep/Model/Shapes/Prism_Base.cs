/*
 * Declares the abstract members each concrete prism must supply: shape type, traversal, unfold
 * data and elevation handling. It also holds the state the other Prism members share: floor, wall
 * lists, label, label position and parent link. Label and position change only through the SetX
 * overloads, which pass a private callback to ShapeValueSt.
 */
using System.Collections.Generic;
using Gartatec.Xmlable;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// Base of Module/Stair/Foundation
	/// </summary>
	public abstract partial class Prism : IPrism
	{
		#region Public properties

		public abstract ShapeType ShapeType { get; }

		public abstract bool Traverse(IShapeEnumerator se);

		public abstract UnfoldType UnflodType { get; }
		public abstract IFoldable UpLevelFoldable { get; }

		public abstract void AddElevation(IElevation elevation, bool checkDeck = true);
		public abstract void RemoveElevation(IElevation elevation);
		public abstract IList<IElevation> FloorElevations { get; }
		#endregion Public properties

		#region Implement

		/// <summary>
		/// Null until the polygon constructor or FromXml sets it. MaxWallHeight, WallHeight and
		/// UpdateWall read it without a null check.
		/// </summary>
		protected IFloor _floor;
		/// <summary>
		/// UpdateWall rebuilds both lists from the floor lines. Walls whose floor line is flagged
		/// MissingWall go to _missingWalls, and all others go here.
		/// </summary>
		protected readonly ShapeChildrenList<IWall> _walls;
		protected readonly ShapeDataList<IWall> _missingWalls;

		protected ShapeValueSt<string> _label = new ShapeValueSt<string>(string.Empty);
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

		protected ShapeValueSt<Point2d> _labelPos = new ShapeValueSt<Point2d>();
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

		/// <summary>
		/// Read and written only through Shape.GetParent and Shape.SetParent in the Parent
		/// property.
		/// </summary>
		private IShape _parent;
		#endregion Implement
	}
}
