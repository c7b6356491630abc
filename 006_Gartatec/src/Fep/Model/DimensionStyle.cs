/*
 * Direction a dimension measures along: sloped, horizontal or vertical.
 */
namespace Gartatec.Fep.Model {

   public enum DimensionStyle {
      Slope = 0,
      Horizontal = 1,
      Vertical = 2
   }
}
