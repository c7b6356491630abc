/*
 * Grouping choices for roll cuts; RollCutByFloor shares value 0 with None.
 */
namespace Gartatec.Fep.FepModel {

   public enum RollEstRollCutOption {
      None = 0,
      RollCutByLayer = 1,
      RollCutByRoom = 2,
      RollCutByFloor = None
   }

}
