/*
 * Declares a floor line linked to a wall and wall section, with base lines, owned and docked wall
 * units, a length lock, and copying from a source line in a model.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;
   using System.Collections.Generic;

   public interface IFloorLine : IFrameLine {
      IList<Line2dObj> BaseLines { get; }
      bool MissingWall { get; set; }
      IWall Wall { get; }
      IWallSection WallSection { get; }
      IEnumerable<IWallUnit> OwnWallUnits { get; }
      IEnumerable<IWallUnit> DockWallUnits { get; }

      bool LengthFixed { get; set; }

      bool CopyContentsFromSource(IModel model, IFloorLine src);
   }
}
