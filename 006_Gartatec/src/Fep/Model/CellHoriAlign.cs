/*
 * Horizontal alignment in a cell; Center is 0, so it is the default value.
 */
namespace Gartatec.Fep.Model {

   public enum CellHoriAlign {
      Center = 0,
      Left = 1,
      Right = 2,
   }
}
