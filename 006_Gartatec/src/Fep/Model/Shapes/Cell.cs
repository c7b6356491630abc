/*
 * Models one cell of a table shape: its label, font, image, background, alignment, borders, and
 * how many rows and columns it spans. Each value sits in a ShapeValueSt field. Public setters skip
 * unchanged values, store through the matching protected Set* method, then raise PropertyChanged;
 * border pens instead ask the table for a delayed update. Changing a span reshapes neighbouring
 * cells through the Covered flag and drops the cached table-relative rectangle. FromXml and ToXml
 * round-trip every value, using the same defaults on both sides.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Model.Shapes
{

	public abstract class Cell : ICell, ITextShape
	{

	#region Properties, Ctors

		/// <summary>
		/// Gives the cell a default font owned by this cell; every other value keeps its field
		/// initializer.
		/// </summary>
		protected Cell()
		{ _font = new CellFont(this); }

		/// <summary>
		/// Copies the given font's values into a new CellFont owned by this cell, so the caller's
		/// font object is not shared; a null font yields the defaults. Alignment and background are
		/// stored through the Set* methods, so the constructor raises no PropertyChanged.
		/// </summary>
		public Cell(ModelFont font, uint background, CellHoriAlign horiAlign)
		{
			if (font != null)
				_font = new CellFont(this, font.Name, font.Size, font.Color, font.Style, font.Weight, font.Stretch);
			else
				_font = new CellFont(this);
			SetHoriAlign(horiAlign);
			SetBackground(background);
		}
		#region ICell Members

		public ITable Table { get { return Parent as ITable; } }

		#endregion

		#region ITextShape Members

		/// <summary>
		/// The setter stores through SetLabel, whose inner callback turns null into an empty
		/// string.
		/// </summary>
		public string Label
		{
			get { return _label.Value; }
			set
			{
				if (_label == value)
					return;
				SetLabel(value);
				OnPropertyChanged("Label");
			}
		}
		public bool IsLabelEditable { get { return true; } }
		/// <summary>
		/// True only when both the label and the image path are null, empty or whitespace.
		/// </summary>
		public bool IsContentEmpty { get { return string.IsNullOrWhiteSpace(Label) && string.IsNullOrWhiteSpace(ImageFile); } }
		public IShape ContextShape { get; set; } 
		#endregion

		public ModelFont Font { get { return _font; } }

		public bool WrapText
		{
			get { return _wrapText.Value; }
			set
			{
				if (_wrapText == value)
					return;
				SetWrapText(value);
				OnPropertyChanged("WrapText");
			}
		}

		/// <summary>
		/// Negative margins are clamped to 0 before the equality check, so setting -3 on a cell
		/// whose margin is already 0 changes nothing and raises no event.
		/// </summary>
		public double TextMargin
		{
			get { return _textMargin.Value; }
			set
			{
				value = Math.Max(0, value);
				if (_textMargin == value)
					return;
				SetTextMargin(value);
				OnPropertyChanged("TextMargin");
			}
		}

		/// <summary>
		/// Any change of path also drops the cached drawing object so it is rebuilt from the new
		/// path.
		/// </summary>
		public string ImageFile
		{
			get { return _imageFile; }
			set
			{
				if (_imageFile.Value == value)
					return;
				SetImageFile(value);
				var mdl = Model;
				// When the owning model has a modify command, the same cache reset is registered
				// as both of that change's callbacks. Whichever one the command runs later, the
				// cached object is discarded again.
				var cmd = mdl == null ? null : mdl.ModifyCommand;
				if (cmd != null)
				{
					cmd.AddChange(
						() => { _drawObj = null; },
						() => { _drawObj = null; });
				}
				_drawObj = null;
				OnPropertyChanged("ImageFile");
			}
		}

		public double ImageMargin
		{
			get { return _imageMargin.Value; }
			set
			{
				value = Math.Max(0, value);
				if (_imageMargin == value)
					return;
				SetImageMargin(value);
				OnPropertyChanged("ImageMargin");
			}
		}
		/// <summary>
		/// Opaque per-cell cache for whatever the renderer draws. This class only ever clears it:
		/// on an image change and on XML load.
		/// </summary>
		public object DrawObj { get { return _drawObj; } set { _drawObj = value; } }
		

		public CellImageFit ImageFit
		{
			get { return (CellImageFit)_imageFit; }
			set
			{
				if (_imageFit.Value == value)
					return;
				SetImageFit(value);
				OnPropertyChanged("ImageFit");
			}
		}
		public uint Background
		{
			get { return _background.Value; }
			set
			{
				if (_background == value)
					return;
				SetBackground(value);
				OnPropertyChanged("Background");
			}
		}

		/// <summary>
		/// The new row count is applied through SetSpans, together with the current column span.
		/// PropertyChanged is raised whether SetSpans clamped, rejected or applied the value.
		/// </summary>
		public int RowSpan
		{
			get { return _rowSpan.Value; }
			set
			{
				if (_rowSpan == value)
					return;
				SetSpans(this, value, ColumnSpan);
				OnPropertyChanged("RowSpan");
			}
		}

		/// <summary>
		/// 设置行列spans（占用数量）
		/// </summary>
		/// <param name="rowSpan"></param>
		/// <param name="colSpan"></param>
		/// <returns>成功否</returns>
		public bool SetSpans(int rowSpan, int colSpan)
		{
			// Returns false when the cell is covered and asked to span more than one row or
			// column, has no table, or cannot be located in its table.
			return SetSpans(this, rowSpan, colSpan);
		}

		/// <summary>
		/// 设置cell的行列spans
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="rowSpan"></param>
		/// <param name="colSpan"></param>
		private static bool SetSpans(Cell cell, int rowSpan, int colSpan)
		{
			// A covered cell may only be reset to 1x1; any larger request fails here.
			if (cell == null || (cell.Covered && (rowSpan != 1 || colSpan != 1)))
				return false;
			var tbl = cell.Table;
			if (tbl == null)
				return false;
			int r0, c0;
			if (!tbl.GetIndexes(cell, out r0, out c0))
				return false;
			// Spans are forced to at least 1 and cut at the table edge. For example, in a 5-row
			// table a cell at row 3 asking for 4 rows gets min(4, 5-3) = 2.
			rowSpan = Math.Max(1, rowSpan);
			colSpan = Math.Max(1, colSpan);
			rowSpan = Math.Min(rowSpan, tbl.RowCount - r0);
			colSpan = Math.Min(colSpan, tbl.ColumnCount - c0);
			// An unchanged span returns success without touching any neighbouring cell.
			if (rowSpan == cell.RowSpan && colSpan == cell.ColumnSpan)
				return true;

			// 最大span的size范围的索引
			int r1 = Math.Min(r0 + Math.Max(rowSpan, cell.RowSpan), tbl.RowCount);
			// r1 and c1 bound the union of the old and new span rectangles, so cells released by
			// shrinking are visited too. For example, a cell at (1,1) in a 4x4 table going from
			// 2x1 to 1x3 scans rows 1 to 2 and columns 1 to 3.
			int c1 = Math.Min(c0 + Math.Max(colSpan, cell.ColumnSpan), tbl.ColumnCount);

			// n and m are the exclusive ends of the new span; a grid position is covered only if
			// it lies inside them.
			int n = r0 + rowSpan;
			int m = c0 + colSpan;
			for (int r = r0; r < r1; r++)
				for (int c = c0; c < c1; c++)
				{
					var c2 = tbl.GetCell(r, c) as Cell;
					if (c2 == cell)
						continue;
					// A position outside the old span may still belong to another visible cell's
					// span. That cell is collapsed to 1x1 first, so it gives up the area this cell
					// is taking.
					if (r >= r0 + cell.RowSpan || c >= c0 + cell.ColumnSpan)
					{ // r，c在原来范围之外; 可能属于别的visible cell
						var c1k = tbl.GetVisibleCell(r, c) as Cell;
						if (c1k != cell && c1k != c2)
							SetSpans(c1k, 1, 1);
					}
					// Covered is set before the neighbour's own span is collapsed. Becoming
					// covered erases that cell's label and image, so content under a growing span
					// is lost. Positions in the scan but outside the new span become uncovered.
					c2.Covered = r < n && c < m;
					SetSpans(c2, 1, 1);
				}
			// The cell's own spans are written last, after every neighbour is adjusted; each span
			// setter also invalidates the cached rectangle.
			cell.SetRowSpan(rowSpan);
			cell.SetColSpan(colSpan);

			return true;
		}

		/// <summary>
		/// Mirrors RowSpan: the current row span is passed along, and the event is raised
		/// regardless of the outcome.
		/// </summary>
		public int ColumnSpan
		{
			get { return _colSpan.Value; }
			set
			{
				if (_colSpan == value)
					return;
				SetSpans(this, RowSpan, value);
				OnPropertyChanged("ColumnSpan");
			}
		}

		public CellHoriAlign HoriAlignment
		{
			get { return _horiAlign.Value; }
			set
			{
				if (_horiAlign == value)
					return;
				SetHoriAlign(value);
				OnPropertyChanged("HoriAlignment");
			}
		}

		public CellVertAlign VertAlignment
		{
			get { return _vertAlign.Value; }
			set
			{
				if (_vertAlign == value)
					return;
				SetVertAlign(value);
				OnPropertyChanged("VertAlignment");
			}
		}

		/// <summary>
		/// Only subclasses and SetSpans change this flag. Becoming covered clears Label and
		/// ImageFile through their public setters, which raises their change events and drops the
		/// image cache. No "Covered" event is raised.
		/// </summary>
		public bool Covered
		{
			get { return _covered.Value; }
			protected set
			{
				if (_covered == value)
					return;
				SetCovered(value);
				// 被覆盖时清空内容
				if (_covered.Value)
				{
					Label = string.Empty;
					ImageFile = string.Empty;
				}
			}
		}		

		/// <summary>
		/// The rectangle is computed lazily relative to the table origin and cached under a lock on
		/// this cell. Rect2d is a value type, so each call offsets a copy by the current
		/// TablePosition. Moving the table therefore needs no invalidation; changing the cell's
		/// span or parent does.
		/// </summary>
		public GeometryLib.Rect2d CellRect
		{
			get
			{
				lock (this)
				{
					if (!_rect.HasValue)
						_rect = CalcCellRect();
					var rect = _rect.Value;
					var tbl = Table;
					if (tbl != null)
						rect.Offset((GeometryLib.Vector2d)tbl.TablePosition);
					return rect;
				}
			}
		}

		/// <summary>
		/// 本位置位置一块和tbl的起点有位移; 当此cell的X,y发生变化时调用
		/// </summary>
		/// <returns>表格范围是否发生改变了; 用于判断是否要更新</returns>
		public bool InvalidRect()
		{
			// Returns true only when a cached rectangle was actually discarded.
			lock (this)
			{
				if (!_rect.HasValue)
					return false;
				_rect = null;
				return true;
			}
		}

		/// <summary>
		/// Reads the table's boundary arrays: the left and top edges sit at index c and r, the
		/// right and bottom edges at c + ColumnSpan and r + RowSpan. For example, with ColXs {0,
		/// 50, 120, 200}, column 1 and a span of 2 give x from 50 to 200. An empty rectangle is
		/// returned when there is no table or the cell cannot be found.
		/// </summary>
		private GeometryLib.Rect2d CalcCellRect()
		{
			var tbl = Table;
			if (tbl == null) // 必须保护住
				return new GeometryLib.Rect2d();
			int r, c;
			if (!tbl.GetIndexes(this, out r, out c))
				return new GeometryLib.Rect2d();
			var pos = new GeometryLib.Point2d(tbl.ColXs[c], tbl.RowYs[r]);
			var epos = new GeometryLib.Point2d(tbl.ColXs[c + ColumnSpan], tbl.RowYs[r + RowSpan]);
			return new GeometryLib.Rect2d(pos, epos);
		}

		/// <summary>
		/// Only works inside a concrete Table and returns -1 otherwise. The table refreshes its
		/// indexes first, then the value last stored through the internal setter is returned.
		/// </summary>
		public int CellIndex
		{
			get
			{
				var tbl = Table as Table;
				if (tbl == null)
					return -1;
				tbl.UpdateCellIndexes();
				return _cellIndex;
			}
			internal set { _cellIndex = value; }
		}
		#endregion

		#region Table stuff

		/// <summary>
		/// Border pens notify through a delayed table update instead of PropertyChanged. The same
		/// pattern repeats for the top, right and bottom pens.
		/// </summary>
		public TablePen LeftPen
		{
			get { return _leftPen; }
			set
			{
				if (value == _leftPen.Value)
					return;
				SetLeftPen(value);
				UpdateTableDelay();
			}
		}

		private void UpdateTableDelay()
		{
			var tbl = Table;
			if (tbl != null)
				((IDelayUpdate)tbl).Update(true);
		}

		public TablePen TopPen
		{
			get { return _topPen; }
			set
			{
				if (value == _topPen.Value)
					return;
				SetTopPen(value);
				UpdateTableDelay();
			}
		}

		public TablePen RightPen
		{
			get { return _rightPen; }
			set
			{
				if (value == _rightPen.Value)
					return;
				SetRightPen(value);
				UpdateTableDelay();
			}
		}

		public TablePen BottomPen
		{
			get { return _bottomPen; }
			set
			{
				if (value == _bottomPen.Value)
					return;
				SetBottomPen(value);
				UpdateTableDelay();
			}
		}

		/// <summary>
		/// Returns null for CellBorder.None or any value that is not one of the four sides.
		/// </summary>
		public TablePen GetPen(CellBorder border)
		{
			switch (border)
			{
				case CellBorder.Left:
					return LeftPen;
				case CellBorder.Top:
					return TopPen;
				case CellBorder.Right:
					return RightPen;
				case CellBorder.Bottom:
					return BottomPen;
				default:
					return null;
			}
		}

		/// <summary>
		/// Values other than the four sides are ignored.
		/// </summary>
		public void SetPen(CellBorder border, TablePen pen)
		{
			switch (border)
			{
				case CellBorder.Left:
					LeftPen = pen;
					break;
				case CellBorder.Top:
					TopPen = pen;
					break;
				case CellBorder.Right:
					RightPen = pen;
					break;
				case CellBorder.Bottom:
					BottomPen = pen;
					break;
			}
		}

		/// <summary>
		/// Collects the distinct visible cells touching one border of this cell. It scans the strip
		/// of grid positions just outside that border, as long as the cell's row or column extent.
		/// For example, a cell at (2,3) with RowSpan 2 scans rows 2 to 3 of column 2 for its left
		/// border.
		/// </summary>
		public IList<ICell> GetVisibleNeighbors(CellBorder border)
		{
			if (border == CellBorder.None)
				return _emptyNeighbor;
			var tbl = Table;
			if (tbl == null)
				return _emptyNeighbor;
			int r0, c0;
			tbl.GetIndexes(this, out r0, out c0);
			int r1 = -1;
			int r2 = -1;
			int c1 = -1;
			int c2 = -1;
			switch (border)
			{
				case CellBorder.Left:
					r1 = r0;
					r2 = r0 + RowSpan - 1;
					c1 = c2 = c0 - 1;
					break;
				case CellBorder.Right:
					r1 = r0;
					r2 = r0 + RowSpan - 1;
					c1 = c2 = c0 + ColumnSpan;
					break;
				case CellBorder.Top:
					c1 = c0;
					c2 = c0 + ColumnSpan - 1;
					r1 = r2 = r0 - 1;
					break;
				case CellBorder.Bottom:
					c1 = c0;
					c2 = c0 + ColumnSpan - 1;
					r1 = r2 = r0 + RowSpan;
					break;
				default:
					return _emptyNeighbor;
			}
			// A cell on the top row or the left column has no neighbour on that side, so the
			// shared empty array is returned.
			if (r1 < 0 || c1 < 0)
				return _emptyNeighbor;
			// A merged neighbour can occupy several scanned positions. The dictionary acts as a
			// set to add it once, while the list keeps scan order.
			var dctCell = new Dictionary<ICell, object>();
			var lstCell = new List<ICell>();
			for (int r = r1; r <= r2; r++)
				for (int c = c1; c <= c2; c++)
				{
					var cell = tbl.GetVisibleCell(r, c);
					if (cell == null)
						continue;
					if (dctCell.ContainsKey(cell))
						continue;
					dctCell[cell] = null;
					lstCell.Add(cell);
				}
			return lstCell;
		}
		#endregion

		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		#region IShape Members

		public virtual ShapeType ShapeType { get { return ShapeType.Cell; } }
		public GeoType GeoType { get { return GeoType.PointAndText; } }

		/// <summary>
		/// Returns false without entering when the enumerator skips this cell. OnLeave runs in
		/// finally, so it pairs with OnEnter even when EnumrateShape throws or returns true. The
		/// result is true exactly when EnumrateShape returns true.
		/// </summary>
		public virtual bool Traverse(IShapeEnumerator se)
		{
			if (se.Skip(this))
				return false;
			se.OnEnter(this, typeof(IArrowBorder));
			try
			{
				if (se.EnumrateShape(this))
					return true;
			}
			finally { se.OnLeave(this, typeof(IArrowBorder)); }
			return false;
		}

		/// <summary>
		/// Changing the parent discards the cached rectangle, because the cell's grid position
		/// comes from its table.
		/// </summary>
		public IShape Parent
		{
			get { return Shape.GetParent(ref _parent); }
			set
			{
				if (_parent == value)
					return;
				Shape.SetParent(this, ref _parent, value);
				InvalidRect(); // 这个情况下应该肯定是发生变化了，不用管返回值
			}
		}

		public IModel Model { get { return Shape.GetModel(this); } }
		public bool EverInModel { get { return _everInModel; } set { _everInModel = value; } }
		#endregion

		#region IXmlable Members
		/// <summary>
		/// A font that remembers its owning shape, so each stored value is set through that shape's
		/// ShapeValueSt machinery. Cell.ToXml writes it only when IsAllDefault is false.
		/// </summary>
		[Xmlable.Xmlable("CellFont", IsUnique = true, OnlyRefByOwner = true)]
		protected class CellFont : ModelFont
		{
			protected CellFont()
			{ }
			public CellFont(IShape shape)
			{
				_shape = shape;
			}
			public CellFont(IShape shape, string name, double size, uint color)
			{
				_shape = shape;
				Name = name;
				Size = size;
				Color = color;
			}
			public CellFont(IShape shape, string name, double size, uint color, string style, string weight, string stretch)
				: this(shape, name, size, color)
			{
				Style = style;
				Weight = weight;
				Stretch = stretch;
			}
			/// <summary>
			/// FromXml calls this after loading so a deserialized font points at the cell that now
			/// owns it.
			/// </summary>
			public void SetOwnerShape(IShape shape)
			{
				_shape = shape;
			}
			private const string _defCellName = "Verdana";
			private const double _defCellSize = 12;
			private const string _defCellStyle = "Normal";
			private const string _defCellWeight = "Normal";
			private const string _defCellStretch = "Normal";
			private const uint _defCellColor = 0xFF000000;
			/// <summary>
			/// True only when all six values equal the constants below; Cell.ToXml relies on this
			/// to skip the font element.
			/// </summary>
			public bool IsAllDefault
			{
				get
				{
					return (string)_fontName == _defCellName
						&& (double)_fontSize == _defCellSize
						&& (string)_fontStyle == _defCellStyle
						&& (string)_fontWeight == _defCellWeight
						&& (string)_fontStretch == _defCellStretch
						&& (uint)_fontColor == _defCellColor;
				}
			}
			#region IXmlable members
			public override void FromXml(XmlElement xmlEle, Xmlable.IXmlContext cnt)
			{
				// Missing attributes fall back to the same constants that IsAllDefault and ToXml
				// use, so a default font survives a round trip unchanged.
				_fontName.SetValue(_shape, XmlToolkit.GetAttribute(xmlEle, "name", _defCellName), false);
				_fontSize.SetValue(_shape, xmlEle.GetDoubleAttribute("size", _defCellSize), false);
				_fontStyle.SetValue(_shape, XmlToolkit.GetAttribute(xmlEle, "style", _defCellStyle), false);
				_fontWeight.SetValue(_shape, XmlToolkit.GetAttribute(xmlEle, "weight", _defCellWeight), false);
				_fontStretch.SetValue(_shape, XmlToolkit.GetAttribute(xmlEle, "stretch", _defCellStretch), false);
				_fontColor.SetValue(_shape, xmlEle.GetUInt32Attribute("color", _defCellColor), false);
				// A null property name signals that all properties may have changed.
				OnPropertyChanged(null);
			}
			public override void ToXml(XmlElement xmlEle, Xmlable.IXmlContext cnt)
			{
				XmlToolkit.SetAttribute(xmlEle, "name", (string)_fontName, _defCellName);
				xmlEle.SetAttribute("size", (double)_fontSize, _defCellSize);
				XmlToolkit.SetAttribute(xmlEle, "style", (string)_fontStyle, _defCellStyle);
				XmlToolkit.SetAttribute(xmlEle, "weight", (string)_fontWeight, _defCellWeight);
				XmlToolkit.SetAttribute(xmlEle, "stretch", (string)_fontStretch, _defCellStretch);
				xmlEle.SetAttribute("color", (uint)_fontColor, _defCellColor);
			}
			#endregion IXmlable members
		}
		/// <summary>
		/// 从xml构造、读取，并且解压字符串路径
		/// </summary>
		/// <param name="xmlEle"></param>
		public virtual void FromXml(XmlElement xmlEle, Xmlable.IXmlContext cnt)
		{
			// Values are restored through the Set* methods, not the public setters. No
			// PropertyChanged is raised and SetSpans is not run, so spans and covered flags come
			// back exactly as stored.
			SetLabel(XmlToolkit.GetAttribute(xmlEle, "label"));
			// A font element that is missing or not a CellFont yields a fresh default font; a
			// loaded one is re-owned by this cell.
			_font = xmlEle.FromChildElement(cnt, "font") as CellFont;
			if (_font == null)
				_font = new CellFont(this);
			else
				_font.SetOwnerShape(this);

			SetWrapText(xmlEle.GetBoolAttribute("wrapText", false));
			SetTextMargin(xmlEle.GetDoubleAttribute("textMargin", 1));
			SetImageFile(xmlEle.GetUnzippedPathFromAttribute(cnt, "imgFile", Shape.XmlUnzipImageResolver));
			// Any drawing object built for a previous image is discarded.
			_drawObj = null;
			SetImageMargin(xmlEle.GetDoubleAttribute("imageMargin", 0));
			SetImageFit(xmlEle.GetEnumAttribute("imageFit", CellImageFit.Fit));

			// These defaults match the field initializers and the defaults passed in ToXml; change
			// them together.
			SetBackground(xmlEle.GetUInt32Attribute("background", 0xFFFFFFFF));

			SetRowSpan(xmlEle.GetInt32Attribute("rowSpan", 1));
			SetColSpan(xmlEle.GetInt32Attribute("colSpan", 1));
			SetHoriAlign(xmlEle.GetEnumAttribute<CellHoriAlign>("horiAlign", CellHoriAlign.Center));
			SetVertAlign(xmlEle.GetEnumAttribute<CellVertAlign>("vertAlign", CellVertAlign.Center));
			SetCovered(xmlEle.GetBoolAttribute("covered", false));

			SetLeftPen(xmlEle.FromChildElement(cnt, "leftPen") as TablePen);
			SetTopPen(xmlEle.FromChildElement(cnt, "topPen") as TablePen);
			SetRightPen(xmlEle.FromChildElement(cnt, "rightPen") as TablePen);
			SetBottomPen(xmlEle.FromChildElement(cnt, "bottomPen") as TablePen);
		}

		/// <summary>
		/// 写入xml，并且压缩字符串路径
		/// </summary>
		/// <param name="xmlEle"></param>
		public virtual void ToXml(XmlElement xmlEle, Xmlable.IXmlContext cnt)
		{
			// Each value is passed with its default, matching the fallbacks in FromXml; the font
			// element is written only when it differs from the defaults.
			XmlToolkit.SetAttribute(xmlEle, "label", _label.Value);
			if (!_font.IsAllDefault)
				xmlEle.ToChildElement(cnt, "font", _font);
			xmlEle.SetAttribute("wrapText", _wrapText, false);
			xmlEle.SetAttribute("textMargin", _textMargin, 1);
			xmlEle.SetReferencedFileAttribute(cnt, "imgFile", _imageFile, "CellImages", string.Empty, Xmlable.RefFileType.Image);
			xmlEle.SetAttribute("imageMargin", _imageMargin, 0);
			xmlEle.SetEnumAttribute("imageFit", _imageFit, CellImageFit.Fit);
			xmlEle.SetAttribute("background", _background, 0xFFFFFFFF);

			xmlEle.SetAttribute("rowSpan", _rowSpan, 1);
			xmlEle.SetAttribute("colSpan", _colSpan, 1);
			xmlEle.SetEnumAttribute<CellHoriAlign>("horiAlign", _horiAlign.Value, CellHoriAlign.Center);
			xmlEle.SetEnumAttribute("vertAlign", _vertAlign.Value, CellVertAlign.Center);
			xmlEle.SetAttribute("covered", _covered, false);

			xmlEle.ToChildElementLazy(cnt, "leftPen", _leftPen.Value);
			xmlEle.ToChildElementLazy(cnt, "topPen", _topPen.Value);
			xmlEle.ToChildElementLazy(cnt, "rightPen", _rightPen.Value);
			xmlEle.ToChildElementLazy(cnt, "bottomPen", _bottomPen.Value);
		}
		#region Shape Update Stuff
		/// <summary>
		/// Every property has three store paths. SetX(value) passes true for logOwnerWarning,
		/// SetX(value, flag) calls SetValue, and SetXLazy calls SetLazyValue. All three hand over
		/// the _ValueInner callback that performs the actual store.
		/// </summary>
		protected void SetLabel(string value)
		{ SetLabel(value, true); }
		protected void SetLabel(string value, bool logOwnerWarning)
		{ _label.SetValue(this, SetLabel_ValueInner, value, logOwnerWarning); }
		protected void SetLabelLazy(string value, bool logOwnerWarning)
		{ _label.SetLazyValue(this, SetLabel_ValueInner, value, logOwnerWarning); }
		private void SetLabel_ValueInner(string value)
		{
			value = value == null ? string.Empty : value;
			_label.SetValueInner(value);
		}
		protected void SetWrapText(bool value)
		{ SetWrapText(value, true); }
		protected void SetWrapText(bool value, bool logOwnerWarning)
		{ _wrapText.SetValue(this, SetWrapText_ValueInner, value, logOwnerWarning); }
		protected void SetWrapTextLazy(bool value, bool logOwnerWarning)
		{ _wrapText.SetLazyValue(this, SetWrapText_ValueInner, value, logOwnerWarning); }
		private void SetWrapText_ValueInner(bool value)
		{
			_wrapText.SetValueInner(value);
		}
		protected void SetTextMargin(double value)
		{ SetTextMargin(value, true); }
		protected void SetTextMargin(double value, bool logOwnerWarning)
		{ _textMargin.SetValue(this, SetTextMargin_ValueInner, value, logOwnerWarning); }
		protected void SetTextMarginLazy(double value, bool logOwnerWarning)
		{ _textMargin.SetLazyValue(this, SetTextMargin_ValueInner, value, logOwnerWarning); }
		private void SetTextMargin_ValueInner(double value)
		{
			_textMargin.SetValueInner(value);
		}
		protected void SetImageFile(string value)
		{ SetImageFile(value, true); }
		protected void SetImageFile(string value, bool logOwnerWarning)
		{ _imageFile.SetValue(this, SetImageFile_ValueInner, value, logOwnerWarning); }
		protected void SetImageFileLazy(string value, bool logOwnerWarning)
		{ _imageFile.SetLazyValue(this, SetImageFile_ValueInner, value, logOwnerWarning); }
		private void SetImageFile_ValueInner(string value)
		{
			_imageFile.SetValueInner(value);
		}
		protected void SetImageMargin(double value)
		{ SetImageMargin(value, true); }
		protected void SetImageMargin(double value, bool logOwnerWarning)
		{ _imageMargin.SetValue(this, SetImageMargin_ValueInner, value, logOwnerWarning); }
		protected void SetImageMarginLazy(double value, bool logOwnerWarning)
		{ _imageMargin.SetLazyValue(this, SetImageMargin_ValueInner, value, logOwnerWarning); }
		private void SetImageMargin_ValueInner(double value)
		{
			_imageMargin.SetValueInner(value);
		}
		protected void SetImageFit(CellImageFit value)
		{ SetImageFit(value, true); }
		protected void SetImageFit(CellImageFit value, bool logOwnerWarning)
		{ _imageFit.SetValue(this, SetImageFit_ValueInner, value, logOwnerWarning); }
		protected void SetImageFitLazy(CellImageFit value, bool logOwnerWarning)
		{ _imageFit.SetLazyValue(this, SetImageFit_ValueInner, value, logOwnerWarning); }
		private void SetImageFit_ValueInner(CellImageFit value)
		{
			_imageFit.SetValueInner(value);
		}
		protected void SetBackground(uint value)
		{ SetBackground(value, true); }
		protected void SetBackground(uint value, bool logOwnerWarning)
		{ _background.SetValue(this, SetBackground_ValueInner, value, logOwnerWarning); }
		protected void SetBackgroundLazy(uint value, bool logOwnerWarning)
		{ _background.SetLazyValue(this, SetBackground_ValueInner, value, logOwnerWarning); }
		private void SetBackground_ValueInner(uint value)
		{
			_background.SetValueInner(value);
		}
		protected void SetRowSpan(int value)
		{ SetRowSpan(value, true); }
		protected void SetRowSpan(int value, bool logOwnerWarning)
		{ _rowSpan.SetValue(this, SetRowSpan_ValueInner, value, logOwnerWarning); }
		protected void SetRowSpanLazy(int value, bool logOwnerWarning)
		{ _rowSpan.SetLazyValue(this, SetRowSpan_ValueInner, value, logOwnerWarning); }
		/// <summary>
		/// Span stores also invalidate the cached rectangle, because its far edges depend on the
		/// span.
		/// </summary>
		private void SetRowSpan_ValueInner(int value)
		{ _rowSpan.SetValueInner(value); InvalidRect(); }
		protected void SetColSpan(int value)
		{ SetColSpan(value, true); }
		protected void SetColSpan(int value, bool logOwnerWarning)
		{ _colSpan.SetValue(this, SetColSpan_ValueInner, value, logOwnerWarning); }
		protected void SetColSpanLazy(int value, bool logOwnerWarning)
		{ _colSpan.SetLazyValue(this, SetColSpan_ValueInner, value, logOwnerWarning); }
		private void SetColSpan_ValueInner(int value)
		{ _colSpan.SetValueInner(value); InvalidRect(); }
		protected void SetHoriAlign(CellHoriAlign value)
		{ SetHoriAlign(value, true); }
		protected void SetHoriAlign(CellHoriAlign value, bool logOwnerWarning)
		{ _horiAlign.SetValue(this, SetHoriAlign_ValueInner, value, logOwnerWarning); }
		protected void SetHoriAlignLazy(CellHoriAlign value, bool logOwnerWarning)
		{ _horiAlign.SetLazyValue(this, SetHoriAlign_ValueInner, value, logOwnerWarning); }
		private void SetHoriAlign_ValueInner(CellHoriAlign value)
		{
			_horiAlign.SetValueInner(value);
		}
		protected void SetVertAlign(CellVertAlign value)
		{ SetVertAlign(value, true); }
		protected void SetVertAlign(CellVertAlign value, bool logOwnerWarning)
		{ _vertAlign.SetValue(this, SetVertAlign_ValueInner, value, logOwnerWarning); }
		protected void SetVertAlignLazy(CellVertAlign value, bool logOwnerWarning)
		{ _vertAlign.SetLazyValue(this, SetVertAlign_ValueInner, value, logOwnerWarning); }
		private void SetVertAlign_ValueInner(CellVertAlign value)
		{
			_vertAlign.SetValueInner(value);
		}
		protected void SetCovered(bool value)
		{ SetCovered(value, true); }
		protected void SetCovered(bool value, bool logOwnerWarning)
		{ _covered.SetValue(this, SetCovered_ValueInner, value, logOwnerWarning); }
		protected void SetCoveredLazy(bool value, bool logOwnerWarning)
		{ _covered.SetLazyValue(this, SetCovered_ValueInner, value, logOwnerWarning); }
		private void SetCovered_ValueInner(bool value)
		{
			_covered.SetValueInner(value);
		}
		protected void SetLeftPen(TablePen value)
		{ SetLeftPen(value, true); }
		protected void SetLeftPen(TablePen value, bool logOwnerWarning)
		{ _leftPen.SetValue(this, SetLeftPen_ValueInner, value, logOwnerWarning); }
		protected void SetLeftPenLazy(TablePen value, bool logOwnerWarning)
		{ _leftPen.SetLazyValue(this, SetLeftPen_ValueInner, value, logOwnerWarning); }
		private void SetLeftPen_ValueInner(TablePen value)
		{
			_leftPen.SetValueInner(value);
		}
		protected void SetTopPen(TablePen value)
		{ SetTopPen(value, true); }
		protected void SetTopPen(TablePen value, bool logOwnerWarning)
		{ _topPen.SetValue(this, SetTopPen_ValueInner, value, logOwnerWarning); }
		protected void SetTopPenLazy(TablePen value, bool logOwnerWarning)
		{ _topPen.SetLazyValue(this, SetTopPen_ValueInner, value, logOwnerWarning); }
		private void SetTopPen_ValueInner(TablePen value)
		{
			_topPen.SetValueInner(value);
		}
		protected void SetRightPen(TablePen value)
		{ SetRightPen(value, true); }
		protected void SetRightPen(TablePen value, bool logOwnerWarning)
		{ _rightPen.SetValue(this, SetRightPen_ValueInner, value, logOwnerWarning); }
		protected void SetRightPenLazy(TablePen value, bool logOwnerWarning)
		{ _rightPen.SetLazyValue(this, SetRightPen_ValueInner, value, logOwnerWarning); }
		private void SetRightPen_ValueInner(TablePen value)
		{
			_rightPen.SetValueInner(value);
		}
		protected void SetBottomPen(TablePen value)
		{ SetBottomPen(value, true); }
		protected void SetBottomPen(TablePen value, bool logOwnerWarning)
		{ _bottomPen.SetValue(this, SetBottomPen_ValueInner, value, logOwnerWarning); }
		protected void SetBottomPenLazy(TablePen value, bool logOwnerWarning)
		{ _bottomPen.SetLazyValue(this, SetBottomPen_ValueInner, value, logOwnerWarning); }
		private void SetBottomPen_ValueInner(TablePen value)
		{
			_bottomPen.SetValueInner(value);
		}
		#endregion Shape Update Stuff
		#endregion

		#region Fields

		/// <summary>
		/// Shared zero-length result of GetVisibleNeighbors, returned instead of allocating an
		/// empty list.
		/// </summary>
		private static readonly ICell[] _emptyNeighbor = new ICell[0];
		private CellFont _font;
		private ShapeValueSt<string> _label = new ShapeValueSt<string>(string.Empty);
		private ShapeValueSt<bool> _wrapText = new ShapeValueSt<bool>(false);
		private ShapeValueSt<double> _textMargin = new ShapeValueSt<double>(1);
		/// <summary>
		/// _imageFile and _imageFit have no initializer and start from their default struct value.
		/// </summary>
		private ShapeValueSt<string> _imageFile;
		private ShapeValueSt<double> _imageMargin = new ShapeValueSt<double>(0);
		private ShapeValueSt<CellImageFit> _imageFit;
		private ShapeValueSt<uint> _background = new ShapeValueSt<uint>(0xFFFFFFFF);
		private ShapeValueSt<int> _rowSpan = new ShapeValueSt<int>(1);
		private ShapeValueSt<int> _colSpan = new ShapeValueSt<int>(1);
		private ShapeValueSt<CellHoriAlign> _horiAlign = new ShapeValueSt<CellHoriAlign>(CellHoriAlign.Center);
		private ShapeValueSt<CellVertAlign> _vertAlign = new ShapeValueSt<CellVertAlign>(CellVertAlign.Center);
		private ShapeValueSt<bool> _covered = new ShapeValueSt<bool>(false);
		/// <summary>
		/// table里面（包括隐藏）的单元序号，包括span。
		/// </summary>
		private int _cellIndex = -1;
		private object _drawObj;
		/// <summary>
		/// Cached rectangle relative to the table origin; null means it must be recomputed on the
		/// next CellRect read.
		/// </summary>
		private GeometryLib.Rect2d? _rect;

		private ShapeValueSt<TablePen> _leftPen = new ShapeValueSt<TablePen>(null);
		private ShapeValueSt<TablePen> _topPen = new ShapeValueSt<TablePen>(null);
		private ShapeValueSt<TablePen> _rightPen = new ShapeValueSt<TablePen>(null);
		private ShapeValueSt<TablePen> _bottomPen = new ShapeValueSt<TablePen>(null);

		/// <summary>
		/// Read and written only through the Shape.GetParent and Shape.SetParent helpers.
		/// </summary>
		private IShape _parent;
		private bool _everInModel = false;
		#endregion
	}
}
