/*
 * Drives placing a door on the side just drawn: Enter creates a DoorInfo that starts at the last
 * point, Resize sets its width, and Locate fixes the point where the next side ends, adds the door
 * to the measurer's Doors and clears the pending door. While Door is non-null the state is
 * current, and the measurer blocks arcs and start-point switching. DoClose and CommandCommited
 * adjust the polygon and its direction around the pending door.
 */
using Gartatec.Commands;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class DoorState : MeasureState
    {
        public DoorInfo Door { get; private set; }

        public FreeDrawMeasurer FreeDrawMeasurer
        {
            get
            {
                return Measurer as FreeDrawMeasurer;
            }
        }

        public override bool CanEnter
        {
            get
            {
                // Needs at least two points so that a last side exists, and the short-circuit
                // keeps LastSideIsMissingWall from indexing before that; a door cannot go on a
                // missing-wall side or an arc side, and a second door cannot be started while one
                // is pending.
                return FreeDrawMeasurer.Points.Count > 1 && !IsCurrent && !FreeDrawMeasurer.LastSideIsMissingWall && !FreeDrawMeasurer.LastSideIsArc();
            }
        }

        public override bool IsCurrent
        {
            get
            {
                return Door != null;
            }
        }

        public DoorState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }

        public override void Clear()
        {
            base.Clear();
            Door = null;
        }

        protected override void DoClose()
        {
            // Only the forward direction is handled; when reversed, closing leaves doors and
            // points unchanged.
            if (Measurer.IsReversed)
            {
                return;
            }
            var oldLastButOnePoint = Measurer.GetLastButOnePoint().Value;
            var oldLastPoint = Measurer.GetFirstPoint().Value;
            // If the pending door lies on the segment from the last-but-one point to the first
            // point, the last vertex is dropped so that this segment becomes the closing side, and
            // doors on the old last side are re-anchored to end at the first point. These edits
            // change Points, the doors and Doors directly rather than through commands.
            if (Door.P2.IsOnSegment(oldLastPoint, oldLastButOnePoint) && Door.P3.IsOnSegment(oldLastPoint, oldLastButOnePoint))
            {
                foreach (var door in FreeDrawMeasurer.GetDoors(oldLastButOnePoint, Measurer.GetLastPoint().Value))
                {
                    door.P4 = oldLastPoint;
                }
                Measurer.Points.RemoveAt(IndexOfLastSide);
                Door.P4 = oldLastPoint;
                FreeDrawMeasurer.Doors.Add(Door);
            }
        }

        public void CommandCommited()
        {
            var lastButOnePoint = Measurer.GetLastButOnePoint();
            var lastPoint = Measurer.GetLastPoint();
            // Flips IsReversed whenever the last side's endpoints no longer equal the door's P1
            // and P4 in that order.
            if (lastButOnePoint != Door.P1 || lastPoint != Door.P4)
            {
                Measurer.IsReversed = !Measurer.IsReversed;
            }
        }

        public void Enter(CommandManager commandManager, double width)
        {
            if (Door == null)
            {
                // Runs through Execute rather than ExecuteQueue; a call while a door is pending
                // does nothing.
                var command = Command.Create(CreateDoor(width), Door, d => Door = d);
                commandManager.Execute(command);
            }
        }

        private DoorInfo CreateDoor(double width)
        {
            // Position is the full length of the last side, so the door starts at the last point:
            // for a side of 120 the door begins 120 from P1. P2 and P3 are not assigned here.
            var p1 = Measurer.GetLastButOnePoint().Value;
            var p2 = Measurer.GetLastPoint().Value;
            return new DoorInfo
            {
                P1 = p1,
                Position = p2.Distance(p1),
                Width = width,
                P4 = p2
            };

        }

        public override bool ValidateCurrentPoint()
        {
            var p = Door.P3;
            var p2 = Door.P2;
            // The dot product of (current − P3) and (P3 − P2) is non-negative only when the
            // current point is not behind P3 along the door's direction; the segment from P3 must
            // also stay clear of the polygon.
            var v = FreeDrawMeasurer.CurrentPoint.Value - p;
            var v2 = p - p2;
            if (v.Dot(v2) >= 0 && base.ValidateCurrentPoint())
            {
                return !Measurer.LineCrossesPolygon(p, Measurer.CurrentPoint.Value);
            }

            return false;
        }

        public override void Resize(CommandManager commandManager, double length)
        {
            // The typed length becomes the door's width, not a side length.
            var command = Command.Create(Door, length, Door.Width, (d, w) => d.Width = w);
            commandManager.Execute(command);
        }

        protected override void DoLocate(CommandManager commandManager)
        {
            // Order matters: the last point moves first, the door's P4 takes the same point, the
            // door is appended to Doors, and Door is then set to null, which ends IsCurrent; Push
            // commits all four as one step. The Door instance is captured by the earlier commands
            // before the null assignment is queued.
            ReplaceLastPoint(commandManager, Measurer.CurrentPoint.Value);
            var command = Command.Create(Door, Measurer.CurrentPoint.Value, Door.P4, (d, p) => d.P4 = p);
            commandManager.ExecuteQueue(command);
            command = Command.CreateListAdd(FreeDrawMeasurer.Doors, Door);
            commandManager.ExecuteQueue(command);
            command = Command.Create<DoorInfo>(null, Door, d => Door = d);
            commandManager.ExecuteQueue(command);
            commandManager.Push();
        }

        public bool CanEnterDoorState(double width)
        {
            if (CanEnter)
            {
                // Probes a segment as long as the door width that continues the last side beyond
                // the last point; the door may start only if that segment does not cross the
                // polygon.
                var p2 = Measurer.GetLastPoint().Value;
                var p1 = Measurer.GetLastButOnePoint().Value;
                var v = p2 - p1;
                v.SetLength(width);
                return !Measurer.LineCrossesPolygon(p2, p2 + v);
            }
            return false;
        }
    }
}
