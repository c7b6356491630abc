/*
 * Holds a width and height pair and rejects negative values when they are set through the
 * constructor or Set; emptiness is tested against PrtMath's length tolerance, and the text form is
 * "width,height".
 */
#region Using Directives
using System;
#endregion

namespace Gartatec.Print
{
	/// <summary>
	/// 双精度的尺寸对象
	/// </summary>
	public class SizePrt
	{
        // 内部变量
        private double _width;
        private double _height;

		// --------------------------------------------
		// 构造函数
		// --------------------------------------------
		public SizePrt()
		{
		}

		public SizePrt(double width, double height)
		{
			Set(width, height);
		}

        public void Set(double width, double height)
        {
            // Both values are checked before either is stored, so a rejected call leaves the old
            // size intact.
            if (width < 0 || height < 0)
                throw new ArgumentException("Width and Height cannot be negative.");
            _width = width;
            _height = height;
        }

        public void Set(SizePrt rhs)
        {
            // Null and self are ignored; otherwise the copy goes through the same negative-value
            // check.
            if (rhs == null || rhs == this)
                return;
            Set(rhs.Width, rhs.Height);
        }

		// --------------------------------------------
		// 属性
		// --------------------------------------------
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public bool IsWidthEmpty
        {
            // Uses PrtMath.IsZero, whose tolerance is 0.1, so a width of 0.05 already counts as
            // empty.
            get { return PrtMath.IsZero(_width); }
        }

        public bool IsHeightEmpty
        {
            get { return PrtMath.IsZero(_height); }
        }

		public override string ToString()
		{
			var sb = new System.Text.StringBuilder(PrtMath.ToString(_width));
			sb.Append(',');
			sb.Append(PrtMath.ToString(_height));
			return sb.ToString();
		}
		
		public static SizePrt FromString(string str)
		{
            if (string.IsNullOrEmpty(str))
                return null;

            try
			{
                // Splits at the first comma: "3,4" gives a 3 by 4 size. For "3,-1" the constructor
                // throws; the exception is logged as a warning and the method returns null.
                int index = str.IndexOf(',');
                if (index == -1)
                    return null;

                double width = PrtMath.ToDouble(str.Substring(0, index));
                double height = PrtMath.ToDouble(str.Substring(index + 1));
                return new SizePrt(width, height);
            }
            catch (Exception ex)
            {
                LogPrint.LogWarn("SizePrt.FromString", ex);
            }
            return null;
		}
	}
}
