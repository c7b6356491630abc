/*
 * Control point bound to a target shape, with a location, a point-containment test, a Start call
 * and a Commit that takes an offset.
 */
using System.Numerics;

namespace Gartatec.Sketchs
{
    public interface IHandle
    {
        IShape Target { get; }
        Vector2 Location { get; }
        bool Contains(Vector2 point);
        void Start();
        void Commit(Vector2 offset);
    }
}
