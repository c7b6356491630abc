/*
 * Adds plan-shape behaviour to a segment line and exposes two read-only assignments,
 * CountAssignment and LinearAssignment.
 */
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Measurement;

namespace Gartatec.Fep.FepModel
{
    public interface IFepSegmentLine : ISegmentLine, IPlanShape
    {
        IAssignment CountAssignment { get; }
        IAssignment LinearAssignment { get; }
    }
}
