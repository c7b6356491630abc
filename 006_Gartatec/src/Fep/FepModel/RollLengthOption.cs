/*
 * Choices for roll length handling: none, half length or roll allocation.
 */
namespace Gartatec.Fep.FepModel {
   public enum RollLengthOption {
      None = 0,
      HalfLength = 1,
      RollAllocation = 2
   }
}
