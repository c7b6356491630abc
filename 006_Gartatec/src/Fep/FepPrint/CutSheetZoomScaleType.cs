/*
 * Chooses whether cut sheets print scaled by zoom or by print scale.
 */
namespace Gartatec.Fep.FepPrint {

   public enum CutSheetZoomScaleType {
      ByZoom = 0,
      ByPrintScale = 1
   }
}
