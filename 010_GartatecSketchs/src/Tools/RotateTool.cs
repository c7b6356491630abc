/*
 * Rotates the selected rectangle with a rotation gesture. At the start it takes the last selected
 * shape if it is a Rectangle containing the touch point, and saves that shape's transform. Each
 * change sets the transform to the saved one times a rotation about the rectangle's center. The
 * end records the final rotation and finishes. Without a matching rectangle the gesture changes
 * nothing and nothing is committed.
 */
using Gartatec.Commands;
using Gartatec.Sketchs.Gestures;
using System.Linq;
using System.Numerics;

namespace Gartatec.Sketchs.Tools
{
    public class RotateTool : Tool
    {
        private Rectangle _rect;
        private Matrix3x2 _transform;
        private Matrix3x2 _rotation;

        protected Matrix3x2 TargetTransform => _transform * _rotation;

        public RotateTool(ToolManager toolManager)
            : base(toolManager)
        {
        }
        public override void Rotate(Vector2 point, GestureRecognizerState state, float rotation)
        {
            base.Rotate(point, state, rotation);
            if (state == GestureRecognizerState.Began)
            {
                var shape = Sketch.Selection.LastOrDefault() as Rectangle;
                var targetPoint = LocationInSketch(point);
                if (shape != null && shape.NativeContains(targetPoint))
                {
                    _rect = shape;
                    _transform = shape.Transform;
                }
            }
            else if (state == GestureRecognizerState.Changed)
            {
                if (_rect != null)
                {
                    // The rotation is rebuilt from the total angle each time, not added to the
                    // previous step, so repeated Changed events do not compound.
                    _rotation = Matrix3x2.CreateRotation(rotation, _rect.Center);
                    _rect.Transform = TargetTransform;
                    Refresh();
                }
            }
            else if (state == GestureRecognizerState.Ended || state == GestureRecognizerState.Cancelled)
            {
                if (_rect != null)
                {
                    _rotation = Matrix3x2.CreateRotation(rotation, _rect.Center);
                }

                Finish();
            }
        }
        protected override bool CanCommit => _rect != null;

        protected override void Clear()
        {
            _rect = null;
        }

        protected override Command CreateCommand()
        {
            // The rectangle is copied to a local, so the command's setter still holds it after
            // Clear sets the field to null.
            var rect = _rect;
            var command = Command.Create(TargetTransform, _transform, t => rect.Transform = t);
            return CreateUpdateShapeCommand(command, _rect);
        }
    }
}
