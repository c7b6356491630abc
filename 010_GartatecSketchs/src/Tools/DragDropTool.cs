/*
 * Base for drag tools: each pan move stores the current sketch point as EndPoint, and a pan that
 * ends or is cancelled goes to PanEnded, which finishes by default. Drawing is skipped until both
 * a start and an end exist. Translation is the vector from start to end.
 */
using Gartatec.Sketchs.Gestures;
using SkiaSharp;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public abstract class DragDropTool : Tool
    {
        protected Vector2? EndPoint { get; set; }

        protected DragDropTool(ToolManager toolManager)
            : base(toolManager)
        {

        }

        protected override void Clear()
        {
            StartPointInView = null;
            EndPoint = null;
        }

        protected override void DoPan(Vector2 point, GestureRecognizerState state)
        {
            // Cancelled is handled like Ended, so the same PanEnded path runs in both cases.
            if (state == GestureRecognizerState.Cancelled || state == GestureRecognizerState.Ended)
            {
                PanEnded();
            }
            else
            {
                PanMove(LocationInSketch(point));
            }
            Refresh();
        }

        public override void Draw(SKCanvas canvas)
        {
            if (StartPointInView == null || EndPoint == null) return;
            base.Draw(canvas);
        }

        protected virtual void PanEnded()
        {
            Finish();
        }

        protected virtual void PanMove(Vector2 point)
        {
            EndPoint = point;
        }

        protected virtual Vector2 Translation => EndPoint.Value - StartPoint.Value;
    }
}
