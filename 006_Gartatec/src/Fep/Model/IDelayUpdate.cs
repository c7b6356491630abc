/*
 * Declares a shape with a Delayed flag and an Update whose delay argument defaults to false.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;
   using Gartatec.Xmlable;

   public interface IDelayUpdate : IShape {
      bool Delayed { get; set; }
      void Update(bool delay = false);
   }
}
