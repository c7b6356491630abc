/*
 * Scope over which tile waste is shared: whole project, per layer or per room.
 */
namespace Gartatec.Fep.FepModel {
   public enum TileWasteShareOption {
      Project,
      ByLayer,
      ByRoom
   }
}
