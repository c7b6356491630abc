/*
 * Declares freehand writing drawn with a pen as point pairs, with an optional bounding rectangle.
 */
namespace Gartatec.Fep.Model {

   using Gartatec.GeometryLib;
   using System.Collections.Generic;

   public interface IHandwriting : IArrowBorder, IAnnotation {
      ModelPen WritingPen { get; }
      IList<Point2dPair> PointPairs { get; }

      Rect2d? PpsRect { get; }
   }
}
