/*
 * Base for tools that create a shape by dragging. The shape is created on the first move that has
 * both a start and an end point and is styled from the environment. On each later move the
 * subclass updates it. Committing adds the shape through a command, and Clear drops it so the next
 * drag starts fresh.
 */
using Gartatec.Commands;
using Gartatec.Sketchs.Skia;
using SkiaSharp;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public abstract class DragDropAddShapeTool : DragDropTool
    {
        protected IShape Shape { get; set; }

        protected DragDropAddShapeTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected override bool CanCommit => Shape != null;

        protected override Command CreateCommand()
        {
            return CreateAddShapeCommand(Shape);
        }

        protected override void Clear()
        {
            base.Clear();
            Shape = null;
        }

        protected override void PanMove(Vector2 point)
        {
            base.PanMove(point);
            if (Shape == null)
            {
                if (StartPointInView != null && EndPoint != null)
                {
                    Shape = GetShape();
                    Enviroments.Apply(Shape);
                }
            }
            else
            {
                UpdateShape();
            }
        }

        private IShape GetShape()
        {
            var shape = CreateShape();
            // The PostCreateShape callback sees the shape before any environment settings are
            // applied.
            shape.Info = Tool.PostCreateShape?.Invoke(shape);
            return shape;
        }

        protected abstract IShape CreateShape();

        protected override void DoDraw(SKCanvas canvas)
        {
            canvas.DrawShape(Shape);
        }

        protected abstract void UpdateShape();
    }
}
