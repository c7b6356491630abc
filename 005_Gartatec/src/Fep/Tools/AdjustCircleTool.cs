/*
 * Lets the user resize a circular floor by dragging. Enter stores the floor, its boundary arcs and
 * a center taken from the first arc. While a pan runs, Pan records the dragged logical point and
 * Draw previews a circle with a radius dimension through it. When the gesture ends, Commit turns
 * the point's distance from the center into a radius, and UpdateShape moves every arc point onto
 * that circle inside one command.
 */
using Gartatec.Droid.Gestures;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Revertible;
using System.Linq;
using Gartatec.Fep.Drawing;

namespace Gartatec.Fep.Tools
{
    class AdjustCircleTool : DiagramTool
    {
        public AdjustCircleTool(ToolManager toolManager) : base(toolManager)
        {
        }

        IFloor _floor;
        Arc2dAbs[] _arcs;
        Point2d _center;

        public override void Enter(params object[] args)
        {
            base.Enter(args);
            if (args.Length == 1)
            {
                _floor = args[0] as IFloor;
                // Cast throws if any boundary line is not an Arc2dAbs, and First throws if there
                // are none.
                _arcs = _floor.GeoRegion.Lines.Cast<Arc2dAbs>().ToArray();
                _center = _arcs.First().Center;
            }
        }

        Point2d? _movingPoint;

        public override void Pan(PanGestureRecognizer gestureRecognizer)
        {
            if (gestureRecognizer.IsDone)
            {
                Commit();
                // Clearing the point after Commit makes Draw stop showing the preview.
                _movingPoint = null;
                Finish();
            }
            else
            {
                _movingPoint = GetLogicalPoint(gestureRecognizer);
            }
            RefreshToolView();
        }

        void Commit()
        {
            if (_movingPoint == null) return;
            var currentRadius = (_movingPoint.Value - _center).Length;
            // Radii below 1 logical unit are ignored; a point at (3,4) with center (0,0) gives
            // radius 5 and is applied.
            if (currentRadius < 1) return;
            UpdateShape(currentRadius);
        }

        public override void Draw(Android.Graphics.Canvas canvas)
        {
            base.Draw(canvas);
            if (_movingPoint == null)return;
            var matrix = _floor.GetParentShape<IElevation>()?.GetElevationMatrix(Coordinate);
            var currentRadius = (_movingPoint.Value - _center).Length;
            DrawerManager.DrawScheme.SetDefaultStrokePaint(Paint);
            // The sample point lies on the circle to the right of the center; it ends both the
            // radius line and its dimension.
            var samplePt = _center + new Vector2d(currentRadius, 0);
            // Save and Restore keep the elevation matrix from leaking into later drawing.
            canvas.Save();
            if (matrix != null)
            {
                canvas.Concat(matrix);
            }
            
            DrawHelper.DrawCircle(canvas, Coordinate.LogicalToDevice(_center), (float)Coordinate.LogicalToDevice(currentRadius), Paint);
            DrawHelper.DrawLine(canvas, _center, samplePt, Coordinate, Paint);
            DrawerManager.DrawScheme.SetDimensionPaint(Paint, Coordinate);
            DrawHelper.DrawDimension(canvas, Coordinate , _center, samplePt, Paint);
            canvas.Restore();
        }

        void UpdateShape(double radius)
        {
            using (CommandManager.Start())
            {

                UpdateLines(_arcs, _center, radius);

                // A negative signed area cancels the command, so the arc changes are not
                // committed.
                if(_floor.GeoRegion.SignedArea < 0)
                {
                    CommandManager.Cancel();
                    return;
                }
                Shape.UpdateFloor(_floor);

                CommandManager.Commit();


                var topTool = ToolManager.GetTopPushedTool() as DiscreteTool;
                topTool?.WrapModelCommand();

            }
        }

        void UpdateLines(Arc2dAbs[] arcs,Point2d centerPt,double radius)
        {
            foreach (var arc in arcs)
            {
                arc.From = GetCirclePt(arc.From,centerPt,radius);
                arc.To = GetCirclePt(arc.To,centerPt,radius);
                arc.OnArc = GetCirclePt(arc.OnArc, centerPt, radius);
                
            }
        }

        /// <summary>
        /// Pushes the point radially onto the circle: source (2,0), center (0,0), radius 5 gives
        /// (5,0).
        /// </summary>
        Point2d GetCirclePt(Point2d source,Point2d centerPt, double radius)
        {
            var pt = source - centerPt;
            pt.SetLength(radius);
            return centerPt + pt;
        }
    }
}
