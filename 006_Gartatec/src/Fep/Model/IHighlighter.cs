namespace Gartatec.Fep.Model {

   using Gartatec.GeometryLib;

   public interface IHighlighter : IMark, IAnnotation {
      HighlighterEndsCap EndsCap { get; set; }
      /// <summary>
      /// Closing is set through a method, and this interface has no matching getter.
      /// </summary>
      void SetIsClosed(bool closed);

      // The Highlighter can be deGenerated to a point if any of its segment's length is 0.
      // return the point as a supplement data to the reporter for debug.
      Point2d? DegenPoint { get; }
   }
}
