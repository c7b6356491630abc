/*
 * Declares an area shape that holds annotation lists by kind (lines, dimensions, notes,
 * handwriting, highlighters and markups) and can update them.
 */
namespace Gartatec.Fep.Model {

   using System.Collections.Generic;

   public interface IAnnotationArea : IAreaShape {
      IList<IPolyLine> PolyLines { get; }
      IList<IDimensioning> Dimensions { get; }
      IList<INote> Notes { get; }
      IList<IHandwriting> Handwritings { get; }
      IList<IHighlighter> Highlighters { get; }
      IList<IMarkup> Markups { get; }

      void UpdateAnnotations();
   }
}
