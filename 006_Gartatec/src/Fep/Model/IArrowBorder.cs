/*
 * Declares a labelled annotation with a movable, hideable arrow, a border style, and line and
 * background colors.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;
   using Gartatec.Xmlable;

   public interface IArrowBorder : IAnnotation, ILabelShape {
      Point2d ArrowPosition { get; set; }
      bool IsArrowVisible { get; set; }
      NoteBorderStyle BorderStyle { get; set; }
      uint LineColor { get; set; }
      uint Background { get; set; }
   }
}
