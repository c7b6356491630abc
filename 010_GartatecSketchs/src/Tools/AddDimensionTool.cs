/*
 * Drags out a Dimension the same way as a line, but needs the endpoints more than 32 units apart.
 * On success it pushes the tool type held in EditDimensionTool with the new shape, then commits. A
 * shorter drag clears the shape instead.
 */
using System;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class AddDimensionTool : AddLineTool
    {
        /// <summary>
        /// This must be assigned before a drag is committed, or EditDimension throws.
        /// </summary>
        public static Type EditDimensionTool;

        protected override bool CanCommit => Line != null
            && Line.P1.DistanceSquared(Line.P2) > 32 * 32;

        public AddDimensionTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected override IShape CreateShape()
        {
            return new Dimension(StartPoint.Value, EndPoint.Value, string.Empty);
        }

        protected override void PanEnded()
        {
            if (CanCommit)
            {
                EditDimension();
            }
            else
            {
                Clear();
            }
        }

        private void EditDimension()
        {
            if (EditDimensionTool == null)
            {
                throw new ArgumentNullException("edit tool type is null");
            }
            ToolManager.Push(EditDimensionTool, Shape);
            Commit();
        }
    }
}
