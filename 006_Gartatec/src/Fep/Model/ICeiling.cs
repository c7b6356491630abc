/*
 * Declares a ceiling area built from ceiling lines, with foldable, photo and annotation support
 * and a way to restore holes.
 */
namespace Gartatec.Fep.Model {

   using Gartatec.GeometryLib;
   using System.Collections.Generic;

   public interface ICeiling : IAreaShape, IDelayUpdate, IPhotoShape, IAnnotationArea, ITrackableShape, IFoldable {
      IEnumerable<ICeilingLine> CeilingLines { get; }
      bool CanRestoreHoles { get; }
      void RestoreHoles();
   }
}
