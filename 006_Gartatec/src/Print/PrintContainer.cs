/*
 * Base for print objects that hold child objects and draw a box around them. It keeps the children
 * list plus optional pens for the inner lines, the whole border and each side, and a fill color.
 * Child generation is passed down to each child in list order. Drawing uses either one bordered
 * rectangle or four sides with separate pens. XML reading and writing handle the base PrintObj
 * data first, then children, each named pen element and the FillColor attribute.
 */
using System.Collections.Generic;

using Gartatec.Xmlable;

namespace Gartatec.Print
{
	public abstract class PrintContainer : PrintObj
	{
		private PrintChildrenList _children;
		private PrintPen _innerPen;
		private PrintPen _borderPen;
		private PrintPen _leftPen;
		private PrintPen _topPen;
		private PrintPen _rightPen;
		private PrintPen _bottomPen;
		private PrintColor _fillColor = null;

		public PrintContainer()
		{
			_children = new PrintChildrenList(this);
		}
		/// <summary>
		/// Pen and fill color references are taken from rhs, and the children list starts empty.
		/// With withChildren true, each child of rhs is added as child.Clone(withChildren), so
		/// nested containers are cloned to the same depth.
		/// </summary>
		public PrintContainer(PrintContainer rhs, bool withChildren)
			: base(rhs)
		{
			_children = new PrintChildrenList(this);
			_innerPen = rhs._innerPen;
			_borderPen = rhs._borderPen;
			_leftPen = rhs._leftPen;
			_topPen = rhs._topPen;
			_rightPen = rhs._rightPen;
			_bottomPen = rhs._bottomPen;
			_fillColor = rhs._fillColor;
			if (withChildren)
			{
				foreach (var child in rhs.Children)
					_children.Add(child.Clone(withChildren));
			}
		}

		#region Properties
		public override IList<PrintObj> Children
		{
			get
			{
				return _children;
			}
		}
		/// <summary>
		/// Adds each object to the children list in order; objs is enumerated directly, so a null
		/// argument throws.
		/// </summary>
		public void AppendChildren(IEnumerable<PrintObj> objs)
		{
			foreach (var child in objs)
				_children.Add(child);
		}

		/// <summary>
		/// Depth-first search that returns true as soon as a direct child is a T or any nested
		/// container holds one, so a T several levels down is still found.
		/// </summary>
		public bool ContainsChild<T>() where T : PrintObj
		{
			foreach (var c in Children)
			{
				if (c is T)
					return true;
				var pc = c as PrintContainer;
				if (pc != null && pc.ContainsChild<T>())
					return true;
			}
			return false;
		}

		public PrintPen InnerPen
		{
			get { return _innerPen; }
			set { _innerPen = value; }
		}

		public PrintPen BorderPen
		{
			get { return _borderPen; }
			set { _borderPen = value; }
		}

		public PrintPen LeftPen
		{
			get { return _leftPen; }
			set { _leftPen = value; }
		}

		public PrintPen TopPen
		{
			get { return _topPen; }
			set { _topPen = value; }
		}

		public PrintPen RightPen
		{
			get { return _rightPen; }
			set { _rightPen = value; }
		}

		public PrintPen BottomPen
		{
			get { return _bottomPen; }
			set { _bottomPen = value; }
		}

		public PrintColor FillColor
		{
			get { return _fillColor; }
			set { _fillColor = value; }
		}
		#endregion

		#region Implement abstract methods
		/// <summary>
		/// Generate children from this PrintObj. Here the PrintObj just generate its Actual Size without knowing its parent,
		/// </summary>
		/// <param name="ps">Where to use the settings during generating children.</param>
		/// <param name="pv">The PrintView for creating the actual size.</param>
		public override void GenerateChildren(IPrintSetting ps, IPrintView pv)
		{
			// Count is re-read on every pass, so children added by a child's GenerateChildren are
			// visited too.
			for (int i = 0; i < _children.Count; ++i)//It may change the children collection      
			{
				PrintObj child = _children[i];
				child.GenerateChildren(ps, pv);
			}
		}

		public override void LayoutActual(IPrintSetting ps, IPrintView pv)
		{
			// Only the container's own actual size is set here from its margins; children are not
			// laid out by this method.
			SetActualWidthByMargin();
			SetActualHeightByMargin();
		}

		#endregion

		#region Draw
		protected override void DrawSelf(IPrintView pv, object dc)
		{
			base.DrawSelf(pv, dc);
			// With no side pen set, one rectangle draws both the fill and the BorderPen outline;
			// BorderPen is ignored as soon as any side pen is given.
			if (LeftPen == null && TopPen == null && RightPen == null && BottomPen == null)
			{
				pv.DrawRect(dc, BorderPen, FillColor, BoundingRect);
			}
			else
			{
				//No need specially give a pen, since Left, Top, Right and Bottom pens have been specify
				pv.DrawRect(dc, null, FillColor, BoundingRect);

				// The fill is drawn before the four sides, so the lines stay on top; each side
				// gets its own pen, which is null for sides left unset.
				pv.DrawLine(dc, LeftPen, BoundingRect.BottomLeft, BoundingRect.TopLeft);
				pv.DrawLine(dc, TopPen, BoundingRect.TopLeft, BoundingRect.TopRight);
				pv.DrawLine(dc, RightPen, BoundingRect.TopRight, BoundingRect.BottomRight);
				pv.DrawLine(dc, BottomPen, BoundingRect.BottomRight, BoundingRect.BottomLeft);
			}
		}
		#endregion Draw

		public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.FromXml(xmlEle, cnt);
			// Unnamed child elements go into the children list, then each pen is read from its
			// named element. FillColor passes the current _fillColor as the second argument to
			// PrintColorFromString.
			XmlToolkit.FromChildElement(xmlEle, cnt, null, _children);
			InnerPen = XmlToolkit.FromChildElement(xmlEle, cnt, "InnerPen") as PrintPen;
			BorderPen = XmlToolkit.FromChildElement(xmlEle, cnt, "BorderPen") as PrintPen;
			LeftPen = XmlToolkit.FromChildElement(xmlEle, cnt, "LeftPen") as PrintPen;
			TopPen = XmlToolkit.FromChildElement(xmlEle, cnt, "TopPen") as PrintPen;
			RightPen = XmlToolkit.FromChildElement(xmlEle, cnt, "RightPen") as PrintPen;
			BottomPen = XmlToolkit.FromChildElement(xmlEle, cnt, "BottomPen") as PrintPen;
			FillColor = PrintObj.PrintColorFromString(XmlToolkit.GetAttribute(xmlEle, "FillColor"), _fillColor);
		}

		public override void ToXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
		{
			base.ToXml(xmlEle, cnt);
			// Mirrors FromXml: children first, then the pens in the same order, then FillColor as
			// a hex string.
			XmlToolkit.ToChildElement(xmlEle, cnt, null, _children);
			XmlToolkit.ToChildElement(xmlEle, cnt, "InnerPen", InnerPen);
			XmlToolkit.ToChildElement(xmlEle, cnt, "BorderPen", BorderPen);
			XmlToolkit.ToChildElement(xmlEle, cnt, "LeftPen", LeftPen);
			XmlToolkit.ToChildElement(xmlEle, cnt, "TopPen", TopPen);
			XmlToolkit.ToChildElement(xmlEle, cnt, "RightPen", RightPen);
			XmlToolkit.ToChildElement(xmlEle, cnt, "BottomPen", BottomPen);
			XmlToolkit.SetAttribute(xmlEle, "FillColor", PrintObj.PrintColorToHexString(FillColor));
		}

	}
}
