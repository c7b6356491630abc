/*
 * Describes a plank product estimate result, built on the area estimate result and exposing a
 * read-only IPlankProduct.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Production;


namespace Gartatec.Fep.FepModel
{
    public interface IPlankEstimateResult : IAreaEstimateResult
    {
        IPlankProduct PlankProduct { get; }
    }
}
