/*
 * Declares two bool predicate delegates, one over an estimate area and one over a tile unit index.
 */
namespace Gartatec.Fep.FepModel {
   using Gartatec.GeometryLib;
   using Gartatec.Production;

   public delegate bool SkipEstimateArea(IEstimateArea ea);

   public delegate bool SkipUnitIndexDelegate(int tileUnitIndex);
}
