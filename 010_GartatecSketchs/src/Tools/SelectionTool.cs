/*
 * A tap clears the current selection, selects whatever HitTest returns at that point if anything,
 * redraws and finishes. The tool never commits a command.
 */
using Gartatec.Sketchs.Gestures;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class SelectionTool : Tool
    {
        protected override bool CanCommit => false;

        public SelectionTool(ToolManager toolManager)
            : base(toolManager)
        {

        }

        protected override void DoTap(Vector2 point)
        {
            SelectShape(point);
            Refresh();
            Finish();
        }

        IShape SelectShape(Vector2 point)
        {
            Sketch.ClearSelection();
            var shape = HitTest(point);
            if (shape != null)
            {
                Sketch.SelectShape(shape);
            }
            return shape;
        }
    }
}
