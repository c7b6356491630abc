/*
 * Describes an estimate result for a linear product, exposed as a read-only ILinearProduct.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    public interface ILinearEstimateResult : IEstimateResult
    {
        ILinearProduct LinearProduct { get; }
    }
}
