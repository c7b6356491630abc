/*
 * Resizes the side that leaves a door corner: the last point is moved along the door's side, so
 * the typed length is measured from the door rather than from the last vertex.
 */
using System.Linq;
using Gartatec.Commands;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class DoorCornerState : LineState
    {
        public FreeDrawMeasurer FreeDrawMeasurer
        {
            get
            {
                return Measurer as FreeDrawMeasurer;
            }
        }

        public override bool IsCurrent
        {
            get
            {
                return FreeDrawMeasurer.GetCurrentDoor() != null;
            }
        }

        public DoorCornerState(PolygonMeasurer measurer)
            : base(measurer)
        {
        }

        /// <summary>
        /// When the last point is the current door's P4, the length is counted past the door's far
        /// edge: Position 30, Width 36 and length 12 place the point 78 from P1 toward P4.
        /// Otherwise the door with the smallest Position on the last side is used, and the point is
        /// offset from its P2 toward P1; First throws if that side has no doors.
        /// </summary>
        public override void Resize(CommandManager commandManager, double length)
        {
            var doorInfo = FreeDrawMeasurer.GetCurrentDoor();
            var lastPoint = Measurer.GetLastPoint();
            Point2d point;
            if (doorInfo.P4 == lastPoint)
            {
                point = doorInfo.P1.Offset(doorInfo.P4, length + doorInfo.Position + doorInfo.Width);
            }
            else
            {
                doorInfo = FreeDrawMeasurer.GetDoors().OrderBy(d => d.Position).First();
                point = doorInfo.P2.Offset(doorInfo.P1, length);
            }
            ReplaceLastPoint(commandManager, point);
            commandManager.Push();
        }
    }
}
