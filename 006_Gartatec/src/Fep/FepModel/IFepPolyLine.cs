/*
 * Adds plan-shape behaviour to a geometric polyline and exposes one read-only assignment,
 * EndCountAssignment.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
    public interface IFepPolyLine : IPolyLine, IPlanShape
    {
        IAssignment EndCountAssignment { get; }
    }
}
