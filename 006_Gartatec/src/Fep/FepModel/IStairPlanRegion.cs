/*
 * Declares a foldable plan region tied to one stairway object.
 */
using Gartatec.Fep.Model;
namespace Gartatec.Fep.FepModel {

   public interface IStairPlanRegion : IPlanRegion, IFoldable {
      IFepStairway Stair { get; }
   }
}
