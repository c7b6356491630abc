/*
 * Printable text element that holds text, font, rotation and flags. It measures itself through the
 * IPrintView during layout, draws into its laid-out rectangle and round-trips its settings through
 * XML. With a rotation, width and height swap roles: text is measured against the available
 * height, and the measured height becomes the width while the measured width becomes the height.
 * Copies share the font object with their source.
 */
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.Print
{
    [Xmlable("PrintText", IsUnique = false, OnlyRefByOwner = true)]
    public class PrintText : PrintElement
    {
        public string Text { get; set; }
        public bool AbandonIfEmpty { get; set; }
        public PrintFont Font { get; set; }
        public Rotation Rotation { get; set; }
        public bool MergeToPrevText { get; set; }

        #region ConstructorAndCopyConstructor

        /// <summary>
        /// New text elements start with a margin of 2.
        /// </summary>
        public PrintText()
        {
            Margin.Set(2);
        }

        protected PrintText(PrintText rhs)
            : base(rhs)
        {
            Text = rhs.Text;
            AbandonIfEmpty = rhs.AbandonIfEmpty;
            Font = rhs.Font;
            Rotation = rhs.Rotation;
            MergeToPrevText = rhs.MergeToPrevText;
        }

        #endregion

        /// <summary>
        /// Read and written through GetBinding/SetBinding under the key "TextBinding".
        /// </summary>
        public string TextBinding { get { return GetBinding("TextBinding"); } set { SetBinding("TextBinding", value); } }

        /// <summary>
        /// Any rotation other than None counts as vertical.
        /// </summary>
        public override bool IsRotated2Vertical { get { return Rotation != Rotation.None; } }

        #region Methods

        /// <summary>
        /// Uses the copy constructor; withChildren does not change the result.
        /// </summary>
        public override PrintObj Clone(bool withChildren)
        {
            return new PrintText(this);
        }

        public override void LayoutWidth(IPrintSetting ps, IPrintView pv)
        {
            if (Rotation == Rotation.None)
            {
                // Hidden text gets width 0. Visible text is measured wrapped to the bounding width
                // minus the horizontal margins.
                double width = Visibility == Visibility.Visible ? pv.GetTextSize(Text, GetDrawFont(this, Font), BoundingRect.Width - Margin.HorizontalSum).Width : 0;
                ActualRect.SetWidth(width);
            }
            else
            {
                double width = 0;
                if (Visibility == Visibility.Visible)
                {
                    // Rotated text runs along the available height, so its measured height becomes
                    // the element's width.
                    double curHeight = GetTextRotatedLayoutHeight();
                    width = pv.GetTextSize(Text, GetDrawFont(this, Font), curHeight).Height;
                }
                ActualRect.SetWidth(width);
            }
        }

        public override void LayoutHeight(IPrintSetting ps, IPrintView pv)
        {
            string textNotEmpty = Text;
            // Empty or hidden text is measured as one space, so the element still keeps one line
            // of height.
            if (string.IsNullOrEmpty(textNotEmpty) || Visibility != Visibility.Visible) textNotEmpty = " ";
            if (Rotation == Rotation.None)
            {
                ActualRect.SetHeight(pv.GetTextSize(textNotEmpty, GetDrawFont(this, Font), BoundingRect.Width - Margin.HorizontalSum).Height);
            }
            else
            {
                double curHeight = GetTextRotatedLayoutHeight();
                // With no positive height to wrap against, the text is measured unwrapped and its
                // full length becomes the height.
                if (!PrtMath.IsPositive(curHeight))
                    ActualRect.SetHeight(pv.GetTextSize(textNotEmpty, GetDrawFont(this, Font)).Width);
                else
                    ActualRect.SetHeight(pv.GetTextSize(textNotEmpty, GetDrawFont(this, Font), curHeight).Width);
            }
            // Base processing runs only after ActualRect has its height.
            base.LayoutHeight(ps, pv);
        }

        /// <summary>
        /// Fallback chain for the length available to rotated text: a positive row height, then the
        /// bounding height minus vertical margins, then the parent's height, then the document's
        /// height, which is returned even when it is not positive. Example: a null row height and a
        /// bounding height of 50 with margins 2+2 give 46.
        /// </summary>
        private double GetTextRotatedLayoutHeight()
        {
            double? h = GetRowHeight();
            if (h != null && PrtMath.IsPositive(h.Value)) return h.Value;
            var height = BoundingRect.Height - Margin.VerticalSum;
            if (PrtMath.IsPositive(height)) return height;
            if (Parent != null) height = Parent.ActualRect.Height;
            if (PrtMath.IsPositive(height)) return height;
            if (Document != null) height = Document.ActualRect.Height;
            return height;
        }

        protected override void DrawSelf(IPrintView pv, object dc)
        {
            pv.DrawText(dc, GetDrawFont(this, Font), Text, ActualRect, Rotation);
        }

        #endregion

        #region IXmlable

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);
            Text = XmlToolkit.GetAttribute(xmlEle, "Text");
            Font = xmlEle.FromChildElement(cnt, "Font") as PrintFont;
            AbandonIfEmpty = xmlEle.GetBoolAttribute("AbandonIfEmpty", false);
            // Missing or unrecognised Rotation text falls back to None; absent bool attributes
            // read as false.
            Rotation? rotation = RotationFromString(XmlToolkit.GetAttribute(xmlEle, "Rotation"));
            Rotation = rotation == null ? Rotation.None : (Rotation)rotation;
            MergeToPrevText = xmlEle.GetBoolAttribute("MergeToPrevText", false);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);
            XmlToolkit.SetAttribute(xmlEle, "Text", Text);
            xmlEle.ToChildElement(cnt, "Font", Font);
            xmlEle.SetAttribute("AbandonIfEmpty", AbandonIfEmpty, false);
            XmlToolkit.SetAttribute(xmlEle, "Rotation", RotationToString(Rotation));
            xmlEle.SetAttribute("MergeToPrevText", MergeToPrevText, false);
        }

        #endregion
    }
}
