/*
 * Moves one vertex of a dimension and keeps its label placement in step. While dragging, if the
 * text frame is wider than the arrow's frame minus two arrowhead lengths, the label goes Up;
 * otherwise it returns to where it was at Start. The commit bundles the vertex move with any label
 * change into one macro command.
 */
using Gartatec.Commands;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class MoveDimensionVertexTool : MoveVertexTool
    {
        private Dimension.TextLocations _startLocation;
        private Dimension Dimension => _handle.Target as Dimension;
        public MoveDimensionVertexTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        public override void Start(params object[] args)
        {
            base.Start(args);
            _startLocation = Dimension.TextLocation;
        }

        protected override void PanMove(Vector2 point)
        {
            base.PanMove(point);
            // For example, an arrow frame 100 wide with arrowheads 10 long leaves 80, so text 90
            // wide is moved Up.
            if (Dimension.TextShape.Frame.Width > (Dimension.Arrow.Frame.Width - Dimension.Arrow.ArrowHeadLength * 2))
            {
                Dimension.TextLocation = Dimension.TextLocations.Up;
            }
            else
            {
                Dimension.TextLocation = _startLocation;
            }
        }

        protected override Command CreateCommand()
        {
            var command = Command.Create(Translation, Vector2.Zero, _handle.Commit);
            if (_startLocation != Dimension.TextLocation)
            {
                var cmd = Command.Create(Dimension, Dimension.TextLocation, _startLocation, (t1, v) => t1.TextLocation = v);
                var macroCmd = new MacroCommand(new[] { command, cmd });
                return CreateUpdateShapeCommand(macroCmd, Dimension);
            }
            return CreateUpdateShapeCommand(command, Dimension);
        }
    }
}
