/*
 * Represents an axis-aligned rectangle as two IntervalPrt objects, one for X and one for Y. Every
 * edge, size, containment, union, intersection, offset and inflation is expressed through the
 * matching interval operation. Left and Right are the X interval's Min and Max, and Top and Bottom
 * are the Y interval's. The border operators shrink or grow a rectangle by a BorderPrt, and the
 * "left,top,right,bottom" string form round-trips through PrtMath's invariant formatting.
 */
#region Using Directives
using System;
#endregion

namespace Gartatec.Print
{
	/// <summary>
	/// 双精度的矩形区域对象
	/// </summary>
	public class RectPrt
	{
        // 内部变量
        private IntervalPrt _x = new IntervalPrt();
        /// <summary>
        /// Each rectangle owns its interval objects; constructors and Set call Set on them rather
        /// than storing the caller's intervals.
        /// </summary>
        private IntervalPrt _y = new IntervalPrt();


		// --------------------------------------------
		// 构造函数
		// --------------------------------------------
		public RectPrt()
		{
		}

		public RectPrt(double left, double top, double right, double bottom)
        {
            _x.Set(left, right);
            _y.Set(top, bottom);
        }

        public RectPrt(RectPrt rhs)
        {
            _x.Set(rhs._x);
            _y.Set(rhs._y);
        }

        public RectPrt(PointPrt pt)
        {
            _x.Set(pt.X);
            _y.Set(pt.Y);
        }

        public RectPrt(double x, double y)
        {
            _x.Set(x);
            _y.Set(y);
        }

        public RectPrt(PointPrt pt1, PointPrt pt2)
        {
            _x.Set(pt1.X, pt2.X);
            _y.Set(pt1.Y, pt2.Y);
        }

        public RectPrt(IntervalPrt interX, IntervalPrt interY)
        {
            _x.Set(interX);
            _y.Set(interY);
        }

        public RectPrt(SizePrt size)
        {
            _x.Set(0, size.Width);
            _y.Set(0, size.Height);
        }

        /// <summary>
        /// Shrinks the rectangle inward by each side of the border: 0,0,100,50 minus a border of 10
        /// on every side gives 10,10,90,40.
        /// </summary>
        public static RectPrt operator -(RectPrt rc, BorderPrt bd)
        {
            double left = rc.Left;
            double top = rc.Top;
            double right = rc.Right;
            double bottom = rc.Bottom;

            left += bd.LeftSide;
            right -= bd.RightSide;
            // If necessary, collapse rect to a point
            if (right < left)
            {
                // A border wider than the rectangle collapses that axis to a midpoint: Left 0 and
                // Right 10 with sides 8 and 6 become 8 and 4, so both end up at 6.
                right = left = (right + left)/2;
            }

            top += bd.TopSide;
            bottom -= bd.BottomSide;

            // If necessary, collapse rect to a point
            if (bottom < top)
            {
                bottom = top = (bottom + top)/2;
            }

            return new RectPrt(left, top, right, bottom);
        }

        public static RectPrt operator +(RectPrt rc, BorderPrt bd)
        {
            // Growing subtracts a negated border and so reuses the shrink logic; with positive
            // sides the edges only move outward, so no collapse happens.
            var b = new BorderPrt(-bd.LeftSide, -bd.TopSide, -bd.RightSide, -bd.BottomSide);
            return rc - b;
        }
		// --------------------------------------------
		// 属性
		// --------------------------------------------
        protected IntervalPrt XIntervalPrt
        {
            get { return _x; }
        }

        protected IntervalPrt YIntervalPrt
        {
            get { return _y; }
        }
        
        public SizePrt Size
        {
            get 
            {
                return new SizePrt(_x.Length, _y.Length);
            }
        }

        public bool IsEmpty
        {
            get
            {
                // A rectangle that is empty on either axis counts as empty.
                return _x.IsEmpty || _y.IsEmpty;
            }
        }

		// --------------------------------------------
		// 方法
		// --------------------------------------------
        public void Set(RectPrt rhs)
        {
            // Null and self are ignored, so copying a rectangle onto itself does nothing.
            if (rhs == null || rhs == this)
                return;
            _x.Set(rhs._x);
            _y.Set(rhs._y);
        }

        public void Set(double left, double top, double right, double bottom)
        {
            _x.Set(left, right);
            _y.Set(top, bottom);
        }

        public void SetX(double left, double right)
        {
            _x.Set(left, right);
        }

        public void SetLeftWidth(double left, double width)
        {
            _x.Set(left, left + width);
        }

        /// <summary>
        /// Keeps the current Left and moves Right to Left plus the width.
        /// </summary>
        public void SetWidth(double width)
        {
            SetLeftWidth(Left, width);
        }

        public void SetY(double top, double bottom)
        {
            _y.Set(top, bottom);
        }

        public void SetTopHeight(double top, double height)
        {
            _y.Set(top, top + height);
        }

        public void SetHeight(double height)
        {
            // Keeps the current Top and moves Bottom to Top plus the height.
            SetTopHeight(Top, height);
        }

        public double Left
        {
            get { return _x.Min; }
        }

        public double Right
        {
            get { return _x.Max; }
        }

        public double Top
        {
            get { return _y.Min; }
        }

        public double Bottom
        {
            get { return _y.Max; }
        }

        public PointPrt TopLeft
        {
            get
            {
                return new PointPrt(Left, Top);
            }
        }

        public PointPrt TopRight
        {
            get
            {
                return new PointPrt(Right, Top);
            }
        }

        public PointPrt BottomRight
        {
            get
            {
                return new PointPrt(Right, Bottom);
            }
        }

        public PointPrt BottomLeft
        {
            get
            {
                return new PointPrt(Left, Bottom);
            }
        }

        public PointPrt Center
        {
            get
            {
                return new PointPrt(_x.Center, _y.Center);
            }
        }

        public double Width
        {
            get { return _x.Length; }
        }

        public double Height
        {
            get { return _y.Length; }
        }

		/// <summary>
		/// 判断一个点是否在矩形内
        /// -1， 不在，0， 在edge上, 1, 在矩形内
		/// </summary>
		public int Contains(PointPrt pt)
		{
            int nx = _x.Contains(pt.X);
            if (nx < 0)
                return -1;

            int ny = _y.Contains(pt.Y);
            if (ny < 0)
                return -1;

            // Multiplying combines the two axis results: 1 and 1 give inside, and a 0 on either
            // axis gives 0, the edge case, for example a point on the left edge that lies within
            // the vertical range.
            return nx * ny;

		}

		/// <summary>
		/// 判断另一个矩形是否在矩形内
        /// -1， 不在，0， 在edge上, 1, 在矩形内
		/// </summary>
		public int Contains(RectPrt rhs)
		{
            int nx = _x.Contains(rhs._x);
            if (nx < 0)
                return -1;

            int ny = _y.Contains(rhs._y);
            if (ny < 0)
                return -1;

            return nx * ny;
		}

		/// <summary>
		/// 把矩形扩展到包含pt
		/// </summary>
		public void ExpandToInclude(PointPrt pt)
		{
            _x.ExpandToInclude(pt.X);
            _y.ExpandToInclude(pt.Y);
        }

		public void ExpandToInclude(double x, double y)
		{
            _x.ExpandToInclude(x);
            _y.ExpandToInclude(y);
		}

		public void ExpandToInclude(RectPrt rhs)
		{
            _x.ExpandToInclude(rhs._x);
            _y.ExpandToInclude(rhs._y);
		}

		public void ExpandToIncludeX(double x)
		{
            _x.ExpandToInclude(x);
		}

		public void ExpandToIncludeY(double y)
		{
            _y.ExpandToInclude(y);
		}

		/// <summary>
		/// 判断两个矩形是否想交，false 表示两个矩形不相交
		/// </summary>
		public bool Overlaps(RectPrt rhs)
		{
            // Overlap needs both axes to intersect; a shared span on X alone is not enough.
            return _x.IsIntersect(rhs._x) && _y.IsIntersect(rhs._y);
		}
		/// <summary>
		/// 两个矩形相交的区域
		/// </summary>
		public bool Intersect(RectPrt rhs, ref RectPrt result)
		{
            // The X step writes into result before Y is tested, so X is saved first; if Y then
            // fails, X is put back and a false return leaves result's X as it was.
            double savX_Min = result._x.Min;
            double savX_Max = result._x.Max;
            if (!_x.Intersect(rhs._x, ref result._x))
                return false;

            if (!_y.Intersect(rhs._y, ref result._y))
            {
                result._x.Set(savX_Min, savX_Max);
                return false;
            }
            return true;
		}

		public void Offset(double x, double y)
		{
            _x.Offset(x);
            _y.Offset(y);
		}

        /// <summary>
        /// Applies the same amount to both axes through each interval's own Inflate.
        /// </summary>
        public void Inflate(double val)
        {
            _x.Inflate(val);
            _y.Inflate(val);
        }

        public void Inflate(double xval, double yval)
        {
            _x.Inflate(xval);
            _y.Inflate(yval);
        }

		public override string ToString()
		{
            // Written as left,top,right,bottom, the order FromString expects.
            var sb = new System.Text.StringBuilder(PrtMath.ToString(Left));
            sb.Append(',');
            sb.Append(PrtMath.ToString(Top));
            sb.Append(',');
            sb.Append(PrtMath.ToString(Right));
            sb.Append(',');
            sb.Append(PrtMath.ToString(Bottom));
            return sb.ToString();
		}
		
		public static RectPrt FromString(string str)
		{
			if (string.IsNullOrEmpty(str))
				return null;

            try
            {
                // Exactly four comma-separated parts are required, as in "0,0,100,50"; any other
                // count returns null without logging.
                string[] arr = str.Split(',');
                if (arr.Length != 4)
                    return null;

                double left = PrtMath.ToDouble(arr[0]);
                double top = PrtMath.ToDouble(arr[1]);
                double right = PrtMath.ToDouble(arr[2]);
                double bottom = PrtMath.ToDouble(arr[3]);
                return new RectPrt(left, top, right, bottom);
            }
            catch (Exception ex)
            {
                // Parse failures are logged as warnings and become a null result instead of an
                // exception.
                LogPrint.LogWarn("RectPrt.FromString", ex);
            }
            return null;
		}
	}
}
