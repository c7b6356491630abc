/*
 * Holds the vertices of a polygon being measured, plus which sides are arcs, and shows them in a
 * drawing order that IsReversed can flip without moving the stored list. When reversed, index 0
 * maps to the last stored point and points[0] becomes the "last" point, so drawing continues from
 * the original start. A fixed array of MeasureState objects is built once in the constructor; the
 * current locate and resize states are the first entries in that array that qualify, so array
 * order sets priority. The measurer also owns a MeasureTriangulator that reads points back through
 * this class as its ITriangleHost. ToClosedLines and ToOpenLines turn stored points into line and
 * arc segments, which CreateRoom turns into an anticlockwise polygon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Commands;
using Gartatec.Fep.Model;
using static Gartatec.Fep.Model.Shape;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Measurement;

namespace Gartatec.Fep.Tools
{
    public class PolygonMeasurer : ITriangleHost, IReadOnlyList<Point2d>
    {
        private bool isReversed;
        private List<Point2d> points;
        public MeasureState CurrentLocateState
        {
            get
            {
                // States earlier in the SetupStates array take precedence when several are current
                // at once.
                return states.FirstOrDefault(s => s.CanLocate && s.IsCurrent);
            }
        }
        public MeasureState CurrentResizeState
        {
            get
            {
                return states.FirstOrDefault(s => s.CanResize && s.IsCurrent);
            }
        }

        public AlignLineState AlignLineState
        {
            get;
            private set;
        }

        public MinusState MinusState
        {
            get;
            private set;
        }

        public AddState AddState
        {
            get;
            private set;
        }

        public TriangleState TriangleState
        {
            get;
            private set;
        }

        public NewTriangleState NewTriangleState
        {
            get;
            private set;
        }

        /// <summary>
        /// Static and writable, so one value is shared by every measurer; ClearInvalidPoint uses it
        /// as the closing gap below which the last drawn point is dropped.
        /// </summary>
        public static double MinSideLength = 25;

        public virtual bool CanMeasureArc
        {
            get { return Points.Count > 1; }
        }

        public virtual bool CanSwitchStartPoint
        {
            get { return Points.Count > 1; }
        }

        public bool IsCurrentPointValid
        {
            get;
            private set;
        }

        public bool IsReversed
        {
            get { return isReversed; }
            set
            {
                // Flipping direction changes which points are the last three, so both reference
                // indices are recomputed; assigning the same value does nothing.
                if (value != isReversed)
                {
                    isReversed = value;
                    triangulator.ResetReferencePoint();
                    NewTriangleState.ResetReferencePoint();
                }
            }
        }


        public Point2d? CurrentPoint
        {
            get { return currentPoint; }
            set
            {
                // Clearing the point counts as valid; otherwise the current locate state decides.
                currentPoint = value;
                if (currentPoint == null)
                    IsCurrentPointValid = true;
                else
                    IsCurrentPointValid = ValidateCurrentPoint();
            }
        }

        private Point2d? currentPoint;

        /// <summary>
        /// Keys are the start point of a side in stored order (see ToLines); the value is the third
        /// point handed to Arc2d for that side.
        /// </summary>
        private Dictionary<Point2d, Point2d> arcDictionary;

        /// <summary>
        /// 是否允许封闭
        /// <para>一个封闭区域的测量，至少有三个顶点，并且自身不能交叉</para>
        /// </summary>
        public virtual bool CanClose
        {
            get
            {
                if (points.Count < 3)
                    return false;

                // Needs three vertices, and the closing side from first to last must not cross the
                // existing polygon.
                return !this.LineCrossesPolygon(GetFirstPoint().Value, GetLastPoint().Value);
            }
        }


        private MeasureTriangulator triangulator;
        public MeasureTriangulator Triangulator
        {
            get
            {
                return triangulator;
            }
        }

        public IList<Point2d> Points
        {
            get { return points; }
        }

        public Dictionary<Point2d, Point2d> ArcDictionary
        {
            get { return arcDictionary; }
        }
        private MeasureState[] states;

        public PolygonMeasurer()
        {
            triangulator = new MeasureTriangulator(this);
            points = new List<Point2d>();
            arcDictionary = new Dictionary<Point2d, Point2d>();
            // isReversed already starts false, so this assignment changes nothing and does not
            // reach NewTriangleState, which is created only afterwards.
            IsReversed = false;
            InitializeStates();
            // SetupStates reads the properties InitializeStates filled, so subclasses overriding
            // either must keep this order.
            states = SetupStates();
        }

        protected virtual void InitializeStates()
        {
            AlignLineState = new AlignLineState(this);
            MinusState = new MinusState(this);
            AddState = new AddState(this);
            TriangleState = new TriangleState(this);
            NewTriangleState = new NewTriangleState(this);
        }

        protected virtual MeasureState[] SetupStates()
        {
            MeasureState[] states = new MeasureState[]
                {
                    MinusState,
                    AddState,
                    TriangleState,
                    NewTriangleState,
                    AlignLineState,
                    new LineState(this),
                    new PointState(this), 
                };

            return states;
        }
        #region Arc Methods

        public bool IsArc(Point2d? point)
        {
            return point != null && arcDictionary.ContainsKey(point.Value);
        }

        public bool LastSideIsArc()
        {
            // The last drawn side runs from the last-but-one point forwards, or from points[0] to
            // points[1] when reversed. In both cases its stored start point is the arc key checked
            // here.
            Point2d? p = IsReversed ? GetLastPoint() : GetLastButOnePoint();
            if (IsArc(p))
                return true;
            return false;
        }
        #endregion

        #region Measurer

        public virtual IRoom CreateRoom()
        {
            // ToClosedLines first drops a last point that nearly meets the first, then the polygon
            // is forced anticlockwise.
            var lines = ToClosedLines().ToArray();
            Polygon2d polygon = new Polygon2d();
            polygon.CreateDirect(lines);
            polygon.MakeAntiClockwise();
            return Factory.CreateRoom(polygon, false);
        }
        /// <summary>
        /// 将点转换为线
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Line2dObj> ToClosedLines()
        {
            // ToClosedLines is not an iterator, so this cleanup runs at the call, before the lazy
            // sequence is read.
            ClearInvalidPoint();
            return ToLines(Count);
        }

        public IEnumerable<Line2dObj> ToOpenLines()
        {
            return ToLines(Count - 1);
        }

        private IEnumerable<Line2dObj> ToLines(int index)
        {
            for (int i = 0; i < index; i++)
            {
                Point2d p1 = points[i];
                // The modulo makes the side after the last stored point wrap to points[0]. With 4
                // points, ToLines(4) yields 4 sides, the last from points[3] to points[0], while
                // ToOpenLines stops after 3. Sides are in stored order, not drawing order.
                Point2d p2 = points[(i + 1) % Count];
                Point2d p3;
                if (arcDictionary.ContainsKey(p1))
                {
                    p3 = arcDictionary[p1];
                    yield return new Arc2d(p1, p2, p3);
                }
                else
                {
                    yield return new Line2d(p1, p2);
                }
            }
        }

        private void ClearInvalidPoint()
        {
            if (points.Count < 2)
                return;
            var p1 = points[0];
            var p2 = points[Count - 1];
            // For example, a first point at (0,0) and a last one at (10,10) are about 14 apart,
            // below 25, so the point drawn last goes: points[0] when reversed, otherwise the last
            // stored point.
            if (p1.Distance(p2) < MinSideLength)
            {
                if (isReversed)
                {
                    points.RemoveAt(0);
                }
                else
                    points.RemoveAt(Count - 1);
            }
        }

        public void CheckRectangle()
        {
            if (points.Count != 3)
                return;
            //矩形三个点的判断
            if (points[0].X == points[1].X && (points[1].Y == points[2].Y) || (points[0].Y == points[1].Y && points[1].X == points[2].X))
            {
                Vector2d v = points[1] - points[0];
                var pt = points[2] - v;
                points.Add(pt);
            }
        }
        #endregion

        #region Methods

        public virtual void Clear()
        {
            // The setter already marks the point valid. Resetting IsReversed also resets the
            // reference points, and the current states are looked up only after the points are
            // emptied.
            CurrentPoint = null;
            points.Clear();
            arcDictionary.Clear();
            IsCurrentPointValid = true;
            IsReversed = false;
            CurrentLocateState?.Clear();
            CurrentResizeState?.Clear();
        }

        protected virtual bool ValidateCurrentPoint()
        {
            return CurrentLocateState.ValidateCurrentPoint();
        }

        public IEnumerable<Point2d> GetAligningPointsForCornerRule()
        {
            // Yields every stored point except the one drawn last: points[0] when reversed,
            // otherwise the last stored point.
            if (isReversed)
            {
                for (int i = 1; i < points.Count; i++)
                {
                    yield return points[i];
                }
            }
            else
            {
                for (int i = 0; i < points.Count - 1; i++)
                {
                    yield return points[i];
                }
            }
        }

        #endregion

        #region IReadOnlyList<GeometryLib.Point2d> Members

        public Point2d this[int index]
        {
            get
            {
                // Reversed, index i maps to points[Count - 1 - i]; with 4 points this[0] is
                // points[3] and this[3] is points[0].
                if (IsReversed)
                    return points[points.Count - index - 1];
                else
                    return points[index];
            }
        }

        public int Count
        {
            get
            {
                return points.Count;
            }
        }

        #endregion

        #region IEnumerable<Point2d> Members

        public IEnumerator<Point2d> GetEnumerator()
        {
            for (int i = 0; i < points.Count; i++)
            {
                // Goes through the indexer, so enumeration follows drawing order.
                yield return this[i];
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        public Point2d? GetLastPoint()
        {
            if (points.Count == 0)
                return null;
            if (IsReversed)
                return points[0];
            return points[points.Count - 1];
        }

        public Point2d? GetLastButOnePoint()
        {
            if (points.Count < 2)
                return null;
            if (IsReversed)
                return points[1];
            return points[points.Count - 2];
        }

        public Point2d? GetFirstPoint()
        {
            if (points.Count == 0)
                return null;
            if (IsReversed)
                return points[points.Count - 1];
            return points[0];
        }

        /// <summary>
        /// The index uses the stored side numbering of ToLines; the last drawn side is side 0 when
        /// reversed, otherwise Count - 2.
        /// </summary>
        public bool IsLastSide(int index)
        {
            if (IsReversed)
                return index == 0;
            return index == points.Count - 2;
        }
    }
}
