/*
 * Declares a shape whose geometry is a polygon region.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model {

   public interface IAreaShape : IShape {
      Polygon2dObj GeoRegion { get; }
   }
}
