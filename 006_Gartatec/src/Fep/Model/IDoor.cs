namespace Gartatec.Fep.Model {

   public interface IDoor : IWallUnit, ILabelShape, IPhotoShape,ITrackableShape {
      /// <summary>
      /// Style picks the leaf type. The open side and the open direction are separate booleans.
      /// </summary>
      DoorStyle Style { get; set; }

      // (the door leaves open to left or right)
      bool OpenLeft { get; set; }

      // (the door leaves open to in or out)
      bool OpenIn { get; set; }
   }
}
