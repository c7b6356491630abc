/*
 * Implements a grid-shaped model shape. Row heights and column widths sit in two size lists, and
 * the cells sit in one flat row-major list whose length is kept at RowCount × ColumnCount. Edits
 * that change the grid (setting sizes, or inserting or deleting rows and columns) update those
 * lists and adjust the spans of merged cells the edit crosses. They then discard cached derived
 * state through InvalidateState: cumulative offsets, cell rectangles, paging and cell indexes.
 * RowYs and ColXs rebuild the offsets lazily, and Width, Height and TableRect read them. FromXml
 * and ToXml round-trip the table with its print settings, and Update deduplicates the pens the
 * cells reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;

using Gartatec.GeometryLib;
using Gartatec.Revertible;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{
    /// <summary>
    /// Abstract base for tables. The public constructor builds a filled grid, while the protected
    /// one leaves the size and cell lists empty, so IsEmpty is true until something fills them.
    /// </summary>
    public abstract class Table : ITable, ITopLevelShape, ILabelShape, ITextShape, IShape, IXmlable,
        INotifyPropertyChanged, ITrackableShape, IDelayUpdate
    {
        /// <summary>
        /// Lower bound for every row height and column width set by the constructor, SetRowHeight,
        /// SetColumnWidth and the insert methods; a requested height of 40 becomes 100.
        /// </summary>
        protected const double TABLE_MIN_SIZE = 100;
        /// <summary>
        /// Upper limit on both RowCount and ColumnCount; the constructor clamps to it and the
        /// insert methods return false rather than exceed it.
        /// </summary>
        protected const int TABLE_MAX_ROWCOL = 100;

        /// <summary>
        /// Row heights from top to bottom; RowYs derives positions from these.
        /// </summary>
        protected readonly ShapeDataList<double> _rows;
        protected readonly IList<double> _readonlyRows;
        /// <summary>
        /// Cache of cumulative row offsets built by RowYs; null means stale, and InvalidRowYs sets
        /// it back to null.
        /// </summary>
        protected List<double> _rowYs;

        protected readonly ShapeDataList<double> _columns;
        protected readonly IList<double> _readonlyColumns;
        /// <summary>
        /// Cache of cumulative column offsets built by ColXs; null means stale, and InvalidateColXs
        /// resets it.
        /// </summary>
        protected List<double> _colXs;

        /// <summary>
        /// All cells in row-major order: the cell at (row, column) is at row * ColumnCount +
        /// column, so every row or column edit must insert or remove cells to keep Count equal to
        /// RowCount * ColumnCount.
        /// </summary>
        protected readonly ShapeChildrenList<ICell> _cells;
        protected readonly IList<ICell> _readonlyCells;

        // Shape properties
        protected ShapeValueSt<bool> _isActive = new ShapeValueSt<bool>(true);
        /// <summary>
        /// Top-left corner of the table; the grid extends right and downward (negative y) from this
        /// point.
        /// </summary>
        protected ShapeValueSt<Point2d> _position;
        protected ShapeValueSt<TablePen> _tablePen = new ShapeValueSt<TablePen>(new TablePen());
        protected ShapeValueSt<Angle> _dir = new ShapeValueSt<Angle>(Angle.Right);

        protected string _printer;
        private TablePaging _paging; // never null

        protected Table()
        {
            _rows = new ShapeDataList<double>(this);
            _columns = new ShapeDataList<double>(this);
            _cells = new ShapeChildrenList<ICell>(this);
            _readonlyCells = _cells.AsReadOnly();

            _indexesDirty = true;
            _paging = new TablePaging(this);
        }

        public Table(int rowCnt, int colCnt, double rowHeight, double columWidth,
            ModelFont font, uint background)
            : this()
        {
            // Counts are clamped to 1..TABLE_MAX_ROWCOL and sizes to at least TABLE_MIN_SIZE;
            // rowCnt 0 gives one row and colCnt 250 gives 100 columns.
            rowCnt = Math.Min(TABLE_MAX_ROWCOL, Math.Max(rowCnt, 1));
            colCnt = Math.Min(TABLE_MAX_ROWCOL, Math.Max(colCnt, 1));
            rowHeight = Math.Max(rowHeight, TABLE_MIN_SIZE);
            columWidth = Math.Max(columWidth, TABLE_MIN_SIZE);

            for (int i = 0; i < rowCnt; i++)
                _rows.Add(rowHeight);
            for (int i = 0; i < colCnt; i++)
                _columns.Add(columWidth);
            // One new cell per grid slot, all created with the same font and background.
            int celCnt = rowCnt * colCnt;
            for (int i = 0; i < celCnt; i++)
                _cells.Add(Shape.Factory.CreateCell(font, background));
            _indexesDirty = true;
            _paging = new TablePaging(this);
        }

        public int RowCount
        {
            get { return _rows.Count; }
        }

        public double GetRowHeight(int index)
        {
            return _rows[index];
        }

        public void SetRowHeight(int index, double height)
        {
            // Heights below the minimum are raised to it. Both the offset cache and every cell's
            // rectangle are then invalidated, because all rows below this one move.
            _rows[index] = Math.Max(TABLE_MIN_SIZE, height);
            InvalidRowYs();
            InvalidateCellRect();
        }

        protected void InvalidRowYs()
        {
            // The cached offsets and the paging both depend on row heights, so they are reset
            // together.
            InvalidateState(new OperationInvoker(() =>
                {
                    _rowYs = null;
                    _paging.Invalidate();
                }));
        }

        protected void InvalidateCellRect()
        {
            // Every cell is told its rectangle is stale, not just the cells in the changed row or
            // column.
            InvalidateState(new OperationInvoker(() =>
                {
                    for (int i = 0; i < _cells.Count; i++)
                    {
                        _cells[i].InvalidRect();
                    }
                }));
        }

        public int ColumnCount
        {
            get { return _columns.Count; }
        }

        public double GetColumnWidth(int index)
        {
            return _columns[index];
        }

        public void SetColumnWidth(int index, double width)
        {
            // Same steps as SetRowHeight: clamp to the minimum, then invalidate the column offsets
            // and all cell rectangles.
            _columns[index] = Math.Max(TABLE_MIN_SIZE, width);
            InvalidateColXs();
            InvalidateCellRect();
        }

        protected void InvalidateColXs()
        {
            InvalidateState(new OperationInvoker(() =>
            {
                _colXs = null;
                _paging.Invalidate();
            }));
        }

        /// <summary>
        /// RowYs[i] 代表表格的在第 i 行上的位置。
        /// RowYs按逆序排列，并且具有 (RowCount + 1) 个成员。
        /// </summary>
        public IList<double> RowYs
        {
            get
            {
                // Rebuilt on the first access after invalidation; callers get a read-only view, so
                // the cache cannot be edited from outside.
                if (_rowYs == null)
                    _rowYs = GetPoses(_rows, true);
                return _rowYs.AsReadOnly();
            }
        }

        /// <summary>
        /// Produces sizes.Count + 1 running offsets starting at 0. With sizes [100, 150] it gives
        /// [0, -100, -250] when negative (rows, growing downward) and [0, 100, 250] otherwise
        /// (columns).
        /// </summary>
        private static List<double> GetPoses(IList<double> sizes, bool negative)
        {
            List<double> l = new List<double>(sizes.Count + 1);
            double v = 0;
            l.Add(v);
            for (int i = 0; i < sizes.Count; i++)
            {
                if (negative)
                    v -= sizes[i];
                else
                    v += sizes[i];
                l.Add(v);
            }
            return l;
        }

        /// <summary>
        /// ColXs[i] 代表表格的在第 i 列上的位置。
        /// ColXs按正序排列，并且具有 (ColumnCount + 1) 个成员。
        /// </summary>
        public IList<double> ColXs
        {
            get
            {
                if (_colXs == null)
                    _colXs = GetPoses(_columns, false);
                return _colXs.AsReadOnly();
            }
        }

        public IList<ICell> Cells
        {
            get { return _readonlyCells; }
        }

        public ICell GetCell(int row, int column)
        {
            if (!(row >= 0 && row < _rows.Count && column >= 0 && column < _columns.Count))
                return null;
            // Row-major lookup: with 3 columns, (2, 1) maps to index 7. Out-of-range indexes have
            // already returned null.
            int i = row * ColumnCount + column;
            return _cells[i];
        }

        public ICell GetVisibleCell(int row, int column)
        {
            // 如果指定单元格是可见单元格，返回之。
            ICell celSpec = GetCell(row, column);
            // A null result (outside the grid) or an uncovered cell is returned as is.
            if (celSpec == null || !celSpec.Covered)
                return celSpec;

            // 如果指定单元格被可见单元格遮盖，返回遮盖指定单元格的可见单元格。
            for (int r = 0; r <= row; r++)
            {
                for (int c = 0; c <= column; c++)
                {
                    ICell cel = GetCell(r, c);
                    // Scans from the top-left for the first uncovered cell whose span reaches the
                    // target. If (0, 0) spans 2 rows and 2 columns, asking for (1, 1) returns (0,
                    // 0), since 0 + 2 > 1 in both directions.
                    if (!cel.Covered &&
                        r + cel.RowSpan > row &&
                        c + cel.ColumnSpan > column)
                    {
                        return cel;
                    }
                }
            }

            // 其他情况返回空。
            return null;
        }

        /// <summary>
        /// Turns the cell's CellIndex back into a row and column: with 3 columns, index 7 gives row
        /// 2, column 1. CellIndex is rewritten from list positions by UpdateCellIndexes only while
        /// _indexesDirty is set. A null cell, a cell of another parent or a negative index returns
        /// false with -1, -1.
        /// </summary>
        public bool GetIndexes(ICell cell, out int row, out int column)
        {
            row = column = -1;
            if (cell == null || cell.Parent != this)
                return false;

            int i = cell.CellIndex;
            if (i < 0)
                return false;
            row = i / ColumnCount;
            column = i - row * ColumnCount;
            return true;
        }

        public Rect2d TableRect
        {
            get
            {
                Point2d tl = LabelPosition;
                // The rectangle runs from the anchor right by Width and down by Height; at (0, 0)
                // with Width 300 and Height 250 it spans (0, 0) to (300, -250).
                Point2d br = tl + new Vector2d(Width, -Height);
                return new Rect2d(tl, br);
            }
        }

        /// <summary>
        /// 表格宽度
        /// </summary>
        public double Width
        {
            // The last column offset is the sum of all widths; with no columns, ColXs holds only
            // 0.
            get { return ColXs[ColumnCount]; }
        }

        /// <summary>
        /// 表格高度
        /// </summary>
        public double Height
        {
            // RowYs runs negative, so its last entry is the negated height: rows [100, 150] give
            // -250, hence 250.
            get { return Math.Abs(RowYs[RowCount]); }
        }

        /// <summary>
        /// 钢笔。
        /// </summary>
        public TablePen TablePen
        {
            get { return _tablePen.Value; }
            set
            {
                // Null and the current pen are ignored; otherwise the pen is stored and a delayed
                // Update reruns the pen deduplication.
                if (value == null || value == _tablePen.Value)
                    return;
                SetTablePen(value);
                Update(true);
            }
        }

        /// <summary>
        /// 旋转方向
        /// </summary>
        public Angle Direction
        {
            get { return _dir; }
            set { SetDir(value); }
        }

        public bool IsEmpty
        {
            get { return RowCount == 0 || ColumnCount == 0; }
        }

        public Point2d TablePosition
        {
            get { return _position; }
            // Unlike LabelPosition's setter, this one does not skip an unchanged value.
            set { SetLabelPos(value); }
        }

        #region 设置行列

        public bool SetSpans(int row, int column, int rowSpan, int colSpan)
        {
            // GetCell returns null outside the grid, which makes this return false without
            // touching any cell; otherwise the cell decides whether the spans are accepted.
            ICell cel = GetCell(row, column);
            if (cel == null)
                return false;
            return cel.SetSpans(rowSpan, colSpan);
        }

        public bool AppendRow(double rowHeight, ModelFont font = null, uint background = 0xFFFFFF)
        {
            // Appending inserts at RowCount, where GetSpanCrossRow finds nothing, so no span
            // changes.
            return InsertRow(RowCount, rowHeight, font, background);
        }

        private void InvalidateCellIndexes()
        {
            // Cell indexes are not recomputed here; the flag only tells UpdateCellIndexes to
            // renumber on its next call.
            InvalidateState(new OperationInvoker(() => { _indexesDirty = true; }));
        }

        /// <summary>
        /// When the shape is in a model whose modify command exists, the invoker is registered with
        /// that command, passed as both arguments of AddChange. It is then always run immediately.
        /// The invokers used here only discard cached state, so running one again does no harm.
        /// </summary>
        private void InvalidateState(OperationInvoker invoker)
        {
            IModel model = Model;
            var cmd = model == null ? null : model.ModifyCommand;
            if (cmd != null)
            {
                cmd.AddChange(invoker, invoker);
            }
            invoker.Invoke();
        }

        // 指定需要更新单元格上下标
        protected bool _indexesDirty = true;

        /// <summary>
        /// Renumbers CellIndex from each entry's list position, skipping entries that are not Cell
        /// instances; it does nothing when the indexes are already current.
        /// </summary>
        internal void UpdateCellIndexes()
        {
            if (!_indexesDirty)
                return;
            _indexesDirty = false;
            for (int i = 0; i < _cells.Count; i++)
            {
                Cell c = _cells[i] as Cell;
                if (c != null)
                    c.CellIndex = i;
            }
        }

        public bool InsertRow(int row, double rowHeight, ModelFont font = null, uint background = 0xFFFFFF)
        {
            if (RowCount >= TABLE_MAX_ROWCOL)
                return false;
            if (row < 0 || row > RowCount)
                return false;

            // Spans are collected before the insert, while row still names the row that will be
            // pushed down. A merged cell starting above it whose span reaches it grows by one so
            // the new row falls inside the merge: a cell at row 0 with RowSpan 3 and an insert at
            // row 2 gets RowSpan 4.
            var crossCells = GetSpanCrossRow(row);

            rowHeight = Math.Max(rowHeight, TABLE_MIN_SIZE);
            _rows.Insert(row, rowHeight);
            int index = row * ColumnCount;
            // Each insert at the same index pushes the previous new cell right, so ColumnCount new
            // cells end up filling the new row; ColumnCount itself is unaffected by the row
            // insert.
            for (int i = 0; i < ColumnCount; i++)
                _cells.Insert(index, Shape.Factory.CreateCell(font, background));
            InvalidateCellIndexes();

            foreach (ICell cel in crossCells)
                cel.RowSpan += 1;

            // The new row shifts every row below it, so all cell rectangles and the row offsets
            // are invalidated.
            InvalidateCellRect();
            InvalidRowYs();
            return true;
        }

        public bool InsertRows(int row, int count, double rowHeight,
            ModelFont font = null, uint background = 0xFFFFFF)
        {
            // Count must be positive, and the result must stay within TABLE_MAX_ROWCOL rows.
            if (count <= 0 || RowCount + count > TABLE_MAX_ROWCOL)
                return false;
            if (row < 0 || row > RowCount)
                return false;

            var crossCells = GetSpanCrossRow(row);

            // Unlike InsertRow, crossing spans are cut short so they end just above the inserted
            // block; GetIndexes supplies each cell's starting row. A cell at row 1 with RowSpan 4
            // and an insert at row 3 keeps RowSpan 2.
            foreach (ICell cel in crossCells)
            {
                int r, c;
                GetIndexes(cel, out r, out c);
                cel.RowSpan = Math.Min(cel.RowSpan, row - r);
            }

            rowHeight = Math.Max(rowHeight, TABLE_MIN_SIZE);
            for (int i = 0; i < count; i++)
                _rows.Insert(row, rowHeight);
            int index = row * ColumnCount;
            // ColumnCount * count new cells inserted at one index fill the whole new block in
            // row-major order.
            for (int i = 0; i < ColumnCount * count; i++)
                _cells.Insert(index, Shape.Factory.CreateCell(font, background));
            InvalidateCellIndexes();
            InvalidateCellRect();
            InvalidRowYs();
            return true;
        }

        /// <summary>
        /// Lists uncovered cells starting above row whose row span reaches row or beyond. It
        /// returns an empty list when row equals RowCount, so appending never changes spans.
        /// </summary>
        private List<ICell> GetSpanCrossRow(int row)
        {
            List<ICell> cross = new List<ICell>();
            if (row < RowCount)
            {
                for (int r = 0; r < row; r++)
                {
                    for (int c = 0; c < ColumnCount; c++)
                    {
                        ICell cel = GetCell(r, c);
                        if (!cel.Covered && r + cel.RowSpan > row)
                        {
                            cross.Add(cel);
                        }
                    }
                }
            }
            return cross;
        }

        public bool DeleteRow(int row)
        {
            if (row < 0 || row >= RowCount)
                return false;
            // The last remaining row cannot be deleted, so this method never leaves the grid
            // without rows.
            if (RowCount <= 1)
                return false;

            // Collected before removal, while positions still match the old layout; each of these
            // merges loses one row after the delete.
            var crossCells = GetSpanCrossRow(row);

            // 遍历将要删除行的所有单元格，将行跨度设为 1，列跨度保存下来。
            List<KeyValuePair<int, int>> spans = new List<KeyValuePair<int, int>>();
            // Saving the spans and resetting each cell to 1×1 before removal lets the merges that
            // start in this row be rebuilt on the row below afterwards.
            foreach (ICell cel in GetRowCells(row))
            {
                spans.Add(new KeyValuePair<int, int>(cel.RowSpan, cel.ColumnSpan));
                cel.SetSpans(1, 1);
            }

            // 删除行和与相关的单元格。
            _rows.RemoveAt(row);
            // Removing a row leaves ColumnCount unchanged, so this removes exactly the deleted
            // row's cells.
            _cells.RemoveRange(row * ColumnCount, ColumnCount);
            InvalidateCellIndexes();

            foreach (ICell cel in crossCells)
                cel.RowSpan -= 1;

            // 遍历被删除行的所有单元格，将行跨度减一，并保留列跨度。
            IList<ICell> remains = GetRowCells(row);
            // After removal, row names the former next row. For each column whose deleted cell
            // spanned more than one row, the cell now there takes over the merge with one row
            // fewer and the same column span: a 3×2 merge at (2, 0) becomes a 2×2 merge at the new
            // (2, 0). If the last row was deleted, GetRowCells returns an empty list and nothing
            // is rebuilt.
            for (int i = 0; i < remains.Count; i++)
            {
                KeyValuePair<int, int> span = spans[i];
                if (span.Key <= 1)
                    continue;

                ICell cel = GetCell(row, i);
                cel.SetSpans(span.Key - 1, span.Value);
            }

            InvalidateCellRect();
            InvalidRowYs();
            return true;
        }

        public bool AppenColumn(double columnWidth, ModelFont font = null, uint background = 0xFFFFFF)
        {
            return InsertColumn(ColumnCount, columnWidth, font, background);
        }

        public bool InsertColumn(int col, double columnWidth,
            ModelFont font = null, uint background = 0xFFFFFF)
        {
            if (ColumnCount >= TABLE_MAX_ROWCOL)
                return false;
            if (col < 0 || col > ColumnCount)
                return false;

            var crossCells = GetSpanCrossColumn(col);

            columnWidth = Math.Max(columnWidth, TABLE_MIN_SIZE);
            // The column list is widened first, so ColumnCount is already the new count. Rows are
            // then filled top to bottom, and because every earlier row already has its extra cell,
            // row * ColumnCount + col lands at col within each row. Changing either order would
            // misplace cells.
            _columns.Insert(col, columnWidth);
            for (int row = 0; row < RowCount; row++)
                _cells.Insert(row * ColumnCount + col, Shape.Factory.CreateCell(font, background));

            InvalidateCellIndexes();

            // Merges starting left of col whose span reaches it grow by one, so the new column
            // falls inside them.
            foreach (ICell cel in crossCells)
                cel.ColumnSpan += 1;

            InvalidateCellRect();
            InvalidateColXs();
            return true;
        }

        /// <summary>
        /// Column counterpart of GetSpanCrossRow: uncovered cells left of col whose column span
        /// reaches col, and an empty list when col equals ColumnCount.
        /// </summary>
        private List<ICell> GetSpanCrossColumn(int col)
        {
            List<ICell> cross = new List<ICell>();
            if (col < ColumnCount)
            {
                for (int r = 0; r < RowCount; r++)
                {
                    for (int c = 0; c < col; c++)
                    {
                        ICell cel = GetCell(r, c);
                        if (!cel.Covered && c + cel.ColumnSpan > col)
                        {
                            cross.Add(cel);
                        }
                    }
                }
            }
            return cross;
        }

        public bool DeleteColumn(int col)
        {
            if (col < 0 || col >= ColumnCount)
                return false;
            if (ColumnCount <= 1)
                return false;

            var crossCells = GetSpanCrossColumn(col);

            // 遍历将要删除列的所有单元格，将列跨度设为 1，行跨度保存下来。
            List<KeyValuePair<int, int>> spans = new List<KeyValuePair<int, int>>();
            foreach (ICell cel in GetColumnCells(col))
            {
                spans.Add(new KeyValuePair<int, int>(cel.RowSpan, cel.ColumnSpan));
                cel.SetSpans(1, 1);
            }

            // 删除列与相关的单元格。
            for (int row = RowCount - 1; row >= 0; row--)
                _cells.RemoveAt(row * ColumnCount + col);
            // The loop above removed cells from the bottom row upward using the old ColumnCount,
            // so each removal left the indexes of earlier rows valid. The column entry is removed
            // only now because ColumnCount had to keep its old value during that loop.
            _columns.RemoveAt(col);
            InvalidateCellIndexes();

            // 在列移除之后调整水平跨越的值。
            foreach (ICell cel in crossCells)
                cel.ColumnSpan -= 1;

            // 遍历被删除列的所有单元格，将列跨度减一，并保留行跨度。
            IList<ICell> remains = GetColumnCells(col);
            // For each row whose deleted cell spanned several columns, the cell that moved into
            // column col takes over the merge with one column fewer and the same row span.
            // Deleting the last column leaves nothing to rebuild.
            for (int i = 0; i < remains.Count; i++)
            {
                KeyValuePair<int, int> span = spans[i];
                if (span.Value <= 1)
                    continue;

                ICell cel = GetCell(i, col);
                cel.SetSpans(span.Key, span.Value - 1);
            }

            InvalidateCellRect();
            InvalidateColXs();
            return true;
        }

        public IList<ICell> GetRowCells(int row)
        {
            if (row < 0 || row >= RowCount)
                return new ICell[0];
            // Returns the row's slice of the row-major list; an index outside the grid gives an
            // empty array instead.
            return _cells.GetRange(row * ColumnCount, ColumnCount);
        }

        public IList<ICell> GetColumnCells(int column)
        {
            if (column < 0 || column >= ColumnCount)
                return new ICell[0];
            // Collects one cell per row by stepping through the flat list with a stride of
            // ColumnCount.
            ICell[] l = new ICell[RowCount];
            for (int i = 0; i < RowCount; i++)
                l[i] = _cells[i * ColumnCount + column];
            return l;
        }

        #endregion

        #region IPrintableShape 成员

        public string Printer
        {
            get { return _printer; }
        }

        public void SetPrinter(string name, Size2d? paperSizeMM)
        {
            // A missing paper size or name stores an empty printer name; the paper size is passed
            // to paging as given, null included.
            if (paperSizeMM == null || name == null)
                name = string.Empty;
            _printer = name;
            _paging.PaperSize = paperSizeMM;
        }

        public ITablePaging Paging
        {
            get { return _paging; }
        }

        #endregion

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region ITable 成员

        public virtual ShapeType ShapeType
        {
            get { return ShapeType.Table; }
        }

        public GeoType GeoType
        {
            get { return GeoType.Area; }
        }

        /// <summary>
        /// Returns true as soon as the enumerator stops at the table itself or at any cell, and
        /// false if it skips the table or finishes. OnLeave sits in a finally block so it pairs
        /// with OnEnter even when traversal throws.
        /// </summary>
        public virtual bool Traverse(IShapeEnumerator se)
        {
            if (se.Skip(this))
                return false;
            se.OnEnter(this, typeof(ITable));
            try
            {
                if (se.EnumrateShape(this))
                    return true;
                if (Shape.TraverseShapes(_cells, se))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(ITable));
            }
            return false;
        }

        private IShape _parent;
        public IShape Parent
        {
            get { return Shape.GetParent(ref _parent); }
            set { Shape.SetParent(this, ref _parent, value); }
        }

        public IModel Model
        {
            get { return Shape.GetModel(this); }
        }

        private bool _everInModel;
        /// <summary>
        /// 该形状是否曾经被添加到模型里
        /// </summary>
        public bool EverInModel
        {
            get { return _everInModel; }
            set { _everInModel = value; }
        }

        #endregion

        #region IXmlable 成员

        private static char[] _sizeSplit = new char[] { '|' };

        /// <summary>
        /// Replaces the list with the values of a '|'-separated string: "300|450.5" gives [300,
        /// 450.5]. Empty pieces and pieces XmlConvert cannot parse are dropped, so an empty string
        /// leaves the list empty.
        /// </summary>
        private static void SetSizes(IList<double> sizes, string str)
        {
            sizes.Clear();
            foreach (string s in str.Split(_sizeSplit, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    sizes.Add(XmlConvert.ToDouble(s));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Size lists are reloaded and their offset caches reset right after each, before the cells
        /// are read. A missing position falls back to the current one. The defaults for isActive,
        /// dir, isLandscape, margins and pageFit here mirror those passed in ToXml, so the two
        /// methods must change together.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            ShapeId = xmlEle.GetAttribute("shapeId");
            SetIsActive(xmlEle.GetBoolAttribute("isActive", true));
            SetLabelPos(xmlEle.GetPoint2dAttribute("position", _position));
            SetSizes(_rows, xmlEle.GetAttribute("rows"));
            InvalidRowYs();
            SetSizes(_columns, xmlEle.GetAttribute("columns"));
            InvalidateColXs();
            // Cells are loaded straight into _cells; GetCell's row-major arithmetic assumes their
            // count equals RowCount * ColumnCount from the sizes just read.
            xmlEle.FromChildElement<ICell>(cnt, "cells", _cells);
            SetTablePen(xmlEle.FromChildElement(cnt, "tablePen") as TablePen);
            SetDir(xmlEle.GetAngleAttribute("dir", Angle.Right));

            // XmlElement.GetAttribute gives an empty string for a missing attribute, the same
            // value SetPrinter stores when no paper size is set.
            _printer = xmlEle.GetAttribute("printer");
            _paging.PaperSize = xmlEle.GetAttributeAsSize2d("paperSize");
            _paging.IsLandscape = xmlEle.GetBoolAttribute("isLandscape", false);
            _paging.LeftMargin = xmlEle.GetDoubleAttribute("leftMargin", 12.7);
            _paging.TopMargin = xmlEle.GetDoubleAttribute("topMargin", 12.7);
            _paging.RightMargin = xmlEle.GetDoubleAttribute("rightMargin", 12.7);
            _paging.BottomMargin = xmlEle.GetDoubleAttribute("bottomMargin", 12.7);
            _paging.PageFit = xmlEle.GetEnumAttribute<TablePageFit>("pageFit",
                TablePageFit.FitWidth);
            _paging.ViewingPage = xmlEle.GetAttributeAsInt32("viewingPage");
        }

        /// <summary>
        /// Counterpart of SetSizes: it joins the values with '|' using XmlConvert, so the text is
        /// culture-independent and parses back the same.
        /// </summary>
        private static string GetSizeString(IList<double> sizes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (double v in sizes)
            {
                if (sb.Length != 0)
                    sb.Append('|');
                sb.Append(XmlConvert.ToString(v));
            }
            return sb.ToString();
        }

        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.SetAttribute("shapeId", ShapeId);
            // The third arguments are the defaults that FromXml also uses when reading.
            xmlEle.SetAttribute("isActive", _isActive.Value, true);
            xmlEle.SetAttribute("position", _position.Value);
            xmlEle.SetAttribute("rows", GetSizeString(_rows));
            xmlEle.SetAttribute("columns", GetSizeString(_columns));
            xmlEle.ToChildElement<ICell>(cnt, "cells", _cells);
            xmlEle.ToChildElementLazy(cnt, "tablePen", _tablePen.Value);
            xmlEle.SetAttribute("dir", _dir, Angle.Right);

            xmlEle.SetAttribute("printer", _printer);
            // Paper size and viewing page are written only when they have a value.
            if (_paging.PaperSize.HasValue)
                xmlEle.SetAttribute("paperSize", _paging.PaperSize.Value);
            xmlEle.SetAttribute("isLandscape", _paging.IsLandscape, false);
            xmlEle.SetAttribute("leftMargin", _paging.LeftMargin, 12.7);
            xmlEle.SetAttribute("topMargin", _paging.TopMargin, 12.7);
            xmlEle.SetAttribute("rightMargin", _paging.RightMargin, 12.7);
            xmlEle.SetAttribute("bottomMargin", _paging.BottomMargin, 12.7);
            xmlEle.SetEnumAttribute<TablePageFit>("pageFit", _paging.PageFit, TablePageFit.FitWidth);
            if (_paging.ViewingPage != null)
                xmlEle.SetAttribute("viewingPage", _paging.ViewingPage.Value);
        }

        #endregion

        #region ITopLevelShape 成员

        public void Transform(Matrix2d matrix)
        {
            // Only the anchor point is transformed; row heights, column widths and Direction stay
            // unchanged, so a scaling matrix does not resize the table.
            Point2d v = TablePosition;
            matrix.Transform(ref v);
            TablePosition = v;
        }

        public void Rotate(Angle angle)
        {
            // An invalid angle, or one equal to Angle.Right, is treated as no rotation. Otherwise
            // only the anchor point is rotated by Point2d.Rotate, and Direction is left as it is.
            if (!angle.IsValid || angle == Angle.Right)
                return;

            Point2d v = TablePosition;
            Point2d.Rotate(ref v, angle);
            TablePosition = v;
        }

        public void RotateAt(Point2d center, Angle angle)
        {
            // Same as Rotate, but the anchor turns around the given center.
            if (!angle.IsValid || angle == Angle.Right)
                return;

            Point2d v = TablePosition;
            Point2d.RotateAt(ref v, center, angle);
            TablePosition = v;
        }

        public void Offset(Vector2d v)
        {
            // Goes through the TablePosition setter and therefore SetLabelPos.
            TablePosition += v;
        }

        #endregion

        #region IShape 成员

        public string ShapeId { get; set; }

        public bool IsPhaseable
        {
            get { return false; }
        }

        public string Phase
        {
            // Tables have no phase: reads give null and writes are ignored. Duplication and Label
            // below likewise report fixed values.
            get { return null; }
            set { ; }
        }

        public int Duplication
        {
            get { return 1; }
            set { ; }
        }

        #endregion

        #region Evaluable 成员

        public bool IsActive
        {
            get { return _isActive.Value; }
            set { SetIsActive(value); }
        }

        protected void SetIsActive(bool value)
        {
            SetIsActive(value, true);
        }

        /// <summary>
        /// Each shape property has a direct setter (SetValue) and a lazy one (SetLazyValue), both
        /// ending in the same _ValueInner callback that writes the stored value. The one-argument
        /// overloads pass logOwnerWarning as true, and the position, pen and direction setters
        /// follow the same pattern.
        /// </summary>
        protected void SetIsActive(bool value, bool logOwnerWarning)
        {
            _isActive.SetValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
        }

        protected void SetIsActiveLazy(bool value, bool logOwnerWarning)
        {
            _isActive.SetLazyValue(this, SetIsActive_ValueInner, value, logOwnerWarning);
        }

        private void SetIsActive_ValueInner(bool value)
        {
            _isActive.SetValueInner(value);
        }

        #endregion

        #region ILabelShape 成员

        public string Label
        {
            get { return string.Empty; }
            set { ; }
        }

        public bool IsLabelEditable
        {
            get { return false; }
        }

        public Point2d LabelPosition
        {
            get { return _position; }
            set
            {
                // Unchanged positions are skipped here, unlike in TablePosition's setter.
                if (_position.Value == value)
                    return;
                SetLabelPos(value);
            }
        }

        protected void SetLabelPos(Point2d value)
        {
            SetLabelPos(value, true);
        }

        protected void SetLabelPos(Point2d value, bool logOwnerWarning)
        {
            _position.SetValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
        }

        protected void SetLabelPosLazy(Point2d value, bool logOwnerWarning)
        {
            _position.SetLazyValue(this, SetLabelPos_ValueInner, value, logOwnerWarning);
        }

        private void SetLabelPos_ValueInner(Point2d value)
        {
            _position.SetValueInner(value);
        }

        #endregion

        #region 钢笔与方向

        protected void SetTablePen(TablePen value)
        {
            SetTablePen(value, true);
        }

        protected void SetTablePen(TablePen value, bool logOwnerWarning)
        {
            _tablePen.SetValue(this, SetTablePen_ValueInner, value, logOwnerWarning);
        }

        protected void SetTablePenLazy(TablePen value, bool logOwnerWarning)
        {
            _tablePen.SetLazyValue(this, SetTablePen_ValueInner, value, logOwnerWarning);
        }

        private void SetTablePen_ValueInner(TablePen value)
        {
            _tablePen.SetValueInner(value);
        }

        protected void SetDir(Angle value)
        {
            SetDir(value, true);
        }

        protected void SetDir(Angle value, bool logOwnerWarning)
        {
            _dir.SetValue(this, SetDir_ValueInner, value, logOwnerWarning);
        }

        protected void SetDirLazy(Angle value, bool logOwnerWarning)
        {
            _dir.SetLazyValue(this, SetDir_ValueInner, value, logOwnerWarning);
        }

        private void SetDir_ValueInner(Angle value)
        {
            _dir.SetValueInner(value);
        }

        #endregion

        #region IUpdatableShape 成员

        /// <summary>
        /// Tables have no label to reposition, so this does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void UpdateLabelPos()
        {
            ; // Nothing
        }

        #endregion

        #region IDelayUpdate 成员

        public bool Delayed { get; set; }

        /// <summary>
        /// Ignored while UpdateInner is running; otherwise Shape.UpdateDelayShape receives the
        /// delay flag and UpdateInner as the work to run.
        /// </summary>
        public void Update(bool delay)
        {
            if (_updateDisabled)
                return;
            Shape.UpdateDelayShape(this, delay, UpdateInner);
        }

        /// <summary>
        /// True only while UpdateInner reassigns cell pens, so Update calls made during that loop
        /// return at once instead of nesting.
        /// </summary>
        private bool _updateDisabled;

        /// <summary>
        /// 更新显示变化。
        /// 为了防止使用了无用的笔、画刷，移除不在集合中的笔、画刷。
        /// </summary>
        protected virtual void UpdateInner(bool delayedUpdate)
        {
            // Maps each pen seen to the instance to keep. The table pen maps to null, so cell pens
            // equal to it are cleared.
            Dictionary<TablePen, TablePen> pens = new Dictionary<TablePen, TablePen>();

            TablePen tablePen = TablePen;
            if (tablePen != null)
                pens[tablePen] = null;

            try
            {
                _updateDisabled = true;
                for (int i = 0; i < _cells.Count; i++)
                {
                    ICell cell = _cells[i];
                    // Left and top pens are kept on every cell, only deduplicated.
                    cell.LeftPen = GetUniquePen(cell.LeftPen, ref pens);
                    cell.TopPen = GetUniquePen(cell.TopPen, ref pens);

                    // Row and column come from the list position, not from CellIndex.
                    int r = i / ColumnCount;
                    int c = i - r * ColumnCount;
                    // Right pens survive only where the cell's span reaches the last column, and
                    // bottom pens only where it reaches the last row. With 3 columns, a cell at
                    // column 1 with ColumnSpan 2 keeps its right pen, since 1 + 2 = 3; all other
                    // right and bottom pens become null.
                    if (c + cell.ColumnSpan == ColumnCount)
                        cell.RightPen = GetUniquePen(cell.RightPen, ref pens);
                    else
                        cell.RightPen = null;

                    if (r + cell.RowSpan == RowCount)
                        cell.BottomPen = GetUniquePen(cell.BottomPen, ref pens);
                    else
                        cell.BottomPen = null;
                }
            }
            finally
            {
                _updateDisabled = false;
            }
        }

        /// <summary>
        /// Returns null for null. A pen already in the map returns the mapped instance: null for
        /// the table pen, otherwise the first equal pen seen, so equal pens collapse to one shared
        /// object. A new pen is added mapped to itself, with equality as Dictionary defines it for
        /// TablePen.
        /// </summary>
        private static TablePen GetUniquePen(TablePen org, ref Dictionary<TablePen, TablePen> map)
        {
            if (org == null)
                return null;
            TablePen dst;
            if (map.TryGetValue(org, out dst))
                return dst;
            map[org] = org;
            return org;
        }

        #endregion
    }
}
