/*
 * Chooses the roll layout direction: none, horizontal, vertical, or automatic.
 */
namespace Gartatec.Fep.FepModel {

   public enum RollEstDirection {
      None = 0,
      Horizontal = 1,
      Vertical = 2,
      Auto = 3,
   }
}
