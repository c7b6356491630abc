/*
 * Vertical alignment in a cell; Center is 0, so it is the default value.
 */
namespace Gartatec.Fep.Model {

   public enum CellVertAlign {
      Center = 0,
      Top = 1,
      Bottom = 2
   }
}
