using System;
using System.Collections;
using System.Collections.Generic;

namespace Gartatec.Print
{
    /// <summary>
    /// Represent a print page cross a boundary line, maybe need one or more such
    /// objects to describe the page's top and bottom boundary lines.
    /// </summary>
    public class PrintPaging
    {
        /// <summary>
        /// Gets the page.
        /// </summary>
        public PrintPage Page { get { return _page; } }

        /// <summary>
        /// Gets the page area.
        /// </summary>
        public RectPrt PageArea { get { return _pageArea; } }

        /// <summary>
        /// Gets the paper area.
        /// </summary>
        public RectPrt PaperArea { get { return _paperArea; } }

        #region Private variables

        private PrintPage _page;
        private RectPrt _pageArea = new RectPrt();     // The area that the page is layouted on.
        private RectPrt _paperArea = new RectPrt();    // The area that the paper is labeled as.
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        private PrintPaging()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="page">The page object to keep a refrence.</param>
        private PrintPaging(PrintPage page)
        {
            _page = page;
            _pageArea.Set(page.BoundingRect);
            _paperArea.Set(page.BoundingRect);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="page">The page object to keep a refrence.</param>
        /// <param name="pageArea">The area the page occures.</param>
        /// <param name="paperArea">The area the paper occures.</param>
        private PrintPaging(PrintPage page, RectPrt pageArea, RectPrt paperArea)
        {
            _page = page;
            _pageArea.Set(pageArea);
            _paperArea.Set(paperArea);
        }

        #region public methods

        /// <summary>
        /// Splits a page taller than one sheet into parts, one per sheet it crosses.
        /// </summary>
        public static IEnumerable<PrintPaging> GetPagings(PrintPage page)
        {
            var ret = new List<PrintPaging>();
            if (page == null) return ret;
            var doc = page.Document;
            double pageHeight = doc == null ? 0 : doc.BoundingRect.Height;
            // A single part covering the whole page is returned when there is no document, the
            // page fits within one sheet height, or the sheet height is zero or less.
            if (doc == null || PrtMath.AreLessOrEqual(page.BoundingRect.Height, doc.BoundingRect.Height)
                || PrtMath.AreLessOrEqual(pageHeight, 0))
            {
                ret.Add(new PrintPaging(page));
                return ret;
            }
            // topStart is the page's offset from the document top, so the first part has less room
            // than a full sheet.
            double topStart = page.BoundingRect.Top - doc.BoundingRect.Top;
            int count = (int)Math.Floor((topStart + page.BoundingRect.Height) / pageHeight);
            double bottomHolder = topStart + page.BoundingRect.Height - count * pageHeight;
            // A leftover of 5 units or less does not get its own part and is absorbed by the last
            // part. With a sheet of 1000 and a page top offset of 200 and height 1900, the total
            // is 2100, floor gives 2, and the leftover of 100 makes 3 parts.
            if (PrtMath.AreGreater(bottomHolder, 5))
                count++;
            // This can happen when the leftover was absorbed and the whole page spans less than
            // two sheets.
            if (count == 1)
            {
                ret.Add(new PrintPaging(page));
                return ret;
            }

            for (int index = 0; index < count; index++)
            {
                RectPrt rtPage = new RectPrt(page.BoundingRect);
                double topCut, height;
                if (index == 0)
                {
                    // The first part runs from the page top to the end of the first sheet: 200 to
                    // 1000 in the example.
                    topCut = page.BoundingRect.Top;
                    height = pageHeight - topStart;
                }
                else
                {
                    // Later parts start on sheet boundaries: 1000, then 2000 in the example.
                    topCut = page.BoundingRect.Top + index * pageHeight - topStart;
                    height = pageHeight;
                }
                rtPage.SetTopHeight(topCut, height);
                // The last part is stretched or trimmed to end at the page bottom, so it holds the
                // absorbed leftover: 2000 to 2100 in the example.
                if (index == count - 1)   // the last part
                    rtPage.SetTopHeight(topCut, page.BoundingRect.Bottom - topCut);
                RectPrt rtPaper = new RectPrt(page.BoundingRect);
                if (index == 0)
                    rtPaper.SetHeight(pageHeight);
                else
                    rtPaper.SetTopHeight(doc.BoundingRect.Top, pageHeight);
                ret.Add(new PrintPaging(page, rtPage, rtPaper));
            }
            return ret;
        }
        #endregion
    }
}
