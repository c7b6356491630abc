namespace Gartatec.Fep.Model {

   /// <summary>
   /// A ceiling edge that is tied to one floor line.
   /// </summary>
   public interface ICeilingLine : IFrameLine {

      // the FloorLine this CeilingLine based on.
      IFloorLine FloorLine { get; set; }
   }
}
