/*
 * Drags out a Rectangle spanned by the press point and the current point, rebuilding it on every
 * move. A shape whose frame is 20 units or less on either side is not committed.
 */
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class AddRectTool : DragDropAddShapeTool
    {
        protected Rectangle Rectangle => Shape as Rectangle;
        protected override bool CanCommit => Rectangle != null
            && Rectangle.Frame.Width > 20
            && Rectangle.Frame.Height > 20;

        public AddRectTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected override IShape CreateShape()
        {
            return new Rectangle(Rect.FromPoints(StartPoint.Value, EndPoint.Value));
        }

        protected override void UpdateShape()
        {
            Rectangle.Rect = Rect.FromPoints(StartPoint.Value, EndPoint.Value);
        }
    }
}
