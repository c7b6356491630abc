/*
 * Declares a line shape with an IsActive flag.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;

   public interface IFrameLine : ILineShape {
      bool IsActive { get; set; }
   }
}
