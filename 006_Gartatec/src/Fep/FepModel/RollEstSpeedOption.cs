/*
 * Trade-off between estimation speed and result quality, from Fastest to BestResult.
 */
namespace Gartatec.Fep.FepModel {

   public enum RollEstSpeedOption {
      Fastest = 0,
      Balanced = 1,
      BestResult = 2
   }

}
