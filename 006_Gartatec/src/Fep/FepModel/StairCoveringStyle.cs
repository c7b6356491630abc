/*
 * Lists the ways a stair covering can be laid, including custom and precast.
 */
namespace Gartatec.Fep.FepModel {
   public enum StairCoveringStyle {
      Waterfall,
      TreadAndRise,
      TreadOnly,
      RiseOnly,
      Fullwrap,
      Custom,
      Precast
   }
}
