/*
 * Declares a table cell with text, an optional image with fit and margins, a background,
 * alignment, four border pens, and row and column spans. SetSpans returns a bool. Covered,
 * CellRect and GetVisibleNeighbors relate a cell to the cells around it.
 */
namespace Gartatec.Fep.Model {
   using Gartatec.GeometryLib;
   using System.Collections.Generic;

   public interface ICell : ITextShape, ISourceContext {
      // the owner table
      ITable Table { get; }
      bool IsContentEmpty { get; }
      ModelFont Font { get; }
      bool WrapText { get; set; }
      double TextMargin { get; set; }
      string ImageFile { get; set; }
      double ImageMargin { get; set; }

      object DrawObj { get; set; }
      CellImageFit ImageFit { get; set; }

      uint Background { get; set; }

      int RowSpan { get; set; }
      int ColumnSpan { get; set; }

      bool SetSpans(int rowSpan, int colSpan);
      bool Covered { get; }

      Rect2d CellRect { get; }
      bool InvalidRect();

      int CellIndex { get; }

      CellHoriAlign HoriAlignment { get; set; }
      CellVertAlign VertAlignment { get; set; }

      TablePen LeftPen { get; set; }
      TablePen TopPen { get; set; }
      TablePen RightPen { get; set; }
      TablePen BottomPen { get; set; }

      /// <summary>
      /// Selects a border pen by CellBorder value; that enum also has None, which names no side.
      /// </summary>
      TablePen GetPen(CellBorder border);
      void SetPen(CellBorder border, TablePen pen);
      IList<ICell> GetVisibleNeighbors(CellBorder border);
   }
}
