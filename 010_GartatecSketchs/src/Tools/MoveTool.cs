/*
 * Drags a whole shape by translating the transform it had when Start received it. Each move
 * recomputes from that saved transform, so offsets do not pile up. The commit command carries both
 * the new and the original transform.
 */
using Gartatec.Commands;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class MoveTool : DragDropTool
    {
        private IShape _shape;
        private Matrix3x2 _transform;

        protected Matrix3x2 TargetTransform => _transform.Translate(Translation);

        public MoveTool(ToolManager toolManager)
            : base(toolManager)
        {
        }

        protected override bool CanCommit => _shape != null
            && StartPointInView != null
            && EndPoint != null;

        public override void Start(params object[] args)
        {
            _shape = args[0] as IShape;
            _transform = _shape.Transform;
        }

        protected override void PanMove(Vector2 point)
        {
            base.PanMove(point);
            // The saved transform plus the total drag, so a drag from (0,0) to (30,10) shifts the
            // shape by (30,10), however many move events came in between.
            _shape.Transform = _transform.Translate(Translation);
        }

        protected override Command CreateCommand()
        {
            var command = Command.Create(_shape, TargetTransform, _transform, (s, t) => s.Transform = t);
            return CreateUpdateShapeCommand(command, _shape);
        }
    }
}
