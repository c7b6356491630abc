/*
 * Names a cell side; values run 0 to 4 and are not bit flags.
 */
namespace Gartatec.Fep.Model {

   public enum CellBorder {
      None = 0,
      Left = 1,
      Top = 2,
      Right = 3,
      Bottom = 4
   }
}
