using System;
using System.Globalization;

namespace Gartatec.Print
{
    /// <summary>
    /// Describes the height of a row: automatic, pixels or a percentage of the page.
    /// </summary>
    public class PrintRowHeight
    {
        protected RowHeightType _type = RowHeightType.Auto;
        /// <summary>
        /// Auto always carries the value 1.
        /// </summary>
        protected double _value = 1;

        public PrintRowHeight()
        {
        }

        /// <summary>
        /// Gets the unit type of the PrintRowHeight structure.
        /// </summary>
        public RowHeightType HeightType
        {
            get { return _type; }
        }
        /// <summary>
        /// Gets the value of the PrintRowHeight. type dependent.
        /// For Pixel, the height in pixels.
        /// For PagePercent, the percentage of the page.
        /// For Auto, always 1.0.
        /// </summary>
        public double HeightValue
        {
            get { return _value; }
        }

        /// <summary>
        /// This method sets the type of PrintRowHeight to Auto.
        /// </summary>
        public void SetAuto()
        {
            Clear();
            _type = RowHeightType.Auto;
            _value = 1;
        }
        private void Clear()
        {
            _type = RowHeightType.Auto;
            _value = 1;
        }
        public void Set(PrintRowHeight rhs)
        {
            if (rhs == null || this == rhs)
                return;

            _type = rhs._type;
            _value = rhs._value;
        }
        /// <summary>
        /// This method sets the type of PrintRowHeight to Pixel.
        /// </summary>
        public void SetPixel(double pixel)
        {
            Clear();
            _type = RowHeightType.Pixel;
            _value = pixel;
        }

        public void SetPagePercent(double per)
        {
            Clear();
            _type = RowHeightType.PagePercent;
            _value = per;
        }

        /// <summary>
        /// Auto gives an empty string, which FromString reads back as Auto. F1 rounds, e.g. 12.34
        /// becomes "12.3".
        /// </summary>
        public override string ToString()
        {
            switch (_type)
            {
                case RowHeightType.PagePercent:
                    return _value.ToString("F1", CultureInfo.InvariantCulture) + "%";
                case RowHeightType.Pixel:
                    return _value.ToString("F1", CultureInfo.InvariantCulture);
            }

            return "";
        }

        /// <summary>
        /// 按字符串进行转换
        /// </summary>
        /// <param name="str">包含百分号则为页的百分比（1%）,否则为像素（1）</param>
        /// <returns>返回转换后的PrintRowHeight</returns>
        public static PrintRowHeight FromString(string str)
        {
            PrintRowHeight rh = new PrintRowHeight();
            if (string.IsNullOrEmpty(str))
                return rh;

            if (rh.FromPercentString(str))
                return rh;

            if (rh.FromPixelString(str))
                return rh;

            return rh;
        }

        private bool FromPercentString(string str)
        {
            str = str == null ? null : str.Trim();
            if (string.IsNullOrEmpty(str))
                return false;

            int pos = str.IndexOf('%');
            // A '%' at position 0 (e.g. "%" or "%5") is rejected. Text after the first '%' is
            // ignored, so "25%x" gives 25.
            if (pos <= 0)
                return false;

            string r = str.Substring(0, pos);
            double per;
            if (!double.TryParse(r, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out per))
                return false;

            // Fields are written only after a successful parse, so a failed percent attempt leaves
            // the value Auto for the pixel attempt.
            _value = per;
            _type = RowHeightType.PagePercent;
            return true;
        }

        private bool FromPixelString(string str)
        {
            str = str == null ? null : str.Trim();
            if (string.IsNullOrEmpty(str))
                return false;

            double px;
            if (!double.TryParse(str, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out px))
                return false;

            _value = px;
            _type = RowHeightType.Pixel;
            return true;
        }
    }
}
