/*
 * Forward and backward as +1 and -1, so the value can serve as a sign multiplier.
 */
namespace Gartatec.Fep.FepModel3D.Geometry2D {

   public enum LookDirection {
      Forward = 1,
      Backward = -1,
   }
}
