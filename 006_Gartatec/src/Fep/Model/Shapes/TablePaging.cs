/*
 * Splits a table into printed pages. It works from a paper size, orientation, margins and fit mode
 * to get a table-to-page scale and a list of page-boundary Y values, then maps a viewing page to
 * rectangles in table and paper space and classifies cells against pages. Layout setters ignore
 * unchanged values and otherwise call Invalidate, which clears the cached boundaries.
 * Table2PageScale, PageYs and PageCount call InitPaging, which rebuilds that cache only when it is
 * empty. The static TABLE_VIEW_LOGIC_PER_INCH must be assigned before any of those getters run, or
 * InitPaging throws.
 */
using System;
using System.Collections.Generic;
using Gartatec.GeometryLib;
using System.ComponentModel;

namespace Gartatec.Fep.Model.Shapes
{
	/// <summary>
	/// 表格分页设置
	/// </summary>
	public class TablePaging : ITablePaging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared by all instances. While it is null, every paging getter throws. In ActualSize
		/// mode the scale is 25.4 divided by this value.
		/// </summary>
		public static double? TABLE_VIEW_LOGIC_PER_INCH; //viewing: 每英寸的table逻辑单元数目
		[Description("边距预设")]
		public const double TABLE_PAPER_DEFMARGIN = 12.7;

		private readonly ITable _table;
		/// <summary>
		/// Null means no paper size. The setter turns a size whose width and height are both zero
		/// into null.
		/// </summary>
		protected Size2d? _paperSize;
		private bool _isLandscape;
		private double _leftMargin = TABLE_PAPER_DEFMARGIN;
		private double _topMargin = TABLE_PAPER_DEFMARGIN;
		private double _rightMargin = TABLE_PAPER_DEFMARGIN;
		private double _bottomMargin = TABLE_PAPER_DEFMARGIN;
		private TablePageFit _fit = TablePageFit.FitWidth;
		/// <summary>
		/// Cached scale, reset to 1 by Invalidate and valid only after InitPaging has filled
		/// _pageYs.
		/// </summary>
		private double _tbl2PageScale = 1;
		/// <summary>
		/// Cached page boundaries in the table's downward, non-positive Y. N pages give N+1
		/// entries, and an empty list means InitPaging must recompute.
		/// </summary>
		private List<double> _pageYs = new List<double>();
		/// <summary>
		/// Read-only view of the same list, so callers see later rebuilds without a new wrapper.
		/// Both constructors must create it after _pageYs exists.
		/// </summary>
		private readonly IList<double> _pageReadonlyYs;
		/// <summary>
		/// Raw requested page, not clamped. The copy constructor does not copy it.
		/// </summary>
		private int? _viewingPage;

		/// <summary>
		/// 属性变化
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string name)
		{
			// Invalidate passes a null name, which tells listeners that every property may have
			// changed.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		public TablePaging(ITable table)
		{
			this._table = table;
			this._pageReadonlyYs = this._pageYs.AsReadOnly();
		}
		/// <summary>
		/// Copies the settings together with the cached scale and page Ys, so the copy needs no
		/// recalculation. The copy gets its own list, so invalidating it leaves the source
		/// untouched.
		/// </summary>
		public TablePaging(TablePaging rhs)
		{
			this._table = rhs._table;
			this._paperSize = rhs._paperSize;
			this._isLandscape = rhs._isLandscape;
			this._leftMargin = rhs._leftMargin;
			this._topMargin = rhs._topMargin;
			this._rightMargin = rhs._rightMargin;
			this._bottomMargin = rhs._bottomMargin;
			this._fit = rhs._fit;
			this._tbl2PageScale = rhs._tbl2PageScale;
			this._pageYs.AddRange(rhs._pageYs);
			this._pageReadonlyYs = this._pageYs.AsReadOnly();
		}

		/// <summary>
		/// 复制设置，但不复制viewing属性
		/// </summary>
		/// <returns></returns>
		public ITablePaging Clone()
		{
			return new TablePaging(this);
		}
		/// <summary>
		/// 与这个ITablePaging关联的ITable。而一个ITable可以是多个ITablePaging的父Model
		/// </summary>
		public ITable Table
		{
			get { return _table; }
		}
		#region PaperSize
		/// <summary>
		/// 预期的纸张大小，宽度/高度。如果宽度/高度中有0或负数，则需要根据table各行的累积高度、
		/// 列的累积宽度以及上下边距和左右边距计算
		/// </summary>
		[Browsable(false)]
		public Size2d? PaperSize
		{
			get { return _paperSize; }
			set
			{
				// SizeEqual may rewrite value to null for a zero size before it is stored. Because
				// of that, setting (0,0) when no size is set causes no invalidation.
				if(SizeEqual(_paperSize,ref value))
					return;
				_paperSize = value;
				Invalidate();
			}
		}
		[DisplayName("纸张方向")]
		[Description("指定页面是横放或者竖放;横放时高度应该短于宽度（要考虑边距）")]
		public bool IsLandscape
		{
			get { return _isLandscape; }
			set
			{
				if (_isLandscape == value)
					return;
				this._isLandscape = value;
				Invalidate();
			}
		}
		/// <summary>
		/// Compares within the geometric tolerance. Example: lhs null and value (0,0) gives value =
		/// null, so the result is true.
		/// </summary>
		private static bool SizeEqual(Size2d? lhs, ref Size2d? value)
		{
			if (value != null
				&& GeoMath.AreGeoEqual(value.Value.Width, 0)
				&& GeoMath.AreGeoEqual(value.Value.Height, 0))
				value = null;
			if (lhs == null && value == null) return true;
			if (lhs != null && value != null
				&& GeoMath.AreGeoEqual(lhs.Value.Width, value.Value.Width)
				&& GeoMath.AreGeoEqual(lhs.Value.Height, value.Value.Height))
				return true;
			return false;
		}
		/// <summary>
		/// 实际借用的纸张大小。它与PaperSize和IsLandscape有关
		/// </summary>
		/// <returns>用横放的纸张检查borrowPaper</returns>
		[Browsable(false)]
		public Size2d? ActualPaperSize
		{
			get
			{
				if (!_paperSize.HasValue)
					return null;
				var paperSize = _paperSize.Value;
				// Swaps the sides so that landscape gives width ≥ height and portrait gives width
				// ≤ height. Example: PaperSize (210,297) with IsLandscape true returns (297,210).
				if (IsLandscape && paperSize.Width < paperSize.Height || !IsLandscape && paperSize.Width > paperSize.Height)
				{
					paperSize = new Size2d(paperSize.Height, paperSize.Width);
				}
				return paperSize;
			}
		}
		#endregion

		#region Margin
		[DisplayName("左边距")]
		[Description("预设的左边距。实际左边距 = min{预设的左边距，实际借用的纸张宽度/4}")]
		public double LeftMargin
		{
			get
			{
				var paperSize = ActualPaperSize;
				if (paperSize == null)
					return _leftMargin;
				// The stored margin is capped at a quarter of the actual paper width. Example: a
				// margin of 80 on paper width 200 gives 50.
				return Math.Min(_leftMargin, paperSize.Value.Width / 4);
			}
			set { SetMargin(ref _leftMargin, value); }
		}
		private void SetMargin(ref double margin, double value)
		{
			// Negative input is stored as its absolute value. A change within the geometric
			// tolerance is ignored and does not invalidate.
			value = Math.Abs(value);
			if (GeoMath.AreGeoEqual(margin, value))
				return;
			margin = value;
			Invalidate();
		}
		/// <summary>
		/// 实际上边距 = min{预期上边距，页面高度/4}
		/// </summary>
		[DisplayName("上边距")]
		[Description("预设的上边距。实际左边距 = min{预设的上边距，实际借用的纸张高度/4}")]
		public double TopMargin
		{
			get
			{
				var paperSize = ActualPaperSize;
				if (paperSize == null)
					return _topMargin;
				return Math.Min(_topMargin, paperSize.Value.Height / 4);
			}
			set { SetMargin(ref _topMargin, value); }
		}
		/// <summary>
		/// 实际右边距 = min{预设的右边距，页面宽度/4}
		/// </summary>
		[DisplayName("右边距")]
		[Description("预设的右边距。实际左边距 = min{预设的右边距，实际借用的纸张宽度/4}")]
		public double RightMargin
		{
			get
			{
				var paperSize = ActualPaperSize;
				if (paperSize == null)
					return _rightMargin;
				return Math.Min(_rightMargin, paperSize.Value.Width / 4);
			}
			set { SetMargin(ref _rightMargin, value); }
		}
		/// <summary>
		/// 下边距 = min{预设的下边距，纸张高度/4}
		/// </summary>
		[DisplayName("下边距")]
		[Description("预设的下边距。实际左边距 = min{预设的下边距，实际借用的纸张高度/4}")]
		public double BottomMargin
		{
			get
			{
				var paperSize = ActualPaperSize;
				if (paperSize == null)
					return _bottomMargin;
				return Math.Min(_bottomMargin, paperSize.Value.Height / 4);
			}
			set { SetMargin(ref _bottomMargin, value); }
		}
		#endregion
		/// <summary>
		/// 可用的页面尺寸=纸张大小-上下边距-左右边距
		/// </summary>
		[Browsable(false)]
		public Size2d? PageSize
		{
			get
			{
				var paperSize = ActualPaperSize;
				if (paperSize == null)
					return null;
				var size = paperSize.Value;
				// Uses the capped margins, so for positive paper each side keeps at least half of
				// the paper dimension.
				return new Size2d(size.Width - LeftMargin - RightMargin, size.Height - TopMargin - BottomMargin);
			}
		}
		[DisplayName("表格适应页面的方式")]
		[Description("实际上页面上每页能显示的表格不超过一页，但表格的一页与用户纸张的大小可以不同")]
		public TablePageFit PageFit
		{
			get { return _fit; }
			set
			{
				if (_fit == value)
					return;
				this._fit = value;
				Invalidate();
			}
		}
		#region 分页逻辑
		/// <summary>
		/// 设置重新计算（属性改变、文档改变、页面大小改变），重绘,
		/// 但尽量避免影响属性浏览状态：PropertyChanged消息
		/// </summary>
		public void Invalidate()
		{
			// Clearing the list is what forces the next paging getter to rebuild.
			this._pageYs.Clear();
			this._tbl2PageScale = 1;
			OnPropertyChanged(null);
		}
		/// <summary>
		/// 将表格按照PaperFit的方式、纸张大小和页边距设置，打印在页面上时，使用的缩放比。换言之，页面
		/// 上的单元PageCell长度=表格上CellDef上相同单元CellDef长度/ PageFit缩放比
		/// 如果大写缩放比，页面上单元长度将大于CellDef长度；反之页面单元小于CellDef单元长度
		/// </summary>
		public double Table2PageScale
		{
			get
			{
				InitPaging();
				return _tbl2PageScale;
			}
		}
		/// <summary>
		/// 页Y坐标数组，任何两个相邻页坐标组成[y1,y2],分别在这个矩形顶部和底部裁切
		/// </summary>
		[Browsable(false)]
		public IList<double> PageYs
		{
			get
			{
				InitPaging();
				return _pageReadonlyYs;
			}
		}
		/// <summary>
		/// 总页数
		/// </summary>
		[Browsable(false)]
		public int PageCount
		{
			get
			{
				InitPaging();
				// Zero when the fit-width or actual-size path runs on a table whose Height is not
				// positive, because then only the first boundary is added.
				return _pageYs.Count - 1;
			}
		}

		/// <summary>
		/// 正在访问 ViewImp.View 的属性，是第ViewingPage页.
		/// 如果ViewingPage属性没有赋值,返回null;如果ViewingPage小于0，返回0
		/// 如果ViewingPage多于页数，则返回页数-1
		/// </summary>
		[Browsable(false)]
		public int? ViewingPage
		{
			get
			{
				if (_viewingPage == null) return null;
				int tb = _viewingPage.Value;
				tb = Math.Max(0, tb);
				// If PageCount is 0 this yields -1, which ViewingPageRect then rejects.
				tb = Math.Min(tb, PageCount - 1);
				return tb;
			}
			set { _viewingPage = value; }
		}
		/// <summary>
		/// ViewingPage页在table中对应的矩形。
		/// table上ViewingPageRect矩形打印在第ViewingPage页;如果ViewingPage为空，则返回null.
		/// </summary>
		[Browsable(false)]
		public Rect2d? ViewingPageRect
		{
			get
			{
				var page = this.ViewingPage;
				if (page == null)
					return null;
				var p = page.Value;
				if (p < 0)
					return null;
				var size = this.PageSize;
				if (size == null)
					return null;
				var ys = this.PageYs;
				if (p >= ys.Count - 1)
					return null;
				var top = ys[p];
				var bottom = ys[p + 1];
				// Converts the printable page size into table units by dividing by the scale.
				var tblPageSize = new Size2d(size.Value.Width / this.Table2PageScale, size.Value.Height / this.Table2PageScale);

				// Centres the page horizontally over the table. In FitWidth mode the page width in
				// table units equals the table width, so tblX is 0.
				var tblX = (this._table.Width - tblPageSize.Width) / 2;
				var rect = new Rect2d(tblX, top, tblX + tblPageSize.Width, bottom);
				// Page Ys are relative to the table, so the rectangle is moved into the table's
				// own position.
				rect.Offset(_table.TablePosition);
				return rect;
			}
		}
		/// <summary>
		/// ViewingPage页在页面上的对应矩形。页面上ViewingPageRect矩形用来输出ViewingPage页.
		/// 如果ViewingPage=null，返回null
		/// </summary>
		[Browsable(false)]
		public Rect2d? ViewingPaperRect
		{
			get
			{
				var tblRect = this.ViewingPageRect;
				if (tblRect == null)
					return null;
				var rect = tblRect.Value;
				var ratio = this.Table2PageScale;
				// Widens the rectangle by the margins converted to table units. Top goes up and
				// bottom goes down because Y decreases downward.
				var left = rect.Left - this.LeftMargin / ratio;
				var right = rect.Right + this.RightMargin / ratio;
				var top = rect.Top + this.TopMargin / ratio;
				var bottom = rect.Bottom - this.BottomMargin / ratio;
				return new Rect2d(left, top, right, bottom);
			}
		}
		/// <summary>
		/// 判断cell打印在page页的什么位置上：只包含了page页=完整包含page；只包含了page页bottom=包含page页
		/// 的原因是单元格顶部正好出现在页面的底部。
		/// </summary>
		/// <param name="cell">单元格</param>
		/// <param name="page">页码0:PageCount-1</param>
		/// <returns></returns>
		public CellInPage IsCellInPage(ICell cell, int page)
		{
			// A cell from another table or a page outside 0..PageCount-1 is simply reported as
			// OutPage.
			if (cell == null || cell.Table != Table || page < 0 || page >= PageCount)
				return CellInPage.OutPage;
			var yItv = cell.CellRect.YInterval;
			// Shifts the cell interval into table-relative Y so it matches PageYs.
			yItv.Offset(-Table.TablePosition.Y);
			var pageYs = PageYs;
			var pageTop = pageYs[page];
			var pageBottom = pageYs[page + 1];
			var pageYItv = new Interval(pageTop, pageBottom);
			Interval intersect = default(Interval);
			if (!pageYItv.Intersect(yItv, ref intersect))
				return CellInPage.OutPage;
			// InPage when the overlap is over 1/20 of the cell height or over 0.5 once scaled to
			// the page. Example: cell height 40 with overlap 3 exceeds 2, so the cell is InPage.
			if (intersect.Length > yItv.Length / 20 || intersect.Length * Table2PageScale > 0.5)
				//0.5 is a minimum print size
				return CellInPage.InPage;
			// An overlap too small to count still gives OnEdge when the cell's Max end sits on the
			// page interval's Min end.
			if (GeoMath.AreGeoEqual(yItv.Max, pageYItv.Min)) return CellInPage.OnEdge;
			return CellInPage.OutPage;
		}
		/// <summary>
		/// 根据当前的设置信息初始化分页
		/// </summary>
		private void InitPaging()
		{
			// Checked before the cache test, so even cached reads need the static value.
			if (TABLE_VIEW_LOGIC_PER_INCH == null)
			{
				throw new ShapeException("Please initialize TablePaging.TABLE_UNIT_PER_INCH first.\r\nYou should calculate this value as:"
					+ "\r\nDevice DPI * coordinate's LogicalUnitPerPixel");
			}
			//第一步：初始化缓存
			if (_pageYs.Count > 0)
				return;
			var size = this.PageSize;
			if (size == null)
			{
				// Without paper there is one page at scale 1 spanning the whole table height.
				_tbl2PageScale = 1;
				_pageYs.Add(0);
				_pageYs.Add(-_table.Height);
				return;
			}
			var sz = size.Value;
			//第二步：根据pageFit确定缩放比
			switch (_fit)
			{
				case TablePageFit.FitWidth:
					// Example: page width 180 and table width 360 give 0.5, so the table width
					// exactly fills the printable width.
					_tbl2PageScale = sz.Width / _table.Width;
					break;
				case TablePageFit.ActualSize:
					_tbl2PageScale = 25.4 / TABLE_VIEW_LOGIC_PER_INCH.Value;
					break;
				default:
					// Any other fit puts the whole table on one page. Example: page 180x250 and
					// table 360x250 give min(0.5,1) = 0.5, so the page spans 0 to -500.
					_tbl2PageScale = Math.Min(sz.Width / _table.Width, sz.Height / _table.Height);
					_pageYs.Add(0);
					_pageYs.Add(-sz.Height / _tbl2PageScale);
					return;
			}
			//第三步：初始化分页信息
			Dictionary<int, int> rowBreakCells = null;
			// Page height in table units. Example: height 250 at scale 0.5 gives 500.
			var pageTbl2PageScale = sz.Height / _tbl2PageScale;
			// A break may move up by at most an eighth of a page to land on a row boundary.
			var stickEps = pageTbl2PageScale / 8;
			double prevPageBottom = 0;
			_pageYs.Add(prevPageBottom);
			// Row Ys are negated so they ascend, because BinarySearch needs a sorted list.
			var posRowYs = new List<double>(_table.RowYs.Count);//将rowYs转换为正坐标
			for (int i = 0; i < _table.RowYs.Count; i++)
				posRowYs.Add(-_table.RowYs[i]);
			//遍历每一页的起始位置，从第二分页位置到表格高度
			for (double pos = pageTbl2PageScale; pos < _table.Height;
				pos += pageTbl2PageScale)
			{
				//首先查找是否与行对齐；否则在其前面找一个符合条件的对齐行
				int row = posRowYs.BinarySearch(pos);
				// The complement gives the index of the first row position greater than pos.
				if (row < 0)
					row = ~row;
				double? bestOffset = null;
				int? bestRow = null;
				// Walks back toward row 1 looking for boundaries within stickEps above pos and not
				// above the previous break.
				for (int r = row; r > 0; r--)
				{
					if (r > _table.RowCount)
						continue;
					var rowY = posRowYs[r];
					if (rowY <= pos && rowY >= pos - stickEps
						&& rowY >= prevPageBottom)	//在单元格1/8页的偏移=合适，且要在顶部下方
					{
						//row row-1...在空格分裂出的单元格增加的页数越少越好
						double rowOffset = (pos - rowY) + GetRowBreakCells(r, ref rowBreakCells) * stickEps;
						// Strict < keeps the first candidate on a tie, which is the one nearest
						// pos.
						if (bestOffset == null || rowOffset < bestOffset.Value)
						{
							bestRow = r;
							bestOffset = rowOffset;

						}
					}
				}
				// With no candidate the break stays at pos and may cut through a row.
				if (bestRow != null)
					pos = posRowYs[bestRow.Value];
				// Stored negated back into table Y. The loop steps the next break from this
				// adjusted position.
				_pageYs.Add(-pos);
				prevPageBottom = pos;
			}
			//当表格高度正好等于某页高度时，不要重复增加一页
			var llastPos = _pageYs[_pageYs.Count - 1];
			// Breaks are added only below the table height, so for a positive height one final
			// full page is appended. Example: height 1200 with 500 per page gives 0, -500, -1000,
			// -1500, which is 3 pages.
			if (Math.Abs(llastPos) < _table.Height)
				_pageYs.Add(llastPos - pageTbl2PageScale);
		}
		/// <summary>
		/// 为了确定更改row页码每页行数最少，使用此方法统计row行中需要跨多少页。
		/// </summary>
		/// <param name="row"></param>
		/// <param name="rowBreakCells"></param>
		/// <returns></returns>
		private int GetRowBreakCells(int row, ref Dictionary<int, int> rowBreakCells)
		{
			int tb;
			// Built once per InitPaging, because the caller passes a local that starts out null.
			if (rowBreakCells == null)
			{
				//初始化，统计每行多少跨页单元
				rowBreakCells = new Dictionary<int, int>();
				for (int r = 0; r < _table.RowCount; r++)
				{
					for (int c = 0; c < _table.ColumnCount; c++)
					{
						var cell = _table.GetCell(r, c);
						// Covered and empty cells are skipped, so only visible content counts as
						// being split.
						if (cell.Covered || cell.IsContentEmpty)
							continue;
						// A cell at row r spanning n rows contains the boundaries r+1..r+n-1.
						// Example: RowSpan 3 at row 2 increments rows 3 and 4.
						for (int cr = r + 1; cr < r + cell.RowSpan; cr++)
						{
							int count;
							rowBreakCells.TryGetValue(cr, out count);
							rowBreakCells[cr] = count + 1;
						}
					}
				}
			}
			// A row with no entry returns 0, since TryGetValue leaves tb at 0.
			rowBreakCells.TryGetValue(row, out tb);
			return tb;
		}
		#endregion
	}
}
