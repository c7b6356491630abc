namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;

   public interface IElevation : IPrism, IPhotoShape, ILabelShape, IFoldBase, ITrackableShape {
      /// <summary>
      /// Settable, and it may hold any IAreaShape.
      /// </summary>
      IAreaShape Deck { get; set; }
      bool IsSunken { get; set; }

      // Deck's RefId is set to null.
      IElevation CloneWithoutDeck();
   }
}
