/*
 * Kind of geometry a shape has: none, area, line, or point and text.
 */
namespace Gartatec.Fep.Model {

   public enum GeoType {
      None = 0,
      Area = 1,
      Line = 2,
      PointAndText = 3
   }
}
