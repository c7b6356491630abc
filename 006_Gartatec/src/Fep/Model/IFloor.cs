namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;
   using System.Collections.Generic;

   public interface IFloor : IAreaShape, IDelayUpdate, IAnnotationArea, ITrackableShape {
      /// <summary>
      /// Nullable, so null is a third state besides true and false.
      /// </summary>
      bool? Mirrored { get; }
      IEnumerable<IFloorLine> FloorLines { get; }

      // If have some lines with length 0, remove them.
      // It occur when some wallsections are missing and the area shape based on them asking for shrinking
      void Remove0LengthLines();

      double BaseParameter { get; }
      /// <summary>
      /// A floor-wide list. Each IFloorLine also has its own BaseLines.
      /// </summary>
      IList<Line2dObj> BaseLines { get; }

      // Get the latest floorLines' shpeRegion and the holes need to follow.
      void UpdateHoles();

      bool Crop(Poly2dInfo rhs);     // Cancat the Floor with the rhs, rhs is who need to be cropped.

      // Clear all lines even in CW AW, without any process!! Just only want to call method 'MakeLine' after it;
      void ClearAllLines();
      /// <summary>
      /// Takes a polygon produced by a boolean operation.
      /// </summary>
      void UpdateByBooleanResult(Polygon2dObj ret);
   }
}
