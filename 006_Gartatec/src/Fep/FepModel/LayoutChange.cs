/*
 * Lists which part a layout change touches: none, cut sheet, model or nest.
 */
namespace Gartatec.Fep.FepModel {
   public enum LayoutChange {
      None = 0,
      CutSheet = 1,
      Model = 2,
      Nest = 3
   }
}
