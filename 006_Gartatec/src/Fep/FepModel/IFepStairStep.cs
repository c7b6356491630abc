/*
 * Extends a stair step with two settable stair plan regions, PlanRegion and RiseRegion, so the
 * step holds a reference to each of them.
 */
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    public interface IFepStairStep  : IStairStep
    {
        IStairPlanRegion PlanRegion { get; set; }
        IStairPlanRegion RiseRegion { get; set; }
    }
}
