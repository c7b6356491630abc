/*
 * Marks the side being drawn on a FreeDrawMeasurer as a missing wall by recording it in
 * MissingWallLines, keyed by one endpoint. Placing a point first queues a command that adds the
 * side from the last point to the current point, then runs the measurer's add-point command.
 * Closing the polygon records the closing side from the last point to the first.
 */
using Gartatec.Commands;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public class MissingWallState : LineState
    {
        #region Properties

        public FreeDrawMeasurer FreeDrawMeasurer
        {
            get { return Measurer as FreeDrawMeasurer; }
        }

        public bool Enabled { get; set; }

        public override bool IsCurrent
        {
            get { return Enabled; }
        }

        #endregion

        #region Constructors

        public MissingWallState(PolygonMeasurer measurer) : base(measurer)
        {
        }

        #endregion

        #region Overrides

        public override bool CanEnter
        {
            // Uses FreeDrawMeasurer without a null check, so this state is only meant for
            // free-draw measurers.
            get { return Measurer.Points.Count > 0 && !FreeDrawMeasurer.DoorState.IsCurrent; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override void Clear()
        {
            Enabled = false;
        }

        protected override void DoClose()
        {
            var p1 = FreeDrawMeasurer.GetLastPoint().Value;
            var p2 = FreeDrawMeasurer.GetFirstPoint().Value;
            // The dictionary holds one value per key and Add throws on a duplicate. If the last
            // point already starts a missing wall, the side is stored the other way round; if both
            // ends are taken, nothing is added.
            if (!FreeDrawMeasurer.MissingWallLines.ContainsKey(p1))
            {
                FreeDrawMeasurer.MissingWallLines.Add(p1, p2);
                return;
            }
            if (!FreeDrawMeasurer.MissingWallLines.ContainsKey(p2))
                FreeDrawMeasurer.MissingWallLines.Add(p2, p1);
        }

        protected override void DoLocate(CommandManager commandManager)
        {
            // The command is built before the point is added, so it captures the current point and
            // the last point as they are now.
            Command command = CreateAddMissingWallCommand(FreeDrawMeasurer);
            commandManager.ExecuteQueue(command);

            command = Measurer.CreateAddPointCommand();
            commandManager.Execute(command);
        }

        #endregion

        private Command CreateAddMissingWallCommand(FreeDrawMeasurer measurer, Point2d p1, Point2d p2)
        {
            return Command.CreateDictionaryAdd(measurer.MissingWallLines, p1, p2);
        }

        private Command CreateAddMissingWallCommand(FreeDrawMeasurer measurer)
        {
            Point2d p1, p2;
            // In reversed mode Points[0] is the last point (see GetLastPoint), so both branches
            // join the last point and the current point; only which end is the key differs.
            if (measurer.IsReversed)
            {
                p1 = measurer.CurrentPoint.Value;
                p2 = measurer.Points[0];
            }
            else
            {
                p1 = measurer.GetLastPoint().Value;
                p2 = measurer.CurrentPoint.Value;
            }
            return CreateAddMissingWallCommand(measurer, p1, p2);
        }
    }
}
