/*
 * Models a wall section as a polygon wrapper whose outline and thickness are kept in ShapeValueSt
 * holders. Writes go through the SetX or SetXLazy accessors, which hand each holder a callback
 * that stores the value. Changing the thickness refreshes the floors of the wall units tied to the
 * floor line. ShapePolygon2dObj wraps each geometric operation in model change notifications and
 * records a do/undo pair when a modify command is open. WallSectionGetOffsetWeight weights each
 * floor line by its wall thickness relative to the thickest wall on the floor.
 */
using System.Xml;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.Skeleton;
using Gartatec.Xmlable;
using Gartatec.Revertible;
using System.ComponentModel;
using System.Collections.Generic;

namespace Gartatec.Fep.Model.Shapes
{
	public abstract class WallSection : Polygon2dObjWrapper, IWallSection
	{
		private IFloorLine _floorLine;
		private IShape _parent;
		/// <summary>
		/// Both values are held in ShapeValueSt so that they are written only through the
		/// owner-aware SetValue and SetLazyValue paths below.
		/// </summary>
		private ShapeValueSt<double> _thickness = new ShapeValueSt<double>();
		private ShapeValueSt<ShapePolygon2d> _section = new ShapeValueSt<ShapePolygon2d>();
		private bool _everInModel = false;

		#region create/init

		protected WallSection() {
		}

		public WallSection(IFloorLine floorLine) {
			_floorLine = floorLine;
			// A new section starts at the default thickness with the shared dumb polygon as its
			// outline.
			SetThickness(Shape.Settings.DefaultWallThickness.Value); //default wall thickness
			SetSection(ShapePolygon2d.DumbInstance);
		}

		//WrappedPoly must be inited (make wrapper lazy init)
		public override Polygon2dObj WrappedPoly {
			// The wrapper reads the section holder directly, so the section must be set before any
			// polygon member is used.
			get { return _section.Value; }
		}

		#endregion

		///notify property changed///////////////
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string name) {
			if (PropertyChanged!=null) {
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
		////////////Implement IShape interface///////////
		public ShapeType ShapeType {
			get { return ShapeType.WallSection; }
		}

		public GeoType GeoType {
			get { return GeoType.Area; }
		}

		public virtual bool Traverse(IShapeEnumerator se) {
			if (se.Skip(this)) return false;

			se.OnEnter(this, typeof(IWallSection));
			try {
				// A true result from EnumrateShape ends the traversal, and OnLeave still runs
				// through finally.
				if (se.EnumrateShape(this)) return true;
			} finally {
				se.OnLeave(this, typeof(IWallSection));
			}

			return false;
		}

		public IShape Parent {
			get { return Shape.GetParent(ref _parent); }
			set { Shape.SetParent(this, ref _parent, value); }
		}

		public IModel Model {
			get { return Shape.GetModel(this); }
		}

		public bool EverInModel {
			get { return _everInModel; }
			set { _everInModel = value; }
		}

		public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt) {
			// Thickness falls back to 0 when the attribute is absent, and the null property name
			// announces that all properties changed.
			_floorLine = XmlToolkit.FromChildElement(xmlEle, cnt, "floorLine") as IFloorLine;
			SetThickness(XmlToolkit.GetDoubleAttribute(xmlEle, "thickness", 0.0));
			SetSection(XmlToolkit.FromChildElement(xmlEle, cnt, "section") as ShapePolygon2d);
			OnPropertyChanged(null);
		}

		public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt) {
			XmlToolkit.ToChildElementLazy(xmlEle, cnt, "floorLine", _floorLine);
			XmlToolkit.SetAttribute(xmlEle, "thickness", Thickness);
			XmlToolkit.ToChildElement(xmlEle, cnt, "section", _section.Value);
		}
		////////////end implement IShape interface///////////
		#region IWallSection
		public virtual double Thickness {
			get { return _thickness; }
			set {
				// Thickness cannot be set on a floor line that has no wall, and negative values
				// are clamped to 0.
				if (FloorLine.MissingWall) {
					return;
				}
				value = System.Math.Max(0, value);
				// An equal value within geometric tolerance is a no-op, so no floor update runs.
				if (GeoMath.AreGeoEqual(value, _thickness.Value)) {
					return;
				}
				//added when floorline has no parent
				if (Parent==null) {
					Room room = Shape.GetParentShape(FloorLine, ShapeType.Room) as Room;
					if (room != null) {
						room.AddWallSection(this);
					}
				}
				//end added
				SetThickness(value);
				// Both the floor line's own and docked wall units refresh their floors after the
				// new thickness is stored.
				UpdateFloors(_floorLine.OwnWallUnits);
				UpdateFloors(_floorLine.DockWallUnits);
			}
		}

		public IFloorLine FloorLine {
			get { return _floorLine; }
		}

		public virtual void Update(Polygon2dObj poly) {
			// Only a geometrically different polygon replaces the section, wrapped in change
			// notifications when a model exists.
			if (!Polygon2dObj.AreGeometoryEqual(poly, _section)) {
				IModel model = Model;
				if (model != null)
					model.OnShapeChanging(this);
				SetSection(new ShapePolygon2d(this, poly));
				if (model != null)
					model.OnShapeChanged(this);
			}
		}

		public virtual Polygon2dObj GeoRegion {
			get { return this; }
		}
		#endregion

		#region accessor
		protected void SetThickness(double value) {
			SetThickness(value, true);
		}

		protected void SetThickness(double value, bool logOwnerWarning) {
			// The holder performs the write through SetThickness_ValueInner; logOwnerWarning is
			// passed through to it.
			_thickness.SetValue(this, SetThickness_ValueInner, value, logOwnerWarning);
		}

		protected void SetThicknessLazy(double value, bool logOwnerWarning) {
			_thickness.SetLazyValue(this, SetThickness_ValueInner, value, logOwnerWarning);
		}

		void SetThickness_ValueInner(double value) {
			_thickness.SetValueInner(value);
		}

		protected void SetSection(ShapePolygon2d value) {
			SetSection(value, true);
		}

		protected void SetSection(ShapePolygon2d value, bool logOwnerWarning) {
			_section.SetValue(this, SetSection_ValueInner, value, logOwnerWarning);
		}

		protected void SetSectionLazy(ShapePolygon2d value, bool logOwnerWarning) {
			_section.SetLazyValue(this, SetSection_ValueInner, value, logOwnerWarning);
		}

		void SetSection_ValueInner(ShapePolygon2d value) {
			_section.SetValueInner(value);
		}
		#endregion

		internal static void UpdateFloors(IEnumerable<IWallUnit> wus)
		{
			foreach (IWallUnit wu in wus)
			{
				WallUnit wallUnit = wu as WallUnit;
				// Units that are not WallUnit, or that ignore floor area, are skipped.
				if (wallUnit == null || wallUnit.IgnoreFloorArea)
					continue;
				wallUnit.UpdateFloors();
			}
		}
	}

	public abstract class ShapePolygon2dObj : Polygon2dObj
	{
		abstract public IShape FepShape { get; }

		// matrix apply to poly
		public override void Transform(Matrix2d matrix) {
			// Every geometric override sends OnShapeChanging before and OnShapeChanged in finally,
			// even when the base call throws.
			IModel model = FepShape.Model;
			if (model != null)
				model.OnShapeChanging(FepShape);
			try {
				Command command = model == null ? null : ((IRevertibleArea) model).ModifyCommand;
				// for performence consideration: don't do opt undo for base points (use matrix) or Polygon(just point collection)
				if (command == null || (HasArcLines(false) && matrix.GetUniformScale() == null)) {
					base.Transform(matrix);
				} else {
					using (CommandWrapperDisposer tempForWrapper = ((IRevertibleArea) model).CommandMgr.WrapCommand())
					{
                        //to revert
						Matrix2d revertM = new Matrix2d(matrix);
						// A matrix that cannot be inverted is applied without an undo record, and
						// the method returns early.
						if (!revertM.Invert()) {
							base.Transform(matrix);
							return;
						}
                        // The redo action captures its own Matrix2d built from matrix.
                        Matrix2d copy = new Matrix2d(matrix);
						command.AddChange(() => base.Transform(copy), () => base.Transform(revertM));
						base.Transform(matrix);
					}
				}
			} finally {
				if (model != null)
					model.OnShapeChanged(FepShape);
			}
		}

		// rotate angle
		public override void Rotate(Angle angle) {
			// An invalid angle or one equal to Angle.Right returns without touching the polygon or
			// the model.
			if (!angle.IsValid || angle == Angle.Right) {
				return;
			}

			IModel model = FepShape.Model;
			if (model != null)
				model.OnShapeChanging(FepShape);
			try {
				Command command = model == null ? null : ((IRevertibleArea) model).ModifyCommand;
				if (command == null) {
					base.Rotate(angle);
				} else {
					using (CommandWrapperDisposer tempForWrapper = ((IRevertibleArea) model).CommandMgr.WrapCommand()) {
                        // Undo rotates by the negated angle.
                        command.AddChange(() => base.Rotate(angle), () => base.Rotate(-angle));
						base.Rotate(angle);
					}
				}
			} finally {
				if (model != null)
					model.OnShapeChanged(FepShape);
			}
		}

		// rotate angle
		public override void RotateAt(Point2d center, Angle angle) {
			if (!angle.IsValid || angle == Angle.Right) {
				return;
			}

			IModel model = FepShape.Model;
			if (model != null)
				model.OnShapeChanging(FepShape);
			try {
				Command command = model == null ? null : ((IRevertibleArea) model).ModifyCommand;
				if (command == null) {
					base.RotateAt(center, angle);
				} else {
					using (CommandWrapperDisposer tempForWrapper = ((IRevertibleArea) model).CommandMgr.WrapCommand()) {
                        command.AddChange(() => base.RotateAt(center, angle), () => base.RotateAt(center, -angle));
						base.RotateAt(center, angle);
					}
				}
			} finally {
				if (model != null)
					model.OnShapeChanged(FepShape);
			}
		}

		// offset vector
		public override void Offset(Vector2d vt) {
			IModel model = FepShape.Model;
			if (model != null)
				model.OnShapeChanging(FepShape);
			try {
				Command command = model == null ? null : ((IRevertibleArea) model).ModifyCommand;
				if (command == null) {
					base.Offset(vt);
				} else {
					using (CommandWrapperDisposer tempForWrapper = ((IRevertibleArea) model).CommandMgr.WrapCommand()) {
                        // Undo offsets by the negated vector.
                        command.AddChange(() => base.Offset(vt), () => base.Offset(-vt));
						base.Offset(vt);
					}
				}
			} finally {
				if (model != null)
					model.OnShapeChanged(FepShape);
			}
		}

		// reflect along line. this line pass point(pt) with given slope angle.
		public override void Reflect(Point2d pt, Angle angle) {
			IModel model = FepShape.Model;
			if (model != null)
				model.OnShapeChanging(FepShape);
			try {
				Command command = model == null ? null : ((IRevertibleArea) model).ModifyCommand;
				if (command == null) {
					base.Reflect(pt, angle);
				} else {
					using (CommandWrapperDisposer tempForWrapper = ((IRevertibleArea) model).CommandMgr.WrapCommand()) {
                        // The undo action is the same reflection, since reflecting twice restores
                        // the polygon.
                        command.AddChange(() => base.Reflect(pt, angle), () => base.Reflect(pt, angle));
						base.Reflect(pt, angle);
					}
				}
			} finally {
				if (model != null)
					model.OnShapeChanged(FepShape);
			}
		}

		// reflect perpendicular to point
		public override void Reflect(Point2d pt) {
			IModel model = FepShape.Model;
			if (model != null)
				model.OnShapeChanging(FepShape);
			try {
				Command command = model == null ? null : ((IRevertibleArea) model).ModifyCommand;
				if (command == null) {
					base.Reflect(pt);
				} else {
					using (CommandWrapperDisposer tempForWrapper = ((IRevertibleArea) model).CommandMgr.WrapCommand()) {
                        command.AddChange(() => base.Reflect(pt), () => base.Reflect(pt));
						base.Reflect(pt);
					}
				}
			} finally {
				if (model != null)
					model.OnShapeChanged(FepShape);
			}
		}
	}
	//for SkelGraph cfg
	public class WallSectionGetOffsetWeight : IGetOffsetWeight
	{
		/// <summary>
		/// The thickest wall among the floor lines that have a wall, with missing-wall lines
		/// ignored.
		/// </summary>
		IFloor _floor;
		double _thickness;
		Poly2dInfo _info;

		public WallSectionGetOffsetWeight(IFloor floor)
		{
			_floor = floor;
			_info = _floor.GeoRegion.PolyInfo;
			_thickness = 0;
			foreach (IFloorLine fl in _floor.FloorLines)
			{
				if (!fl.MissingWall)
					_thickness = System.Math.Max(_thickness, fl.WallSection.Thickness);
			}
		}
		public double Thickness
		{
			get { return _thickness; }
		}
		public double GetOffsetWeight(Line2dObj curLn)
		{
			IFloorLine fl = curLn as IFloorLine;
			if (fl.Parent != _floor)
				return 0;
			// When every wall is zero thick, all lines get the same weight of 1.
			if (Shape.AreEqual(_thickness, 0))// all wall are empty
				return 1;
			// Lines that are not among the floor polygon's own lines get weight 0.
			int index = _info.PolyLines.IndexOf(curLn);
			if (index < 0)
				return 0;
			IFloorLine f = curLn as IFloorLine;
			// For example, with a thickest wall of 200, a line whose wall is 100 thick weighs 0.5.
			return f.WallSection.Thickness / _thickness;
		}
		/// <summary>
		/// Offset is needed after a missing-wall or arc line, or when the angle between the two
		/// directions is under 30 or over 330 degrees; for example, 10 returns true and 90 returns
		/// false.
		/// </summary>
		static bool NeedOffset(IFloorLine curFl, IFloorLine prevLn)
		{
			//1. missing wall
			if (prevLn.MissingWall)
				return true;
			//2. curLine and prevLine is different type
			if (prevLn.GeoLine.IsValidArc)
				return true;
			//3. if cur line is acute to prev line
			Vector2d v1 = prevLn.GeoLine.To - prevLn.GeoLine.From;
			Vector2d v2 = curFl.GeoLine.To - curFl.GeoLine.From;
			Angle angle = v2.AngleTo(v1);
			double d = angle.Degree;
			if (d > 330 || d < 30)
			{
				return true;
			}
			return false;
		}
	}
}
