/*
 * Orders, measures and intersects 2D straight segments and circular arcs carried as Line2dObj,
 * Line2dAbs and Arc2dAbs values. Nested comparers order points along a segment or arc once a line
 * has been assigned to them, and the sorting and splitting helpers use the same dominant-axis
 * rule. Distance functions project a point onto a line or circle, write the foot back through ref
 * and return the squared distance. Crossing functions intersect segments, circles and arcs, tag
 * each hit with a LinePart for both operands through CheckOnLinePart, and keep only hits whose
 * parts fall in the caller's masks; GetLinkCross first catches endpoints that meet within the
 * route-link tolerance. Sub-route, offset, angle and Trim helpers reshape or join connected
 * pieces.
 */
using System;
using System.Collections.Generic;
namespace Gartatec.GeometryLib
{
	/// <summary>
    /// 直线静态处理API
	/// </summary>
    public static class GeoApiLine
	{
		/// <summary>
		/// Delegates to an arc comparer or a straight-line comparer, depending on the Line2dObj
		/// assigned through LineObj; until LineObj is set, _cmper and _line are null, so Compare
		/// and Contains throw NullReferenceException.
		/// </summary>
		public class Point2dOnLine2dObjOrderCompare : IComparer<Point2d>
		{
			#region private method
			/// <summary>
			/// Forwarded to Point2dOnLine2dOrderCompare.SetLine on every straight-line assignment:
			/// true orders by signed distance along the unit direction, false by the dominant-axis
			/// rule. Arcs ignore it.
			/// </summary>
			private bool _project;
			/// <summary>
			/// The comparer chosen by the last LineObj assignment; every Compare call goes through
			/// it.
			/// </summary>
			private	IComparer<Point2d> _cmper = null;
			/// <summary>
			/// Created on the first arc assignment and reused for later arcs.
			/// </summary>
			private	Point2dOnArcLine2dOrderCompare _arcCmp = null;
			/// <summary>
			/// Created on the first straight assignment, then reconfigured by SetLine on each later
			/// one.
			/// </summary>
			private	Point2dOnLine2dOrderCompare _lineCmp = null;
			/// <summary>
			/// Kept so Contains can compare against the From and To endpoints.
			/// </summary>
			private	Line2dObj _line = null;
			#endregion

			public Point2dOnLine2dObjOrderCompare(bool projectOnLine2d)
			{
				_project = projectOnLine2d;	
			}

			public Line2dObj LineObj
			{
				set
				{
					_line = value;
                    // IsValidArc is read from value, so value must not be null.
                    if (value.IsValidArc)
					{
						if(_arcCmp == null)
							_arcCmp = new Point2dOnArcLine2dOrderCompare();
                        // An object that reports IsValidArc but is not an Arc2dAbs casts to null
                        // here, and the ArcLine setter then throws ArgumentException.
                        _arcCmp.ArcLine = value as Arc2dAbs;
						_cmper = _arcCmp;
					}
					else
					{
						if(_lineCmp == null)
							_lineCmp = new Point2dOnLine2dOrderCompare();
                        // Only From and To are used, so anything that is not a valid arc is
                        // ordered as the straight chord between its ends.
                        _lineCmp.SetLine(value.From, value.To, _project);
						_cmper = _lineCmp;
					}
				}
			}

			public int Compare(Point2d pt1, Point2d pt2)
			{
				return _cmper.Compare(pt1,pt2);
			}

			/// <summary>
			/// 线上点或线内点 + 端点处理
			/// </summary>
			/// <param name="pt"></param>
			/// <param name="allowOnEnds"> true : OnLine or InLine; false : InLine </param>
			/// <returns></returns>
			public bool Contains(Point2d pt, bool allowOnEnds)
			{
				// Tests whether pt falls between From and To in the active ordering, not whether
				// it lies on the geometry: in projection mode a point off to the side still
				// counts. Example with projection on and line (0,0)-(10,0): pt (5,3) has dot 5
				// against 0 and 10, so Compare gives 1 then -1 and the result is true; pt (0,0)
				// compares 0 with From and is accepted only when allowOnEnds is true.
				if(allowOnEnds)
				{
					return 
						Compare(pt,_line.From) >= 0 &&
						Compare(pt,_line.To) <= 0;
				}
				else
				{
					return 
						Compare(pt,_line.From) > 0 &&
						Compare(pt,_line.To) < 0;
				}
			}

            /// <summary>
            /// Returns null while a straight line is active, since the as-cast fails.
            /// </summary>
            public Point2dOnArcLine2dOrderCompare OnArcCompare
            {
                get
                {
                    return _cmper as Point2dOnArcLine2dOrderCompare;
                }
            }

            /// <summary>
            /// Returns null while an arc is active.
            /// </summary>
            public Point2dOnLine2dOrderCompare OnLineCompare
            {
                get
                {
                    return _cmper as Point2dOnLine2dOrderCompare;
                }
            }
        }

        /// <summary>
        /// Orders points assumed to lie on an arc by their direction as seen from the arc's From
        /// point, using the chord From→To as reference. ArcLine must be set first, because Compare
        /// reads _arc without a null check.
        /// </summary>
        public class Point2dOnArcLine2dOrderCompare : IComparer<Point2d>
        {
            Arc2dAbs _arc;

            public Point2dOnArcLine2dOrderCompare()
            {
            }

            public Arc2dAbs ArcLine
            {
                get
                {
                    return _arc;
                }
                set
                {
                    // The setter throws ArgumentException for null or for any arc whose IsValidArc
                    // is false.
                    _arc = value;
                    if (_arc == null || !_arc.IsValidArc)
                        throw new ArgumentException();
                }
            }

            /// <summary>
            /// assume OnLineObj(pt1) and OnLineObj(pt2)
            /// </summary>
            /// <param name="pt1"></param>
            /// <param name="pt2"></param>
            /// <returns></returns>
            public int Compare(Point2d pt1, Point2d pt2)
            {
                // The chord is not normalized; only the signs and relative sizes of its dot and
                // cross products are used below.
                Vector2d vtLineObj = _arc.To - _arc.From;

                // && binds tighter than ||, so this returns 0 for identical points or for a
                // zero-length chord, from which no order can be derived.
                if (pt1.X == pt2.X && pt1.Y == pt2.Y || vtLineObj.I == 0 && vtLineObj.J == 0)
                    return 0;

                // A point exactly on From sorts before every other point.
                Vector2d vt1 = pt1 - _arc.From;
                if (vt1.I == 0 && vt1.J == 0)
                    return -1;

                // Symmetric case: pt2 on From makes pt1 the later one.
                Vector2d vt2 = pt2 - _arc.From;
                if (vt2.I == 0 && vt2.J == 0)
                    return 1;

                // With unit directions, each dot product below is the chord length times the
                // cosine of the angle between the chord and the point's direction, so the
                // comparison depends on that angle only.
                vt1.Normalize();
                vt2.Normalize();

                Vector2d vtArcDir = _arc.OnArc - _arc.Center;
                // A point counts as on the arc side when its cross product with the chord has the
                // same sign as the chord crossed with Center→OnArc; a point exactly on the chord
                // line gives zero and is never on the arc side.
                bool pt1OnArcSide = vtLineObj.Cross(vt1) * vtLineObj.Cross(vtArcDir) > 0;
                bool pt2OnArcSide = vtLineObj.Cross(vt2) * vtLineObj.Cross(vtArcDir) > 0;

                // Points on opposite sides are ordered at once: the one on the arc side sorts
                // first.
                if (pt1OnArcSide != pt2OnArcSide)
                    return pt1OnArcSide ? -1 : 1;

                double dot1 = vtLineObj.Dot(vt1);
                double dot2 = vtLineObj.Dot(vt2);

                // Exact equality, with no tolerance, makes the two points equal in order.
                if (dot1 == dot2)
                    return 0;

                // On the arc side, a larger dot means a smaller angle to the chord, which for
                // points on a circle through From and To means closer to To, so that point sorts
                // later. Example: chord (0,0)-(2,0), pt1 at 60° gives dot 1 and pt2 at 30° gives
                // about 1.73, so -1 is returned and pt1 comes first. Off the arc side the order is
                // reversed.
                if (pt1OnArcSide)
                    return dot1 > dot2 ? 1 : -1;
                else
                    return dot1 > dot2 ? -1 : 1;
            }
        }

        /// <summary>
        /// Orders points along a straight segment in one of two modes fixed by SetLine: projection
        /// mode compares signed distances along the unit direction with tolerance, while axis mode
        /// compares the dominant coordinate through the Point2d comparison methods. SetLine must
        /// run before the instance Compare is used.
        /// </summary>
        public class Point2dOnLine2dOrderCompare : IComparer<Point2d>
		{
			Point2d _ptFrom;
			Point2d _ptTo;
			//
			bool _compareX;
			/// <summary>
			/// _compareX and _ascending are written only by Init in axis mode; in projection mode
			/// they keep earlier values and are not read.
			/// </summary>
			bool _ascending;
			/// <summary>
			/// When false, every pair compares equal, so sorting with this comparer gives no
			/// defined order.
			/// </summary>
			bool _validLine;
			//
			Nullable<Vector2d> _vtLine;

			#region public method
			public Point2dOnLine2dOrderCompare()
			{}

            public void SetLine(Point2d ptFrom, Point2d ptTo, bool project)
            {
                _ptFrom = ptFrom;
                _ptTo = ptTo;
                if(project)
                {
                    Vector2d vtLine = ptTo - ptFrom;
                    // A direction that Normalize cannot normalize marks the line invalid; the zero
                    // vector stored instead is never read, because Compare returns 0 first.
                    if(vtLine.Normalize())
                    {
                        _vtLine = vtLine;
                        _validLine = true;
                    }
                    else
                    {
                        _vtLine = new Vector2d();
                        _validLine = false;
                    }
                }
                else
                {
                    _vtLine = null;
                    // Init writes the mode fields of this instance directly by ref.
                    Init(_ptFrom, _ptTo, ref _compareX, ref _ascending, ref _validLine);
                }
			}

            /// <summary>
            /// Chooses the coordinate with the larger spread between the endpoints and whether it
            /// grows from `from` to `to`; a tie goes to Y. Example: from (0,0) to (3,-5) gives |dx|
            /// 3 &lt; |dy| 5, so compareX is false and ascending is false, meaning descending Y.
            /// When the points are equal, only validLine is written and compareX and ascending keep
            /// the values passed in.
            /// </summary>
            public static void Init(Point2d from, Point2d to, ref bool compareX, ref bool ascending, ref bool validLine)
            {
                if(from == to)
                {
                    validLine = false;
                }
                else
                {
                    validLine =true;
                    if(Math.Abs(from.X - to.X) > Math.Abs(from.Y - to.Y))
                    {
                        compareX = true;
                        ascending = to.X > from.X;
                    }
                    else
                    {
                        compareX = false;
                        ascending = to.Y > from.Y;
                    }
                }
			}

            #region static method
            /// <summary>
            /// Picks one of the four Point2d comparison methods from the two flags, which callers
            /// take from Init.
            /// </summary>
            public static int Compare(Point2d pt1, Point2d pt2, bool compareX, bool ascending)
            {
                if (compareX)
                {
                    return ascending ? Point2d.CompareXAsc(pt1, pt2) : Point2d.CompareXDesc(pt1, pt2);
                }
                else
                {
                    return ascending ? Point2d.CompareYAsc(pt1, pt2) : Point2d.CompareYDesc(pt1, pt2);
                }
            }

            /// <summary>
            /// assume OnLineObj(pt1) and OnLineObj(pt2)
            /// </summary>
            /// <param name="pt1"></param>
            /// <param name="pt2"></param>
            /// <returns></returns>
            public static void Sort(List<Point2d> pts, bool compareX, bool ascending)
            {
                // Lists of zero or one point are returned untouched; longer lists are sorted in
                // place with List.Sort, which does not keep the relative order of equal points.
                if (pts.Count <= 1)
                    return;

                if (compareX)
                {
                    if (ascending)
                        pts.Sort(Point2d.CompareXAsc);
                    else
                        pts.Sort(Point2d.CompareXDesc);
                }
                else
                {
                    if (ascending)
                        pts.Sort(Point2d.CompareYAsc);
                    else
                        pts.Sort(Point2d.CompareYDesc);
                }
            }
            #endregion

            /// <summary>
            /// assume OnLineObj(pt1) and OnLineObj(pt2)
            /// </summary>
            /// <param name="pt1"></param>
            /// <param name="pt2"></param>
            /// <returns></returns>
            public int Compare(Point2d pt1, Point2d pt2)
			{
				// An invalid line makes every pair equal.
				if (!_validLine)
				   return 0;

				if (_vtLine.HasValue)
				{
					// Signed distance of each point along the direction from _ptFrom. Example:
					// from (0,0) to (10,0), pt1 (7,2) and pt2 (3,-1) give dots 7 and 3, so 1 is
					// returned; sideways offsets do not matter.
					double dot1 = (pt1 - _ptFrom).Dot(_vtLine.Value);
					double dot2 = (pt2 - _ptFrom).Dot(_vtLine.Value);

					// Distances that GeoMath.AreGeoEqual accepts as equal, here called with null
					// for its tolerance argument, count as the same position.
					if (GeoMath.AreGeoEqual(dot1, dot2, null))
						return 0;
							
					if (dot1 > dot2)
						return 1;
					else
						return -1;
				}
				else
					return Compare(pt1,pt2, _compareX, _ascending);
			}
			#endregion
		}

        /// <summary>
        /// Gives the same ordering for Intersection2d values: both Compare overloads forward to one
        /// Point2dOnLine2dObjOrderCompare, which receives intersections where a Point2d is
        /// expected.
        /// </summary>
        public class Intersection2dOnLine2dObjOrderCompare : IComparer<Intersection2d>
        {
            Point2dOnLine2dObjOrderCompare _cmper;

            public Intersection2dOnLine2dObjOrderCompare(bool projectOnLine2d)
            {
                // The projection flag is fixed here for the lifetime of the wrapper.
                _cmper = new Point2dOnLine2dObjOrderCompare(projectOnLine2d);
            }

            /// <summary>
            /// Returns the shared inner instance, so assigning LineObj through either object
            /// configures both.
            /// </summary>
            public Point2dOnLine2dObjOrderCompare InnerCmper
            {
                get
                {
                    return _cmper;
                }
            }

            public Line2dObj LineObj
            {
                set
                {
                    _cmper.LineObj = value;
                }
            }

            public int Compare(Intersection2d lhs, Intersection2d rhs)
            {
                return _cmper.Compare(lhs, rhs);
            }

            public int Compare(Point2d lhs, Point2d rhs)
            {
                return _cmper.Compare(lhs, rhs);
            }

            public bool Contains(Point2d pt, bool allowOnEnds)
            {
                return _cmper.Contains(pt, allowOnEnds);
            }
        }
        
        /// <summary>
        /// pts is on line obj(line or arclin)
        /// </summary>
        /// <param name="pts"></param>
        /// <param name="ln"></param>
        public static void SortPointsOnLineOrder(List<Point2d> pts, Line2dObj ln)
        {
            // Sorts pts in place along ln from From toward To. Arcs use the chord-side arc
            // comparer; straight lines use the dominant-axis order from Init and never projection
            // mode. A zero-length straight line leaves the list as it was, and a valid arc that is
            // not an Arc2dAbs makes the ArcLine setter throw.
            if (pts.Count <= 1)
                return;

            if (ln.IsValidArc)
            {
                Point2dOnArcLine2dOrderCompare c = new Point2dOnArcLine2dOrderCompare();
                c.ArcLine = ln as Arc2dAbs;
                pts.Sort(c);
            }
            else
            {
                Point2d from = ln.From;
				Point2d to = ln.To;

				bool compareX = false;
				bool asc = false;
				bool validLine = false;
				Point2dOnLine2dOrderCompare.Init(from, to, ref compareX, ref asc, ref validLine);
				if (validLine)
				{
					// Reached only for a non-degenerate line, so compareX and asc always hold
					// Init's values here.
					Point2dOnLine2dOrderCompare.Sort(pts,compareX, asc);	
				}
            }
        }

        /// <summary>
        /// Determine a list of line and subLList of laneLine which ptFrom and ptTo are endpoints
        /// </summary>
        /// <param name="ptFrom">start of lanLine</param>
        /// <param name="ptTo">end of lanLine</param>
        /// <param name="pts">addtional point list</param>
        /// <param name="lines">result lines</param>
        /// <param name="sortPt">if add additional point of pt will be situated in subLine</param>
        /// <param name="alignPt">if align addtional point of pt to ptFrom-ptTo direction</param>
        public static void GetLineSubLines(Point2d ptFrom, Point2d ptTo, List<Point2d> pts, List<Line2dObj> lines,
            bool sortPt, bool alignPt)
        {
            // Splits ptFrom→ptTo at the points in pts and appends one Line2d per piece to lines,
            // which is not cleared first. pts itself is changed in place: sorted, projected,
            // trimmed at both ends and given ptTo at the end. With no points the whole span
            // becomes one Line2d.
            if (pts.Count == 0)
            {
                lines.Add(new Line2d(ptFrom, ptTo));
                return;
            }

            if (sortPt)
            {
                // Same dominant-axis rule as Point2dOnLine2dOrderCompare.Init, so the points
                // follow the direction from ptFrom to ptTo.
                if (Math.Abs(ptFrom.X - ptTo.X) > Math.Abs(ptFrom.Y - ptTo.Y))
                {
                    if (ptTo.X > ptFrom.X)
                        pts.Sort(Point2d.CompareXAsc);
                    else
                        pts.Sort(Point2d.CompareXDesc);
                }
                else
                {
                    if (ptTo.Y > ptFrom.Y)
                        pts.Sort(Point2d.CompareYAsc);
                    else
                        pts.Sort(Point2d.CompareYDesc);
                }
            }

            if (alignPt)
            {
                for (int i = 0; i < pts.Count; i++)
                {
                    Point2d pt = pts[i];
                    // The ref overload replaces pt with its foot on the infinite line through
                    // ptFrom and ptTo; the returned squared distance is not needed. For a
                    // zero-length span the point is left unchanged.
                    GeoApiLine.Line_Infinite_Point_DistanceSqr(ptFrom, ptTo, ref pt);
                    pts[i] = pt;
                }
            }

            // Copies of ptTo at the end and of ptFrom at the start are dropped, so no zero-length
            // first or last piece is made; repeats elsewhere in the list are kept and yield
            // zero-length pieces.
            while (pts.Count > 0 && pts[pts.Count - 1] == ptTo)
                pts.RemoveAt(pts.Count - 1);
            while (pts.Count > 0 && pts[0] == ptFrom)
                pts.RemoveAt(0);
            Point2d ptPrev = ptFrom;
            // Appending ptTo closes the chain. Example: span (0,0)-(10,0) with pts
            // [(7,0),(3,0),(10,0)] and sortPt true sorts to [(3,0),(7,0),(10,0)], drops the
            // trailing (10,0), appends it back and yields (0,0)-(3,0), (3,0)-(7,0) and
            // (7,0)-(10,0).
            pts.Add(ptTo);
            for (int i = 0; i < pts.Count; i++ )
            {
                Point2d pt = pts[i];
                lines.Add(new Line2d(ptPrev, pt));
                ptPrev = pt;
            }
        }

        /// <summary>
        /// distnace of pt with a infinite line
        /// </summary>
        /// <param name="ptFrom"></param>
        /// <param name="ptTo"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double Line_Infinite_Point_DistanceSqr(Point2d ptFrom, Point2d ptTo, Point2d pt)
        {
            // Passes a copy of pt to the ref overload, so the caller's point is not moved.
            return Line_Infinite_Point_DistanceSqr(ptFrom, ptTo, ref pt);
        }

        /// <summary>
        /// distnace of pt with a infinite line
        /// </summary>
        /// <param name="ptFrom"></param>
        /// <param name="ptTo"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double Line_Infinite_Point_DistanceSqr(Point2d ptFrom, Point2d ptTo, ref Point2d pt)
        {
            // Projects pt onto the infinite line, leaves the foot in pt and returns the squared
            // distance. Example: line (0,0)-(4,0) and pt (1,3): unit vt is (1,0), dot is 1, pt
            // becomes (1,0) and 9 is returned. If the direction cannot be normalized, the squared
            // distance to ptFrom is returned and pt stays as it was.
            Vector2d vt = ptTo - ptFrom;            
            if (!vt.Normalize())
                return pt.DistanceSqr(ptFrom);

            double dot = vt.Dot(pt-ptFrom);
            Point2d ptLast = pt;
            pt = ptFrom + vt * dot;
            return ptLast.DistanceSqr(pt);
        }

        /// <summary>
        /// distnace of pt with a finite line obj 
        /// </summary>
        /// <param name="ptFrom"></param>
        /// <param name="ptTo"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double Line_Finite_Point_DistanceSqr(Point2d ptFrom, Point2d ptTo, Point2d pt)
        {
            // Copy wrapper; the clamped foot is discarded.
            return Line_Finite_Point_DistanceSqr(ptFrom, ptTo, ref pt);
        }

        /// <summary>
        /// distnace of pt with a finite line obj 
        /// </summary>
        /// <param name="ptFrom"></param>
        /// <param name="ptTo"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double Line_Finite_Point_DistanceSqr(Point2d ptFrom, Point2d ptTo, ref Point2d pt)
        {
            // Projects onto the infinite line, then clamps the foot to an endpoint if it falls
            // outside the segment, writing the final foot to pt and returning the squared distance
            // from the original point.
            Point2d ptLast = pt;

            double res = Line_Infinite_Point_DistanceSqr(ptFrom, ptTo, ref pt);
            // The foot is classified by the dominant-axis rule of CheckOnLinePart with every part
            // allowed.
            LinePart linePart = CheckOnLinePart(ptFrom, ptTo, pt, LinePart.AllLine);
            if ((linePart & LinePart.OnLine) != LinePart.None)
                return res;

            // A foot beyond To clamps to ptTo; any other result outside LinePart.OnLine clamps to
            // ptFrom. Example: segment (0,0)-(4,0) and pt (6,2): the foot (6,0) is Extension, pt
            // becomes (4,0), and 2² + 2² = 8 is returned.
            if (linePart == LinePart.Extension)
                pt = ptTo;
            else
                pt = ptFrom;
            return ptLast.DistanceSqr(pt);
        }

        /// <summary>
        /// distnace of pt with a infinite line obj
        /// </summary>
        /// <param name="line"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double Line2dObj_Infinite_Point_DistanceSqr(Line2dObj line, Point2d pt)
        {
            // Discards both the foot and the part.
            LinePart linePart;
            return Line2dObj_Infinite_Point_DistanceSqr(line, ref pt, out linePart);
        }

        /// <summary>
        /// distnace of pt with a infinite line obj
        /// </summary>
        /// <param name="line"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double Line2dObj_Infinite_Point_DistanceSqr(Line2dObj line, ref Point2d pt)
        {
            // Writes the foot into pt and discards the part.
            LinePart linePart;
            return Line2dObj_Infinite_Point_DistanceSqr(line, ref pt, out linePart);
        }

        /// <summary>
        /// distnace of pt with a infinite line obj
        /// </summary>
        /// <param name="line"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static double Line2dObj_Infinite_Point_DistanceSqr(Line2dObj line, ref Point2d pt, out LinePart linePart)
        {
            // For a valid arc, the foot is the radial projection onto the full circle and is not
            // clamped to the arc; linePart tells where that foot lies relative to the arc.
            // Anything else uses the straight infinite-line projection, with the foot classified
            // against From and To.
            if (line.IsValidArc)
            {
                Arc2dAbs arc = line as Arc2dAbs;
                Vector2d vt = pt - arc.Center;
                // Scaling pt − Center to the radius puts the foot on the circle along the ray from
                // the centre through pt. Example: centre (0,0), radius 5, pt (6,8): the foot is
                // (3,4) and the squared distance is 9 + 16 = 25.
                vt.SetLength(arc.Radius);
                Point2d ptRaduis = arc.Center + vt;
                
                linePart = CheckOnLinePart(arc, ptRaduis, LinePart.AllLine);

                // res is measured before pt is overwritten with the foot.
                double res = pt.DistanceSqr(ptRaduis);
                pt = ptRaduis;
                
                return res;
            }

            double res1 = Line_Infinite_Point_DistanceSqr(line.From, line.To, ref pt);
            linePart = CheckOnLinePart(line.From, line.To, pt, LinePart.AllLine);
            return res1;
        }

        #region Private method

        /// <summary>
        /// 两线交点
        /// </summary>
        /// <param name="lhsFrom">从点</param>
        /// <param name="lhsTo">到点</param>
        /// <param name="rhsFrom">从点</param>
        /// <param name="rhsTo">到点</param>
        /// <param name="pt">交点</param>
        /// <returns>是否有交点</returns>
        static internal bool Line_Crosses_Raw(Point2d lhsFrom, Point2d lhsTo, Point2d rhsFrom, Point2d rhsTo, ref Point2d pt)
        {
            // Intersects the two infinite lines through the given points in the parametric form
            // lhsFrom + t·(lhsTo − lhsFrom). Returns false for parallel lines or non-finite
            // results, and writes pt only on success.
            double dbLhsVtX = lhsTo.X - lhsFrom.X;
            double dbLhsVtY = lhsTo.Y - lhsFrom.Y;
            double dbRhsVtX = rhsTo.X - rhsFrom.X;
            double dbRhsVtY = rhsTo.Y - rhsFrom.Y;
            double dbDominator1 = dbRhsVtY * dbLhsVtX;
            double dbDominator2 = dbRhsVtX * dbLhsVtY;
            // The denominator is the cross product of the two directions; dividing it by the
            // larger of its two terms makes the parallel test independent of segment length.
            double dbDominator = dbDominator1 - dbDominator2;
            bool isZero = GeoMath.IsZero(dbDominator / Math.Max(Math.Abs(dbDominator1), Math.Abs(dbDominator2)));
            if (isZero)
                return false;

            // t comes from the cross-product form, and the crossing is lhsFrom + t·lhsVt. Example:
            // lhs (0,0)-(2,2), rhs (0,2)-(2,0): the terms are -4 and 4, the denominator is -8, the
            // numerator is 2·(0−2) − (−2)·0 = −4, so t is 0.5 and the point is (1,1).
            double dbNomitator = dbRhsVtX * (lhsFrom.Y - rhsFrom.Y) - dbRhsVtY * (lhsFrom.X - rhsFrom.X);
            dbNomitator /= dbDominator;
            double dbCrossX = lhsFrom.X + dbNomitator * dbLhsVtX;
            double dbCrossY = lhsFrom.Y + dbNomitator * dbLhsVtY;
            // Catches overflow or NaN from a nearly parallel pair that passed the relative test.
            if (!GeoMath.IsFinite(dbCrossX) || !GeoMath.IsFinite(dbCrossY))
                return false;
            pt = new Point2d(dbCrossX, dbCrossY);
            return true;
        }

		#endregion

		#region Added on 2015/01/16
		/// <summary>
		/// 两点间发生碰撞的所有交点
		/// </summary>
		/// <param name="lhsFrom"></param>
		/// <param name="lhsTo"></param>
		/// <param name="rhsFrom"></param>
		/// <param name="rhsTo"></param>
		/// <param name="ptCross"></param>
		/// <param name="lhsLP">indicate lhs lime will be use in link</param>
		/// <param name="rhsLP">indicate rhs line will be use in link</param>
		/// <returns></returns>
		public static bool Line_Crosses(
			Point2d lhsFrom, Vector2d lhsVt,
			Point2d rhsFrom, Vector2d rhsVt,
			ref CrossPoint2d ptCross,
			LinePart lhsLP,
			LinePart rhsLP )
		{
			// Turns each start point and direction into an end point; parts are then measured
			// against those segments.
			return Line_Crosses( lhsFrom, lhsFrom + lhsVt, rhsFrom, rhsFrom + rhsVt, ref ptCross, lhsLP, rhsLP );
		}

        /// <summary>
        /// Finds one crossing of two segments and reports it in ptCross with a LinePart for each
        /// side; the first candidate whose parts match lhsLP and rhsLP is returned, and ptCross is
        /// left untouched when none does. Endpoints that lie on the other line are taken as
        /// candidates before any general crossing is computed, so touching and collinear cases
        /// report the endpoint or overlap point itself.
        /// </summary>
        public static bool Line_Crosses(
            Point2d lhsFrom, Point2d lhsTo,
            Point2d rhsFrom, Point2d rhsTo,
            ref CrossPoint2d ptCross,
            LinePart lhsLP = LinePart.ToInfinite,
            LinePart rhsLP = LinePart.ToInfinite)
        {
            // When neither mask has bits outside LinePart.AllExt, disjoint X or Y extents end the
            // search early.
            if ((lhsLP & ~LinePart.AllExt) == LinePart.None && (rhsLP & ~LinePart.AllExt) == LinePart.None)
            {
                Interval lhsXRange = new Interval(lhsFrom.X, lhsTo.X);
                Interval rhsXRange = new Interval(rhsFrom.X, rhsTo.X);
                if (!lhsXRange.IsIntersect(rhsXRange))
                    return false;
                Interval lhsYRange = new Interval(lhsFrom.Y, lhsTo.Y);
                Interval rhsYRange = new Interval(rhsFrom.Y, rhsTo.Y);
                if (!lhsYRange.IsIntersect(rhsYRange))
                    return false;
            }

            Vector2d lhsVt = lhsTo - lhsFrom;
            Vector2d rhsVt = rhsTo - rhsFrom;
            double lhsSize = lhsVt.Length;
            double rhsSize = rhsVt.Length;
            // A zero-length segment divides by zero here and leaves non-finite components, so the
            // method returns false.
            lhsVt /= lhsSize;
            rhsVt /= rhsSize;
            if( !GeoMath.IsFinite(lhsVt.I) || 
                !GeoMath.IsFinite(lhsVt.J) ||
                !GeoMath.IsFinite(rhsVt.I) ||
                !GeoMath.IsFinite(rhsVt.J))
            {
                return false;
            }

            // second, consider point inside overlap and single point overlap
            bool bContainedInYX = false;

            List<CrossPoint2d> ptCrossColl = new List<CrossPoint2d>();
            // third, consider common collide
            if( GeoMath.AreGeoEqual(lhsVt.Cross( rhsFrom - lhsFrom ), 0, null) )
            {
                CrossPoint2d tempPt = new CrossPoint2d();
                tempPt.point = rhsFrom;
                ptCrossColl.Add(tempPt);
            }

            if( GeoMath.AreGeoEqual(lhsVt.Cross( rhsTo - lhsFrom ), 0, null) )
            {
                CrossPoint2d tempPt = new CrossPoint2d();
                tempPt.point = rhsTo;
                ptCrossColl.Add(tempPt);
            }

            // Both rhs endpoints on lhs's line means the segments are collinear.
            if( ptCrossColl.Count >= 2 )
                bContainedInYX = true;
            // Marks where lhs's own endpoints start, so they are counted apart from rhs's.
            int lhsStartIndex = ptCrossColl.Count;

            if( GeoMath.AreGeoEqual(rhsVt.Cross( lhsFrom - rhsFrom ), 0, null) )
            {
                CrossPoint2d tempPt = new CrossPoint2d();
                tempPt.point = lhsFrom;
                ptCrossColl.Add(tempPt);
            }

            if( GeoMath.AreGeoEqual(rhsVt.Cross( lhsTo - rhsFrom ), 0, null) )
            {
                CrossPoint2d tempPt = new CrossPoint2d();
                tempPt.point = lhsTo;
                ptCrossColl.Add(tempPt);
            }

            if( ( ptCrossColl.Count - lhsStartIndex ) >= 2 )
                bContainedInYX = true;

            // fourth, cross or overlap
            bool hasCollide = false;
            // Collinear case: the candidates are replaced by one point marked IsCollided and
            // placed between the inner bounds of the overlap, measured along both lines. Example,
            // if Sort4 leaves the values ascending: lhs (0,0)-(10,0) and rhs (4,0)-(14,0) give 4,
            // 14, 0 and 10, sorted to 0, 4, 10, 14, so the midpoint along lhs is 7 and the point
            // is (7,0). Collinear segments that do not overlap still produce a point in the gap,
            // which the part masks may then reject.
            if( bContainedInYX)
            {
                ptCrossColl.Clear();
                CrossPoint2d tempPt = new CrossPoint2d();
                tempPt.IsCollided = true;
                double destMin = lhsVt.Dot(rhsFrom - lhsFrom);
                double destMax = lhsVt.Dot(rhsTo - lhsFrom);
                double srcMin = 0;
                double srcMax = lhsSize;
                GeoMath.Sort4(ref destMin,ref destMax,ref srcMin,ref srcMax);
                Point2d ptDestMid = lhsFrom + lhsVt * ((destMax + srcMin) / 2.0);

                destMin = rhsVt.Dot(lhsFrom - rhsFrom);
                destMax = rhsVt.Dot(lhsTo - rhsFrom);
                srcMin = 0;
                srcMax = rhsSize;
                GeoMath.Sort4(ref destMin,ref destMax,ref srcMin,ref srcMax);
                Point2d ptDestMid2 = rhsFrom + rhsVt * ((destMax + srcMin) / 2.0);
                // Averaging the two midpoints keeps the result symmetric in lhs and rhs.
                tempPt.point = ptDestMid + (ptDestMid2 - ptDestMid) / 2.0;
                ptCrossColl.Add(tempPt);
            }
            else if( ptCrossColl.Count == 0 )
            {
                CrossPoint2d ptRes = new CrossPoint2d();
                if( Line_Crosses_Raw(lhsFrom, lhsTo, rhsFrom, rhsTo, ref ptRes.point) )
                {
                    // A general crossing skips the exact endpoint tags below and is classified
                    // only by its position along each line.
                    hasCollide = true;
                    ptCrossColl.Add(ptRes);
                }
            }

            for (int i = 0; i < ptCrossColl.Count; ++i)
            {
                CrossPoint2d ptCrInf = ptCrossColl[i];
                ptCrInf.LhsLinePart = LinePart.None;
                if (!hasCollide)
                {
                    // Equality tags come first; |= lets a point equal to both ends carry both
                    // flags.
                    if (ptCrInf.point == lhsFrom)
                        ptCrInf.LhsLinePart = LinePart.OnFrom;
                    if (ptCrInf.point == lhsTo)
                        ptCrInf.LhsLinePart |= LinePart.OnTo;
                }

                if (ptCrInf.LhsLinePart == LinePart.None)
                {
                    // Position along lhs classifies the point: below 0 is ReversedExt, above the
                    // length is Extension, and the closed range between is InLine.
                    double dLhsDot = lhsVt.Dot(ptCrInf.point - lhsFrom);
                    if (dLhsDot < 0)
                        ptCrInf.LhsLinePart = LinePart.ReversedExt;
                    else if (dLhsDot > lhsSize)
                        ptCrInf.LhsLinePart = LinePart.Extension;
                    else
                        ptCrInf.LhsLinePart = LinePart.InLine;
                }

                ptCrInf.RhsLinePart = LinePart.None;
                if (!hasCollide)
                {
                    if (ptCrInf.point == rhsFrom)
                        ptCrInf.RhsLinePart = LinePart.OnFrom;
                    if (ptCrInf.point == rhsTo)
                        ptCrInf.RhsLinePart |= LinePart.OnTo;
                }

                if (ptCrInf.RhsLinePart == LinePart.None)
                {
                    double dRhsDot = rhsVt.Dot(ptCrInf.point - rhsFrom);
                    if (dRhsDot < 0)
                        ptCrInf.RhsLinePart = LinePart.ReversedExt;
                    else if (dRhsDot > rhsSize)
                        ptCrInf.RhsLinePart = LinePart.Extension;
                    else
                        ptCrInf.RhsLinePart = LinePart.InLine;
                }

                // Candidates whose parts are not wanted are skipped and the next one is tried.
                if ((ptCrInf.LhsLinePart & lhsLP) == LinePart.None)
                    continue;
                if ((ptCrInf.RhsLinePart & rhsLP) == LinePart.None)
                    continue;

                ptCross = ptCrInf;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Extension form for Line2dAbs; the default masks accept every part.
        /// </summary>
        public static bool Line_Crosses(
			this Line2dAbs lhs, Line2dAbs rhs, 
			ref CrossPoint2d ptCross, 
			LinePart lhsLP = LinePart.All,
			LinePart rhsLP = LinePart.All)
		{
            return Line_Crosses(lhs.From,lhs.To, rhs.From,rhs.To,ref ptCross, lhsLP, rhsLP);
        }
		#endregion
		/// <summary>
		/// 
		/// </summary>
		/// <param name="ptCenter"></param>
		/// <param name="radius"></param>
		/// <param name="ptFrom"></param>
		/// <param name="ptTo"></param>
		/// <param name="ptCross1"></param>
		/// <param name="ptCross2"></param>
		/// <returns>number of crosspoints</returns>
		public static int Circle_Line_Crosses(Point2d ptCenter, double radius, Point2d ptFrom, Point2d ptTo, ref Point2d ptCross1, ref Point2d ptCross2 )
		{
			// Intersects the circle with the infinite line through ptFrom and ptTo. Returns 0, 1
			// or 2, fills ptCross1 for one hit and both outputs for two, and leaves unused outputs
			// unchanged.
			return Circle_Line_Crosses_Inner(ptCenter, radius, ptFrom, ptTo, ref ptCross1, ref ptCross2);
		}
		
		#region Private method
		/// <summary>
		/// Shifts the line so the circle is centred at the origin and uses the discriminant r²·dr −
		/// D², where dr holds the squared length of the direction and D the cross product of the
		/// two shifted points.
		/// </summary>
		private static int Circle_Line_Crosses_Inner(Point2d ptCenter, double radius, Point2d ptFrom, Point2d ptTo, ref Point2d ptCross1, ref Point2d ptCross2 )
		{
			// A negative radius reports no crossing.
			if (radius < 0)
				return 0;                               // radius shall not be negative
			ptFrom -= (Vector2d)ptCenter;
			ptTo -= (Vector2d)ptCenter;
			//
			double x1 = ptFrom.X;
			double y1 = ptFrom.Y;
			double x2 = ptTo.X;
			double y2 = ptTo.Y;
			//
			double dx = x2 - x1;
			double dy = y2 - y1;
			double dr = dx * dx + dy * dy;
			double D = x1 * y2 - x2 * y1;
			//
			double radius_2 = radius * radius;
			double base_res = radius_2 * dr - D * D;
		 	// A discriminant within GeoMath.IsZero counts as tangency; the single foot is
		 	// (D·dy/dr, −D·dx/dr), shifted back by the centre. A zero-length line makes dr and D
		 	// both 0, so these divisions give NaN and 0 is returned.
		 	if (GeoMath.IsZero(base_res))
			{
				double x = D * dy / dr;
				double y = -D * dx / dr;
				if ( GeoMath.IsFinite(x) == false ||
					 GeoMath.IsFinite(y) == false )
				{
					return 0;
				}

				ptCross1 = new Point2d(x + ptCenter.X, y + ptCenter.Y);
				return 1;
			}
			else if( base_res < 0 )
				return 0;                               // no cross point
			else
			{
				double sqrt_res = Math.Sqrt(base_res);
				//
				double x_rt = D * dy;
				// The sign of dy, with 0 counted as positive, pairs each x root with its matching
				// y root.
				double x_dx = (dy < 0 ? -1 : 1) * dx * sqrt_res;
				double x_add = x_rt + x_dx;
				double x_min = x_rt - x_dx;

				double y_rt = - D * dx;
				double y_dy = Math.Abs(dy) * sqrt_res;
				double y_add = y_rt + y_dy;
				double y_min = y_rt - y_dy;
				//
				double x_add_res = x_add / dr;
				double y_add_res = y_add / dr;
				double x_min_res = x_min / dr;
				double y_min_res = y_min / dr;
				//
				if (GeoMath.IsFinite(x_add_res) &&
					GeoMath.IsFinite(y_add_res) &&
					GeoMath.IsFinite(x_min_res) &&
					GeoMath.IsFinite(y_min_res) )
				{
					ptCross1 = new Point2d(x_add_res + ptCenter.X, y_add_res + ptCenter.Y);
					ptCross2 = new Point2d(x_min_res + ptCenter.X, y_min_res + ptCenter.Y);
					return 2;
				} else	
					return 0;
				
			}
		}
		#endregion //Private method

		#region Added on 2015/01/16
		/// <summary>
		/// 
		/// </summary>
		/// <param name="c1"></param>
		/// <param name="r1"></param>
		/// <param name="c2"></param>
		/// <param name="r2"></param>
		/// <param name="ptCross1"></param>
		/// <param name="ptCross2"></param>
		/// <returns>number of crosspoints</returns>
		public static int  Circle_Circle_Crosses(Point2d c1, double r1, Point2d c2, double r2, ref Point2d ptCross1, ref Point2d ptCross2 )
		{
			// Returns 0, 1 or 2 and fills ptCross1 first, then ptCross2, as Circle_Line_Crosses
			// does.
			return Circle_Circle_Crosses_Inner(c1, r1, c2, r2, ref ptCross1, ref ptCross2);
		}
		#endregion
		
		#region Private method
		/// <summary>
		/// Works in a frame with c1 at the origin and c2 on the positive x axis at distance d.
		/// There the crossings are x = (d² − r2² + r1²)/(2d) and y = ±√(r1² − x²); they are then
		/// rotated by the angle of c1→c2 and shifted by c1.
		/// </summary>
		private static int Circle_Circle_Crosses_Inner(Point2d c1, double r1, Point2d c2, double r2, ref Point2d ptCross1, ref Point2d ptCross2 )
		{
			Vector2d c1c2 = c2 - c1;
			Angle angle = c1c2.Angle;
			// The angle of c1→c2 must be valid before any division by the centre distance below.
			if( angle.IsValid == false )
				return 0;

			double disC1C2 = c1.DistanceSqr(c2);
			double r2_2 = (double)r2*r2;
			double r1_2 = (double)r1*r1;
			double disC1C2_Sqrt = Math.Sqrt(disC1C2);

			// This expression equals r1² − x²; a negative value means the circles are apart or one
			// lies inside the other.
			double cross_y_square = ( 4 * disC1C2 * r1_2 - ( disC1C2 - r2_2 + r1_2 ) * ( disC1C2 - r2_2 + r1_2) )
				/ (4 * disC1C2);

			if( cross_y_square < 0 )
				return 0;

			double cross_x = (disC1C2 - r2_2 + r1_2) / (2 * disC1C2_Sqrt);
			double cross_y = Math.Sqrt(cross_y_square);
			// Example: c1 (0,0) with r1 5 and c2 (8,0) with r2 5 give d² 64, x = 64/16 = 4 and y²
			// = 25 − 16 = 9, so the points are (4,3) and (4,−3). A y within GeoMath.IsZero gives
			// one tangent point instead.
			if( GeoMath.IsZero(cross_y) )
			{
				Point2d pt1 = new Point2d(cross_x, 0);
				Point2d.Rotate(ref pt1, angle);
				ptCross1 = pt1 + (Vector2d)c1;
				return 1;
			}
			
			Point2d pt2 = new Point2d(cross_x, cross_y);
			Point2d.Rotate(ref pt2, angle);
			ptCross1 = pt2 + (Vector2d)c1;

			pt2 = new Point2d(cross_x, -cross_y);
			Point2d.Rotate(ref pt2, angle);
			ptCross2 = pt2 + (Vector2d)c1;
			
			return 2;
		}
		#endregion //Private method

		#region Added on 2015/01/16
		/// <summary>
		/// 判断一个点在直线的哪个部分上
		/// </summary>
		/// <param name="ptLineFrom"></param>
		/// <param name="ptLineTo"></param>
		/// <param name="ptOn"></param>
		/// <param name="lineLP"> indicate line part wanted</param>
		/// <returns></returns>
		public static LinePart CheckOnLinePart(Point2d  ptLineFrom, Point2d  ptLineTo, Point2d ptOn, LinePart lineLP)
		{
			// Classifies ptOn against the segment by exact endpoint equality first, then by the
			// dominant-axis coordinate alone; distance from the line is never checked, so callers
			// pass points already on it. The result is masked by lineLP, so None means outside the
			// wanted parts. Example: line (0,0)-(10,2) compares X ascending, so (12,5) is
			// Extension, (−1,0) is ReversedExt and (4,9) is InLine.
			LinePart calcLP = LinePart.None;
            if( ptOn == ptLineFrom )
                calcLP = LinePart.OnFrom;
            else if( ptOn == ptLineTo )
                calcLP = LinePart.OnTo;
            else
            {
				// Ties fall to the Y branch; for a zero-length line both deltas are 0, so only
				// points with the same Y as the line are InLine.
				double deltaX = Math.Abs(ptLineFrom.X - ptLineTo.X);
				double deltaY = Math.Abs(ptLineFrom.Y - ptLineTo.Y);
                if( deltaX > deltaY )
				{
					if (ptLineTo.X > ptLineFrom.X)
					{
						if (ptOn.X < ptLineFrom.X)
							calcLP = LinePart.ReversedExt;
						else if (ptOn.X > ptLineTo.X)
							calcLP = LinePart.Extension;
						else
							calcLP = LinePart.InLine;
					}
					else
					{
						if (ptOn.X > ptLineFrom.X)
							calcLP = LinePart.ReversedExt;
						else if (ptOn.X < ptLineTo.X)
							calcLP = LinePart.Extension;
						else
							calcLP = LinePart.InLine;
					}
				} 
				else 
				{
					if (ptLineTo.Y > ptLineFrom.Y)
					{
						if (ptOn.Y < ptLineFrom.Y)
							calcLP = LinePart.ReversedExt;
						else if (ptOn.Y > ptLineTo.Y)
							calcLP = LinePart.Extension;
						else
							calcLP = LinePart.InLine;
					}
					else
					{
						if (ptOn.Y > ptLineFrom.Y)
							calcLP = LinePart.ReversedExt;
						else if (ptOn.Y < ptLineTo.Y)
							calcLP = LinePart.Extension;
						else
							calcLP = LinePart.InLine;
					}
				}
			}

			// Masking by lineLP lets a caller test membership in a set of parts with one call.
			return calcLP & lineLP;
		}

		/// <summary>
		/// 判断一个点在直线的哪个部分上，弧做特殊处理
		/// </summary>
		/// <param name="arc"></param>
		/// <param name="ptOn"></param>
		/// <param name="arcLP"></param>
		/// <returns></returns>
		public static LinePart CheckOnLinePart(Arc2dAbs arc, Point2d ptOn, LinePart arcLP)
		{
			// An arc that is not valid is treated as its chord.
			if( arc.IsValid == false )
				return CheckOnLinePart(arc.From, arc.To, ptOn, arcLP);

            LinePart calcLP = LinePart.None;
            if (ptOn == arc.From)
                calcLP = LinePart.OnFrom;
            else if (ptOn == arc.To)
                calcLP = LinePart.OnTo;
            else
            {
                Vector2d vtChord = arc.To - arc.From;
                // A point on the same side of the chord line as OnArc, or on that line, counts as
                // InLine without any check of its radius.
                if (vtChord.Cross(arc.OnArc - arc.From) * vtChord.Cross(ptOn - arc.From) >= 0)
                {
                    calcLP = LinePart.InLine;
                }
                else
                {
                    // Beyond the chord, the sign of (OnArc − Center) × (ptOn − Center) tells
                    // whether ptOn lies past OnArc in the arc's turning sense: a positive cross is
                    // Extension for a counter-clockwise arc and a negative cross for a clockwise
                    // one. A point in line with the centre and OnArc gets both extension flags.
                    Vector2d vta = arc.OnArc - arc.Center;
                    vta.Normalize();
                    Vector2d vtb = ptOn - arc.Center;
                    vtb.Normalize();
                    double cross = vta.Cross(vtb);
                    if (GeoMath.AreGeoEqual(cross, 0, null))
                    {
                        calcLP = LinePart.Extension | LinePart.ReversedExt;
                    }
                    else if ((cross < 0) == arc.IsClockwise)
                        calcLP = LinePart.Extension;
                    else
                        calcLP = LinePart.ReversedExt;
                }
            }

            return arcLP & calcLP;
		}

        /// <summary>
        /// 判断一个点在直线的哪个部分上，弧做特殊处理
        /// </summary>
        /// <param name="line"></param>
        /// <param name="ptOn"></param>
        /// <param name="lp"></param>
        /// <returns></returns>
        public static LinePart CheckOnLinePart(Line2dObj line, Point2d ptOn, LinePart lp)
        {
            // A null line classifies as None; the arc overload is used only when IsValidArc holds.
            if (line == null)
                return LinePart.None;

            if (line.IsValidArc)
                return CheckOnLinePart(line as Arc2dAbs, ptOn, lp);

            return CheckOnLinePart(line.From, line.To, ptOn, lp);
        }

		/// <summary>
		/// 线和弧求交点
		/// </summary>
		/// <param name="arc"></param>
		/// <param name="ptLineFrom"></param>
		/// <param name="ptLineTo"></param>
		/// <param name="ptCross1"></param>
		/// <param name="ptCross2"></param>
		/// <returns></returns>
		public static int Arc_Line_Crosses(
			this Arc2dAbs        arc, 
			Point2d        ptLineFrom, 
			Point2d        ptLineTo, 
			ref CrossPoint2d ptCross1, 
			ref CrossPoint2d ptCross2,
			LinePart arcLP = LinePart.All, 
			LinePart lineLP = LinePart.All )
		{
			// Returns how many of ptCross1 and ptCross2 were filled, with the arc's part in
			// LhsLinePart and the line's part in RhsLinePart; fields not assigned here keep the
			// caller's values. Masks with no bit inside LinePart.All only produce a logged
			// warning.
			if( ( arcLP & LinePart.All ) == 0 ) LogGeo.LogWarn("Arc_Line_Crosses arcLP abnormal");
			if( ( lineLP & LinePart.All ) == 0 ) LogGeo.LogWarn("Arc_Line_Crosses lineLP abnormal");
			
			// An invalid arc is intersected as its chord, which yields at most one point.
			if( arc.IsValid == false )
			{
				if( Line_Crosses(arc.From, arc.To, ptLineFrom, ptLineTo, ref ptCross1, arcLP, lineLP) )
					return 1;
				else
					return 0;
			}
			
			// Endpoints that meet within the route-link tolerance take precedence over any
			// computed crossing, so joined pieces report their shared vertex rather than a
			// slightly shifted intersection.
			CrossPoint2d? crspLink = GetLinkCross(arc.From, arc.To, ptLineFrom, ptLineTo, arcLP, lineLP);
			if( crspLink.HasValue )
			{
				ptCross1 = crspLink.Value;
				return 1;
			}

			Point2d pt1 = new Point2d();
			Point2d pt2 = new Point2d();
			// The circle is cut with the infinite line; segment and arc limits are applied
			// afterwards through CheckOnLinePart.
			int innerRes = Circle_Line_Crosses(
				arc.Center, arc.Radius, 
				ptLineFrom, ptLineTo,
				ref pt1, ref pt2);
			if( innerRes == 0 )
				return 0;

			int res = 0;
            // pt1 already lies on the line, so the axis test of CheckOnLinePart is enough to place
            // it within the segment.
            LinePart lp = CheckOnLinePart(ptLineFrom, ptLineTo, pt1, lineLP);
			if (lp != LinePart.None)
			{
				LinePart arcPart = CheckOnLinePart(arc, pt1, arcLP);
				if (arcPart != LinePart.None)
				{
					ptCross1.point = pt1;
                    ptCross1.LhsLinePart = arcPart;
                    ptCross1.RhsLinePart = lp;
					++res;
				}
			}

			if( innerRes > 1)
			{
				lp = CheckOnLinePart(ptLineFrom, ptLineTo, pt2, lineLP);
                if (lp != LinePart.None)
				{
                    LinePart arcPart = CheckOnLinePart(arc, pt2, arcLP);
                    if (arcPart != LinePart.None)
					{
						// If pt1 was rejected, pt2 goes into the first slot, so results are always
						// packed from ptCross1.
						if( res == 0)
						{
							ptCross1.point = pt2;
                            ptCross1.LhsLinePart = arcPart;
                            ptCross1.RhsLinePart = lp;
						}
						else
						{
							ptCross2.point = pt2;
                            ptCross2.LhsLinePart = arcPart;
                            ptCross2.RhsLinePart = lp;
						}

						++res;
					}
				}
			}
			else
			{
				// A single circle hit that passes both masks is marked as a tangency.
				if( res > 0 )
					ptCross1.IsTangent = true;
			}

			return res;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="arc"></param>
		/// <param name="line"></param>
		/// <param name="ptCross1"></param>
		/// <param name="ptCross2"></param>
		/// <returns></returns>
		public static int Arc_Line_Crosses(
			this Arc2dAbs        arc, 
			Line2dAbs        line, 
			ref CrossPoint2d ptCross1, 
			ref CrossPoint2d ptCross2,
			LinePart arcLP = LinePart.All, 
			LinePart lineLP = LinePart.All )
		{
			// Extension form for Line2dAbs.
			return Arc_Line_Crosses(arc, line.From, line.To, ref ptCross1, ref ptCross2, arcLP, lineLP);
		}
		#endregion //Added on 2015/01/16

		#region Added on 2015/2/2
		/// <summary>
		/// 两弧间求交
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <param name="ptCross1"></param>
		/// <param name="ptCross2"></param>
		/// <returns></returns>
		public static int Arc_Crosses(
			Arc2dAbs        lhs, Arc2dAbs        rhs, 
			ref CrossPoint2d ptCross1, ref CrossPoint2d ptCross2,
			LinePart lhsLP, LinePart rhsLP)
		{
			// Intersects two arcs, treating any invalid arc as its chord. Fills ptCross1 then
			// ptCross2, with lhs parts in LhsLinePart and rhs parts in RhsLinePart, and returns
			// the count.
			if( lhs.IsValid == false )
            {
			     if(rhs.IsValid == false )
				{
					CrossPoint2d cpCross = new CrossPoint2d();
					if( Line_Crosses(lhs.From, lhs.To, rhs.From, rhs.To, ref cpCross, lhsLP, rhsLP) )
					{
						ptCross1 = cpCross;
						return 1;
					}
					else
						return 0;
				}

                // With lhs as the chord, rhs is passed first to Arc_Line_Crosses with swapped
                // masks, so each hit's parts are swapped back to keep lhs in LhsLinePart.
                int cnt = Arc_Line_Crosses(rhs, lhs.From, lhs.To, ref ptCross1, ref ptCross2, rhsLP, lhsLP);
                if (cnt > 0)
                    ptCross1.SwapLinePart();
                if (cnt > 1)
                    ptCross2.SwapLinePart();
                return cnt;
            }

            if (rhs.IsValid == false)
            {
                return Arc_Line_Crosses(lhs, rhs.From, rhs.To, ref ptCross1, ref ptCross2, lhsLP, rhsLP);
            }

            bool isCollided = false;
            // Tolerance for treating the arcs as one circle: the larger of a ten-thousandth of the
            // smaller radius and GEO_ROUTE_LINK_TOLERANCE. Example: radii 50 and 80 give 0.005
            // unless the constant is larger. The centre test compares squared distance with the
            // squared tolerance.
            double error = Math.Min(lhs.Radius, rhs.Radius);
            error = Math.Max(error / 10000.0, GeoMath.GEO_ROUTE_LINK_TOLERANCE);

            //collided. must be collect crosspoints,or return is not right
            if(GeoMath.AreGeoEqual(lhs.Radius, rhs.Radius, error) &&
                GeoMath.AreGeoEqual(lhs.Center.DistanceSqr(rhs.Center), 0, error * error))
            {
                List<CrossPoint2d> colCrosses = new List<CrossPoint2d>();
                // Coincident circles have no finite set of crossings, so overlap points come from
                // GetArcCollideCrosses and are filtered by the masks; if none survive, the
                // endpoint and circle checks below still run.
                GetArcCollideCrosses(lhs,rhs,colCrosses);

                // Iterating backwards keeps the indices valid while removing.
                for(int i = colCrosses.Count -1;i >= 0;--i)
                {
                    if( ( colCrosses[i].LhsLinePart & lhsLP ) == LinePart.None
                        || ( colCrosses[i].RhsLinePart & rhsLP ) == LinePart.None)
                    {
                        colCrosses.RemoveAt(i);
                    }
                }

                if( colCrosses.Count != 0 )
                {
                    ptCross1 = colCrosses[0];
                    if( colCrosses.Count > 1 )
                        ptCross2 = colCrosses[1];

                    return colCrosses.Count;
                }
            }

            // Same endpoint-link shortcut as in Arc_Line_Crosses.
            CrossPoint2d? crspLink = GetLinkCross(lhs.From, lhs.To, rhs.From, rhs.To, lhsLP, rhsLP);
            if( crspLink.HasValue )
            {
                ptCross1 = crspLink.Value;
                return 1;
            }

			Point2d pt1 = new Point2d();
			Point2d pt2 = new Point2d();
			int innerRes = Circle_Circle_Crosses(
				lhs.Center, lhs.Radius, 
				rhs.Center, rhs.Radius,
				ref pt1, ref pt2);
			if( innerRes ==0 )
				return 0;

			int res = 0;
			// Each circle crossing must fall on a wanted part of both arcs, placed by the side
			// test of CheckOnLinePart.
			LinePart lhsLinePart = CheckOnLinePart(lhs, pt1, lhsLP);
			if (lhsLinePart != LinePart.None) // should compare lhs lies on the side of arc
			{
				LinePart rhsLinePart = CheckOnLinePart(rhs, pt1, rhsLP);
				if (rhsLinePart != LinePart.None)               // and also rhs
				{
					ptCross1.point = pt1;
					ptCross1.LhsLinePart = lhsLinePart;
					ptCross1.RhsLinePart = rhsLinePart;
                    ptCross1.IsCollided = isCollided;
                    // Only the first slot can be tangent, because a tangency yields a single
                    // point.
                    if(innerRes == 1)           // tangent
                        ptCross1.IsTangent = true;
                    ++res;
				}
			}

			if( innerRes > 1 )
			{
				lhsLinePart = CheckOnLinePart(lhs, pt2, lhsLP);
				if (lhsLinePart != LinePart.None)
				{
					LinePart rhsLinePart = CheckOnLinePart(rhs, pt2, rhsLP);
					if (rhsLinePart != LinePart.None)
					{
						if( res == 0) 
						{
							ptCross1.point = pt2;
							ptCross1.LhsLinePart = lhsLinePart;
							ptCross1.RhsLinePart = rhsLinePart;
                            ptCross1.IsCollided = isCollided;
						}
						else
						{
							ptCross2.point = pt2;
							ptCross2.LhsLinePart = lhsLinePart;
							ptCross2.RhsLinePart = rhsLinePart;
                            ptCross2.IsCollided = isCollided;
                        }
						++res;
					}
				}
			}

			return res;
		}
        
        /// <summary>
        /// Get collided crosses of arcs
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <param name="pts">pts should be 0, 1, or 2</param>
        private static void GetArcCollideCrosses(Arc2dAbs lhs,Arc2dAbs rhs, List<CrossPoint2d> pts)
        {
            // Builds overlap points for two arcs on nearly the same circle. All six defining
            // points are projected onto a circle with the averaged centre and radius, and any
            // failed projection leaves pts empty. Shared endpoints, matched by Point2d equality,
            // are added at the midpoint of each pair with OnFrom or OnTo tags. Otherwise,
            // endpoints of one arc that lie on the other arc's side are collected, and exactly two
            // of them give one IsCollided InLine point between them.
            Point2d ptCr = lhs.Center + (rhs.Center - lhs.Center) / 2.0;
            double radius = (lhs.Radius + rhs.Radius) / 2.0;
            Circle crl = new Circle(ptCr,radius);
            Point2d ptFrom = lhs.From;
            if( crl.GetOnCircle(ref ptFrom) == false )
                return;
            Point2d ptTo = lhs.To;
            if( crl.GetOnCircle(ref ptTo) == false )
                return;
            Point2d ptOnArc = lhs.OnArc;
            if( crl.GetOnCircle(ref ptOnArc) == false )
                return;
            
            Point2d from = rhs.From;
            if( crl.GetOnCircle(ref from) == false )
                return;
            Point2d to = rhs.To;
            if( crl.GetOnCircle(ref to) == false )
                return;
            Point2d onArc = rhs.OnArc;
            if( crl.GetOnCircle(ref onArc) == false )
                return;

            bool lhsFromTM = false , lhsToTM = false, rhsFromTM = false, rhsToTM = false;
            // The else-if lets lhs From match at most one rhs endpoint; the same holds for lhs To
            // below.
            if( ptFrom == from )
            {
                lhsFromTM = true;
                rhsFromTM = true;
                CrossPoint2d cp = new CrossPoint2d();
                cp.LhsLinePart = LinePart.OnFrom;
                cp.RhsLinePart = LinePart.OnFrom;
                cp.point = ptFrom + (from - ptFrom) / 2;
                pts.Add(cp);
            }
            else if( ptFrom == to )
            {
                lhsFromTM = true;
                rhsToTM = true;
                CrossPoint2d cp = new CrossPoint2d();
                cp.LhsLinePart = LinePart.OnFrom;
                cp.RhsLinePart = LinePart.OnTo;
                cp.point = ptFrom + (to - ptFrom) / 2;
                pts.Add(cp);
            }
            
            if( ptTo == from )
            {
                lhsToTM = true;
                rhsFromTM = true;
                CrossPoint2d cp = new CrossPoint2d();
                cp.LhsLinePart = LinePart.OnTo;
                cp.RhsLinePart = LinePart.OnFrom;
                cp.point = ptTo + (from - ptTo) / 2;
                pts.Add(cp);
            }
            else if( ptTo == to )
            {
                lhsToTM = true;
                rhsToTM = true;
                CrossPoint2d cp = new CrossPoint2d();
                cp.LhsLinePart = LinePart.OnTo;
                cp.RhsLinePart = LinePart.OnTo;
                cp.point = ptTo + (to - ptTo) / 2;
                pts.Add(cp);
            }

            // With two shared endpoints, OnArc points on opposite sides of the line through them
            // mean the arcs cover different parts of the circle, and the two shared endpoints are
            // kept as they are.
            if(pts.Count == 2 )
            {
                if( OnLeftSide(pts[0], pts[1], ptOnArc) != OnLeftSide(pts[0], pts[1], onArc) )
                    return;

                //Arc Not same direction
                pts.Clear();
                // On the same side, the arcs cover the same stretch, so one collided InLine point
                // midway between their OnArc points replaces the two.
                CrossPoint2d cp = new CrossPoint2d();
                cp.point = ptOnArc + (onArc - ptOnArc) / 2;
                cp.LhsLinePart = LinePart.InLine;
                cp.RhsLinePart = LinePart.InLine;
                cp.IsCollided = true;
                pts.Add(cp);

                return;
            }

            // handle point which is not equals
            bool collidePts = false;
            // A point counts as inside an arc when it is on the same side of that arc's chord as
            // its OnArc; a point exactly on the chord line counts as the right side.
            bool lhsOnLeftSide = OnLeftSide(ptFrom, ptTo, ptOnArc);
            bool rhsOnLeftSide = OnLeftSide(from, to, onArc);
            // Only endpoints not already matched are tested, so a shared endpoint is never added
            // twice.
            if (lhsFromTM == false)
            {
                if (OnLeftSide(from, to, ptFrom) == rhsOnLeftSide)
                {
                    collidePts = true;
                    pts.Add(new CrossPoint2d() { point = ptFrom });
                }
            }

            if (lhsToTM == false)
            {
                if (OnLeftSide(from, to, ptTo) == rhsOnLeftSide)
                {
                    collidePts = true;
                    pts.Add(new CrossPoint2d() { point = ptTo });
                }
            }

            if (rhsFromTM == false)
            {
                if (OnLeftSide(ptFrom, ptTo, from) == lhsOnLeftSide)
                {
                    collidePts = true;
                    pts.Add(new CrossPoint2d() { point = from });
                }
            }

            if (rhsToTM == false)
            {
                if (OnLeftSide(ptFrom, ptTo, to) == lhsOnLeftSide)
                {
                    collidePts = true;
                    pts.Add(new CrossPoint2d() { point = to });
                }
            }

            // With no new inside point, pts keeps whatever shared endpoint was found, possibly
            // none.
            if (collidePts == false)
                return;

            // A shared endpoint counts toward the two; any other total leaves pts empty.
            if(pts.Count != 2)
            {
                pts.Clear();
                return;
            }

            // The midpoint of the two points is pushed back onto the averaged circle to mark the
            // overlap.
            Point2d middle = pts[0].point + (pts[1].point - pts[0].point) / 2;
            if( crl.GetOnCircle(ref middle) == false )
            {
                pts.Clear();
                return;
            }

            pts.Clear();
            CrossPoint2d cp2 = new CrossPoint2d();
            cp2.point = middle;
            cp2.LhsLinePart = LinePart.InLine;
            cp2.RhsLinePart = LinePart.InLine;
            cp2.IsCollided = true;
            pts.Add(cp2);
        }

        /// <summary>
        /// True when pt is strictly to the left of the directed line ptFrom→ptTo, taking a positive
        /// cross product as left; collinear points give false.
        /// </summary>
        private static bool OnLeftSide(Point2d ptFrom, Point2d ptTo, Point2d pt)
        {
            return (ptTo - ptFrom).Cross(pt - ptFrom) > 0;
        }

        /// <summary>
        /// Filters the unmasked link search by the masks; both masks must allow at least one
        /// endpoint flag, or no link is looked for.
        /// </summary>
        private static CrossPoint2d? GetLinkCross(
            Point2d lhsFrom, Point2d lhsTo, 
            Point2d rhsFrom, Point2d rhsTo, 
            LinePart lhsLP,
            LinePart rhsLP )
        {
            if ((lhsLP & (LinePart.OnFrom | LinePart.OnTo)) == LinePart.None)
                return null;
            if ((rhsLP & (LinePart.OnFrom | LinePart.OnTo)) == LinePart.None)
                return null;

            CrossPoint2d? crosp = GetLinkCross(lhsFrom, lhsTo, rhsFrom, rhsTo);
            if (crosp.HasValue == false)
                return null;
            if( (crosp.Value.LhsLinePart & lhsLP) == LinePart.None )
                return null;
            if( (crosp.Value.RhsLinePart & rhsLP) == LinePart.None )
                return null;

            return crosp;
        }

        /// <summary>
        /// Looks for the pair of endpoints, one from each side, that counts as equal, and returns
        /// their midpoint tagged OnFrom or OnTo for each side, or null if no pair matches. The
        /// Point2d equality tests run inside the scope returned by GeoMath.AlterLenTolerance for
        /// GEO_ROUTE_LINK_TOLERANCE, which is disposed whenever the block is left, including by
        /// return.
        /// </summary>
        private static CrossPoint2d? GetLinkCross(Point2d lhsFrom, Point2d lhsTo, Point2d rhsFrom, Point2d rhsTo)
        {
            using(GeoMath.AlterLenTolerance(GeoMath.GEO_ROUTE_LINK_TOLERANCE))
            {
                double? minErr = null;
                Point2d? vertex = null;
                bool lhsFrontMatch = false;
                bool rhsFrontMatch = false;

                if (lhsFrom == rhsFrom)
                {
                    // The closest matching pair wins; because the test is strictly greater-than, a
                    // tie keeps the earlier pair in the order From-From, From-To, To-From, To-To.
                    if (minErr.HasValue == false || minErr.Value > lhsFrom.Distance(rhsFrom))
                    {
                        minErr = lhsFrom.Distance(rhsFrom);
                        vertex = lhsFrom + (rhsFrom - lhsFrom) / 2.0;
                        lhsFrontMatch = true;
                        rhsFrontMatch = true;
                    }
                }
                if (lhsFrom == rhsTo)
                {
                    if (minErr.HasValue == false || minErr.Value > lhsFrom.Distance(rhsTo))
                    {
                        minErr = lhsFrom.Distance(rhsTo);
                        vertex = lhsFrom + (rhsTo - lhsFrom) / 2.0;
                        lhsFrontMatch = true;
                        rhsFrontMatch = false;
                    }
                }
                if (lhsTo == rhsFrom)
                {
                    if (minErr.HasValue == false || minErr.Value > lhsTo.Distance(rhsFrom))
                    {
                        minErr = lhsTo.Distance(rhsFrom);
                        vertex = lhsTo + (rhsFrom - lhsTo) / 2.0;
                        lhsFrontMatch = false;
                        rhsFrontMatch = true;
                    }
                }
                if (lhsTo == rhsTo)
                {
                    if (minErr.HasValue == false || minErr.Value > lhsTo.Distance(rhsTo))
                    {
                        minErr = lhsTo.Distance(rhsTo);
                        vertex = lhsTo + (rhsTo - lhsTo) / 2.0;
                        lhsFrontMatch = false;
                        rhsFrontMatch = false;
                    }
                }

                if (vertex.HasValue == false)
                    return null;

                // Example: if lhsTo (10,0) and rhsFrom (10,0.001) count as equal under the
                // tolerance and no other pair does, the result is (10,0.0005) with lhs OnTo and
                // rhs OnFrom.
                return new CrossPoint2d()
                {
                    point = vertex.Value,
                    LhsLinePart = lhsFrontMatch ? LinePart.OnFrom : LinePart.OnTo,
                    RhsLinePart = rhsFrontMatch ? LinePart.OnFrom : LinePart.OnTo,
                };
            }
        }
        #endregion //Added on 2015/2/2

        /// <summary>
        /// are collided line in same direction?
        /// </summary>
        /// <param name="ln1"></param>
        /// <param name="ln2"></param>
        /// <returns></returns>
        public static bool AreCollidedLineSameDirection(this Line2dObj ln1, Line2dObj ln2)
        {
            // For two valid arcs, direction means turning sense; any other pair compares the
            // chords From→To, where a positive dot product means the same direction. Example:
            // chords (0,0)-(5,0) and (8,0)-(2,0) give a dot of −30 and false; perpendicular or
            // zero-length chords also give false.
            if (ln1.IsValidArc && ln2.IsValidArc)
            {
                Arc2dAbs arc1 = ln1 as Arc2dAbs;
                Arc2dAbs arc2 = ln2 as Arc2dAbs;
                return arc1.IsClockwise == arc2.IsClockwise;
            }

            Vector2d vt1 = ln1.To - ln1.From;
            Vector2d vt2 = ln2.To - ln2.From;
            return vt1.Dot(vt2) > 0;
        }

        /// <summary>
        /// GetSubLine of ln
        /// </summary>
        /// <param name="ln"></param>
        /// <param name="ptOn1"></param>
        /// <param name="ptOn2"></param>
        /// <returns></returns>
        public static Line2dObj GetSubLine(this Line2dObj ln, Point2d ptOn1, Point2d ptOn2)
        {
            // An arc sub-piece is tried first; if ln is not an arc or GetSubArc returns null, the
            // straight segment between the two points is returned.
            Arc2d res = GetSubArc(ln as Arc2dAbs, ptOn1, ptOn2);
            if (res != null)
                return res;

            return new Line2d(ptOn1, ptOn2);
        }

        /// <summary>
        /// if the arc is null or not validate, return null
        /// </summary>
        /// <param name="arc"></param>
        /// <param name="ptOn1"></param>
        /// <param name="ptOn2"></param>
        /// <returns></returns>
        private static Arc2d GetSubArc(Arc2dAbs arc, Point2d ptOn1, Point2d ptOn2)
        {
            // Builds an arc through ptOn1, ptOn2 and a third point on the original circle, and
            // accepts it only if it matches that circle closely; any failure returns null.
            if (arc == null || arc.IsValidArc == false || ptOn1 == ptOn2)
                return null;

            // The chord direction is turned a quarter turn, the way depending on IsClockwise, then
            // scaled to the radius and added to the centre, giving a point on the original circle
            // beside the chord. Example, if TurnRight maps (x,y) to (y,−x): counter-clockwise arc,
            // centre (0,0), radius 10, points (10,0) and (0,10): the chord (−10,10) turns to
            // (10,10) and scales to about (7.07,7.07), which lies on the arc between them.
            Vector2d vtOn = ptOn2 - ptOn1;
            if (arc.IsClockwise)
                vtOn.TurnLeft();
            else
                vtOn.TurnRight();
            if (vtOn.SetLength(arc.Radius) == false)
                return null;

            Point2d ptDst = arc.Center;
            ptDst += vtOn;

            Arc2d res = new Arc2d(ptOn1, ptOn2, ptDst);
            if (res.IsValidArc == false)
                return null;

            // Rejects the new arc if its radius or centre differs from the original by more than a
            // thousandth of the larger radius; with radius 100 both limits are 0.1.
            double maxRaduis = Math.Max(res.Radius, arc.Radius);
            double minRadius = Math.Min(res.Radius, arc.Radius);
            if (maxRaduis - minRadius > maxRaduis / 1000)
                return null;

            double dis = res.Center.Distance(arc.Center);
            if (dis > maxRaduis / 1000)
                return null;

            return res;
        }

        /// <summary>
        /// get subroute pt1 pt2
        /// </summary>
        /// <param name="src"></param>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public static Line2dObj GetSubRoute(Line2dObj src, Point2d pt1, Point2d pt2)
        {
            // Tries an arc sub-route when src is an Arc2dAbs; otherwise, or if that fails, the
            // straight segment from pt1 to pt2 is returned.
            Arc2dAbs arc = src as Arc2dAbs;
            if (arc != null)
            {
                Arc2dAbs resArc = GetSubRoute(arc, pt1, pt2);
                if (resArc != null)
                    return resArc;
            }

            return new Line2d(pt1, pt2);
        }

        private static Arc2d GetSubRoute(Arc2dAbs arc, Point2d ptOn1, Point2d ptOn2)
        {
            // Returns null for an invalid arc, coincident points, or points closer together than
            // GEO_ROUTE_LINK_TOLERANCE, so the caller falls back to a straight segment.
            if(!arc.IsValidArc || ptOn1 == ptOn2 || ptOn1.Distance(ptOn2) < GeoMath.GEO_ROUTE_LINK_TOLERANCE )
                return null;

            // A point with a negative OnArcSide result is rejected.
            if(arc.OnArcSide(ptOn1) < 0 || arc.OnArcSide(ptOn2) < 0)
                return null;
            // Both points must lie on the circle within the larger of a ten-thousandth of the
            // radius and GEO_ROUTE_LINK_TOLERANCE; with radius 100 that is 0.01 unless the
            // constant is larger.
            if(!GeoMath.AreGeoEqual(ptOn1.Distance(arc.Center), arc.Radius, 
                Math.Max(arc.Radius/10000.0, GeoMath.GEO_ROUTE_LINK_TOLERANCE) ) ||
               !GeoMath.AreGeoEqual(ptOn2.Distance(arc.Center), arc.Radius, 
                Math.Max(arc.Radius/10000.0, GeoMath.GEO_ROUTE_LINK_TOLERANCE) ))
                return null;

            Vector2d vt2From1 = ptOn2 - ptOn1;
            Point2d on = ptOn1 + vt2From1/2.0 ;

            // The chord midpoint, pushed radially onto the circle, gives the third point; if that
            // point is on no LinePart.AllExt part of the arc, the opposite point through the
            // centre is used instead.
            Vector2d vtOn = on - arc.Center;
            
            // Points opposite each other through the centre have their midpoint at the centre,
            // which cannot be normalized, so the arc's own OnArc serves as the third point.
            if( vtOn.Normalize() == false)
            {
                on = arc.OnArc;
            }
            else
            {
                on = arc.Center + vtOn * arc.Radius;
                if( CheckOnLinePart(arc, on, LinePart.AllExt) == LinePart.None)
                    on = arc.Center - vtOn * arc.Radius;
			}

            Arc2d resArc = new Arc2d(ptOn1, ptOn2, on);
            if (resArc.IsValidArc == false)
            {
                return null;
            }

            // A piece of a minor arc cannot span more than that arc, so a major result from a
            // minor source is rejected.
            if (!arc.IsMajorArc && resArc.IsMajorArc)
            {
                // amend whenc major effect minor part curve
                return null;
            }

            return resArc;
        }
        #region Added on 2014/11/12
        /// <summary>
        /// offset to the right
		/// result: valid or null
        /// </summary>
        /// <param name="line"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public static Line2dObj GetOffsetOnRight(this Line2dObj line, double offset)
        {
            // Returns a copy shifted sideways by offset to the right of the travel direction.
            // Returns null for a null line, or for an arc whose new radius would be zero or less.
            if (line == null)
                return null;

            if (line.IsValidArc)
            {
                Arc2dAbs arc = line as Arc2dAbs;
                // Travelling clockwise the centre is on the right, so a right offset shrinks the
                // radius; travelling counter-clockwise it grows it. Example: clockwise radius 10
                // with offset 3 gives 7, while offset 12 gives −2 and null.
                double radius = arc.IsClockwise ? arc.Radius - offset : arc.Radius + offset;
				if (GeoMath.AreGeoLessOrEqual(radius, 0, null))
					return null;

                Point2d center = arc.Center;
                // From, To and OnArc each move along their own radius, so the new arc keeps the
                // centre and the angular span.
                Vector2d vtFrom = arc.From - center;
                vtFrom.SetLength(radius);
                Vector2d vtTo = arc.To - center;
                vtTo.SetLength(radius);
                Vector2d vtOnArc = arc.OnArc - center;
                vtOnArc.SetLength(radius);

                return new Arc2d(center + vtFrom, center + vtTo, center + vtOnArc);
            }

            // The straight case turns the direction to the right, scales it to offset and moves a
            // new Line2d by it; line itself is not changed.
            Vector2d offsetVt = line.To - line.From;
            offsetVt.TurnRight();
            offsetVt.SetLength(offset);

            Line2d res = new Line2d(line.From, line.To);
            res.Offset(offsetVt);
            return res;
        }

        /// <summary>
        /// Copies any Line2dObj into a plain Arc2d through From, To and MidPoint, or into a Line2d
        /// between From and To.
        /// </summary>
        public static Line2dObj CloneAsLine2dArc2d(this Line2dObj line)
        {
            if (line.IsValidArc)
            {
                return new Arc2d(line.From, line.To, line.MidPoint);
            }
            else
            {
                return new Line2d(line.From, line.To);
            }
        }

        /// <summary>
        /// 区分线和弧的在线的取点函数
        /// </summary>
        /// <param name="ln"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static Point2d GetPointOnPosition(this Line2dObj ln, double pos)
        {
            // For an arc, pos is an arc length from From: it becomes the angle pos / Radius, and
            // From is rotated about the centre by that angle, negated for clockwise arcs. Example:
            // radius 10 and pos 5π give a quarter turn. For a straight line, From is moved pos
            // along the direction. pos is not clamped to the piece.
            if (ln.IsValidArc)
            {
                Arc2dAbs arc = ln as Arc2dAbs;
                Point2d center = arc.Center;
                Vector2d vt = ln.From - center;
                if (arc.IsClockwise)
                    vt.Rotate(-pos / arc.Radius);
                else
                    vt.Rotate(pos / arc.Radius);
                return center + vt;
            }

            Vector2d vtLine = ln.To - ln.From;
            vtLine.SetLength(pos);
            return ln.From + vtLine;
        }

        /// <summary>
        /// get angle delta of From and To vector
        /// get angle A,such as toVector = fromVector * (cos(A) + sin(A))
        /// if they are same,there are angle delta is 0; if toVrector is left turn from fromVector,
        /// angle delta can use to decide left turn left degree.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <returns></returns>
        public static Nullable<Angle> GetAngleTo(Line2dObj from, Line2dObj to)
        {
            // from
            Nullable<Angle> fromAngle = GetAngleOnTo(from);
            // Takes the exit direction of from and the entry direction of to, so the result is the
            // turn made at the joint; null if either direction is invalid.
            if (fromAngle.HasValue == false)
                return null;
            //to
            Nullable<Angle> toAngle = GetAngleOnFrom(to);
            if (toAngle.HasValue == false)
                return null;
            // get result
            return toAngle.Value - fromAngle.Value;
        }

        /// <summary>
        /// get angle of line on From
        /// </summary>
        /// <param name="ln"></param>
        /// <returns></returns>
        public static Nullable<Angle> GetAngleOnFrom(Line2dObj ln)
        {
            // Direction at From: for an arc, the radius vector at From turned a quarter turn
            // toward the travel sense, which gives the tangent; for a straight line, the chord
            // direction. An invalid angle gives null.
            Angle angle;
            if (ln.IsValidArc)
            {
                Arc2dAbs arc = ln as Arc2dAbs;
                Vector2d v = arc.From - arc.Center;
                if (arc.IsClockwise)
                    v.TurnRight();
                else
                    v.TurnLeft();
                angle = v.Angle;
            }
            else
            {
                angle = (ln.To - ln.From).Angle;
            }

            if (angle.IsValid == false)
                return null;

            return angle;
        }

        /// <summary>
        /// get angle of line on To
        /// </summary>
        /// <param name="ln"></param>
        /// <returns></returns>
        public static Nullable<Angle> GetAngleOnTo(Line2dObj ln)
        {
            // Like GetAngleOnFrom, but the arc tangent is taken at To.
            Angle angle;
            if (ln.IsValidArc)
            {
                Arc2dAbs arc = ln as Arc2dAbs;
                Vector2d v = arc.To - arc.Center;
                if (arc.IsClockwise)
                    v.TurnRight();
                else
                    v.TurnLeft();
                angle = v.Angle;
            }
            else
            {
                angle = (ln.To - ln.From).Angle;
            }

            if (angle.IsValid == false)
                return null;

            return angle;
        }
        #endregion

        #region Added on 2014/11/13
		/// <summary>
		/// fixed connect of prev and next
		/// </summary>
		/// <param name="prev"></param>
		/// <param name="next"></param>
		/// <param name="keepNext">
		///  true : keep next, prev adjust depend on next,
		///  false: keep prev, next adjust depend on prev
		///</param>
		/// <returns></returns>
		public static bool Trim(Line2dObj prev, Line2dObj next, bool keepNext)
		{
			// Joins prev's end to next's start at a common point by moving prev.To and next.From
			// in place. A null input gives false, and ends that already match return true with no
			// change.
			if (prev == null || next == null)
				return false;

			if (prev.To == next.From)
				return true;

			List<CrossPoint2d> pts = new List<CrossPoint2d>();
			// prev may be cut inside or extended past its end, and next may be cut inside or
			// extended back before its start; no crossing on those parts returns false with no
			// changes.
			prev.Crosses(next, pts, LinePart.InLine | LinePart.OnTo | LinePart.Extension, LinePart.OnFrom | LinePart.InLine | LinePart.ReversedExt);
			if (pts.Count == 0)
				return false;

			Point2d trimPt;
			// With two crossings, an arm is cut from the piece being kept, and the second crossing
			// is used only if it lies InLine on that arm; otherwise the first crossing is used.
			if (pts.Count == 2)
			{
				Line2dObj arm;
				if (keepNext)
				{
					// When pts[0] reports IsInRhsRevExt, the arm runs from it to next.To;
					// otherwise it runs from next.From to it.
					if (pts[0].IsInRhsRevExt)
						arm = GetSubLine(next, pts[0], next.To);
					else
						arm = GetSubLine(next, next.From, pts[0]);
				}
				else
					arm = GetSubLine(prev, prev.From, pts[0]);

				if (CheckOnLinePart(arm, pts[1], LinePart.InLine) != LinePart.None)
					trimPt = pts[1];
				else
					trimPt = pts[0];
			}
			else
			{
				trimPt = pts[0].point;
			}

			// Both ends are set to the same point, so the pieces meet exactly.
			prev.To = trimPt;
			next.From = trimPt;
			return true;
		}
		#endregion

	}
}
