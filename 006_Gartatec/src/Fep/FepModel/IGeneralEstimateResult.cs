/*
 * Describes an estimate result for a general product, exposed as a read-only IGeneralProduct.
 */
using Gartatec.GeometryLib;
using Gartatec.Xmlable;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    public interface IGeneralEstimateResult : IEstimateResult
    {
        IGeneralProduct GeneralProduct { get; }
    }
}
