/*
 * Declares a drawn top-level region with fill, hole and texture settings and holes added from
 * polygons. Its drawn lines can have their colors and thickness set together.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;
   using System.Collections.Generic;

   public interface IDrawRegion : IAreaShape, IDrawShape, ITopLevelShape, ITrackableShape {
      void AddHole(Polygon2dObj hole, bool checkClockwise, bool copyLineData);

      uint FillColor { get; set; }
      uint HoleColor { get; set; }
      string TextureFile { get; set; }

      IEnumerable<IDrawLine> DrawLines { get; }
      void SetLinesColor(uint clr1, uint clr2);
      void SetLinesThickness(double thickness);
      object DrawObj { get; set; }
   }
}
