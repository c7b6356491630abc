/*
 * Base class for the measurer's drawing states, each bound to one PolygonMeasurer. Public entry
 * points check CanResize, CanLocate or CanClose and then call the protected virtual hooks that
 * subclasses override. Edits are queued on a CommandManager, and methods such as Resize push the
 * batch so that it forms one step. ReplaceLastPoint moves the open end of the polygon. When the
 * measurer is a FreeDrawMeasurer, it also carries along the door and missing-wall records that
 * touch the last side.
 */
using System;
using Gartatec.Commands;
using Gartatec.Dimensions;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Tools
{
    public abstract class MeasureState
    {
        public PolygonMeasurer Measurer { get; private set; }

        public abstract bool IsCurrent { get; }

        public virtual bool CanResize
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanLocate
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanEnter
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The point that moves with the last side: the final index normally, index 0 when the
        /// measurer is reversed.
        /// </summary>
        protected int IndexOfLastSide
        {
            get
            {
                if (!Measurer.IsReversed)
                {
                    return Measurer.Points.Count - 1;
                }
                return 0;
            }
        }

        protected MeasureState(PolygonMeasurer measurer)
        {
            Measurer = measurer;
        }

        public ValidateResult ValidateLength(double length)
        {
            // Throws InvalidOperationException when resizing is not allowed, before any subclass
            // check runs.
            if (!CanResize) throw new InvalidOperationException();
            return DoValidateLength(length);
        }

        public virtual bool ValidateCurrentPoint()
        {
            return true;
        }

        public virtual void Resize(CommandManager commandManager, double length)
        {
            // Only the guard lives here; the overrides shown replace it without calling base.
            if (!CanResize) throw new InvalidOperationException();
        }

        public void Locate(CommandManager commandManager)
        {
            if (!CanLocate) throw new InvalidOperationException();
            DoLocate(commandManager);
            // The pending point is cleared after every locate that does not throw, whichever hook
            // ran.
            Measurer.CurrentPoint = null;
        }

        public virtual bool Tap(Point2d point, Coordinate coordinate)
        {
            return false;
        }

        public virtual void Clear()
        {
        }

        public void Close()
        {
            // Closing is skipped without error when the measurer cannot close.
            if (Measurer.CanClose)
            {
                DoClose();
            }
        }

        protected virtual void DoClose()
        {
        }

        protected virtual ValidateResult DoValidateLength(double length)
        {
            // Zero and negative lengths are rejected.
            if (length <= 0)
            {
                return new ValidateResult{
                    IsValid = false,
                    Message = "It should be greater than 0"
                };
            }
            return new ValidateResult { IsValid = true };
        }

        protected virtual void DoLocate(CommandManager commandManager)
        {
            var command = Measurer.CreateAddPointCommand();
            commandManager.Execute(command);
        }

        protected void ReplaceLastPoint(CommandManager commandManager, Point2d point)
        {
            // Doors and missing walls are handled before the point itself because they find their
            // records by the existing last point and last-but-one point. All three only queue
            // commands, and the caller pushes them.
            ReplaceDoorsLastPoint(commandManager, point);
            ReplaceMissingWallPoint(commandManager, point);
            DoReplaceLastPoint(commandManager, point);
        }

        private void DoReplaceLastPoint(CommandManager commandManager, Point2d point)
        {
            var command = Command.CreateListReplace(Measurer.Points, IndexOfLastSide, point);
            commandManager.ExecuteQueue(command);
        }

        private void ReplaceMissingWallPoint(CommandManager commandManager, Point2d point)
        {
            if (!(Measurer is FreeDrawMeasurer))
            {
                return;
            }
            // A last side needs two points; this also keeps LastSideIsMissingWall from indexing
            // out of range.
            if (Measurer.Points.Count < 2)
            {
                return;
            }
            var fdm = Measurer as FreeDrawMeasurer;
            if (fdm.LastSideIsMissingWall)
            {
                // Reversed: the side starts at Points[0], which is both the key and the moving
                // point, so the entry is removed and re-added as new point → Points[1]. Forward:
                // the key is the last-but-one point, and only its value, the moving end, is
                // replaced.
                if (fdm.IsReversed)
                {
                    var p1 = Measurer.Points[0];
                    var p2 = Measurer.Points[1];
                    var command = Command.CreateDictionaryRemove(fdm.MissingWallLines, p1);
                    commandManager.ExecuteQueue(command);
                    command = Command.CreateDictionaryAdd(fdm.MissingWallLines, point, p2);
                    commandManager.ExecuteQueue(command);
                }
                else
                {
                    var lastButOnePoint = Measurer.GetLastButOnePoint().Value;
                    var command = Command.CreateDictionaryReplace(fdm.MissingWallLines, lastButOnePoint, point);
                    commandManager.ExecuteQueue(command);
                }
            }
        }

        private void ReplaceDoorsLastPoint(CommandManager commandManager, Point2d point)
        {
            if (!(Measurer is FreeDrawMeasurer))
            {
                return;
            }
            if (Measurer.Points.Count < 2)
            {
                return;
            }
            var fdm = Measurer as FreeDrawMeasurer;
            var lastPoint = fdm.GetLastPoint().Value;
            foreach (var door in fdm.GetDoors())
            {
                // If the door ends at the moving point, only P4 follows it. Otherwise the door's
                // P1 is at the moving end: P1 becomes the new point, and Position becomes the
                // distance from the door's P2 to it, for example 30 if P2 lies 30 from the new
                // point.
                if (lastPoint == door.P4)
                {
                    var command = Command.Create(door, point, door.P4, (d, p) => d.P4 = p);
                    commandManager.ExecuteQueue(command);
                }
                else
                {
                    var oldP1 = door.P2;
                    var oldPosition = oldP1.Distance(point);
                    var command = Command.Create(door, point, door.P1, (d, p) => d.P1 = p);
                    commandManager.ExecuteQueue(command);
                    command = Command.Create(door, oldPosition, door.Position, (d, p) => d.Position = p);
                    commandManager.ExecuteQueue(command);
                }
            }
        }
    }
}
