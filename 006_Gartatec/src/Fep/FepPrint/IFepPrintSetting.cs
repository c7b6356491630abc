/*
 * Extends print settings with diagram and cut sheet scaling, diagram fit options, the unfold
 * legend choice, and subtotal and sales tax grouping names. It also serializes to XML. Diagram and
 * cut sheet each carry a zoom, a scale number with its string form, and a type choosing between
 * them.
 */
using Gartatec.Print;
using Gartatec.Xmlable;
namespace Gartatec.Fep.FepPrint {
   public interface IFepPrintSetting : IPrintSetting, IXmlable {
      double DiagramZoom { get; set; }
      double DiagramBlueScale { get; set; }
      string DiagramBlueScaleString { get; set; }
      DiagramZoomScaleType DiagramZoomScaleType { get; set; }
      int FitPageCount { set; get; }
      bool DiagramFitIgnoreImage { get; set; }
      bool DiagramPrintCurrentView { get; set; }
      bool DiagramIgnoreMargin { get; set; }
      UnfoldLegendOption UnfoldLegendOption { get; set; }

      double CutSheetZoom { get; set; }
      double CutSheetBlueScale { get; set; }
      string CutSheetBlueScaleString { get; set; }
      CutSheetZoomScaleType CutSheetZoomScaleType { get; set; }

      bool SubtotalGroup { get; set; }
      string SubtotalName { get; set; }
      bool SalesTaxGroup { get; set; }
      string SalesTaxName { get; set; }
   }
}
