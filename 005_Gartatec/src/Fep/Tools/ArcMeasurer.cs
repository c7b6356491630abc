/*
 * Places two assistant points off the last segment of a point list and computes measured positions
 * from them. Setting Points to a list of at least two entries runs Start. Start rotates the last
 * segment's direction by π/6 and by π/12 to place AssistantPoint1 and AssistantPoint2, both
 * referencing the last two points, and makes the first one current. Measure then works on the
 * current assistant point. Until its first reference is measured, it offsets from that reference
 * toward the assistant point; after that, it triangulates from both references. The measured flags
 * are only read here.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.Drawing;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Linq;

namespace Gartatec.Fep.Tools
{
    /// <summary>
    /// Holds one assistant point together with the two reference points it is measured from;
    /// IsMeasured needs both flags set.
    /// </summary>
    public class ArcAssistantPoint
    {
        public Point2d Point { get; set; }
        public bool IsFirstMeasured { get; set; }
        public bool IsSecondMeasured { get; set; }
        public Point2d ReferencePoint1 { get; set; }
        public Point2d ReferencePoint2 { get; set; }

        public bool IsMeasured { get { return IsFirstMeasured && IsSecondMeasured; } }
    }

    public class ArcMeasurer
    {
        
        private IReadOnlyList<Point2d> _points;

        public ArcAssistantPoint AssistantPoint1 { get; set;}
        public ArcAssistantPoint AssistantPoint2 { get; set;}

        public bool IsMeasured
        {
            get
            {
                return AssistantPoint1 != null && AssistantPoint1.IsMeasured && 
                       AssistantPoint2 !=null && AssistantPoint2.IsMeasured;
            }
        }

        public ArcAssistantPoint CurrentAssistantPoint { get; set; }

        public bool IsCurrentFirstAssistantPoint { get { return CurrentAssistantPoint == AssistantPoint1;} }

        public bool IsCurrentSecondAssistantPoint { get { return CurrentAssistantPoint == AssistantPoint2; } }

        public Point2d? CurrentPoint { get; set; }

		/// <summary>
		/// Yields the points that are not references of the current assistant point, and nothing
		/// once that point is fully measured. It relies on CurrentAssistantPoint, which Start sets.
		/// </summary>
		public IEnumerable<Point2d> GetAvailableReferencePoints()
		{
			ArcAssistantPoint aap = CurrentAssistantPoint;
			if (!aap.IsMeasured)
			{
				foreach (Point2d point in Points)
				{
					if (point != aap.ReferencePoint1 && point != aap.ReferencePoint2)
					{
						yield return point;
					}
				}
			}
		}

        public IReadOnlyList<Point2d> Points
        {
            get { return _points; }
            // Rejects null and lists shorter than two, then resets both assistant points and
            // CurrentPoint through Start.
            set 
            {
                if (value == null)
                    throw new System.ArgumentNullException();
                if (value.Count < 2)
                    throw new System.ArgumentException();
                _points = value;
                Start();
            }
        }

        private void Start()
        {
            Point2d p1 = Points.LastButOne();
            Point2d p2 = Points.Last();

            Point2d p3 = GetAssitantPoint(p1, p2);
            Point2d p4 = GetAnotherAssitantPoint(p1, p2);
            AssistantPoint1 = CreateAssistantPoint(p3);
            AssistantPoint2 = CreateAssistantPoint(p4);
            CurrentAssistantPoint = AssistantPoint1;
            
            CurrentPoint = null;
        }

        public ArcAssistantPoint CreateAssistantPoint(Point2d point)
        {
            Point2d p1 = Points.LastButOne();
            Point2d p2 = Points.Last();
            
            return new ArcAssistantPoint() { Point = point, ReferencePoint1 = p1, ReferencePoint2 = p2 };
        }

        /// <summary>
        /// The direction p1→p2 is rotated by π/6 and lengthened by 1000. For p1 and p2 1000 apart,
        /// the result lies 2000 from p1.
        /// </summary>
        public Point2d GetAssitantPoint(Point2d p1, Point2d p2)
        {
            double length = p1.Distance(p2);
            Vector2d v = p2 - p1;
            v.Rotate(System.Math.PI / 6);
            v.SetLength(length + 1000.0);
            return p1 + v;
        }

        /// <summary>
        /// Same as GetAssitantPoint, but rotated by π/12 and lengthened by 1800. A 1000-long
        /// segment gives a point 2800 from p1.
        /// </summary>
        public Point2d GetAnotherAssitantPoint(Point2d p1, Point2d p2)
        {
            double length = p1.Distance(p2);
            Vector2d v = p2 - p1;
            v.Rotate(System.Math.PI / 12);
            v.SetLength(length + 1800.0);
            return p1 + v;
        }

        public Point2d? Measure(double length)
        {
            return DoMeasure(CurrentAssistantPoint, length);
        }

        /// <summary>
        /// Offsets ReferencePoint1 toward Point by length before the first measurement, and
        /// triangulates from both references afterwards.
        /// </summary>
        private Point2d? DoMeasure(ArcAssistantPoint assistantPoint, double length)
        {
            if (!assistantPoint.IsFirstMeasured)
            {
                return assistantPoint.ReferencePoint1.Offset(assistantPoint.Point, length);
            }
            else
            {
                return MeasureTriangulator.Triangulate(assistantPoint.ReferencePoint2, assistantPoint.ReferencePoint1, assistantPoint.Point, length);
            }
        }
    }
}
