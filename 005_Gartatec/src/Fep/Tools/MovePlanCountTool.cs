/*
 * Drags a plan count marker to a new spot, or deletes it when it is dropped outside its shape.
 * Enter stores the IPlanCount being moved. Each pan stores the touch position in device space,
 * shifted up and left by 96. On release, that same shifted point is tested against the device
 * bounds of the count's grandparent. Inside, MovePoint converts it back to logical space and saves
 * it; any other result removes the count from its parent area. Draw shows the marker at the stored
 * position while the drag lasts.
 */
using Android.Graphics;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Revertible;
using System;
using System.Collections.Generic;
using System.Linq;
using Color = Android.Graphics.Color;

namespace Gartatec.Fep.Tools
{
    class MovePlanCountTool: MoveTool
    {
        private IPlanCount _planCount;
        private Point2d? _currentPosition;

        public MovePlanCountTool(ToolManager toolManager) : base(toolManager)
        {
        }

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            this._planCount = args[0] as IPlanCount;
            this.ModelToolHost.ToolView.TapShape = null;
        }

        public override void Pan(Droid.Gestures.PanGestureRecognizer gestureRecognizer)
        {
            base.Pan(gestureRecognizer);
            var point = this.GetLogicalPoint(gestureRecognizer);
            // Example: a touch at device (300,400) gives (204,304). This point is used for the
            // bounds test, the preview and the saved position, so the marker sits up and left of
            // the finger.
            Point2d point2d = new Point2d(this.Coordinate.LogicalToDevice(point).X-96, this.Coordinate.LogicalToDevice(point).Y-96);
            this._currentPosition = new Point2d(point2d.X, point2d.Y);

            if (gestureRecognizer.IsDone)
            {
                // The bounds are built with the same Coordinate, so they are in device space like
                // point2d. Only a result of 1 counts as inside.
                var plans = ShapeHelper.GetShapeBound(this._planCount.Parent.Parent, this.Coordinate);
                var plan = plans.Contains(point2d);
                if (plan == 1)
                {
                    this.MovePoint();
                }
                //把标注点拖出区域进行删除
                else
                {
                    DeletePlanCount();
                }
                // Cleared before Finish, so Draw stops drawing the marker.
                this._currentPosition = null;

                this.Finish();
            }

            this.RefreshToolView();
        }
        private void DeletePlanCount()
        {
            using (CommandManager.Start())
            {
                (this._planCount.Parent as IPlanArea).PlanCounts.Remove(this._planCount);
                CommandManager.Commit();
            }
        }
        private void MovePoint()
        {
            if (this._currentPosition == null)
                return;
            Point2d position = this._currentPosition.Value;
            using (CommandManager.Start())
            {
                // The absolute position is recomputed right after the logical position is set,
                // inside the same command.
                this._planCount.Position = this.Coordinate.DeviceToLogical(position);
                this._planCount.UpdateAbsolutePos();
                CommandManager.Commit();
            }
        }

        public override void Draw(Canvas canvas)
        {
            if (this._currentPosition == null)
                return;
            Point2d pos = new Point2d(
                this._currentPosition.Value.X ,
                this._currentPosition.Value.Y );
            var color = this._planCount.CountAssignment.GetColor().Value;
            PlanCountDrawer.DrawPlanCount(canvas, pos, color, this.Coordinate, Paint, this._planCount.Repetition);
        }
    }
}
