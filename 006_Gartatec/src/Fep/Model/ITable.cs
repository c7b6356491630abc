using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Measurement;
using Gartatec.GeometryLib.G3d;

namespace Gartatec.Fep.Model
{
	/// <summary>
	/// Interface of table on floor.
	/// </summary>
	public interface ITable : ITopLevelShape, IDelayUpdate
	{
		/// <summary>
		/// Gets row count of this table.
		/// </summary>
		int RowCount { get; }

		/// <summary>
		/// Gets row height of an appointed row.
		/// </summary>
		/// <param name="index">index of row, starts with 0.</param>
		double GetRowHeight(int index);

		/// <summary>
		/// Sets row height of an appointed row to <code>index</code>.
		/// </summary>
		/// <param name="index">index of row, starts with 0.</param>
		/// <param name="height">the row height.</param>
		void SetRowHeight(int index, double height);

		/// <summary>
		/// Gets col count of this table.
		/// </summary>
		int ColumnCount { get; }

		/// <summary>
		/// Gets col width of an appointed column.
		/// </summary>
		/// <param name="index">index of column, starts with 0.</param>
		double GetColumnWidth(int index);

		/// <summary>
		/// Sets column width of an appointed column to <code>index</code>.
		/// </summary>
		/// <param name="index">index of column, starts with 0.</param>
		/// <param name="width">the column width.</param>
		void SetColumnWidth(int index, double width);

		/// <summary>
		/// Gets list of positions corresponding to button side edges of rows.
		/// </summary>
		IList<double> RowYs { get; }

		/// <summary>
		/// Gets list of positions corresponding to right side edges of columns.
		/// </summary>
		IList<double> ColXs { get; }

		/// <summary>
		/// Gets list of cells of this table.
		/// </summary>
		IList<ICell> Cells { get; }

		/// <summary>
		/// Gets cell in an appointed row and column.
		/// </summary>
		/// <param name="row">row of the coordinate</param>
		/// <param name="column">column of the coordinate</param>
		ICell GetCell(int row, int column);

		/// <summary>
		/// Gets visible cell by appointing an invisible one.
		/// </summary>
		/// <param name="row">row of the coordinate. If the cell is not visible, parameter <code>row</code> is set by the row whose cell is visible.</param>
		/// <param name="column">column of the coordinate. If the cell is not visible, parameter <code>column</code> is set by the column whose cell is visible.</param>
		ICell GetVisibleCell(int row, int column);

		/// <summary>
		/// Gets row index and column index by a cell shape.
		/// </summary>
		/// <param name="cell">ell to find index</param>
		/// <param name="row">returned row index of <code>cell</code>.</param>
		/// <param name="column">returned column index of <code>cell</code>.</param>
		/// <returns>true, if orrectly return row and column indexes; otherwise return false.</returns>
		bool GetIndexes(ICell cell, out int row, out int column);

		/// <summary>
		/// Gets table rectangle.
		/// </summary>
		Rect2d TableRect { get; }

		/// <summary>
		/// Gets width of this table. Because rotation can change width and length, so can't modify width directly.
		/// </summary>
		double Width { get; }

		/// <summary>
		/// Gets height of this table. Because rotation can change width and length, so can't modify height directly.
		/// </summary>
		double Height { get; }

		/// <summary>
		/// Gets or sets pen of border line and cross lines.
		/// </summary>
		TablePen TablePen { get; set; }

		/// <summary>
		/// Gets or sets direction of this table.
		/// </summary>
		Angle Direction { get; set; }

		/// <summary>
		/// Gets boolean value wich signifies whether it empty or not.
		/// </summary>
		bool IsEmpty { get; }

		/// <summary>
		/// Gets or sets position of this table at upper left corner.
		/// </summary>
		Point2d TablePosition { get; set; }

		/// <summary>
		/// Merge a region of cells.
		/// </summary>
		/// <param name="row">base row index of merged region.</param>
		/// <param name="column">base column index of merged region.</param>
		/// <param name="rowSpan">row count of merged region.</param>
		/// <param name="colSpan">column count of merged region.</param>
		bool SetSpans(int row, int column, int rowSpan, int colSpan);

		/// <summary>
		/// Append a new row at the bottom side of this table with height value, font, and background RGB value. If there has cell spans impacted by the new row, the cell spans change here too.
		/// </summary>
		/// <param name="rowHeight">height of the new row</param>
		/// <param name="font">font of new row</param>
		/// <param name="background">background RGB value of cell in new row</param>
		/// <returns>return true if success</returns>
		bool AppendRow(double rowHeight, ModelFont font = null, uint background = 0xffffffu);

		/// <summary>
		/// Insert a new row at boundary line which specified by a row index with height value, font, and background RGB value. If there has cell spans impacted by the new row, the cell spans change here too.
		/// </summary>
		/// <param name="row">index of row to make boundary line</param>
		/// <param name="rowHeight">height of the new row</param>
		/// <param name="font">font of new row</param>
		/// <param name="background">background RGB value of cell in new row</param>
		/// <returns>return true if success</returns>
		bool InsertRow(int row, double rowHeight, ModelFont font = null, uint background = 0xffffffu);
		/// <summary>
		/// Multi-row form of InsertRow, with the same boundary rule, and cell spans in the way are
		/// adjusted as there. Every new row gets the same rowHeight, so count 3 with rowHeight 5
		/// adds three rows that total 15. The background is an RGB value, so the default 0xffffff
		/// is white with no alpha byte, unlike the 0xffff0000-style colours used elsewhere. A null
		/// font leaves the font to the table, and false means the insert did not happen.
		/// </summary>
		bool InsertRows(int row, int count, double rowHeight, ModelFont font = null, uint background = 0xffffffu);

		/// <summary>
		/// Delete a row at index specified by a value which equals row index of the row. If there has cell spans impacted by the new row, the cell spans change here too.
		/// </summary>
		/// <param name="row">index of row to delete</param>
		/// <returns>return true if success</returns>
		bool DeleteRow(int row);

		/// <summary>
		/// Append a new column at the right side of this table with width, font, and background RGB value. If there has cell spans impacted by the new row, the cell spans change here too.
		/// </summary>
		/// <param name="columnWidth">width of the new column</param>
		/// <param name="font">font of new column</param>
		/// <param name="background">background RGB value of cell in new column</param>
		/// <returns>return true if success</returns>
		bool AppenColumn(double columnWidth, ModelFont font = null, uint background = 0xffffffu);

		/// <summary>
		/// Insert a new row at line which specified by a value which equals column index of the boundary line with width, font, and background RGB value. If there has cell spans impacted by the new row, the cell spans change here too.
		/// </summary>
		/// <param name="col">index of column at the left side of the boundary line </param>
		/// <param name="columnWidth">width of the new column</param>
		/// <param name="font">font of new column</param>
		/// <param name="background">background RGB value of cell in new column</param>
		/// <returns>return true if success</returns>
		bool InsertColumn(int col, double columnWidth, ModelFont font = null, uint background = 0xffffffu);

		/// <summary>
		/// Delete a column at index specified by a value which equals column index of the row. If there has cell spans impacted by the new row, the cell spans change here too.
		/// </summary>
		/// <param name="col">index of column to delete</param>
		/// <returns>return true if success</returns>
		bool DeleteColumn(int col);

		/// <summary>
		/// Gets copy of cells in a specified row
		/// </summary>
		/// <param name="row">row of the coordinate</param>
		IList<ICell> GetRowCells(int row);

		/// <summary>
		/// Gets copy of cells in a specified column
		/// </summary>
		/// <param name="column">column of the coordinate</param>
		IList<ICell> GetColumnCells(int column);

		/// <summary>
		/// Gets the printer's name that this table uses.
		/// </summary>
		string Printer { get; }

		/// <summary>
		/// Sets the printer and the paper size of this table.
		/// </summary>
		/// <param name="name">the printer's name</param>
		/// <param name="paperSizeMM">the paper size in mm</param>
		void SetPrinter(string name, Nullable<Size2d> paperSizeMM);

		/// <summary>
		/// Gets paging obejct.
		/// </summary>
		ITablePaging Paging { get; }
	}

	/// <summary>
	/// A option of table to fit page
	/// </summary>
	public enum TablePageFit
	{
		/// <summary>
		/// Let table fit horzontally.
		/// </summary>
		FitWidth,

		/// <summary>
		/// Let table keep actual size.
		/// </summary>
		ActualSize,

		/// <summary>
		/// Let table fit vertically.
		/// </summary>
		FitHeight,
	}

	/// <summary>
	/// Interface for printing a table
	/// </summary>
	public interface ITablePaging
	{
		/// <summary>
		/// Clone returns a separate ITablePaging whose Table still names the same table. Every
		/// setter on this interface calls Invalidate, so derived values such as PageSize, PageYs,
		/// PageCount and Table2PageScale are worked out again after any change. PageSize is the
		/// paper size less the four margins: for example, 210 by 297 mm paper with 10 mm on every
		/// side leaves 190 by 277 mm. Setting PaperSize to null makes ActualPaperSize fall back to
		/// the paper size of the table's printer. ViewingPage is nullable, and null means no page
		/// is shown, which also leaves ViewingPageRect and ViewingPaperRect null.
		/// </summary>
		ITablePaging Clone();

		/// <summary>
		/// Gets table shape
		/// </summary>
		ITable Table { get; }

		/// <summary>
		/// Gets or sets the paper's size in mm, also it can be set null to reflect the table's printer's paper's size.
		/// </summary>
		Nullable<Size2d> PaperSize { get; set; }

		/// <summary>
		/// Gets the actual paper's size in mm.
		/// </summary>
		Nullable<Size2d> ActualPaperSize { get; }

		/// <summary>
		/// Gets or sets whether printing in landscape mode
		/// </summary>
		bool IsLandscape { get; set; }

		/// <summary>
		/// Gets or sets the left margin of paper in mm
		/// </summary>
		double LeftMargin { get; set; }

		/// <summary>
		/// Gets or sets the top margin of paper in mm
		/// </summary>
		double TopMargin { get; set; }

		/// <summary>
		/// Gets or sets the right margin of paper in mm
		/// </summary>
		double RightMargin { get; set; }

		/// <summary>
		/// Gets or sets the bottom margin of paper in mm
		/// </summary>
		double BottomMargin { get; set; }

		/// <summary>
		/// Gets avaialble width and height without margins.
		/// </summary>
		Nullable<Size2d> PageSize { get; }

		/// <summary>
		/// Gets or sets a vlaue which indicates whether and how to let the table fit the paper
		/// </summary>
		TablePageFit PageFit { get; set; }

		/// <summary>
		/// Invalidate all infomation about this object, all setters call this function too.
		/// </summary>
		void Invalidate();

		/// <summary>
		/// Scaling factor to convert the table to page.
		/// </summary>
		double Table2PageScale { get; }

		/// <summary>
		/// Gets the vertical boundary positions of pages.
		/// </summary>
		IList<double> PageYs { get; }

		/// <summary>
		/// Gets page count.
		/// </summary>
		int PageCount { get; }

		/// <summary>
		/// Gets or sets the page index that tobe viewd, if the value is null, no page will be displayed.
		/// </summary>
		Nullable<int> ViewingPage { get; set; }

		/// <summary>
		/// Gets the rect of viewing page exclusive paper margins.
		/// </summary>
		Nullable<Rect2d> ViewingPageRect { get; }

		/// <summary>
		/// Gets the paper rect indclusive paper margins.
		/// </summary>
		Nullable<Rect2d> ViewingPaperRect { get; }

		/// <summary>
		/// Whether a cell resides in a page.
		/// </summary>
		/// <param name="cell">the cell, which usually owns this instance</param>
		/// <param name="page">page index to inspect</param>
		/// <returns>a enum value in CellInPage</returns>
		CellInPage IsCellInPage(ICell cell, int page);
	}
}
