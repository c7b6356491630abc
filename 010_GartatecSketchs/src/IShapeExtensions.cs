/*
 * Converts points between a shape's own coordinates and the sketch through its Transform.
 * InvertPoint maps into the shape and TransformPoint maps out, and both skip the matrix work when
 * the transform is the identity.
 */
using System.Numerics;

namespace Gartatec.Sketchs
{

    public static class IShapeExtensions
    {
        public static Vector2 InvertPoint(this IShape shape, Vector2 point)
        {
            return shape.Transform.IsIdentity ? point : shape.Transform.Invert().TransformPoint(point);
        }

        public static Vector2 TransformPoint(this IShape shape, Vector2 point)
        {
            return shape.Transform.IsIdentity ? point : shape.Transform.TransformPoint(point);
        }
    }
}
