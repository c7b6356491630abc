/*
 * Common contract for sketch shapes: a type name, a parent link, visibility, geometry (center,
 * frame, bounds, transform), an arbitrary Info object, and point hit testing with an optional
 * predicate filter.
 */
using System;
using System.Numerics;

namespace Gartatec.Sketchs
{
    public interface IShape
    {
        string ShapeType { get; }
        IShape Parent { get; set; }
        bool IsHidden { get; set; }
        Vector2 Center { get; }
        Rect Frame { get; }
        Rect Bounds { get; }
        Matrix3x2 Transform { get; set; }
        Object Info { get; set; }
        bool Contains(Vector2 point);
        IShape HitTest(Vector2 point, Func<IShape, bool> predicate = null);
    }
}
