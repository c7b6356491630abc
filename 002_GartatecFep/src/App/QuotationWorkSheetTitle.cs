/*
 * Holds one heading row of a quotation worksheet: its nesting level, its full title path joined by
 * the separator, and its amount and tax amount.
 */
using OpenTK;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;
using Gartatec.Production;
using System;

namespace Gartatec.Fep.App
{
    public class QuotationWorkSheetTitle
    {
        public const string TITLE_SEPERATOR = "@###@";
        public int Level { get; set; }

        public string FullTitle { get; set; } = string.Empty;

        public double Amount { get; set; }
        public double TaxAmount { get; set; }
        public string CurrentTitle()
        {
            if (string.IsNullOrEmpty(this.FullTitle)) { return string.Empty; }
            string[] tilteStr = this.FullTitle.Split(TITLE_SEPERATOR, StringSplitOptions.None);
            if (tilteStr.Length <= Level) { return string.Empty; }
            return tilteStr[Level];
        }
    }

}
