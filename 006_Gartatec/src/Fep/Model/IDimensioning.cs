namespace Gartatec.Fep.Model {

   using Gartatec.GeometryLib;

   /// <summary>
   /// Measures the span between From and To, and is drawn in one DimensionStyle.
   /// </summary>
   public interface IDimensioning : ILabelShape, IAnnotation {
      Point2d From { get; set; }
      Point2d To { get; set; }
      DimensionStyle Style { get; set; }
      /// <summary>
      /// A single double, which UpdateLinePos sets from a point.
      /// </summary>
      double LinePosition { get; set; }
      void UpdateLinePos(Point2d linePos);
      void ResetLinePos();      // from & to had been changed, we need the line below the middle line between them and be parallel to them, this will always come with ResetLinePos
      Line2d GetDimensionLine();

      bool IsManualLabel { get; }
      void ResetLabel();   // This will turn a manual labeled dimension to a auto-labeled dimension label maker.

      ModelFont LabelFont { get; }
      uint LineColor { get; set; }
   }
}
