/*
 * Declares an empty interface that Layer lists among its implemented interfaces.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model.Shapes
{
    public interface ITrackableShape
    {
    }
}
