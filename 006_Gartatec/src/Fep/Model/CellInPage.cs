/*
 * Where a cell lies against a page: inside, on the edge, or outside.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;

   public enum CellInPage {
      InPage = 0,
      OnEdge = 1,
      OutPage = 2
   }
}
