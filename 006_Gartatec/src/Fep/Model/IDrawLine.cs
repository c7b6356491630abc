/*
 * Declares a drawn frame line with thickness, two colors and an option to show its length.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;

   public interface IDrawLine : IFrameLine, IDrawShape {
      double LineThickness { get; set; }
      uint LineColor1 { get; set; }
      uint LineColor2 { get; set; }

      bool ShowLength { get; set; }
   }
}
