using System;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.Print
{
    /// <summary>
    /// Represents a physical printed paper that has title, footer, up, bottom, left and right borders.
    /// Each one has visible switcher and display visibility, when both of those are visible, the
    /// corresponding border will be drawn.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>
    /// <see cref="PrintBorderStack.BoundingRect"/> property represents the outmost rectangle of the print
    /// page, that is where the page's border line will be drawn.
    /// </b>
    /// It is responsible for:
    /// 1. layouting itself and its children according to its <see cref="PrintBorderStack.Border"/>
    ///    object. That is: <see cref="PrintBorderStack.Layout"/>
    /// 2. drawing itself and its children includs its <see cref="PrintBorderStack.Border"/> object.
    ///    That is <see cref="PrintBorderStack.Draw"/>.
    /// </para>
    /// <para>
    /// If one of its border is not visible, it will only draw a title or a footer when it is available.
    /// </para>
    /// </remarks>
    [Xmlable("PrintPage", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintPage : PrintBorderStack
    {
        /// <summary>
        /// Gets or sets the title of the page.
        /// </summary>
        /// <remarks>
        /// The top align border
        /// line is drawn if the border is visible, otherwise, the title is drawn
        /// aligning with right timmed top border line.
        /// </remarks>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the footer of the page.
        /// </summary>
        /// <remarks>
        /// The bottom align border
        /// line is drawn if the border is visible, otherwise, the footer is drawn
        /// aligning with right timmed bottom border line.
        /// </remarks>
        public string Footer { get; set; }

        /// <summary>
        /// Gets or sets whether this page is mergeable when page aligning
        /// is going to happen.
        /// </summary>
        public bool Mergeable { get; set; }

        /// <summary>
        /// Gets or sets whether the page has no horizontal margin when page aligning.
        /// </summary>
        public bool HoriNoMargin { get; set; }

        /// <summary>
        /// Gets or sets whether the page has no vertical margin when page aligning.
        /// </summary>
        public bool VertNoMargin { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public PrintPage()
        {
            // Mergeable defaults to true. FromXml passes the current value as the default, so a
            // missing attribute keeps it true.
            this.Mergeable = true;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="rhs">The place to copy from.</param>
        /// <param name="withChildren"></param>
        protected PrintPage(PrintPage rhs, bool withChildren)
            : base(rhs, withChildren)
        {
            Title = rhs.Title;
            Footer = rhs.Footer;
            Mergeable = rhs.Mergeable;
            HoriNoMargin = rhs.HoriNoMargin;
            VertNoMargin = rhs.VertNoMargin;
        }

        #region implements PrintObj

        /// <summary>
        /// Clone this object. <see cref="PrintObj.Clone"/>
        /// </summary>
        /// <param name="withChildren">Whether clone contained objects.</param>
        /// <returns>A newly created <see cref="PrintPage"/> object.</returns>
        public override PrintObj Clone(bool withChildren)
        {
            return new PrintPage(this, withChildren);
        }

        /// <summary>
        /// Used by subclasses for drawing itself. <see cref="PrintObj.DrawSelf"/>
        /// </summary>
        /// <param name="pv">The print view instance. This is specified to avoid a direct call of PrintView.Current in MonoTouch.</param>
        /// <param name="dc">The graphics to draw onto.</param>
        protected override void DrawSelf(IPrintView pv, object dc)
        {
            // The base draws first, so the title, footer and side borders are drawn over it.
            base.DrawSelf(pv, dc);
            var doc = Document;
            // With no document, or when "Misc_PrintTitle" is unset (null), the title is drawn.
            // Only an explicit false suppresses it.
            if (doc == null || (doc.GetOptionBool("Misc_PrintTitle") ?? true))
            {
                // A top border, when present, replaces the plain title text.
                if (TopBorder != null) TopBorder.Draw(pv, dc);
                else if (!string.IsNullOrEmpty(Title))
                {
                    PrintFont font = PrintObj.GetDrawFontById(this, "Title");
                    // The text is measured against the page width plus one, so a title exactly as
                    // wide as the page is not wrapped.
                    SizePrt sz = pv.GetTextSize(Title, font, ActualRect.Width + 1);
                    // The title sits right-aligned just above the page's top edge. With a right
                    // edge of 500, a top of 100 and a 120x20 text, the rect is (380,80)-(500,100).
                    RectPrt rt = new RectPrt(ActualRect.Right - sz.Width, ActualRect.Top - sz.Height, ActualRect.Right, ActualRect.Top);
                    pv.DrawText(dc, font, Title, rt, Rotation.None);
                }
            }
            // This follows the same rule as the title, controlled by "Misc_PrintFooter".
            if (doc == null || (doc.GetOptionBool("Misc_PrintFooter") ?? true))
            {
                if (BottomBorder != null) BottomBorder.Draw(pv, dc);
                else if (!string.IsNullOrEmpty(Footer))
                {
                    PrintFont font = PrintObj.GetDrawFontById(this, "Footer");
                    var sz = pv.GetTextSize(Footer, font, ActualRect.Width + 1);
                    double top = ActualRect.Bottom;
                    // The footer sits below whichever is lower, the page bottom or the document
                    // bottom, and is right-aligned to the document's right edge when there is one.
                    if (doc != null) top = Math.Max(doc.ActualRect.Bottom, top);
                    double right = doc != null ? doc.ActualRect.Right : ActualRect.Right;
                    RectPrt rt = new RectPrt(right - sz.Width, top, right,
                        top + sz.Height);
                    pv.DrawText(dc, font, Footer, rt, Rotation.None);
                }
            }
            // The side borders are drawn regardless of the title and footer options.
            if (LeftBorder != null) LeftBorder.Draw(pv, dc);
            if (RightBorder != null) RightBorder.Draw(pv, dc);
        }


        /// <summary>
        /// Draw this object and all of contained objects.
        /// </summary>
        /// <param name="pv">The print view instance. This is specified to avoid a direct call of PrintView.Current in MonoTouch.</param>
        /// <param name="dc">Drawing concept.</param>
        /// <remarks>
        /// WaterMark is drawn after Draw method (probably override)
        /// </remarks>
        public override void Draw(IPrintView pv, object dc)
        {
            base.Draw(pv, dc);
            // Drawn after base.Draw so the watermark lies on top of the page and all its children.
            pv.DrawWaterMark(dc, ActualRect);
        }
        #endregion

        #region implements IXmlable

        /// <summary>
        /// Initialize object from the specified Xml element node. <see cref="IXmlable.FromXml"/>
        /// </summary>
        /// <param name="xmlEle">The xml element node to get value from.</param>
        /// <param name="cnt"></param>
        public override void FromXml(System.Xml.XmlElement xmlEle, IXmlContext cnt)
        {
            // The base attributes load first, then the page's own.
            base.FromXml(xmlEle, cnt);
            Title = XmlToolkit.GetAttribute(xmlEle, "Title");
            Footer = XmlToolkit.GetAttribute(xmlEle, "Footer");
            Mergeable = XmlToolkit.GetBoolAttribute(xmlEle, "Mergeable", Mergeable);
        }

        /// <summary>
        /// Retrieve the current values of the fields and properties to the specified
        /// Xml element node. <see cref="IXmlable.ToXml"/>
        /// </summary>
        /// <param name="xmlEle">The xml element to save to.</param>
        /// <param name="cnt"></param>
        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "Title", Title);
            XmlToolkit.SetAttribute(xmlEle, "Footer", Footer);
            XmlToolkit.SetAttribute(xmlEle, "Mergeable", Mergeable);
        }
        #endregion
    }
}
