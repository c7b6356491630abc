/*
 * Ways to scale a printed diagram: fit to page, fit one axis, zoom or print scale.
 */
namespace Gartatec.Fep.FepPrint {
   public enum DiagramZoomScaleType {
      AutoFit = 0,
      FitHorizontal = 1,
      FitVertical = 2,
      ByZoom = 3,
      ByPrintScale = 4,
   }
}
