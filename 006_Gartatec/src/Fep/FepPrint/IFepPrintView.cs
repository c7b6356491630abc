/*
 * Extends a print view with conversion between logical and device coordinates at a given zoom, the
 * bounds of a layer's shapes, and length and size labels.
 */
namespace Gartatec.Fep.FepPrint {

   using Gartatec.Fep.FepModel;
   using Gartatec.GeometryLib;
   using Gartatec.Print;

   public interface IFepPrintView : IPrintView {
      /// <summary>
      /// The result is nullable, so callers must handle getting no rectangle.
      /// </summary>
      Rect2d? GetAllShapeRect(PrintDocument doc, IFepLayer layer, bool ignoreImage);

      void LogicalToDevice(double zoom, Point2d pt, out double devX, out double devY);
      double LogicalToDeviceLength(double zoom, double length);

      Point2d DeviceToLogical(double zoom, double devX, double devY);
      double DeviceToLogicalLength(double zoom, double length);

      string GetLengthLabel(double len);
      string GetSizeLabel(Size2d sz);
   }
}
