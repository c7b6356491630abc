/*
 * Describes an area shape that holds plan regions and plan counts. UpdatePlanRegions takes no
 * arguments, and GetPlanDecks returns a list of polygons.
 */
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Measurement;
using Gartatec.Xmlable;


namespace Gartatec.Fep.FepModel
{
    public interface IPlanArea : IAreaShape
    {
        void UpdatePlanRegions();

        IList<Polygon2dObj> GetPlanDecks();
        IList<IPlanRegion> PlanRegions { get; }
        /// <summary>
        /// The PlanRegions list is get-only, and AddPlanRegion is the declared way to add to it.
        /// </summary>
        void AddPlanRegion(IPlanRegion pr);

        IList<IPlanCount> PlanCounts { get; }
    }
}
