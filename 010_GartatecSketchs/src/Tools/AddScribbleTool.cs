/*
 * Records a freehand stroke: every pan event, including the last, appends its sketch location, and
 * the stroke is previewed as a path with the current paint. Ending the pan finishes the tool and
 * cancelling clears the points. A stroke commits only with more than five points, and it then
 * becomes a Scribble styled by the environment.
 */
using Gartatec.Commands;
using Gartatec.Sketchs.Gestures;
using Gartatec.Sketchs.Skia;
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class AddScribbleTool : Tool
    {
        protected override bool CanCommit => Points != null && Points.Count > 5;
        protected LinkedList<Vector2> Points { get; } = new LinkedList<Vector2>();

        public AddScribbleTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected override void DoPan(Vector2 point, GestureRecognizerState state)
        {
            var loc = LocationInSketch(point);
            // The point is added before the state is checked, so the final Ended position becomes
            // part of the stroke.
            Points.AddLast(loc);

            if (state == GestureRecognizerState.Cancelled)
            {
                Clear();
            }
            else if (state == GestureRecognizerState.Ended)
            {
                Finish();
            }
            Refresh();
        }

        protected override void Clear()
        {
            base.Clear();
            Points.Clear();
        }

        protected override Command CreateCommand()
        {
            var shape = new Scribble(Points.ToArray());
            shape.Info = Tool.PostCreateShape?.Invoke(shape);
            Enviroments.Apply(shape);
            return CreateAddShapeCommand(shape);
        }

        protected override void DoDraw(SKCanvas canvas)
        {
            using (var paint = Canvas_Shape.GetPaint(Enviroments))
            {
                canvas.DrawPath(Points, paint);
            }
        }
    }
}
