/*
 * A shape defined by two endpoints, P1 and P2, both settable.
 */
using System.Numerics;

namespace Gartatec.Sketchs
{
    public interface ILine : IShape
    {
        Vector2 P1 { get; set; }
        Vector2 P2 { get; set; }
    }
}
