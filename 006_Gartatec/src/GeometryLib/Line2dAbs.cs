/*
 * Abstract straight segment whose endpoint storage comes from a subclass through the From and To
 * properties, adding line geometry on top: vector, length, midpoint, bounds, transforms,
 * projection, reflection and crossing tests. Each transform copies an endpoint into a local,
 * changes it with a ref call on Point2d, then writes it back, so the subclass setter sees every
 * change. Point distance, sub-line splitting and line-line crossing go to GeoApiLine. Line-arc
 * crossing is handed to the arc, and the new cross points get their line parts swapped back.
 */
using System.Collections.Generic;

namespace Gartatec.GeometryLib
{
	public abstract class Line2dAbs : Line2dObj
	{
		#region interface Line2dObj Members
		public override LineType LineType
		{
			get { return LineType.Line; }
		}

		public override bool IsValidArc
		{
			get { return false; }
		}
		#endregion

		public void Set(double fromX, double fromY, double toX, double toY)
		{
			this.From = new Point2d(fromX, fromY);
			this.To = new Point2d(toX, toY);
		}

		#region Line Properties
		/// <summary>
		/// Vector of the Line from initial point to the ending point
		/// </summary>
		public Vector2d Vector
		{
			// Recomputed on every read, so Length, LengthSquare and PerpendicularBisector always
			// follow the current endpoints.
			get { return To - From; }
		}

		/// <summary>
		/// to get the length square of a line
		/// </summary>
		public double LengthSquare
		{
			get { return Vector.LengthSquare; }
		}

		public override double Length
		{
			get { return Vector.Length; }
		}
		
		/// <summary>
		/// Return the mid point of the Line
		/// </summary>
		public override Point2d MidPoint
		{
			get
			{
				return new Point2d((From.X + To.X) / 2, (From.Y + To.Y) / 2);
			}
		}
		#endregion

		#region Public Methods
		public override void ReverseDirection()
		{
			Point2d dbl = this.From;//swap
			this.From = this.To;
			this.To = dbl;
		}

		/// <summary>
		/// The points, lines and flags are passed on to GeoApiLine unchanged, with this segment's
		/// endpoints.
		/// </summary>
		public override void GetSubLines(List<Point2d> pts, List<Line2dObj> lines, bool sortPt, bool alignPt)
		{
			//must sort the points, or the sub line will not correct.
			GeoApiLine.GetLineSubLines(From, To, pts, lines, sortPt, alignPt);
		}

		public override bool Crosses(Line2dObj rhs, List<CrossPoint2d> pts = null, 
						LinePart lhsLP = LinePart.InLine, LinePart rhsLP = LinePart.InLine)
		{
			//for Arc&Line intersect
			if (rhs.LineType == LineType.Line)
			{
				return Crosses(rhs as Line2dAbs, pts, lhsLP, rhsLP);
			}
			else
			{
				//switch to rhs's Crosses
				//when success, switch the LinePart
				Arc2dAbs arc = rhs as Arc2dAbs;
				// The count is taken before the call so that only points the arc appends are
				// swapped afterwards. For example, with 3 points already in pts and 2 found,
				// nNewFindCount is 2, and pts[4] and pts[3] are changed.
				int nBeginCount = pts == null ? 0 : pts.Count;
				// In the arc's own Crosses the arc is the left operand, so the two LinePart
				// arguments are passed in swapped order.
				bool bFind = arc.Crosses(this, pts, rhsLP, lhsLP);
				if (bFind && pts != null)
				{
					int nNewFindCount = pts.Count - nBeginCount;
					for (int i = 1; i <= nNewFindCount; ++i)
					{
						// The element is read out, swapped and assigned back, so the list holds
						// the swapped value.
						CrossPoint2d cp2d = pts[pts.Count - i];
						cp2d.SwapLinePart();
						pts[pts.Count - i] = cp2d;
					}
				}
				return bFind;
			}
		}
		public bool Crosses(Line2dAbs rhs, List<CrossPoint2d> pts = null,
										LinePart lhsLP = LinePart.InLine, LinePart rhsLP = LinePart.InLine)
		{
			CrossPoint2d cp2d = new CrossPoint2d();
			// cp2d is appended only when the crossing test succeeds. A null pts still gets a true
			// or false answer.
			if (GeoApiLine.Line_Crosses(this, rhs, ref cp2d, lhsLP, rhsLP))
			{
				if (pts != null) pts.Add(cp2d);
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		#region Geo2dObj Members
		public override double DistanceSqr(Point2d pt)
		{
			// Forwards to the ref overload so both share one computation over the finite segment.
			return this.DistanceSqr(ref pt);
		}

		public override double DistanceSqr(ref Point2d pt)
		{
			return GeoApiLine.Line_Finite_Point_DistanceSqr(this.From, this.To, ref pt);
		}

		public override Rect2d BoundingRect
		{
			get
			{
				Rect2d rect = new Rect2d(From, To);
				return rect;
			}
		}

		public override void ExpandRectToInclude(ref Rect2d rect)
		{
			rect.ExpandToInclude(From);
			rect.ExpandToInclude(To);
		}

		/// <summary>
		/// Transform<br/>
		/// Rotate<br/>
		/// RotateAt<br/>
		/// Offset<br/>
		/// </summary>	
		public override void Transform(Matrix2d matrix)
		{
			// Properties cannot be passed by ref, so each endpoint goes through a local copy.
			Point2d pt = From;
			matrix.Transform(ref pt);
			From = pt;

			pt = To;
			matrix.Transform(ref pt);
			To = pt;
		}

		public override void Rotate(Angle angle)
		{
			Point2d pt = From;
			Point2d.Rotate(ref pt, angle);
			From = pt;

			pt = To;
			Point2d.Rotate(ref pt, angle);
			To = pt;
		}

		public override void RotateAt(Point2d center, Angle angle)
		{
			Point2d pt = From;
			Point2d.RotateAt(ref pt, center, angle);
			From = pt;

			pt = To;
			Point2d.RotateAt(ref pt, center, angle);
			To = pt;
		}

		public override void Offset(Vector2d vt)
		{
			From = From + vt;
			To = To + vt;
		}

		public override Interval Project(Angle angle)
		{
			// Both endpoints are projected. The Interval constructor orders them, so a segment
			// pointing either way gives the same interval.
			return new Interval(From.Project(angle), To.Project(angle));
		}

		public override Interval Project(Point2d pt, Angle angle)
		{
			return new Interval(From.Project(pt, angle), To.Project(pt, angle));
		}

		public override void Reflect(Point2d pt, Angle angle)
		{
			Point2d from = From;
			Point2d.Reflect(ref from, pt, angle);
			From = from;

			Point2d to = To;
			Point2d.Reflect(ref to, pt, angle);
			To = to;
		}

		public override void Reflect(Point2d pt)
		{
			Point2d from = From;
			Point2d.Reflect(ref from, pt);
			From = from;

			Point2d to = To;
			Point2d.Reflect(ref to, pt);
			To = to;
		}
		#endregion

		/// <summary>
		/// the perpendicular bisector line
		/// </summary>
		public Line2d PerpendicularBisector
		{
			get
			{
				Vector2d vtLine = this.Vector;
				vtLine.TurnLeft();

				// Starts at the midpoint and ends at the midpoint plus the turned line vector. For
				// example, From (0,0) and To (4,2) give a start of (2,1).
				double fromX = (From.X + To.X) / 2;
				double fromY = (From.Y + To.Y) / 2;
				return new Line2d(fromX, fromY, fromX + vtLine.I, fromY + vtLine.J);
			}
		}//PerpendicularBisector
	}//class Line2dAbs
}
