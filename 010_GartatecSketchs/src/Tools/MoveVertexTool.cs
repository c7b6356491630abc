/*
 * Drags a single handle: Start takes the handle, and each move passes the total translation to the
 * handle's Commit. The commit command pairs that translation with zero. Translation is measured in
 * the target shape's own coordinates, so a transformed shape is edited in its local space.
 */
using Gartatec.Commands;
using Gartatec.Sketchs.Skia;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class MoveVertexTool : DragDropTool
    {
        protected IHandle _handle;

        protected override bool CanCommit => StartPointInView != null
            && EndPoint != null
            && _handle != null;

        public MoveVertexTool(ToolManager toolManager)
            : base(toolManager)
        {
        }
        public override void Start(params object[] args)
        {
            _handle = args[0] as IHandle;
        }

        protected override void PanMove(Vector2 point)
        {
            base.PanMove(point);
            _handle.Commit(Translation);
        }

        protected override Command CreateCommand()
        {
            var command = Command.Create(Translation, Vector2.Zero, _handle.Commit);
            return CreateUpdateShapeCommand(command, _handle.Target);
        }

        protected override Vector2 Translation
        {
            get
            {
                if (_handle.Target.Transform.IsIdentity)
                {
                    return base.Translation;
                }

                // Both points go through the inverse transform. For a shape scaled by 2, a 20-unit
                // drag becomes a 10-unit local offset.
                var invert = _handle.Target.Transform.Invert();
                return invert.TransformPoint(EndPoint.Value) - invert.TransformPoint(StartPoint.Value);
            }
        }
    }
}
