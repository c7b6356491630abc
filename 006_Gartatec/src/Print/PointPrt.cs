/*
 * Holds a mutable pair of double coordinates, with a Euclidean distance and an "x,y" text form
 * that round-trips through PrtMath's invariant-culture formatting.
 */
#region Using Directives
using System;
#endregion

// 定义一个点类
namespace Gartatec.Print
{
	/// <summary>
	/// 双精度的点对象
	/// </summary>
	public class PointPrt
	{
		// --------------------------------------------
		// 构造
		// --------------------------------------------
		public PointPrt()
		{
		}

		public PointPrt(double x, double y)
		{
			_x = x;
			_y = y;
		}
		
		// --------------------------------------------
		// 属性
		// --------------------------------------------
		public double X
		{
			get { return _x; }
			set { _x = value; }
		}

		public double Y
		{
			get { return _y; }
			set { _y = value; }
		}

		// --------------------------------------------
		// 方法
		// --------------------------------------------
		public double Distance(PointPrt pt)
		{
			// Plain Euclidean distance: from (0,0) to (3,4) the differences are 3 and 4, giving
			// sqrt(9+16) = 5.
			double xx = X - pt.X;
			double yy = Y - pt.Y;
            return Math.Sqrt(xx * xx + yy * yy);
		}

		public override string ToString()
		{
			// PrtMath.ToString writes round-trip, culture-invariant text, so FromString can
			// rebuild exactly the same values.
			var sb = new System.Text.StringBuilder(PrtMath.ToString(_x));
			sb.Append(',');
			sb.Append(PrtMath.ToString(_y));
			return sb.ToString();
		}
		
		public static PointPrt FromString(string str)
		{
            if (string.IsNullOrEmpty(str))
                return null;

            try
			{
                // Only the first comma splits the text: "1.5,2" gives X 1.5 and Y 2, and text with
                // no comma yields null.
                int index = str.IndexOf(',');
                if (index == -1)
                    return null;

                double x = PrtMath.ToDouble(str.Substring(0, index));
                double y = PrtMath.ToDouble(str.Substring(index + 1));
                return new PointPrt(x, y);
            }
            catch (Exception ex)
            {
                // A parse failure is logged as a warning instead of propagating, and the caller
                // receives null.
                LogPrint.LogWarn("PointPrt.FromString", ex);
            }
            return null;
		}

		// --------------------------------------------
		// 成员变量定义
		// --------------------------------------------
        private double _x;
        private double _y;
	}
}
