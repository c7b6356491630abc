/*
 * Extends the polygon measurer with doors and missing-wall sides drawn while tracing a room. Doors
 * are kept as DoorInfo records, and missing walls as a map from one end of a side to its other
 * end; the states created here update both as points move. When the room is built, CreateRoom
 * marks the floor lines that match a missing-wall pair, and InitializeDoors turns each DoorInfo
 * into a door on the floor line whose ends match its P1 and P4 within a tolerance.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Gartatec.Commands;
using Gartatec.Fep.Model;
using static Gartatec.Fep.Model.Shape;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class FreeDrawMeasurer : PolygonMeasurer
    {
        /// <summary>
        /// Keyed by the side's end that comes earlier in point order, for example the last-but-one
        /// point when not reversed, so each point holds at most one entry; Dictionary.Add throws on
        /// a duplicate key.
        /// </summary>
        private Dictionary<Point2d, Point2d> missingWallLines = new Dictionary<Point2d, Point2d>();
        public Dictionary<Point2d, Point2d> MissingWallLines
        {
            get { return missingWallLines; }
        }

        private List<DoorInfo> doors = new List<DoorInfo>();
        public List<DoorInfo> Doors
        {
            get { return doors; }
        }

        public DoorState DoorState { get; private set; }
        public DoorCornerState DoorCornerState { get; private set; }
        public MissingWallState MissingWallState { get; private set; }

        public override bool CanSwitchStartPoint
        {
            get
            {
                // Switching is blocked while a door is pending, and at least two points are
                // needed.
                return !DoorState.IsCurrent && Points.Count > 1;
            }
        }

        public override bool CanMeasureArc
        {
            get
            {
                return base.CanMeasureArc && !DoorState.IsCurrent;
            }
        }

        public bool LastSideIsMissingWall
        {
            get
            {
                // Looks up the start of the last side as a key: Points[0] when reversed, otherwise
                // the last-but-one point. Indexing needs at least two points, so callers check the
                // count first.
                if (IsReversed) return IsMissingWall(Points[0]);
                return IsMissingWall(Points[Points.Count - 2]);
            }
        }

        public bool HasDoors
        {
            get
            {
                return doors.Count > 0;
            }
        }

        protected override void InitializeStates()
        {
            base.InitializeStates();
            // These states must exist before SetupStates builds its array; the line and point
            // states in that array are new instances on each call.
            DoorCornerState = new DoorCornerState(this);
            DoorState = new DoorState(this);
            MissingWallState = new MissingWallState(this);
        }

        protected override MeasureState[] SetupStates()
        {
            return new MeasureState[]{
                MinusState, AddState, TriangleState, NewTriangleState, DoorState, AlignLineState, MissingWallState, DoorCornerState, new LineState(this), new PointState(this)
            };
        }

        public bool IsMissingWall(Point2d point)
        {
            return missingWallLines.ContainsKey(point);
        }

        public void PreClose()
        {
            // When closing while a missing wall is being drawn, the closing side from the last
            // point back to the first point is recorded as a missing wall.
            if (CanClose && MissingWallState.IsCurrent)
            {
                missingWallLines.Add(GetLastPoint().Value, GetFirstPoint().Value);
            }
        }

        public DoorInfo GetCurrentDoor()
        {
            var lastPoint = GetLastPoint();
            // Takes the most recently added door with either end at the last point; null when
            // there is none.
            return Doors.LastOrDefault(d => d.P4 == lastPoint || d.P1 == lastPoint);
        }

        public IEnumerable<DoorInfo> GetDoors(Point2d p1, Point2d p2)
        {
            // Lazily filtered, so the sequence reflects the doors present when it is enumerated.
            return doors.Where(d => d.IsOnLine(p1, p2));
        }

        public IEnumerable<DoorInfo> GetDoors()
        {
            // Doors on the last side; it reads Value, so the last two points must exist.
            return GetDoors(GetLastButOnePoint().Value, GetLastPoint().Value);
        }

        public override void Clear()
        {
            base.Clear();
            missingWallLines.Clear();
            doors.Clear();
        }

        public override IRoom CreateRoom()
        {
            var room = base.CreateRoom();
            InitializeMissingWall(room);
            // Missing walls are marked before the wall sections are updated.
            room.UpdateWallSection();
            return room;
        }

        public void InitializeDoors(IRoom room, DoorStyle doorStyle, bool isIgnoreFloorArea)
        {
            foreach (var door in doors)
            {
                AddDoor(room, door, doorStyle, isIgnoreFloorArea);
            }
        }

        private void AddDoor(IRoom room, DoorInfo doorInfo, DoorStyle doorStyle, bool isIgnoreFloorArea)
        {
            var door = Model.Shape.Factory.CreateDoor();
            // A door whose P1 and P4 match no floor line is skipped without error.
            var floorLine = FindFloorLine(room, doorInfo);
            if (floorLine == null) return;
            door.FloorLine = floorLine;
            // Uses exact equality: a floor line starting exactly at P1 measures Position from P4
            // back to P3, otherwise from P1 to P2; a From that is only within tolerance of P1
            // takes the second branch.
            if (floorLine.GeoLine.From == doorInfo.P1)
            {
                door.Position = doorInfo.P3.Distance(doorInfo.P4);
            }
            else
            {
                door.Position = doorInfo.P1.Distance(doorInfo.P2);
            }
            door.FromLeft = true;
            door.Width = doorInfo.Width;
            door.Style = doorStyle;
            door.IgnoreFloorArea = isIgnoreFloorArea;
            door.Height = Settings.DefaultDoorHeight.Value;
            door.Update();
            // The door is added only if it is valid on its floor line after Update.
            if (door.IsValidOnFloorLine)
            {
                room.AddWallUnit(door);
            }
        }

        private IFloorLine FindFloorLine(IRoom room, DoorInfo doorInfo)
        {
            foreach (var fl in room.Floor.FloorLines)
            {
                var line = fl.GeoLine;
                // Matches the floor line in either direction, with each end within the AlmostEqual
                // tolerance.
                if (AlmostEqual(line.From, doorInfo.P1) && AlmostEqual(line.To, doorInfo.P4) ||
                    AlmostEqual(line.From, doorInfo.P4) && AlmostEqual(line.To, doorInfo.P1))
                {
                    return fl;
                }
            }
            return null;
        }

        /// <summary>
        /// Since it calculate point position on GUI, almost equal is enough
        /// </summary>
        private bool AlmostEqual(Point2d point1, Point2d point2)
        {
            // Inclusive: points exactly 32 apart count as equal.
            return point1.Distance(point2) <= 32;
        }

        private void InitializeMissingWall(IRoom room)
        {
            foreach (var fl in room.Floor.FloorLines)
            {
                if (IsMissingWall(fl))
                {
                    fl.MissingWall = true;
                }
            }
        }

        private bool IsMissingWall(IFloorLine floorLine)
        {
            var line = floorLine.GeoLine;
            foreach (var pair in missingWallLines)
            {
                // Unlike FindFloorLine, this compares points exactly, in either direction.
                if ((line.From == pair.Key && line.To == pair.Value) || (line.From == pair.Value && line.To == pair.Key))
                {
                    return true;
                }
            }
            return false;
        }

        public DoorInfo CreateDoor(double width)
        {
            // Builds the same record as DoorState's factory but leaves P4 unset.
            var p1 = GetLastButOnePoint().Value;
            var p2 = GetLastPoint().Value;
            return new DoorInfo
            {
                P1 = p1,
                Position = p2.Distance(p1),
                Width = width
            };

        }
    }
}
