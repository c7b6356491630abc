/*
 * Declares an annotation shape that can test whether it fits into a polygon, report a fit point,
 * and be transformed, rotated or moved.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;
   using Gartatec.Xmlable;

   public interface IAnnotation : IShape {
      bool CanFitInto(Polygon2dObj rgn);
      Point2d FitPoint { get; }

      void Transform(Matrix2d matrix);
      void Rotate(Angle angle);
      void RotateAt(Point2d center, Angle angle);
      void Offset(Vector2d v);
   }
}
