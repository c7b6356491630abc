/*
 * Drags like the line tool, but the new Arrow has the SingleArrow style, so its arrowhead sits at
 * P2, the end being dragged.
 */
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class AddSingleArrowTool : AddLineTool
    {
        public AddSingleArrowTool(ToolManager toolManager)
            : base(toolManager)
        {
        }
        protected override IShape CreateShape()
        {
            return new Arrow(StartPoint.Value, EndPoint.Value)
            {
                LineStyle = LineStyle.SingleArrow,
            };
        }
    }
}
