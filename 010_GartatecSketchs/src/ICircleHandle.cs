/*
 * A handle that also exposes a radius, read-only to callers.
 */
using System.Numerics;

namespace Gartatec.Sketchs
{
    public interface ICircleHandle : IHandle
    {
        float Radius { get; }
    }
}
