/*
 * Holds the four side thicknesses of a border or margin and converts them to and from
 * comma-separated text. Every constructor and Set overload ends in the four-value Set, so one or
 * two values are spread across the sides the same way everywhere. ToString always writes four
 * values, which FromString reads back through its four-part branch.
 */
using System;
using System.Text;

namespace Gartatec.Print
{
    /// <summary>
    /// Margins similar to CSS box model
    /// https://www.w3schools.com/css/css_boxmodel.asp
    /// direction clockwise (as for CSS)
    /// </summary>
    public class BorderPrt
    {
        /// <summary>
        /// Side thicknesses are kept in the order left, top, right, bottom, and nothing here limits
        /// their sign or size.
        /// </summary>
        double _left;
        double _top;
        double _right;
        double _bottom;
        public BorderPrt() : this(0.0) { }
        public BorderPrt(double thickness) : this(thickness, thickness) { }
        /// <summary>
        /// The horizontal value goes to left and right, and the vertical value to top and bottom:
        /// (1, 2) gives left 1, top 2, right 1, bottom 2.
        /// </summary>
        public BorderPrt(double horiThickness, double verticalThickness)
            : this(horiThickness, verticalThickness,
                horiThickness, verticalThickness) { }
        public BorderPrt(double left, double top, double right, double bottom)
        { Set(left, top, right, bottom); }
        public BorderPrt(BorderPrt rhs) : this(rhs._left, rhs._top, rhs._right, rhs._bottom) { }
        public void Set(double thickness) { Set(thickness, thickness); }
        public void Set(double horiThickness, double verticalThickness)
        { Set(horiThickness, verticalThickness, horiThickness, verticalThickness); }
        public void Set(double left, double top, double right, double bottom)
        { _left = left; _top = top; _right = right; _bottom = bottom; }
        public void Set(BorderPrt rhs)
        {
            // A null argument leaves the values unchanged, and copying from itself is skipped
            // because it would change nothing.
            if (rhs == null || this == rhs)
                return;
            Set(rhs._left, rhs._top, rhs._right, rhs._bottom);
        }
        public double LeftSide
        {
            get { return _left; }
            set { _left = value; }
        }
        public double TopSide
        {
            get { return _top; }
            set { _top = value; }
        }
        public double RightSide
        {
            get { return _right; }
            set { _right = value; }
        }
        public double BottomSide
        {
            get { return _bottom; }
            set { _bottom = value; }
        }
        /// <summary>
        /// This is the total taken from a width by the left and right sides: left 3 and right 5
        /// give 8.
        /// </summary>
        public double HorizontalSum { get { return _left + _right; } }
        public double VerticalSum { get { return _top + _bottom; } }
        public override string ToString()
        {
            // The output order is left, top, right, bottom, which is the argument order FromString
            // passes to the four-value constructor.
            StringBuilder sb = new StringBuilder(PrtMath.ToString(LeftSide));
            sb.Append(',');
            sb.Append(PrtMath.ToString(TopSide));
            sb.Append(',');
            sb.Append(PrtMath.ToString(RightSide));
            sb.Append(',');
            sb.Append(PrtMath.ToString(BottomSide));
            return sb.ToString();
        }
        public static BorderPrt FromString(string str)
        {
            if (string.IsNullOrEmpty(str))
                return null;
            try
            {
                string[] results = str.Split(',');
                // Four or more parts are read as left, top, right, bottom, and any parts past the
                // fourth are ignored.
                if (results.Length >= 4)
                {
                    double leftSde = PrtMath.ToDouble(results[0]);
                    double leftTop = PrtMath.ToDouble(results[1]);
                    double rightSde = PrtMath.ToDouble(results[2]);
                    double rightBtm = PrtMath.ToDouble(results[3]);
                    BorderPrt bdr = new BorderPrt(leftSde, leftTop, rightSde, rightBtm);
                    return bdr;
                }
                // Two or three parts use the horizontal/vertical form, and a third part is
                // ignored: "1,2,9" gives left 1, top 2, right 1, bottom 2.
                if (results.Length >= 2)
                {
                    double horiBdr = PrtMath.ToDouble(results[0]);
                    double be = PrtMath.ToDouble(results[1]);
                    BorderPrt bdr = new BorderPrt(horiBdr, be);
                    return bdr;
                }
                // A single value applies to all four sides.
                if (results.Length == 1)
                {
                    double uniformBdr = PrtMath.ToDouble(results[0]);
                    BorderPrt bdr = new BorderPrt(uniformBdr);
                    return bdr;
                }
                return null;
            }
            catch (Exception ex)
            {
                LogPrint.LogWarn("BorderPrt.FromString", ex);
            }
            return null;
        }
    }
}
