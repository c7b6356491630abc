/*
 * Drags out an Arrow from the press point to the current point, moving only P2 while dragging. A
 * commit needs the endpoints more than 24 units apart, that is, a squared distance over 576.
 */
using Gartatec.Commands;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class AddLineTool : DragDropAddShapeTool
    {
        protected ILine Line => Shape as ILine;
        protected override bool CanCommit => Line != null
            && Line.P1.DistanceSquared(Line.P2) > 24 * 24;

        public AddLineTool(ToolManager toolManager)
            : base(toolManager)
        {
        }
        protected override IShape CreateShape()
        {
            return new Arrow(StartPoint.Value, EndPoint.Value);
        }

        protected override void UpdateShape()
        {
            Line.P2 = EndPoint.Value;
        }
    }
}
