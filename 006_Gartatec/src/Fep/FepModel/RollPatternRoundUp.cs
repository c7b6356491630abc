/*
 * Pattern round-up choices; Both is 3, not 2, so it contains LengthOnly's bit.
 */
namespace Gartatec.Fep.FepModel {

   public enum RollPatternRoundUp {
      None = 0,
      LengthOnly = 1,
      Both = 3
   }
}
