/*
 * Freehand highlighter that reuses the scribble tool's point collection. On commit it builds a
 * Highlighter from those points, and while drawing it previews them with the highlighter paint.
 */
using Gartatec.Commands;
using Gartatec.Sketchs.Skia;
using SkiaSharp;
using System.Linq;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class AddHighlighterTool : AddScribbleTool
    {
        public AddHighlighterTool(ToolManager toolManager)
            : base(toolManager)
        {

        }

        protected override Command CreateCommand()
        {
            var shape = new Highlighter(Points.ToArray());
            // PostCreateShape runs before Apply, so the environment's color and width are set
            // after any callback.
            shape.Info = Tool.PostCreateShape?.Invoke(shape);
            Enviroments.Apply(shape);
            return CreateAddShapeCommand(shape);
        }

        protected override void DoDraw(SKCanvas canvas)
        {
            using (var paint = Canvas_Shape.GetHighlighterPaint(Enviroments))
            {
                canvas.DrawPath(Points, paint);
            }
        }
    }
}
