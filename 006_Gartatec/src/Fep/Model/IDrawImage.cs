/*
 * Declares a placed image or CAD drawing shape with image and CAD file paths, CAD draw mode and
 * layer masks. It also has a placement matrix, resolution, an optional blueprint scale and a
 * MatrixChanged event.
 */
namespace Gartatec.Fep.Model {

   using Gartatec.GeometryLib;
   using Gartatec.Xmlable;
   using System.Collections;
   using System;

   public interface IDrawImage : ITopLevelShape, ILabelShape , ITrackableShape{
      string ImageFile { get; set; }
      string TopImgFile { get; set; }
      string CadFile { get; set; }

      int CadDrawMode { get; set; }
      BitArray CadVisibleLayers { get; set; }
      BitArray CadTopLayers { get; set; }

      Matrix2dData MatrixData { get; set; }
      double DpiX { get; }
      double DpiY { get; }
      double? BluePrintScale { get; set; }     // Ex. 4 if (1/4)" = 1'-0".

      bool CopyMaxtrixScale(IDrawImage rhs);
      Matrix2d SetBluePrintScale(double bps);

      object DrawObj { get; set; }
      object CadObj { get; set; }
      IXmlable IntelliSenseData { get; set; }

      event EventHandler MatrixChanged;
   }
}
