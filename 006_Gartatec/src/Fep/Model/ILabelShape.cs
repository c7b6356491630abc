/*
 * Declares a text shape with a label position and a way to update it.
 */
namespace Gartatec.Fep.Model {

   using Gartatec.GeometryLib;

   public interface ILabelShape : ITextShape {
      Point2d LabelPosition { get; set; }
      void UpdateLabelPos();
   }
}
