/*
 * Declares an XML-serializable, named container that exposes its top-level shapes as an
 * enumeration and reports whether it holds none.
 */
namespace Gartatec.Fep.FepModel {

   using Gartatec.GeometryLib;
   using Gartatec.Xmlable;
   using System.Collections.Generic;

   public interface ITopShapesContainer : IXmlable {
      string TopShapesName { get; }

      IEnumerable<IFepTopLevelShape> FepTopLevelShapes { get; }
      bool IsTopShapesEmpty { get; }
   }
}
