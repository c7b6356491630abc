/*
 * Runs a triangulation mode with its own reference index, separate from the measurer's
 * MeasureTriangulator but using its static circle-crossing method. The reference starts on the
 * third-from-last point when Enable is set, or when PolygonMeasurer flips IsReversed. The user can
 * move it with Tap onto any earlier vertex. Lengths are validated by computing the crossing and
 * checking it against the polygon, and Resize moves the last point onto that crossing.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Commands;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Tools
{
    public class NewTriangleState : MeasureState
    {
        private bool _enable;

        public FreeDrawMeasurer FreeDrawMeasurer
        {
            get
            {
                return Measurer as FreeDrawMeasurer;
            }
        }

        public override bool IsCurrent
        {
            get { return _enable; }
        }

        public override bool CanLocate
        {
            get { return false; }
        }

        public int ReferencePointIndex
        {
            get; set;
        }

        public bool IsValid
        {
            get
            {
                // Needs at least three points so that a vertex other than the last two exists to
                // act as reference.
                return Enable && ReferencePointIndex != -1 && Measurer.Points.Count > 2;
            }
        }

        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                // Every assignment, even of the same value, puts the reference back on the
                // third-from-last point, or -1 when disabled or with fewer than three points.
                ResetReferencePoint();
            }
        }

        public override bool CanEnter
        {
            get
            {
                if (FreeDrawMeasurer == null)
                    return Measurer.Points.Count > 2 && !Measurer.LastSideIsArc();
                return Measurer.Points.Count > 2 && !Measurer.LastSideIsArc() && !FreeDrawMeasurer.DoorState.IsCurrent;
            }
        }

        public Point2d? ReferencePoint
        {
            get
            {
                // Measurer's indexer follows IsReversed, so the index counts in drawing order, not
                // stored order.
                if (ReferencePointIndex >= 0 && ReferencePointIndex < Measurer.Points.Count)
                    return Measurer[ReferencePointIndex];
                return null;
            }
        }

        public NewTriangleState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }
        
        public override void Clear()
        {
            // Also turns off the shared triangulator, so leaving this mode disables TriangleState
            // as well.
            Measurer.Triangulator.Enabled = false;
            Enable = false;
        }

        protected override ValidateResult DoValidateLength(double length)
        {
            ValidateResult r = base.DoValidateLength(length);
            if (!r.IsValid)
                return r;

            Point2d? p = Triangulate(length);
            // A crossing that exists is still passed to ValidateLastLineCrosses, and that result
            // is returned; when the circles do not meet the length is rejected.
            if (p.HasValue)
                return Measurer.ValidateLastLineCrosses(p.Value);
            return new ValidateResult { IsValid = false, Message = "Invalid length" };
        }

        public void ResetReferencePoint()
        {
            if (Measurer.Points.Count > 2 && Enable)
                ReferencePointIndex = Measurer.Points.Count - 3;
            else
                ReferencePointIndex = -1;
        }

        private Point2d? Triangulate(double length)
        {
            Point2d p1, p2;
            if (Enable == false)
                return null;

            p1 = Measurer.GetLastPoint().Value;
            p2 = Measurer.GetLastButOnePoint().Value;

            // Last-but-one and last point are passed in that order, matching
            // MeasureTriangulator.Triangulate(double), so the nearer crossing to the last point
            // wins.
            return MeasureTriangulator.Triangulate(Measurer[ReferencePointIndex], p2, p1, length);
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            // Expects a length that DoValidateLength accepted; if the circles do not meet, to is
            // null and to.Value throws.
            var to = Triangulate(length);

            ReplaceLastPoint(commandManager, to.Value);
            commandManager.Push();
        }

        public IEnumerable<Point2d> GetAvailablePoints()
        {
            // Only indices below Count - 2 are offered, because the last two points form the base;
            // the current reference is left out.
            for (int i = 0; i < Measurer.Count - 2; i++)
            {
                if (i != ReferencePointIndex)
                    yield return Measurer[i];
            }
        }

        public override bool Tap(Point2d point, Coordinate coordinate)
        {
            for (int i = 0; i < Measurer.Count - 2; i++)
            {
                if (i != ReferencePointIndex)
                {
                    // The hit test runs in device coordinates against a PointSize radius of 24.
                    // The first matching vertex in index order wins, and the current reference is
                    // skipped.
                    var s = coordinate.LogicalToDevice(Measurer[i]).Distance(point);
                    if (s <= PointSize)
                    {
                        ReferencePointIndex = i;
                        return true;
                    }
                }
            }
            return false;
        }

        public static readonly float PointSize = 24f;
    }
}
