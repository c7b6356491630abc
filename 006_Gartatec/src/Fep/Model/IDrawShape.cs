/*
 * Declares a shape carrying an untyped DrawData object for drawing.
 */
namespace Gartatec.Fep.Model {
   public interface IDrawShape : IShape {
      object DrawData { get; set; }
   }
}
