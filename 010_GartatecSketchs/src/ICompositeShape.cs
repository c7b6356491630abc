/*
 * A shape built from other shapes, exposed as an enumerable of subshapes.
 */
using System.Collections.Generic;

namespace Gartatec.Sketchs
{
    public interface ICompositeShape : IShape
    {
        IEnumerable<IShape> Subshapes { get; }
    }
}
