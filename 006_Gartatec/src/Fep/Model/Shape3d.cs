using System;
using System.Linq;
using Gartatec.Revertible;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.G3d;
using System.Xml.Linq;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// 3D shape related
	/// </summary>
	public static class Shape3d
	{
		#region "3D related"
		public delegate Matrix3d GetFoldableMatrixDel(IFoldable fd);
		/// <summary>
		/// Consulted only for foldables that are neither walls nor ceilings. With no handler set,
		/// such foldables add no transform.
		/// </summary>
		static public GetFoldableMatrixDel ExtGetFoldableMatrix { get; set; }
		/// <summary>
		/// Tried before the stair-step lookup. Any non-null result replaces the tread matrix as the
		/// starting transform.
		/// </summary>
		static public GetInStairMatrixDel ExtGetInStairMatrix { get; set; }
		/// <summary>
		/// Calculate a 3d transform matrix, based on shape itself and all its owners. 
		/// Normally these matrixes are the normal vector for each point on the shape.
		/// For example, the normal vector of any point on a wall is defined to perpendicular
		/// to the wall's floorline, maxtrix will be calculated as wall located at X, Y plane, 
		/// floorline's clockwise direction point to Y postive direction to ensure z positive 
		/// is outside the wall.
		/// </summary>
		/// <param name="shape">Shape</param>
		/// <returns>A standard 3d transform matrix will be calculated and returned</returns>
		public static Matrix3d GetMatrix3d(IShape shape)
		{
			if (shape == null) return null;
			// Each matrix is appended, so the innermost transform (stair, then elevation lift)
			// acts on the point first and outer containers act after it. A null result means no
			// transform at all.
			Matrix3d mt = GetInStairMatrix(shape);
			// Each pass moves outward by one foldable or elevation. The loop ends when neither is
			// found in the current shape or its ancestors.
			while (true)
			{
				Matrix3d mtPrsm = GetElevationFloorMatrix3d(shape);
				Multiply(ref mt, mtPrsm);
				IShape shpParent = GetFirstFoldableOrElevation(shape);
				if (shpParent is IElevation)
				{
					IElevation ele = shpParent as IElevation;
					// A deck that is not a wall yields null here, and the walk continues from the
					// deck.
					Matrix3d mt3d = GetEleOnArcWallFinalMatrix(ele.Deck as IWall, ele);
					// The arc section matrix already contains the wall's full matrix from
					// GetMatrix3d. The walk must stop here, or the wall's containers would be
					// applied twice.
					if (mt3d != null)
					{
						Multiply(ref mt, mt3d);
						return mt;
					}
					shape = ele.Deck;
				}
				else if (shpParent is IFoldable)
				{
					IFoldable fold = shpParent as IFoldable;
					Matrix3d fd = GetFoldableMaxtrix(fold);
					Multiply(ref mt, fd);
					shape = fold.FoldBase;
					if (shape is IPrism)
						shape = (shape as IPrism).Floor;
				}
				else break;
			}
			return mt;
		}
		/// <summary>
		/// Transform a Point2d to a Point3d, based on the matrix3d from shape.
		/// </summary>
		/// <param name="shp">Shape</param>
		/// <param name="pt">Point</param>
		/// <returns>Transformed 3d point</returns>
		public static Point3d GetPoint3d(IShape shape, Point2d pt)
		{
			// if pt is Point3d, needs convert to Point2d first
			Point3d p3d = new Point3d(pt);
			Matrix3d mt = GetMatrix3d(shape);
			// A null matrix leaves the point exactly as built from pt.
			if (mt != null) mt.Transform(ref p3d);
			return p3d;
		}
		/// <summary>
		/// Get wall's XY plane matrix3d
		/// </summary>
		/// <param name="wall">IWall</param>
		/// <returns>Wall's XY plane matrix3d</returns>
		public static Matrix3d GetWallArcSectionMatrix(Matrix3d mtWall, Matrix3d mtFloor, Line2dObj floorline, Point2d pt1, Point2d pt2, bool floorLineReversed)
		{
			if (mtWall == null || floorline == null) return null;
			Angle angSection = (pt2 - pt1).Angle;
			// With floorLineReversed false, the anchor and reference angle match GetWallMatrix's
			// lower branch. That branch puts the floor line's To at the origin, with X along From
			// - To.
			Angle angSec = floorLineReversed ? (floorline.To - floorline.From).Angle : (floorline.From - floorline.To).Angle;
			// stop here if any angle is invalid, stop and return null now
			if (!angSection.IsValid || !angSec.IsValid) return null;

			// We need to find a plane, which angle is same as angEnd, later we rotate the plane
			// to set it in position. Obvously we can use the mt3d of the floorline or finished arc:
			// for floor line, we can rotate around the vecter (0, 0, 1), which is the finished arc's 
			// normal vector, no matter how many rotations for the arc before or adding this one.
			Vector3d v3d = Vector3d.NormalZ; // work on Vector3d instead Vector2d, because that can
			if (mtFloor != null) mtFloor.Transform(ref v3d);			// work with 3d matrix, and later we will use the rotated vector
			Matrix3d mt3d = new Matrix3d(mtWall);

			Vector2d vctTrans = pt1 - (floorLineReversed ? floorline.From : floorline.To);
			Vector3d v3dTrans = mtFloor == null ? new Vector3d(vctTrans) : mtFloor.Transform(vctTrans);
			// The translation is appended before the rotation, so the pivot p3dAt is pt1's
			// position after the move. Turning by angSection - angSec lines the plane up with pt1
			// to pt2.
			mt3d.Translate(v3dTrans, Matrix3dOrder.Matrix3dOrderAppend);
			Point3d p3dAt = mtFloor == null ? new Point3d(pt1) : mtFloor.Transform(pt1);
			mt3d.RotateAt(v3d, p3dAt, angSection - angSec, Matrix3dOrder.Matrix3dOrderAppend);
			
			return mt3d;
		}
		/// <summary>
		/// Get Wall XY Plane MatrixbJ
		/// </summary>
		/// <param name="floorline">IFloorLine</param>
		/// <returns>Wall's XY plane matrix3d</returns>
		public static Matrix3d GetFloorMatrix3d(IShape shape)
		{
			// Returns the full matrix of whatever the nearest elevation or foldable hangs on, its
			// deck or fold base. Returns null when neither lies above the shape.
			IShape fold = GetFirstFoldableOrElevation(shape);
			if (fold is IElevation)
				return GetMatrix3d((fold as IElevation).Deck);
			else if (fold is IFoldable) 
				return GetMatrix3d((fold as IFoldable).FoldBase);
			return null;
		}

		/// <summary>
		/// Lifts a shape on an elevation's floor by the prism's MaxWallHeight. For a prism that is
		/// not a normal elevation the lift is downward: height 2400 gives z -2400. Returns null for
		/// anything not under an IFloor of such a prism.
		/// </summary>
		static Matrix3d GetElevationFloorMatrix3d(IShape shape)
		{
			IFloor floor = Shape.GetParentShape<IFloor>(shape);
			if (floor == null) return default(Matrix3d);
			IPrism prism = floor.Parent as IPrism;
			if (prism == null) return default(Matrix3d);
			if (prism is IElevation || prism is ITopElevation)
			{
				bool toCeiling = !Shape.IsNormalElevation(prism);
				return new Matrix3d(new Vector3d(0, 0, toCeiling ? -prism.MaxWallHeight : prism.MaxWallHeight));
			}
			return default(Matrix3d);
		}
		/// <summary>
		/// Find the first elevation's deck or foldable in shape and all of its parents
		/// </summary>
		/// <param name="shape">IShape</param>
		/// <returns>Found first elevation's deck or foldable</returns>
		static IShape GetFirstFoldableOrElevation(IShape shape)
		{
			IFoldable fd = null;
			IFoldBase fb = null;
			IElevation de = null;
			// The shape itself is checked before its parents, and the first match stops the walk.
			// If one shape fills several roles, elevation wins over foldable and foldable over
			// fold base.
			while (shape != null && fd == null && fb == null && de == null)
			{
				fd = shape as IFoldable;
				fb = shape as IFoldBase;
				de = shape as IElevation;
				shape = shape.Parent;
			}
			if (de != null) return de;
			if (fd != null) return fd;
			// A fold base hands back its UpLevelFoldable, which may itself be null.
			if (fb != null) return fb.UpLevelFoldable;
			return null;
		}
		/// <summary>
		/// A Helper function to multiply two matrixes, support null matrix.
		/// </summary>
		/// <param name="mt">Ref to Matrix3d</param>
		/// <param name="mfd">Matrix3d to multiply (append)</param>
		static void Multiply(ref Matrix3d mt, Matrix3d mfd)
		{
			if (mfd == null) return;
			// When mt is null it takes mfd's reference, not a copy, so later appends change that
			// same object. With append order, mfd acts after mt.
			if (mt == null) mt = mfd;
			else mt.Multiply(mfd, Matrix3dOrder.Matrix3dOrderAppend);
		}
		/// <summary>
		/// Get 3d transform matrix for a foldable shape.
		/// </summary>
		/// <param name="fd">IFoldable</param>
		/// <returns>3d Transform matrix</returns>
		static Matrix3d GetFoldableMaxtrix(IFoldable fd)
		{
			if (fd == null) return null;
			switch (fd.ShapeType)
			{
				case ShapeType.Wall: return GetWallMatrix(fd as IWall);
				case ShapeType.Ceiling: return GetCeilingMatrix(fd as ICeiling);
			}
			// Walls and ceilings never reach the external handler.
			if (ExtGetFoldableMatrix != null) return ExtGetFoldableMatrix(fd);
			return null;
		}

		static Matrix3d GetEleOnArcWallFinalMatrix(IWall wall, IElevation ele)
		{
			// Returns null unless ele stands directly on this wall. A floor line that is not a
			// valid arc also gives null, so the caller goes on walking from the deck.
			if (wall == null || wall.FloorLine == null || ele == null || ele.Deck != wall) return null;
			if (!wall.FloorLine.GeoLine.IsValidArc) return default(Matrix3d);
			Arc2dAbs arc = wall.FloorLine.GeoLine as Arc2dAbs;
			double arcLat = arc.Length;
			var rect = (ele.Floor as IAreaShape).GeoRegion.BoundingRect;
			// Offsets are measured back from the arc's end. Example: arc length 500, Left 100 and
			// Right 300 put pt1 at 400 and pt2 at 200 from the start.
			Point2d pt1 = arc.GetPointOnPosition(arcLat - rect.Left);
			Point2d pt2 = arc.GetPointOnPosition(arcLat - rect.Right);
			Matrix3d mt3dWall = GetMatrix3d(wall);
			Matrix3d mt3dFloor = GetFloorMatrix3d(wall);

			Vector2d vec = pt1 - pt2;
			// The start point handed on lies rect.Right along the chord from pt2 toward pt1, which
			// is 300 units in the example.
			vec.SetLength(rect.Right);
			return GetWallArcSectionMatrix(mt3dWall, mt3dFloor, arc, pt2 + vec, pt2, false);
		}
		/// <summary>
		/// Get wall's 3d matrix
		/// </summary>
		/// <param name="wall">IWall</param>
		/// <returns>3d transform matrix for wall</returns>
		static Matrix3d GetWallMatrix(IWall wall)
		{
			IFloorLine fl = wall == null ? null : wall.FloorLine;
			if (fl == null) return null;
			IPrism prsm = wall.Parent as IPrism;
			// Falls back to the prism above the floor line when the wall is not a direct child of
			// a prism.
			if (prsm == null) prsm = Shape.GetParentShape<IPrism>(wall.FloorLine);
			bool toCeiling = Shape.IsNormalElevation(prsm);
			Matrix3d mt = new Matrix3d();
			// Steps are appended in order: stand the plane up, turn it to the floor line, then
			// move it. Translations must come after the rotations so the turns happen about the
			// origin. In this branch X runs From to To and the wall drops by MaxWallHeight.
			if (toCeiling)
			{
				mt.Rotate(Vector3d.NormalX, Angle.Up, Matrix3dOrder.Matrix3dOrderAppend);
				mt.Rotate(Vector3d.NormalZ, (fl.GeoLine.To - fl.GeoLine.From).Angle, Matrix3dOrder.Matrix3dOrderAppend);	// 绕Z转到方向与FL方向同
				mt.Translate(new Vector3d(fl.GeoLine.From), Matrix3dOrder.Matrix3dOrderAppend);				// z:0 ---> FL.From
				mt.Translate(new Vector3d(0, 0, -prsm.MaxWallHeight), Matrix3dOrder.Matrix3dOrderAppend);				// z:0 ---> -Prism.H
			}
			else
			{
				// Here X runs To to From with the origin at To, the reverse of the upper branch,
				// and there is no height offset.
				mt.Rotate(Vector3d.NormalX, Angle.Up, Matrix3dOrder.Matrix3dOrderAppend);
				mt.Rotate(Vector3d.NormalZ, (fl.GeoLine.From - fl.GeoLine.To).Angle, Matrix3dOrder.Matrix3dOrderAppend);
				mt.Translate(new Vector3d(fl.GeoLine.To), Matrix3dOrder.Matrix3dOrderAppend);
			}
			return mt;
		}
		
		/// <summary>
		/// Calculate Ceiling's matrix, it's Z is located at Room's itop, x/y is still located on the floor
		/// plane, and rotated to make the view from bottom can read it. Bcs ceiling, contrary with other
		/// shapes, also can be inhale, we must rotate it 180 deg around its center.
		/// </summary>
		/// <param name="ceiling">ceiling</param>
		/// <returns>Calculated Matrix3d</returns>
		static Matrix3d GetCeilingMatrix(ICeiling ceiling)
		{
			IRoom room = ceiling == null ? null : ceiling.Parent as IRoom;
			if (room == null) return null;
			// Assumes the room's floor is an IAreaShape.
			Rect2d rect = (room.Floor as IAreaShape).GeoRegion.BoundingRect;
			Matrix3d mt = new Matrix3d();
			// The pivot sits at half the room's bounding width, so the turn is about the ceiling's
			// centre line rather than its left edge.
			mt.RotateAt(Vector3d.NormalY, new Point3d(rect.Width / 2, 0, 0), Angle.Left, Matrix3dOrder.Matrix3dOrderAppend);
			Point2d pt = rect.BottomLeft;
			// Then moved to the bounding rectangle's bottom-left corner, at the room's
			// MaxWallHeight.
			mt.Translate(pt.X, pt.Y, room.MaxWallHeight, Matrix3dOrder.Matrix3dOrderAppend);
			return mt;
		}

		public delegate Matrix3d GetInStairMatrixDel(IShape fd);
		/// <summary>
		/// Calculate Matrix for shape if it is placed upon/in stair.
		/// </summary>
		/// <param name="shape">Stair shape</param>
		/// <returns>Matrix3d</returns>
		static Matrix3d GetInStairMatrix(IShape shape)
		{
			if (ExtGetInStairMatrix != null)
			{
				Matrix3d v = ExtGetInStairMatrix(shape);
				if (v != null) return v;
			}
			// Gives null when the shape has no stair-step ancestor, so ordinary shapes start the
			// chain with no transform.
			IStairStep ss = Shape.GetParentShape<IStairStep>(shape);
			return GetStairTreadMatrix(ss);
		}
		/// <summary>
		/// Matrix for stair's tread
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static Matrix3d GetStairTreadMatrix(IStairStep st)
		{
			if (st == null) return default(Matrix3d);
			IStairUnit unit = st.Parent as IStairUnit;
			if (unit == null) return default(Matrix3d);
			Matrix3d mt = new Matrix3d(new Vector3d(0, 0, GetStairStepAltitude(st)));
			double nosing = GetStairStepNosing(unit);
			// A nosing above zero is always below TreadWidth (see GetStairStepNosing), so the
			// divisor stays positive. A tread of 300 with nosing 30 scales Y by 300/270, about
			// 1.11.
			if (GeoMath.AreGeoGreater(nosing, 0))
			{
				// Prepend makes the stretch, about the step's bounding-rect bottom-left, act
				// before the lift.
				mt.ScaleAt(new Point3d(st.GeoRegion.BoundingRect.BottomLeft), 1, unit.TreadWidth / (unit.TreadWidth - nosing), 1, Matrix3dOrder.Matrix3dOrderPrepend);
			}
			return mt;
		}
		/// <summary>
		/// Get stairstep's nosing
		/// </summary>
		/// <param name="st"></param>
		/// <returns></returns>
		public static double GetStairStepNosing(IStairUnit su)
		{
			// Nosing counts only for L-style units and only while it is smaller than the tread
			// width. Otherwise the result is 0.
			if (su == null || su.UnitStyle != StairUnitStyle.RightAngleLanding || !GeoMath.AreGeoLess(su.Nosing, su.TreadWidth))
				return 0;
			return su.Nosing;
		}
		/// <summary>
		/// Get a StairStep's height from floor
		/// </summary>
		/// <param name="st"></param>
		/// <returns></returns>
		public static double GetStairStepAltitude(IStairStep st)
		{
			if (st == null) return 0;
			IStairUnit su = st.Parent as IStairUnit;
			if (su == null) return 0;
			IStairway sa = su.Parent as IStairway;
			if (sa == null) return 0;
			double alt = 0;
			// The result is the top of this step: its own rises plus every earlier unit in full.
			// Example: an earlier 10-step unit with rise 170, and this step at index 2 with rise
			// 180, give 1700 + 540 = 2240.
			int idx = su.Steps.IndexOf(st);
			if (idx < 0) return 0;
			alt += (idx + 1) * su.RiseHeight;
			// A unit missing from the stairway gives -1, so only its own steps are counted.
			int idxSU = sa.Units.IndexOf(su);
			for (int i = 0; i < idxSU; i++)
			{
				IStairUnit eachSU = sa.Units[i];
				alt += eachSU.RiseHeight * eachSU.StepCount;
			}
			return alt;
		}
		/// <summary>
		/// Matrix for stair's rise, involving three parents of the step. It's TreadLine defines 
		/// the step's height to floor.
		/// </summary>
		/// <param name="s">Step</param>
		/// <returns>Rise almost like a wall, X, Y is defined by</returns>
		public static Matrix3d GetStairRiseMatrix(IStairStep st)
		{
			if (st == null) return default(Matrix3d);
			IStairLine sl = st.TreadLine;
			if (sl == null) return default(Matrix3d);
			IStairUnit su = st.Parent as IStairUnit;
			if (su == null) return default(Matrix3d);
			Vector2d vctDirection = sl.GeoLine.To - sl.GeoLine.From;
			Point2d from = sl.GeoLine.From;
			double alt = GetStairStepAltitude(st);
			Matrix3d riseMatrix = new Matrix3d(Vector3d.NormalX, Angle.Up);
			riseMatrix.Rotate(Vector3d.NormalZ, vctDirection.Angle, Matrix3dOrder.Matrix3dOrderAppend);

			// The rise's bottom edge sits at the previous step's top, alt minus one RiseHeight,
			// anchored at the tread line's From.
			riseMatrix.Translate(from.X, from.Y, alt - su.RiseHeight, Matrix3dOrder.Matrix3dOrderAppend);
			return riseMatrix;
		}
		/// <summary>
		/// Calculate StairStep's Thickness based on step and its parents. It will return 0.0 if fail.
		/// </summary>
		/// <param name="st">StairStep</param>
		/// <returns>Result thickness</returns>
		public static double GetStairStepThickness(IStairStep st)
		{
			IStairUnit unit = Shape.GetParentShape<IStairUnit>(st);
			if (unit == null) return 0;
			return unit.StepThickness;
		}
		/// <summary>
		/// Get Stair's wrap around matrix, which face will be configured by parameter <c>face</c>.
		/// Wrap means, the shape which matrix applied to, will be treated like a closed 6-manifolds, for at
		/// least drawn in 3d.
		/// </summary>
		/// <param name="st">IStairStep</param>
		/// <param name="face">Stair wrap face</param>
		/// <returns>Matrix3d</returns>
		public static Matrix3d GetStairWrapMatrix(IStairStep st, StairWrapFace face)
		{
			if (st == null) return default(Matrix3d);
			if (face == StairWrapFace.Top) return GetStairTreadMatrix(st);
			if (face == StairWrapFace.Bottom)
			{
				Matrix3d xmt = GetStairTreadMatrix(st);
				// The offset is at least 1 unit, so top and bottom never coincide even when the
				// thickness is 0.
				xmt.Translate(0, 0, -Math.Max(1, GetStairStepThickness(st)), Matrix3dOrder.Matrix3dOrderAppend);
				return xmt;
			}
			// Only Top, Bottom, Front and Back are produced. Any other face gives null.
			if (face != StairWrapFace.Front && face != StairWrapFace.Back) return default(Matrix3d);
			IStairLine sl = face == StairWrapFace.Front ? st.TreadLine : st.RiseLine;
			if (sl == null) return default(Matrix3d);
			Vector2d vctDirection = sl.GeoLine.To - sl.GeoLine.From;	// if face is front, we keep from (tread.from) unchanged
			// The back face uses the rise line reversed and anchored at its To, and is tilted Down
			// instead of Up. This makes it face the opposite way to the front.
			if (face != StairWrapFace.Front)	vctDirection.Reverse();
			Point2d from = face == StairWrapFace.Front ? sl.GeoLine.From : sl.GeoLine.To;
			double alt = GetStairStepAltitude(st);	// st.Parent as IStairUnit
			Matrix3d mt = new Matrix3d(Vector3d.NormalX, face == StairWrapFace.Front ? Angle.Up : Angle.Down);
			if (face == StairWrapFace.Back) 
				mt.Translate(0, GetStairStepNosing(st.Parent as IStairUnit), 0, Matrix3dOrder.Matrix3dOrderAppend);
			mt.Rotate(Vector3d.NormalZ, vctDirection.Angle, Matrix3dOrder.Matrix3dOrderAppend);
			// The front starts at alt minus the step thickness, and the back starts at alt.
			mt.Translate(from.X, from.Y, face == StairWrapFace.Front ? alt - GetStairStepThickness(st): alt, Matrix3dOrder.Matrix3dOrderAppend);
			return mt;
		}

		#endregion	// 3D related
		public static bool IsTopShape3D(ITopLevelShape ts)
		{
			if (ts == null) return false;
			// Null is never 3D. Markups count only when they are symbols.
			if (ts.ShapeType == ShapeType.Room || ts.ShapeType == ShapeType.TopElevation || ts.ShapeType == ShapeType.Stairway || ts.ShapeType == ShapeType.TopPolyLine)
				return true;
			return ts.ShapeType == ShapeType.TopMarkup && (ts as IMarkup).MarkupType == MarkupType.Symbol;
		}
	}
} 
