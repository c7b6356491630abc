/*
 * Holds a printable document: a tree of pages under a bordered stack, plus tables of fonts, pens
 * and colors, per-culture string tables and user-facing print options, all read from and written
 * to XML. Loading first expands macro definitions in the raw XML, then deserializes through a
 * formatter that maps short tag aliases onto the Print types. Layout sizes the document from the
 * print view and settles the margins and the four border strips. It then lays out the pages, can
 * merge runs of mergeable pages, and splits pages taller than the printable area, giving each page
 * its own copy of the borders. Options and localized strings decide whether titles and footers
 * show, and ApplyPrintSetting passes them to a print setting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Threading;
using Gartatec.Collections;
using Gartatec.Revertible;
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.Print
{
	[Xmlable("PrintDocument", IsUnique = true, OnlyRefByOwner = false)]
	public class PrintDocument : PrintBorderStack, IXmlZipable
	{
		/// <summary>
		/// Culture name under which culture-independent strings are stored. GetString falls back to
		/// it after a culture and all its parents fail, and CurrentCultureName treats it, in any
		/// case, like an empty name and selects the invariant culture.
		/// </summary>
		public static readonly string NeutralName = "Default";

		/// <summary>
		/// Creates the template engine and the option indexer bound to this instance; the font,
		/// pen, color, localization and option collections come from the field initializers.
		/// </summary>
		protected PrintDocument()
		{
			_templateEngine = new TemplateEngine(this);
			_docOptions = new DocOptions(this);
		}

		/// <summary>
		/// Used by Clone. The font, pen and color dictionaries, the default font, the sub-contents
		/// and the template engine are shared by reference with rhs, so changes to those tables
		/// through either document are seen by both. Localization tables and options are not
		/// copied, so the copy starts with the empty collections from its field initializers.
		/// </summary>
		protected PrintDocument(PrintDocument rhs, bool withChildren) :
			base(rhs, withChildren)
		{
			RequiredCoreVersion = rhs.RequiredCoreVersion;
			Purpose = rhs.Purpose;
			_templateEngine = rhs._templateEngine;	// Never Clone TemplateEngine
			_fonts = rhs._fonts;
			_pens = rhs._pens;
			_colors = rhs._colors;
			_defaultFont = rhs._defaultFont;
			_subContents = rhs._subContents;
		}

		#region Properties

		public string RequiredCoreVersion { get; set; }

		public string Purpose { get; set; }

		#endregion

		#region Override Standard Functions

		/// <summary>
		/// withChildren is passed on to the base copy; MergePages calls this with false to get an
		/// empty document that shares this one's style tables.
		/// </summary>
		public override PrintObj Clone(bool withChildren)
		{
			return new PrintDocument(this, withChildren);
		}

		/// <summary>
		/// Set to true on the temporary document that MergePages assembles.
		/// </summary>
		internal bool IsMergingPages { get; set; }

		#endregion

		#region XmlZip Stuff

		/// <summary>
		/// Load sets this to the system temp path before deserializing.
		/// </summary>
		public string XmlZipBaseFolder
		{
			get { return _xmlZipBaseFolder; }
			set { _xmlZipBaseFolder = value; }
		}

		/// <summary>
		/// Setting null throws ArgumentNullException; every accepted value raises
		/// SubContentsChanged, even when it is the instance already held.
		/// </summary>
		public IXmlZipSubContents SubContents
		{
			get { return _subContents; }
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				_subContents = value;
				OnSubContentsChanged();
			}
		}

		/// <summary>
		/// Handlers are kept by an event manager rather than a delegate field; OnSubContentsChanged
		/// delivers through it with this document as sender.
		/// </summary>
		public event EventHandler SubContentsChanged
		{
			add { _SubContentsChangedMgr.AddHandler(value); }
			remove { _SubContentsChangedMgr.RemoveHandler(value); }
		}

		protected void OnSubContentsChanged()
		{
			_SubContentsChangedMgr.DeliverEvent(this, EventArgs.Empty);
		}

		#endregion

		#region Paper

		/// <summary>
		/// Paper size is the size of the document's bounding rectangle; Layout replaces that
		/// rectangle with the print view's paper size.
		/// </summary>
		public double PaperWidth
		{
			get { return BoundingRect.Width; }
			set { BoundingRect.SetWidth(value); }
		}

		public double PaperHeight
		{
			get { return BoundingRect.Height; }
			set { BoundingRect.SetHeight(value); }
		}

		/// <summary>
		/// Null means no preference; ApplyPrintSetting copies it into the print setting only when
		/// the setting has none of its own.
		/// </summary>
		public bool? PreferLandscape { get; set; }

		public PrintPapeSize? PreferPageSize { get; set; }

        /// <summary>
        /// Write-only: multiplies the size of every named font and the default font by the parsed
        /// factor. Parsing uses the invariant culture, so "1.5" turns 10 into 15 regardless of
        /// locale. Text that does not parse leaves all sizes unchanged. The factor applies to the
        /// current sizes, so setting "2" twice quadruples them.
        /// </summary>
        public string FontScale
        {
            set
            {
                double sc = 0.0;
                if (!double.TryParse(value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowLeadingWhite | NumberStyles.AllowExponent | NumberStyles.AllowTrailingWhite, NumberFormatInfo.InvariantInfo, out sc))
                    return;
                foreach (PrintFont font in _fonts.Values)
                    font.Size *= sc;
                if (_defaultFont != null)
                    _defaultFont.Size *= sc;
            }
        }

		#endregion

		#region Fonts

		/// <summary>
		/// Keys are trimmed, lower-cased ids, as stored by FromXml; GetFont looks up with the same
		/// normalization.
		/// </summary>
		protected IDictionary<string, PrintFont> Fonts
		{
			get { return _fonts; }
		}

		/// <summary>
		/// Lookup ignores surrounding whitespace and case: " Title " and "TITLE" both find the key
		/// "title". Returns null for a null or empty id and for an unknown one.
		/// </summary>
		public PrintFont GetFont(string id)
		{
			if (string.IsNullOrEmpty(id))
				return null;
			PrintFont font;
            _fonts.TryGetValue(id.Trim().ToLower(), out font);
			return font;
		}

		#endregion

		#region Pens

		protected IDictionary<string, PrintPen> Pens
		{
			get { return _pens; }
		}

		/// <summary>
		/// Same normalization and null results as GetFont, over the pen table.
		/// </summary>
		public PrintPen GetPen(string id)
		{
			if (string.IsNullOrEmpty(id))
				return null;
			PrintPen pen;
            _pens.TryGetValue(id.Trim().ToLower(), out pen);
			return pen;
		}

		#endregion

		#region Default Font

		/// <summary>
		/// The setter copies the given font's settings into the existing default-font instance
		/// instead of replacing it, so references taken earlier through the getter, and clones
		/// sharing the instance, see the change.
		/// </summary>
		public PrintFont DefaultFont
		{
			get { return _defaultFont; }
			set
			{ _defaultFont.CopyFrom(value); }
		}

		#endregion

		#region Colors

		protected IDictionary<string, PrintColor> Colors
		{
			get { return _colors; }
		}

		/// <summary>
		/// Same normalization and null results as GetFont, over the color table.
		/// </summary>
		public PrintColor GetColor(string id)
		{
			if (string.IsNullOrEmpty(id))
				return null;
			PrintColor color;
            _colors.TryGetValue(id.Trim().ToLower(), out color);
			return color;
		}

		#endregion

		#region XmlAble

		/// <summary>
		/// Reads in a fixed order: base content, the style tables, localization, then options.
		/// OptionsFromXml resolves option titles and value names through GetString, so it has to
		/// run after LocalizationFromXml has filled the string tables.
		/// </summary>
		public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			RequiredCoreVersion = XmlToolkit.GetAttribute(xmlEle, "RequiredCoreVersion");
			Purpose = XmlToolkit.GetAttribute(xmlEle, "Purpose");
			// Goes through the DefaultFont setter, so the parsed font's values are copied into the
			// existing instance.
			DefaultFont = XmlToolkit.FromChildElement(xmlEle, cnt, "DefaultFont") as PrintFont;
			List<PrintFont> fonts = new List<PrintFont>();
			XmlToolkit.FromChildElement<PrintFont>(xmlEle, cnt, "Fonts", fonts);
			foreach (PrintFont font in fonts)
			{
                // Fonts without an id are dropped; ids that differ only in case or surrounding
                // whitespace collapse to one key, and the later element wins.
                if (!string.IsNullOrEmpty(font.Id)) _fonts[font.Id.Trim().ToLower()] = font;
			}
			List<PrintPen> pens = new List<PrintPen>();
			XmlToolkit.FromChildElement<PrintPen>(xmlEle, cnt, "Pens", pens);
			foreach (PrintPen pen in pens)
			{
                if (!string.IsNullOrEmpty(pen.Id)) _pens[pen.Id.Trim().ToLower()] = pen;
			}
			List<PrintColor> colors = new List<PrintColor>();
			XmlToolkit.FromChildElement<PrintColor>(xmlEle, cnt, "Colors", colors);
			foreach (PrintColor color in colors)
			{
                if (!string.IsNullOrEmpty(color.Id)) _colors[color.Id.Trim().ToLower()] = color;
			}
			LocalizationFromXml(xmlEle, cnt);
			OptionsFromXml(xmlEle, cnt);
			PreferLandscape = XmlToolkit.GetAttributeAsBool(xmlEle, "PreferLandscape");
			// A missing or empty attribute leaves no page-size preference.
			string preferPageSize = XmlToolkit.GetAttribute(xmlEle, "PreferPageSize");
			if (string.IsNullOrEmpty(preferPageSize))
				PreferPageSize = null;
			else
				PreferPageSize = PrintObj.PrintPapeSizeFromString(preferPageSize);
		}

		/// <summary>
		/// Writes in the same order that FromXml reads.
		/// </summary>
		public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			XmlToolkit.SetAttribute(xmlEle, "RequiredCoreVersion", RequiredCoreVersion);
			XmlToolkit.SetAttribute(xmlEle, "Purpose", Purpose);
			XmlToolkit.ToChildElement(xmlEle, cnt, "DefaultFont", DefaultFont);
			// Each entry's Id is overwritten with its dictionary key before writing, so the saved
			// ids are the normalized form; a font read as "Title" is saved as "title".
			foreach (KeyValuePair<string, PrintFont> entry in _fonts)
				entry.Value.Id = entry.Key;
			XmlToolkit.ToChildElement<PrintFont>(xmlEle, cnt, "Fonts", _fonts.Values);
			foreach (KeyValuePair<string, PrintPen> entry in _pens)
				entry.Value.Id = entry.Key;
			XmlToolkit.ToChildElement<PrintPen>(xmlEle, cnt, "Pens", _pens.Values);
			foreach (KeyValuePair<string, PrintColor> entry in _colors)
				entry.Value.Id = entry.Key;
			XmlToolkit.ToChildElement<PrintColor>(xmlEle, cnt, "Colors", _colors.Values);
			LocalizationToXml(xmlEle, cnt);
			OptionsToXml(xmlEle, cnt);
			// Each preference attribute is written only when a preference is set.
			if (PreferLandscape != null)
				XmlToolkit.SetAttribute(xmlEle, "PreferLandscape", (bool)PreferLandscape);
			if (PreferPageSize != null)
				XmlToolkit.SetAttribute(xmlEle, "PreferPageSize", PrintObj.PrintPapeSizeToString((PrintPapeSize)PreferPageSize));
		}

		/// <summary>
		/// Uses the same alias table as Load, so the written tag names can be read back.
		/// </summary>
		public void Save(string path)
		{
			IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
			InitXmlFormaterAlias(fmt);
			XmlDocument xmlDoc = new XmlDocument();
			fmt.Serialize(xmlDoc, this);
			XmlToolkit.SaveXmlFile(xmlDoc, path);
		}

		/// <summary>
		/// Returns null only for a null document, and throws when its content can't be read. Macros
		/// are expanded on xmlDoc itself before deserializing.
		/// </summary>
		public static PrintDocument Load(XmlDocument xmlDoc)
		{
			if (xmlDoc == null)
				return null;
			// The document is created before deserializing so the temp base folder is already set
			// on it; Deserialize fills this existing instance.
			PrintDocument thePrintDoc = new PrintDocument();
			try
			{
				IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
				InitXmlFormaterAlias(fmt);
				thePrintDoc.XmlZipBaseFolder = System.IO.Path.GetTempPath();
				// Macro expansion runs before deserializing because MacroDefine and MacroExpand
				// tags are not Print types; the caller's XmlDocument is changed as a result.
				ProcessMacro(xmlDoc);
				fmt.Deserialize(xmlDoc, thePrintDoc);
			}
			catch (Exception)
			{
				throw;
			}
			return thePrintDoc;
		}

		/// <summary>
		/// Registers a short tag name for each Print type, so a &lt;Text&gt; element maps to
		/// PrintText and a &lt;Page&gt; element to PrintPage. IgnoreInvalidTag is switched on for
		/// both saving and loading.
		/// </summary>
		private static void InitXmlFormaterAlias(IXmlFormatter fmt)
		{
			fmt.AddAlias("PrintFont", "Font");
			fmt.AddAlias("PrintPen", "Pen");
			fmt.AddAlias("PrintColor", "Color");
			fmt.AddAlias("PrintDocument", "Document");
			fmt.AddAlias("PrintPage", "Page");
			fmt.AddAlias("PrintRow", "Row");
			fmt.AddAlias("PrintStack", "Stack");
			fmt.AddAlias("PrintText", "Text");
			fmt.AddAlias("PrintBlock", "Block");
			fmt.AddAlias("PrintImage", "Image");
			fmt.AddAlias("PrintDiagram", "Diagram");
			fmt.AddAlias("PrintDiagram3D", "Diagram3D");
			fmt.AddAlias("PrintUnfold", "Unfold");
			fmt.AddAlias("PrintRoomsDetail", "RoomsDetail");
			fmt.AddAlias("PrintCutSheet", "CutSheet");
			fmt.AddAlias("PrintProductLegend", "ProductLegend");
			fmt.IgnoreInvalidTag = true;
		}

		#endregion

		#region TemplateEngine

		/// <summary>
		/// Created on demand; the DataContext setter drops it so that the next access builds an
		/// engine for the new data.
		/// </summary>
		internal TemplateEngine TemplateEngine
		{
			get
			{
				if (_templateEngine == null)
					_templateEngine = new TemplateEngine(this);
				return _templateEngine;
			}
		}

		public override object DataContext
		{
			get { return base.DataContext; }
			set
			{
				if (base.DataContext != value)
				{
					base.DataContext = value;
					// Cleared rather than rebuilt, so several DataContext changes in a row create
					// at most one engine, on next use.
					_templateEngine = null;	// lazy init
				}
			}
		}

		/// <summary>
		/// After base processing, removes every page left with no children. The index steps back
		/// after each removal so that the element shifted into that slot is still checked.
		/// </summary>
		public override void ProcessTemplate(bool clearBinding = true)
		{
			base.ProcessTemplate(clearBinding);
			for (int idx = 0; idx < Children.Count; idx++)
			{
				PrintPage page = Children[idx] as PrintPage;
				if (page.Children.Count == 0)
				{
					Children.RemoveAt(idx);
					idx--;
				}
			}
		}

		#endregion

		#region Layout

		/// <summary>
		/// Order matters: the paper rectangle comes first because margins and border strips size
		/// themselves against it, children are generated for the resulting content area, and widths
		/// are laid out before heights. OnDocumentLayouted is called once page merging and
		/// splitting inside LayoutHeight are done.
		/// </summary>
		public void Layout(IPrintSetting ps, IPrintView pv)
		{
			BoundingRect = new RectPrt(new SizePrt(pv.PaperWidth, pv.PaperHeight));
			LayoutMarginBorders(ps, pv);
			GenerateChildren(ps, pv);
			LayoutWidth(ps, pv);
			LayoutHeight(ps, pv);
			ps.OnDocumentLayouted(this);
		}

		/// <summary>
		/// First raises each margin to the view's minimum. Then it lays out the left and right
		/// border stacks inside the content area and widens those margins to cover them. Last it
		/// lays out the top and bottom rows in the narrowed area and sets those margins from them.
		/// Without a top or bottom row, the margin still leaves room for one line of title or
		/// footer. The actual rectangle is recomputed after each margin change because the next
		/// step measures against it.
		/// </summary>
		private void LayoutMarginBorders(IPrintSetting ps, IPrintView pv)
		{
			double hMargin = pv.MinHeightMargin;
			double wMargin = pv.MinWidthMargin;
			if (Margin.TopSide < hMargin)
                Margin.TopSide = hMargin;
            if (Margin.BottomSide < hMargin)
                Margin.BottomSide = hMargin;
            if (Margin.LeftSide < wMargin)
                Margin.LeftSide = wMargin;
            if (Margin.RightSide < wMargin)
                Margin.RightSide = wMargin;
			// borders starts as the clamped margins; only sides covered by a border strip are
			// overwritten.
			BorderPrt borders = new BorderPrt(Margin);
			SetActualWidthByMargin();
			SetActualHeightByMargin();
			LayoutLeftRightBorder(ps, pv, LeftBorder, true);
			LayoutLeftRightBorder(ps, pv, RightBorder, false);
			if (LeftBorder != null)
				borders.LeftSide = LeftBorder.BoundingRect.Right - BoundingRect.Left;
			if (RightBorder != null)
				borders.RightSide = BoundingRect.Right - RightBorder.BoundingRect.Left;
			// Applied before the top and bottom rows are laid out so that they span only the width
			// between the side borders.
			Margin = borders;
			SetActualWidthByMargin();
			SetActualHeightByMargin();
			LayoutTopBottomBorder(ps, pv, TopBorder, true);
			LayoutTopBottomBorder(ps, pv, BottomBorder, false);
			if (TopBorder != null)
				borders.TopSide = TopBorder.BoundingRect.Bottom - BoundingRect.Top;
			else
				borders.TopSide = Math.Max(borders.TopSide, hMargin + GetTitleHeight(pv));
			if (BottomBorder != null)
				borders.BottomSide = BoundingRect.Bottom - BottomBorder.BoundingRect.Top;
			else
				borders.BottomSide = Math.Max(borders.BottomSide, hMargin + GetFooterHeight(pv));
			Margin = borders;
			SetActualWidthByMargin();
			SetActualHeightByMargin();
		}

		/// <summary>
		/// Width comes from the stack's column setting. Pixel uses the value as is, and Percent
		/// takes that share of the content width, so 25 on a 600-wide area gives 150. Text measures
		/// the stack's text, and any other type gives 0. The width is then capped at a third of the
		/// content width. The border is removed from the document if the width is zero, if the
		/// stack has no children after template processing, or if its condition is false.
		/// </summary>
		private void LayoutLeftRightBorder(IPrintSetting ps, IPrintView pv, PrintStack stack, bool isLeft)
		{
			if (stack == null)
				return;
			PrintColumnWidth colWidth = stack.ColumnWidthValue;
			double width;
			switch (colWidth.WidthType)
			{
			case ColWidthType.Pixel:
				width = colWidth.WidthValue;
				break;
			case ColWidthType.Percent:
				width = ActualRect.Width * colWidth.WidthValue / 100;
				break;
			case ColWidthType.Text:
				width = colWidth.CalcTextWidth(pv, stack);
				break;
			default:
				width = 0;
				break;
			}
			width = Math.Min(width, ActualRect.Width / 3);
			stack.ProcessTemplate(false);
			if ((PrtMath.AreLessOrEqual(width, 0)) || (stack.Children.Count == 0) || (!stack.IsConditioned))
			{
				if (isLeft)
					LeftBorder = null;
				else
					RightBorder = null;
			}
			else
			{
				// The stack spans the full content height, starting at the content's left edge.
				stack.BoundingRect.SetTopHeight(ActualRect.Top, ActualRect.Height);
				stack.BoundingRect.SetLeftWidth(ActualRect.Left, width);
				stack.LayoutWidth(ps, pv);
				stack.LayoutHeight(ps, pv);
				// A right border is first laid out at the left edge to learn its width, then
				// shifted so its right edge meets the content's right edge, and laid out again at
				// that position.
				if (!isLeft)
				{
					RectPrt bound = stack.BoundingRect;
					bound.Offset(ActualRect.Right - bound.Right, 0);
					stack.LayoutWidth(ps, pv);
					stack.LayoutHeight(ps, pv);
				}
			}
		}

		/// <summary>
		/// A row is removed from the document when the Misc_PrintTitle or Misc_PrintFooter option
		/// is explicitly false, when it has no children after template processing, or when its
		/// condition fails. It is also removed when its laid-out height exceeds a third of the
		/// content height. A missing or non-bool option counts as show.
		/// </summary>
		private void LayoutTopBottomBorder(IPrintSetting ps, IPrintView pv, PrintRow row, bool isTop)
		{
			if (row == null)
				return;
			bool show;
			if (isTop)
				show = GetOptionBool(@"Misc_PrintTitle") != false;
			else
				show = GetOptionBool(@"Misc_PrintFooter") != false;
			row.ProcessTemplate(false);
			if ((!show) || (row.Children.Count == 0) || (!row.IsConditioned))
			{
				if (isTop)
					TopBorder = null;
				else
					BottomBorder = null;
			}
			else
			{
				row.BoundingRect.Set(ActualRect);
				row.LayoutWidth(ps, pv);
				row.LayoutHeight(ps, pv);
				if (PrtMath.AreGreater(row.BoundingRect.Height, ActualRect.Height / 3))
				{
					if (isTop)
						TopBorder = null;
					else
						BottomBorder = null;
				}
				else if (!isTop)
				{
					RectPrt bound = row.BoundingRect;
					bound.Offset(0, ActualRect.Bottom - bound.Bottom);
					row.LayoutWidth(ps, pv);
					row.LayoutHeight(ps, pv);
				}
			}
		}

		/// <summary>
		/// Height of one line of "W" in the Title font, measured against the content width plus
		/// one. It reserves room for a page title when there is no top border row, and is zero when
		/// the title option is explicitly off.
		/// </summary>
		private double GetTitleHeight(IPrintView pv)
		{
			if (GetOptionBool(@"Misc_PrintTitle") == false)
				return 0;
			PrintFont font = GetDrawFontById(this, "Title");
			SizePrt sz = pv.GetTextSize("W", font, ActualRect.Width + 1);
			return sz.Height;
		}

		/// <summary>
		/// Same measurement as GetTitleHeight, using the Footer font and the Misc_PrintFooter
		/// option.
		/// </summary>
		private double GetFooterHeight(IPrintView pv)
		{
			if (GetOptionBool(@"Misc_PrintFooter") == false)
				return 0;
			PrintFont font = GetDrawFontById(this, "Footer");
			SizePrt sz = pv.GetTextSize("W", font, ActualRect.Width + 1);
			return sz.Height;
		}

		/// <summary>
		/// Every page gets the same top, the top of the content area, and is laid out to its
		/// natural height. MergePages then builds an optional merged copy, and ArrangePages splits
		/// overlong pages of this document. The merged result replaces the pages only when it has
		/// fewer pages than the arranged original.
		/// </summary>
		public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
		{
			if (Children.Count == 0)
				return;
			double top = BoundingRect.Top + Margin.TopSide;
			foreach (PrintObj page in Children)
			{
				page.BoundingRect.SetTopHeight(top, 0);
				page.LayoutHeight(ps, pv);
			}
			PrintDocument newDoc = MergePages(ps, pv);
			ArrangePages(ps, pv);
			if ((newDoc != null) && (newDoc.Children.Count < Children.Count))
			{
				Children.Clear();
				List<PrintObj> children = new List<PrintObj>(newDoc.Children);
				// The list is copied and the merged document's list cleared before appending, so
				// the pages are moved rather than shared.
				newDoc.Children.Clear();
				AppendChildren(children);
			}
		}

		/// <summary>
		/// The first pass drops null or empty pages and splits each page taller than the content
		/// area into several pages, each filled with consecutive children that fit. In the second
		/// pass, a page with a no-margin flag whose only child is a diagram loses its title,
		/// footer, pens and borders. Every other page gets its numbered title and its own clones of
		/// the document's border strips.
		/// </summary>
		private void ArrangePages(IPrintSetting ps, IPrintView pv)
		{
			RectPrt bound = ActualRect;
			for (int i = 0; i < Children.Count; i++)
			{
				PrintPage page = Children[i] as PrintPage;
				if (page == null || page.Children.Count == 0)
				{
					Children.RemoveAt(i);
					i--;
					continue;
				}
				// A page that fits, or that has a single child and cannot be split, stays as is.
				if ((PrtMath.AreGreaterOrEqual(bound.Height, page.BoundingRect.Height))
					|| (page.Children.Count <= 1))
                    continue;
				List<List<PrintObj>> rows = new List<List<PrintObj>>();
				double hLeft = bound.Height;
				List<PrintObj> curRow = null;
				// A child that would overflow the remaining height starts a new group unless the
				// current group is empty, so a child taller than the page still gets a group of
				// its own. With height 100, children of 60, 30 and 50 give groups [60, 30] and
				// [50].
				foreach (PrintObj obj in page.Children)
				{
					if ((PrtMath.IsNegative(hLeft - obj.BoundingRect.Height))
						&& (curRow != null) && (curRow.Count > 0))
					{
						rows.Add(curRow);
						curRow = null;
					}
					if (curRow == null)
					{
						curRow = new List<PrintObj>();
						hLeft = bound.Height;
					}
					curRow.Add(obj);
					hLeft -= obj.BoundingRect.Height;
				}
				if ((curRow != null) && (curRow.Count > 0))
					rows.Add(curRow);
				// A single group means nothing overflowed, so the page is kept.
				if (rows.Count == 1)
                    continue;
				// The original page is replaced by one clone per group, inserted in order at its
				// position. i ends on the last inserted page, so the loop continues with the page
				// that followed the original.
				page.Children.Clear();
				Children.RemoveAt(i);
				i--;
				int curIdx = 0;
				foreach (List<PrintObj> row in rows)
				{
					curIdx++;
					PrintPage newPage = page.Clone(false) as PrintPage;
					newPage.BorderPen = page.BorderPen;
					newPage.InnerPen = page.InnerPen;
					newPage.AppendChildren(row);
					Children.Insert(i + 1, newPage);
					newPage.LayoutHeight(ps, pv);
					newPage.LayoutActual(ps, pv);
					i++;
				}
			}
			for (int i = 0; i < Children.Count; i++)
			{
				PrintPage page = Children[i] as PrintPage;
				if (page == null)
					continue;
				if (((page.VertNoMargin) || (page.HoriNoMargin))
					&& (page.Children.Count == 1) && (page.Children[0] is Gartatec.Fep.FepPrint.PrintDiagram))
				{
					page.Title = string.Empty;
					page.Footer = string.Empty;
					page.BorderPen = null;
					page.InnerPen = null;
					page.TopBorder = null;
					page.BottomBorder = null;
					page.LeftBorder = null;
					page.RightBorder = null;
					continue;
				}
				// Page index and count are taken after splitting, so numbering covers the final
				// page list.
				if (ps.ShowPageTitle)
					page.Title = FormatePageTitle(page.Title, i + 1, Children.Count);
				else
					page.Title = string.Empty;
                // Each page gets separate deep clones of the document's borders, each re-processed
                // and laid out on its own; with no document border the page border is cleared.
                page.TopBorder = ((TopBorder == null) ? null : TopBorder.Clone(true) as PrintRow);
				ReBindLayout(page.TopBorder, ps, pv);
                page.BottomBorder = ((BottomBorder == null) ? null : BottomBorder.Clone(true) as PrintRow);
				ReBindLayout(page.BottomBorder, ps, pv);
                page.LeftBorder = ((LeftBorder == null) ? null : LeftBorder.Clone(true) as PrintStack);
				ReBindLayout(page.LeftBorder, ps, pv);
                page.RightBorder = ((RightBorder == null) ? null : RightBorder.Clone(true) as PrintStack);
				ReBindLayout(page.RightBorder, ps, pv);
			}
		}

		/// <summary>
		/// Re-runs template processing with the default clearBinding, then lays out width and
		/// height; a null object is ignored so callers need no check.
		/// </summary>
		private static void ReBindLayout(PrintObj obj, IPrintSetting ps, IPrintView pv)
		{
			if (obj == null)
				return;
			obj.ProcessTemplate();
			obj.LayoutWidth(ps, pv);
			obj.LayoutHeight(ps, pv);
		}

		/// <summary>
		/// Splits at the last '|'. The text before it is kept verbatim, and in the text after it p%
		/// becomes the page number and P% the page count; the two parts are then joined without the
		/// bar. "Report|Page p% of P%" on page 2 of 5 gives "ReportPage 2 of 5". Without a bar the
		/// whole title is substituted, and null or empty is returned unchanged.
		/// </summary>
		private static string FormatePageTitle(string title, int pageIndex, int pageCount)
		{
			if (string.IsNullOrEmpty(title))
				return title;
			string suffix, prefix;
			int idx = title.LastIndexOf('|');
			if (idx < 0)
			{
				suffix = string.Empty;
				prefix = title;
			}
			else
			{
				suffix = title.Substring(0, idx);
				prefix = title.Substring(idx + 1);
			}
			prefix = prefix.Replace("p%", pageIndex.ToString());
			prefix = prefix.Replace("P%", pageCount.ToString());
			string result = suffix + prefix;
			return result;
		}

		/// <summary>
		/// Walks the pages in order and concatenates each run of consecutive mergeable pages into
		/// one page of a new document, deep-cloning non-mergeable pages as they are. Returns null
		/// when merging is disabled or there is at most one page. The result is cleared of pages
		/// holding only generated objects, then split by ArrangePages.
		/// </summary>
		private PrintDocument MergePages(IPrintSetting ps, IPrintView pv)
		{
			if (!ps.MergePagesIfPossible)
				return null;
			if (Children.Count <= 1)
				return null;
			// Cloned without children, so the new document shares this one's font, pen and color
			// tables.
			PrintDocument theNewPaper = Clone(false) as PrintDocument;
			theNewPaper.IsMergingPages = true;
			PrintPage thePage = null;
            // Used as a set keyed by object: every title text and spacer block inserted during
            // merging is added with a null value.
            Dictionary<PrintObj, object> generatedObjs = new Dictionary<PrintObj, object>();
			for (int i = 0; i < Children.Count; i++)
			{
				PrintPage page = Children[i] as PrintPage;
				if (page == null)
					continue;
				if (thePage == null)
				{
					if (page.Mergeable)
					{
						thePage = page.Clone(false) as PrintPage;
						theNewPaper.Children.Add(thePage);
						SetNewPageTitle(thePage);
						AppendPageContent(thePage, page, ps, pv, generatedObjs);
					}
					else
					{
						theNewPaper.Children.Add(page.Clone(true));
					}
				}
				else
				{
					if (page.Mergeable)
					{
						AppendPageContent(thePage, page, ps, pv, generatedObjs);
					}
					else
					{
						// A non-mergeable page ends the current run: the merged page is laid out,
						// and the next mergeable page starts a new run.
						thePage.LayoutHeight(ps, pv);
						thePage = null;
						theNewPaper.Children.Add(page.Clone(true));
					}
				}
			}
			// Lays out the last run, which no non-mergeable page closed.
			if (thePage != null)
				thePage.LayoutHeight(ps, pv);
			ProcessGeneratedObjs(theNewPaper, generatedObjs);
			theNewPaper.ArrangePages(ps, pv);
			return theNewPaper;
		}

		/// <summary>
		/// Before the source content, adds a left-aligned title made from the source title's text
		/// before the first '|', so "Rooms | p%" gives "Rooms". An untitled page that is not first
		/// on the merged page gets a transparent spacer block 20 high and as wide as the document
		/// instead. The source page is deep-cloned and its children moved onto the merged page, so
		/// the original pages stay untouched.
		/// </summary>
		private static void AppendPageContent(PrintPage thePage, PrintPage srcPage, IPrintSetting ps, IPrintView pv,
                                              Dictionary<PrintObj, object> generatedObjs)
		{
			if (!string.IsNullOrEmpty(srcPage.Title))
			{
				string pageTitle = srcPage.Title.Split('|')[0].TrimEnd();
				PrintText ttlText = CreateText(thePage, pageTitle, @"Title", ps, pv);
				ttlText.HoriAlignment = HoriAlignment.Left;
				thePage.Children.Add(ttlText);
				generatedObjs[ttlText] = null;
			}
			else if (thePage.Children.Count > 0)
			{
				PrintBlock block = new PrintBlock();
				block.Height = 20;
				block.Width = thePage.Document.BoundingRect.Width;
                block.FillColor = (PrintColor)PrintColor.Transparent;
                block.BorderColor = PrintColor.Transparent;
				if (thePage.BorderPen != null)
					block.Margin = new BorderPrt(thePage.BorderPen.Thickness / 2);
				thePage.Children.Add(block);
				generatedObjs[block] = null;
			}
			PrintPage newPage = srcPage.Clone(true) as PrintPage;
            List<PrintObj> children = new List<PrintObj>(newPage.Children);
			newPage.Children.Clear();
			thePage.AppendChildren(children);
		}

		/// <summary>
		/// Keeps only the first '|'-separated part of the title that contains p%, so "Rooms|Page
		/// p%" becomes "Page p%". If no part contains p%, the title becomes null.
		/// </summary>
		private static void SetNewPageTitle(PrintPage thePage)
		{
			string pageTitle = thePage.Title;
			if (!string.IsNullOrEmpty(pageTitle))
			{
				string[] titles = pageTitle.Split('|');
				pageTitle = null;
				foreach (string title in titles)
				{
					if (title.Contains(@"p%"))
					{
						pageTitle = title;
						break;
					}
				}
			}
			thePage.Title = pageTitle;
		}

        /// <summary>
        /// Removes pages made only of generated titles and spacers, which includes pages with no
        /// children. On the remaining pages a generated last child is treated: a trailing spacer is
        /// removed. A trailing title text is stretched down to the content bottom and its actual
        /// rect moved down by the gap. A generated spacer just before that text, and the page
        /// itself, grow by the same amount.
        /// </summary>
        private static void ProcessGeneratedObjs(PrintDocument newDoc, Dictionary<PrintObj, object> generatedObjs)
		{
			for (int i = 0; i < newDoc.Children.Count; i++)
			{
				PrintPage page = newDoc.Children[i] as PrintPage;
				bool isTheSamePage = true;
				foreach (PrintObj obj in page.Children)
				{
					if (!generatedObjs.ContainsKey(obj))
					{
						isTheSamePage = false;
						break;
					}
				}
				if (isTheSamePage)
				{
					newDoc.Children.RemoveAt(i);
					i--;
					continue;
				}
				if (page.Children.Count <= 0)
                    continue;
				PrintObj ft = page.Children[page.Children.Count - 1];
                if (!generatedObjs.ContainsKey(ft))
                    continue;
				if (ft is PrintBlock)
					page.Children.RemoveAt(page.Children.Count - 1);
				else if (ft is PrintText)
				{
					// With a content bottom of 800 and a text bottom of 770, delta is 30.
					double delta = page.Document.ActualRect.Bottom - ft.BoundingRect.Bottom;
					if (PrtMath.AreGreater(delta, 0))
					{
						ft.BoundingRect.SetHeight(ft.BoundingRect.Height + delta);
						ft.ActualRect.Offset(0, delta);
						PrintBlock fb = (page.Children.Count > 1)
                            ? (page.Children[page.Children.Count - 2] as PrintBlock) : null;
                        if ((fb != null) && (generatedObjs.ContainsKey(fb)))
						{
							fb.BoundingRect.SetHeight(fb.BoundingRect.Height + delta);
							fb.ActualRect.SetHeight(fb.ActualRect.Height + delta);
						}
						page.BoundingRect.SetHeight(page.BoundingRect.Height + delta);
						page.ActualRect.SetHeight(page.ActualRect.Height + delta);
					}
				}
			}
		}

		/// <summary>
		/// Uses the font with the given id from the page's document, spans the page's content width
		/// at its top, and lays the text out fully so that it has a height before being appended.
		/// </summary>
		private static PrintText CreateText(PrintPage page, string text, string fontId, IPrintSetting ps, IPrintView pv)
		{
			PrintText textObj = new PrintText();
			textObj.Text = text;
			textObj.Font = page.Document.GetFont(fontId);
			textObj.BoundingRect.SetLeftWidth(page.ActualRect.Left, page.ActualRect.Width);
			textObj.LayoutWidth(ps, pv);
			textObj.BoundingRect.SetTopHeight(page.ActualRect.Top, 0);
			textObj.LayoutHeight(ps, pv);
			textObj.LayoutActual(ps, pv);
			return textObj;
		}

		#endregion

		#region Localization

		/// <summary>
		/// Falls back to the calling thread's culture on first read and keeps it, so later changes
		/// to the thread culture do not affect this document.
		/// </summary>
		private CultureInfo CurrentCulture
		{
			get
			{
                if (_curCulture == null)
					_curCulture = Thread.CurrentThread.CurrentCulture;
                return _curCulture;
			}
			set { _curCulture = value; }
		}

		/// <summary>
		/// Empty or "Default", in any case, selects the invariant culture. Any other name is
		/// resolved with GetCultureInfo; a name it rejects leaves the current culture unchanged
		/// because the exception is swallowed.
		/// </summary>
		public string CurrentCultureName
		{
			get
			{
				return CurrentCulture.Name;
			}
			set
			{
				try
				{
					if (string.IsNullOrEmpty(value) || (string.Compare(value, NeutralName, true) == 0))
					{
						_curCulture = CultureInfo.InvariantCulture;
					}
					else
					{
						CultureInfo cult = CultureInfo.GetCultureInfo(value);
						if (cult != null)
                            _curCulture = cult;
					}
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Keys are trimmed and upper-cased. The lookup tries the culture, then each parent (de-CH,
		/// then de), stopping at the invariant culture, then the "Default" table. On a miss
		/// everywhere it returns the trimmed key in its original case. The invariant culture has an
		/// empty name, so it goes straight to "Default".
		/// </summary>
		public string GetString(string key, CultureInfo culture = null)
		{
			if (key == null)
				return null;
			string strOrg = key.Trim();
			key = strOrg.ToUpper();
			if (culture == null)
				culture = CurrentCulture;
			string str = null;
			while (culture != null && !string.IsNullOrEmpty(culture.Name)
					&& (culture != CultureInfo.InvariantCulture))
			{
				str = LoadString(key, culture.Name);
				if (str != null)
				{
					break;
				}
				// Stops on a culture that is its own parent, which would otherwise loop forever.
				if (culture == culture.Parent)
				{
					break;
				}
				culture = culture.Parent;
			}
			if (str != null)
				return str;
			str = LoadString(key, NeutralName);
			return (str == null) ? strOrg : str;
		}

		/// <summary>
		/// Table names are matched upper-cased, as LocalizationFromXml stores them; the key must
		/// already be upper-cased by the caller.
		/// </summary>
		private string LoadString(string key, string cultName)
		{
			if (string.IsNullOrEmpty(cultName))
				return null;
			cultName = cultName.Trim().ToUpper();
			Dictionary<string, string> dict;
			if (!_localization.TryGetValue(cultName, out dict))
				return null;
			string str;
			dict.TryGetValue(key, out str);
			return str;
		}

		public string this[string key]
		{
			get
			{
				var str = GetString(key);
				return str;
			}
		}

        /// <summary>
        /// Table names as stored, upper-cased.
        /// </summary>
        public IEnumerable<string> Cultures
        {
            get { return _localization.Keys; }
        }

		/// <summary>
		/// Writes one child per culture table under a Localization element, named by the stored
		/// upper-case culture key.
		/// </summary>
		private void LocalizationToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlElement localEle = cnt.CreateElement("Localization");
			xmlEle.AppendChild(localEle);
			foreach (KeyValuePair<string, Dictionary<string, string>> entry in _localization)
			{
                XmlToolkit.ToChildElementDictString(localEle, cnt, entry.Key, entry.Value);
			}
		}

		/// <summary>
		/// Replaces all tables: each child element of Localization is one culture, named by its
		/// tag. Empty tables are dropped, and a repeated culture tag, compared case-insensitively,
		/// overwrites the earlier one.
		/// </summary>
		private void LocalizationFromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_localization.Clear();
			XmlElement localEle = xmlEle["Localization"];
			if (localEle == null)
				return;
			foreach (XmlNode childNode in localEle.ChildNodes)
			{
				XmlElement childEle = childNode as XmlElement;
				if ((childEle == null) || (childEle.Name == null))
                    continue;
				var dict = new Dictionary<string, string>();
				XmlToolkit.FromChildElementDictString(localEle, cnt, childEle.Name, dict, true);
				if (dict.Count != 0)
                    _localization[childEle.Name.Trim().ToUpper()] = dict;
			}
		}
		#endregion

		#region Macro

		/// <summary>
		/// Compiled only in DEBUG builds; the Conditional attribute removes calls to it otherwise.
		/// </summary>
		[Conditional("DEBUG")]
        static private void MacroAssert(bool value)
		{
			if (!value)
				throw new PrintException();
		}

		/// <summary>
		/// Attribute on a MacroDefine naming the define it extends; ProcessMacro orders defines by
		/// it, and ExpandDefine removes it after expanding.
		/// </summary>
		public static readonly string _xmc_base = @"_xmc_base";
		private const string _xmc_TagDefine = @"MacroDefine";
		/// <summary>
		/// Names a define on MacroDefine, refers to one on MacroExpand and operation elements, and
		/// by default marks operation targets inside a macro body.
		/// </summary>
		private const string _xmc_id = @"_xmc_id";
		/// <summary>
		/// Optional attribute on a define that names another attribute to identify its operation
		/// targets.
		/// </summary>
		private const string _xmc_id_keyAttr = @"_xmc_keyAttr";
		private const string _xmc_TagExpand = @"MacroExpand";
		private const string _xmc_TagMacroAttribute = @"MacroAttribute";
		private const string _xmc_TagMacroAppend = @"MacroAppend";
		private const string _xmc_TagMacroInsert = @"MacroInsert";
		private const string _xmc_TagMacroDelete = @"MacroDelete";
		private const string _xmc_TagMacroReplace = @"MacroReplace";

		/// <summary>
		/// Copies root attributes that doc lacks from the base, then imports every root-level
		/// element of the base except MacroExpand and appends it after doc's own children. Existing
		/// attributes of doc are never overwritten.
		/// </summary>
		public static void ProcessInherit(XmlDocument doc, XmlDocument baseDoc)
		{
			if ((doc == null) || (baseDoc == null))
				return;
			XmlElement docEle = doc.DocumentElement;
			XmlElement baseEle = baseDoc.DocumentElement;
			if ((docEle == null) || (baseEle == null))
				return;
			foreach (XmlAttribute attr in baseEle.Attributes)
			{
				if (!docEle.HasAttribute(attr.Name))
					docEle.SetAttribute(attr.Name, attr.Value);
			}
			foreach (XmlNode childNode in baseDoc.DocumentElement.ChildNodes)
			{
				XmlElement ele = childNode as XmlElement;
				if ((ele == null) || (ele.Name == _xmc_TagExpand))
                    continue;
			    docEle.AppendChild(doc.ImportNode(ele, true));
			}
		}

		/// <summary>
		/// Defines are collected by id, with the first one winning. They are ordered so each base
		/// define is expanded before the defines extending it, then expanded. Every MacroExpand
		/// element is then replaced by a copy of its define's body with its operations applied,
		/// deepest first. The define elements are removed last.
		/// </summary>
		private static void ProcessMacro(XmlDocument doc)
		{
			if (doc == null)
				return;
			Dictionary<string, XmlElement> defines = GetMicros(doc.GetElementsByTagName(_xmc_TagDefine), _xmc_id, true);
			if (defines.Count == 0)
				return;
			List<XmlElement> nodeList = new List<XmlElement>(defines.Values);
			// Each define that names an existing base gets a relation from the base's index to its
			// own.
			ListTopoSorter<XmlElement> sorter = new ListTopoSorter<XmlElement>(nodeList);
			for (int i = 0; i < nodeList.Count; i++)
			{
				XmlElement useEle = nodeList[i];
				string useId = useEle.GetAttribute(_xmc_base);
				XmlElement baseEle;
				defines.TryGetValue(useId, out baseEle);
				if (baseEle != null)
					sorter.AddRelation(nodeList.IndexOf(baseEle), i);
			}
			List<XmlElement> elemsSorted = sorter.GetSorted();
			// When GetSorted returns null, no define is expanded, but MacroExpand elements are
			// still processed.
			if (elemsSorted != null)
			{
				foreach (XmlElement ele in elemsSorted)
				{
					ExpandDefine(ele, defines);
				}
			}
			List<XmlElement> expands = GetAllElements(doc.GetElementsByTagName(_xmc_TagExpand));
            // Deepest first, so a MacroExpand nested inside another is replaced before the
            // enclosing one is copied. GetLevel gives 0 for the document node, so the root element
            // is level 1.
            expands.Sort((l, r) => { return GetLevel(r) - GetLevel(l); });
			foreach (XmlElement ele in expands)
			{
				ExpandMacro(ele, defines);
			}
			// Defines are removed only after all expansions, since Expand clones their bodies.
			foreach (XmlElement ele in defines.Values)
			{
				XmlNode node = (ele == null) ? null : ele.ParentNode;
				if (node != null)
					node.RemoveChild(ele);
			}
		}

		private static int GetLevel(XmlNode node)
		{
			int level = -1;
			while (node != null)
			{
				level++;
				node = node.ParentNode;
			}
			return level;
		}

		/// <summary>
		/// Maps each element's keyAttr value to the element. Elements without the attribute are
		/// skipped, and for a repeated value the first element in document order wins.
		/// </summary>
		private static Dictionary<string, XmlElement> GetMicros(XmlNodeList lst, string keyAttr, bool checkId)
		{
			Dictionary<string, XmlElement> dict = new Dictionary<string, XmlElement>();
			foreach (XmlNode node in lst)
			{
				XmlElement ele = node as XmlElement;
				string key = (ele == null) ? null : ele.GetAttribute(keyAttr);
				if ((string.IsNullOrEmpty(key)) || (dict.ContainsKey(key)))
					continue;
				dict[key] = ele;
			}
			return dict;
		}

		private static List<XmlElement> GetAllElements(XmlNodeList lst)
		{
			List<XmlElement> elems = new List<XmlElement>();
			foreach (XmlNode node in lst)
			{
				XmlElement ele = node as XmlElement;
				if (ele != null)
					elems.Add(ele);
			}
			return elems;
		}

		/// <summary>
		/// Replaces the define's children with its base define's body after applying this define's
		/// own children as operations, then drops _xmc_base. Because bases are expanded first, the
		/// copied body already includes what the base inherited. Setting IsEmpty removes all
		/// existing children.
		/// </summary>
		private static void ExpandDefine(XmlElement ele, Dictionary<string, XmlElement> defines)
		{
			XmlElement exEle = Expand(ele, _xmc_base, defines, false);
			if (exEle == null)
				return;
			ele.IsEmpty = true;
			foreach (XmlNode node in exEle.ChildNodes)
				ele.AppendChild(node.Clone());
			ele.RemoveAttribute(_xmc_base);
		}

		/// <summary>
		/// Looks up the define named by ele's srcAttr, deep-clones it and applies ele's children as
		/// operations to the clone, leaving the define unchanged. Returns null when the attribute
		/// is missing or empty or names no define.
		/// </summary>
		private static XmlElement Expand(XmlElement ele, string srcAttr, Dictionary<string, XmlElement> defines, bool enforced)
		{
			string useId = (ele == null) ? null : ele.GetAttribute(srcAttr);
			if (string.IsNullOrEmpty(useId))
			{
				return null;
			}
			XmlElement baseEle;
			if (!defines.TryGetValue(useId, out baseEle))
			{
				return null;
			}
			XmlElement exEle = baseEle.Clone() as XmlElement;
			if (exEle == null)
			{
				return null;
			}
			ApplyOperations(exEle, ele);
			return exEle;
		}

		/// <summary>
		/// Inserts copies of the expanded body's children after the MacroExpand element and then
		/// removes it, so the macro content takes its place. An element whose parent is not an
		/// element is left in place.
		/// </summary>
		private static void ExpandMacro(XmlElement ele, Dictionary<string, XmlElement> defines)
		{
			XmlElement parEle = (ele == null) ? null : ele.ParentNode as XmlElement;
			if (parEle == null)
			{
				return;
			}
			XmlElement exEle = Expand(ele, _xmc_id, defines, false);
			if (exEle == null)
				return;
			// node tracks the last inserted copy, so the children keep their order.
			XmlNode node = ele;
			foreach (XmlNode nodeEx in exEle.ChildNodes)
				node = parEle.InsertAfter(nodeEx.Clone(), node);
			parEle.RemoveChild(ele);
		}

		/// <summary>
		/// Each element child of ops carrying _xmc_id picks a descendant of the macro body whose
		/// target attribute matches. That attribute is _xmc_id unless the macro sets _xmc_keyAttr.
		/// The child's tag selects the operation, and unknown tags or ids without a target are
		/// skipped. Targets are indexed once, before any operation runs.
		/// </summary>
		private static void ApplyOperations(XmlElement macro, XmlElement ops)
		{
			string idAttr = macro.GetAttribute(_xmc_id_keyAttr);
			if (string.IsNullOrEmpty(idAttr))
				idAttr = _xmc_id;
			Dictionary<string, XmlElement> micros = GetMicros(macro.GetElementsByTagName(@"*"), idAttr, false);
			foreach (XmlNode opNode in ops.ChildNodes)
			{
				XmlElement op = opNode as XmlElement;
				string idValue = (op == null) ? null : op.GetAttribute(_xmc_id);
				if (string.IsNullOrEmpty(idValue))
				{
					continue;
				}
				XmlElement target;
				if (!micros.TryGetValue(idValue, out target))
				{
					continue;
				}
				switch (op.Name)
				{
				case _xmc_TagMacroAttribute:
					OpAttribute(target, op);
					break;
				case _xmc_TagMacroAppend:
					OpAppend(target, op);
					break;
				case _xmc_TagMacroInsert:
					OpInsert(target, op);
					break;
				case _xmc_TagMacroDelete:
					OpDelete(target);
					break;
				case _xmc_TagMacroReplace:
					OpReplace(target, op);
					break;
				}
			}
		}

		/// <summary>
		/// Copies every attribute of the operation onto the target, overwriting equal names; this
		/// includes the operation's own _xmc_id.
		/// </summary>
		private static void OpAttribute(XmlElement target, XmlElement op)
		{
			if ((target == null) || (op == null) || (target == op))
				return;
			foreach (XmlAttribute attr in op.Attributes)
				target.SetAttribute(attr.Name, attr.Value);
		}

		/// <summary>
		/// Inserts copies of the operation's children as siblings after the target, keeping their
		/// order.
		/// </summary>
		private static void OpAppend(XmlElement target, XmlElement op)
		{
			if ((target == null) || (op == null) || (target == op))
				return;
			XmlElement par = target.ParentNode as XmlElement;
			if (par == null)
				return;
			XmlNode node = target;
			foreach (XmlNode opNode in op.ChildNodes)
				node = par.InsertAfter(opNode.Clone(), node);
		}

		/// <summary>
		/// Each copy goes directly before the target, so the children keep their order.
		/// </summary>
		private static void OpInsert(XmlElement target, XmlElement op)
		{
			if ((target == null) || (op == null) || (target == op))
				return;
			XmlElement par = target.ParentNode as XmlElement;
			if (par == null)
				return;
			XmlNode node = target;
			foreach (XmlNode opNode in op.ChildNodes)
				par.InsertBefore(opNode.Clone(), node);
		}

		private static void OpDelete(XmlElement target)
		{
			XmlElement par = (target == null) ? null : target.ParentNode as XmlElement;
			if (par == null)
				return;
			par.RemoveChild(target);
		}

		/// <summary>
		/// Inserts copies after the target in order, then removes the target; an operation with no
		/// children just deletes it.
		/// </summary>
		private static void OpReplace(XmlElement target, XmlElement op)
		{
			if ((target == null) || (op == null) || (target == op))
				return;
			XmlElement par = target.ParentNode as XmlElement;
			if (par == null)
				return;
			XmlNode node = target;
			foreach (XmlNode opNode in op.ChildNodes)
				node = par.InsertAfter(opNode.Clone(), node);
			par.RemoveChild(target);
		}
		#endregion

		#region Options

		private class DocOptions
		{
			private PrintDocument _doc;

			public DocOptions(PrintDocument doc)
			{
				_doc = doc;
			}

			/// <summary>
			/// Null for an unknown option id.
			/// </summary>
			public string this[string key]
			{
				get { return _doc.GetOptionValue(key); }
			}
		}

		/// <summary>
		/// Localization keys for option texts combine these prefixes with the option id,
		/// upper-cased: option "Color" looks up "OPTION_TITLE_COLOR".
		/// </summary>
		public static readonly string OptionTitlePrefix = @"Option_Title_";

		public static readonly string OptionDescPrefix = @"Option_Desc_";

		public static readonly string OptionValueName = @"Option_Value_";

		/// <summary>
		/// GetString returns the key itself on a miss, which the comparison detects, and the plain
		/// id is returned instead.
		/// </summary>
		public string GetOptionTitle(string id)
		{
			if (string.IsNullOrEmpty(id))
				return string.Empty;
			string key = (OptionTitlePrefix + id).ToUpper();
			string title = GetString(key);
			return (key == title) ? id : title;
		}

		public string GetOptionDescription(string id)
		{
			if (string.IsNullOrEmpty(id))
				return string.Empty;
			string key = (OptionDescPrefix + id).ToUpper();
			string desc = GetString(key);
			return (key == desc) ? id : desc;
		}

		/// <summary>
		/// Combines id and value name: id "Mode" with name "fast" gives "OPTION_VALUE_MODE_FAST";
		/// on a miss the plain name is returned.
		/// </summary>
		public string GetOptionValueName(string id, string name)
		{
			if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(name))
				return string.Empty;
			string key = (OptionValueName + id + @"_" + name).ToUpper();
			string nameNew = GetString(key);
			return (key == nameNew) ? name : nameNew;
		}

		/// <summary>
		/// Null when the option does not exist or is not a bool option; the layout code tests
		/// against false, so a missing option counts as on.
		/// </summary>
		public bool? GetOptionBool(string id)
		{
			PrintOption opt = PrintOption.FindOption(_options, id);
			if ((opt == null) || (opt.OptionType != PrintOptionType.Bool))
				return null;
			return opt.BoolValue;
		}

		public string GetOptionValue(string id)
		{
			PrintOption opt = PrintOption.FindOption(_options, id);
			if (opt == null)
				return null;
			return opt.Value;
		}

		/// <summary>
		/// With applyPrefer, fills in the document's landscape, page size and a culture where the
		/// setting has none. The culture is the first stored table that the UI culture or one of
		/// its parents matches. The setting's options are rebuilt in document order: an existing
		/// one keeps its value, and its order if set, but takes the document's texts, type, value
		/// names and purposes. Its value is copied back into the document. Pages are then sorted by
		/// option order.
		/// </summary>
		public void ApplyPrintSetting(IPrintSetting ps, bool applyPrefer)
		{
			if (ps == null)
				return;
			if (applyPrefer)
			{
				if (ps.PreferLandscape == null)
					ps.PreferLandscape = this.PreferLandscape;
				if ((ps.PreferPageSize == null) || (ps.PreferPageSize == PrintPapeSize.Unknown))
					ps.PreferPageSize = this.PreferPageSize;
				if (string.IsNullOrEmpty(ps.CultrueName))
				{
					CultureInfo curCult = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    foreach (string name in Cultures)
					{
						try
						{
							if (string.Compare(name, NeutralName, true) == 0)
								continue;
							CultureInfo cult = new CultureInfo(name);
							if (CurCultIs(cult))
							{
								ps.CultrueName = name;
								break;
							}
						}
						catch (Exception)
						{ }
					}
				}
			}
            if (ps.Options != null)
			{
                // The setting's options are snapshotted and its list cleared, so afterwards it
                // holds only entries for document options.
                var psOpts = new List<PrintOption>(ps.Options.Items);
				ps.Options.Items.Clear();
				foreach (PrintOption docOpt in _options)
				{
					PrintOption psOpt = PrintOption.FindOption(psOpts, docOpt.Id);
					if (psOpt != null)
					{
						psOpt.Title = docOpt.Title;
						psOpt.Description = docOpt.Description;
						psOpt.OptionType = docOpt.OptionType;
						// The user's value is kept across rebuilding the name/value list.
						string val = psOpt.Value;
						psOpt.NameValues.Clear();
						foreach (KeyValuePair<string, string> pair in docOpt.NameValues)
							psOpt.NameValues.Add(pair);
						psOpt.Value = val;
						psOpt.Purposes.Clear();
						foreach (string purpose in docOpt.Purposes)
							psOpt.Purposes.Add(purpose);
						docOpt.Value = psOpt.Value;
						if (psOpt.Order < 0)
							psOpt.Order = docOpt.Order;
					}
					else
					{
						// An option new to the setting starts as a copy of the document option.
						psOpt = new PrintOption(docOpt);
					}
					ps.Options.Items.Add(psOpt);
				}
			}
            List<PrintObj> pages = new List<PrintObj>(Children);
            // A page's rank is the Order of the option whose id is the page's condition; pages
            // without such an option, or with a negative order, rank int.MaxValue and sort last.
            // Ranks [max, 2, 1] sort to [1, 2, max].
            Func<PrintObj, int> pageOrder = delegate(PrintObj p)
            {
                string op = (p as PrintPage)?.Condition;
                var option = PrintOption.FindOption(ps.Options?.Items, op);
                if (option == null || option.Order < 0) return int.MaxValue; else return option.Order;
            };
            pages.Sort(new StableComparer<PrintObj>(pages, (l, r) => pageOrder(l) - pageOrder(r)));
			Children.Clear();
			foreach (PrintObj page in pages)
				Children.Add(page);
			// Without a purpose the options keep their values.
			if (string.IsNullOrEmpty(this.Purpose))
				return;
			// Each bool option not visible for the document's purpose is switched on exactly when
			// its purposes list contains that purpose.
			foreach (PrintOption opt in _options)
			{
				for (int i = _options.Count - 1; i >= 0; i--)
				{
					if ((opt.OptionType != PrintOptionType.Bool) || (opt.IsVisibleOn(this.Purpose)))
						continue;
					opt.BoolValue = opt.Purposes.Contains(this.Purpose);
				}
			}
		}

        /// <summary>
        /// Compares names case-insensitively from the UI culture up through its parents, so UI
        /// culture fr-CA matches a table named "fr" at the second step. The invariant culture
        /// itself is never compared.
        /// </summary>
        private static bool CurCultIs(CultureInfo cult)
		{
			CultureInfo curCult = System.Threading.Thread.CurrentThread.CurrentUICulture;
			do
			{
				if (curCult.Name.ToLower() == cult.Name.ToLower())
					return true;
				curCult = curCult.Parent;
			} while (curCult != CultureInfo.InvariantCulture);
			return false;
		}

		/// <summary>
		/// Each option becomes an item element. Image and permanent-signature values are written as
		/// referenced files, signature values are not written, and other values are written as
		/// plain text. Order uses the invariant culture.
		/// </summary>
		private void OptionsToXml(XmlElement xmleEle, IXmlContext cnt)
		{
			XmlElement optsEle = cnt.CreateElement("Options");
			xmleEle.AppendChild(optsEle);
			foreach (PrintOption opt in _options)
			{
				XmlElement eleItem = cnt.CreateElement("item");
				optsEle.AppendChild(eleItem);
				XmlToolkit.SetAttribute(eleItem, "key", opt.Id);
				XmlToolkit.SetAttribute(eleItem, "type", PrintOption.OptionTypeToString(opt.OptionType));
				if ((opt.OptionType == PrintOptionType.Image) || (opt.OptionType == PrintOptionType.PermanentSignature))
					XmlToolkit.SetReferencedFileAttribute(eleItem, cnt, "value", opt.Value, null, null, RefFileType.Image);
                else if (opt.OptionType != PrintOptionType.Signature)
                    XmlToolkit.SetAttribute(eleItem, "value", opt.Value);
				XmlToolkit.SetAttribute(eleItem, "values", opt.NameValuesString);
				XmlToolkit.SetAttribute(eleItem, "purposes", opt.PurposesString);
				XmlToolkit.SetAttribute(eleItem, "Order", opt.Order.ToString(CultureInfo.InvariantCulture));
			}
		}

		/// <summary>
		/// Rebuilds the options from item elements, skipping items without a key. Value names,
		/// titles and descriptions go through the localization tables, which FromXml loads first.
		/// Order defaults to -1 when absent, which ApplyPrintSetting and page sorting treat as
		/// unordered.
		/// </summary>
		private void OptionsFromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			_options.Clear();
			XmlElement optsEle = xmlEle["Options"];
			if (optsEle == null)
				return;
			foreach (XmlElement ele in optsEle.SelectNodes(@"item"))
			{
				if (ele == null)
                    continue;
				string id = ele.GetAttribute(@"key");
				if (string.IsNullOrEmpty(id))
				{
					continue;
				}
				PrintOption opt = new PrintOption();
				opt.Id = id;
				opt.OptionType = PrintOption.OptionTypeFromString(XmlToolkit.GetAttribute(ele, @"type"));
				if ((opt.OptionType == PrintOptionType.Image) || (opt.OptionType == PrintOptionType.PermanentSignature))
					opt.Value = XmlToolkit.GetUnzippedPathFromAttribute(ele, cnt, "value");
                else if (opt.OptionType != PrintOptionType.Signature)
                    opt.Value = XmlToolkit.GetAttribute(ele, "value");
				opt.NameValuesString = XmlToolkit.GetAttribute(ele, @"values");
				// Each entry's name is replaced by its localized name, while the stored value
				// stays the same.
				var nameValues = new List<KeyValuePair<string, string>>(opt.NameValues);
				opt.NameValues.Clear();
				foreach (KeyValuePair<string, string> nameValue in nameValues)
				{
					opt.NameValues.Add(new KeyValuePair<string, string>(GetOptionValueName(id, nameValue.Key), nameValue.Value));
				}
				opt.PurposesString = XmlToolkit.GetAttribute(ele, @"purposes");
				opt.Order = XmlToolkit.GetInt32Attribute(ele, @"Order", -1);
				opt.Title = GetOptionTitle(id);
				opt.Description = GetOptionDescription(id);
				_options.Add(opt);
			}
		}

        private DocOptions Options { get { return _docOptions; } }

		#endregion

        private string _xmlZipBaseFolder;
        private Dictionary<string, PrintFont> _fonts = new Dictionary<string, PrintFont>();
        private Dictionary<string, PrintPen> _pens = new Dictionary<string, PrintPen>();
        private Dictionary<string, PrintColor> _colors = new Dictionary<string, PrintColor>();
        private PrintFont _defaultFont = new PrintFont();
        private IXmlZipSubContents _subContents = XmlableFactory.CreateXmlZipSubContents();
        private IEventHandlerMgr _SubContentsChangedMgr = EventHandlerMgr.Create();
        /// <summary>
        /// Outer key is the upper-cased culture name, or DEFAULT for the neutral table; inner keys
        /// are upper-cased string keys.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _localization = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Null until CurrentCulture is first read or CurrentCultureName is set.
        /// </summary>
        private CultureInfo _curCulture = null;
        private List<PrintOption> _options = new List<PrintOption>();
        /// <summary>
        /// Null after a DataContext change until the TemplateEngine property rebuilds it.
        /// </summary>
        private TemplateEngine _templateEngine;
        private DocOptions _docOptions;
	}
}
