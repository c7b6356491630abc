/*
 * Represents an axis-aligned rectangle as a pair of Interval values, one for x and one for y, and
 * passes nearly every operation to those two intervals. Edges come from each interval's Min and
 * Max, and size comes from Length. Containment, expansion, intersection, offset and inflation all
 * run per axis. Setters that take a width or height keep the left or bottom edge fixed. ToString
 * writes left, top, right, bottom, the same order as the four-number constructor, so FromString
 * can read its output back. The static LayoutRects only computes translation vectors that pack a
 * list of rectangles into bottom-aligned rows; it never moves the rectangles.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Gartatec.GeometryLib{

    /// <summary>
    /// 矩形,表示为两个区间
    /// </summary>
    public struct Rect2d{

        /// <summary>
        /// Horizontal extent; Left and Right read its Min and Max.
        /// </summary>
        private Interval _x;
        /// <summary>
        /// Vertical extent; Bottom and Top read its Min and Max, so Top is the larger y.
        /// </summary>
        private Interval _y;

        /// <summary>
        /// 从左下和右上点构造矩形
        /// </summary>
        public Rect2d(double left, double top, double right, double bottom){
            // Arguments arrive as left, top, right, bottom, but the y interval is built bottom
            // first. Set and FromString use the same pairing.
            _x = new Interval(left, right);
            _y = new Interval(bottom, top);
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        public Rect2d(Rect2d rhs){
            _x = rhs._x;
            _y = rhs._y;
        }

        /// <summary>
        /// 仅从一个点构造矩形(矩形退化为点)
        /// </summary>
        public Rect2d(Point2d pt){
            _x = new Interval(pt.X);
            _y = new Interval(pt.Y);
        }

        /// <summary>
        /// 仅从一个点构造矩形(矩形退化为点)
        /// </summary>
        public Rect2d(double x, double y){
            _x = new Interval(x);
            _y = new Interval(y);
        }

        /// <summary>
        /// 从矩形的两个对角点构造矩形
        /// </summary>
        public Rect2d(Point2d pt1, Point2d pt2){
            _x = new Interval(pt1.X, pt2.X);
            _y = new Interval(pt1.Y, pt2.Y);
        }

        /// <summary>
        /// 基于两个区间构造矩形
        /// </summary>
        public Rect2d(Interval interX, Interval interY){
            _x = interX;
            _y = interY;
        }

        /// <summary>
        /// 从一个大小构造矩形,矩形的左下角为(0,0)
        /// </summary>
        public Rect2d(Size2d size){
            // Width goes on x and Height on y, both starting at 0: a 3×2 size gives x 0..3 and y
            // 0..2.
            _x = new Interval(0, size.Width);
            _y = new Interval(0, size.Height);
        }

        /// <summary>
        /// 水平区间
        /// </summary>
        public Interval XInterval{
            get { return _x; }
        }

        /// <summary>
        /// 垂直区间
        /// </summary>
        public Interval YInterval{
            get { return _y; }
        }

        /// <summary>
        /// 得到矩形的大小,宽度为width,高度为height
        /// </summary>
        public Size2d Size{
            // Size2d's constructor throws ArgumentException if either length is negative.
            get { return new Size2d(_x.Length, _y.Length); }
        }

        /// <summary>
        /// 令当前矩形等于rhs
        /// </summary>
        public void Set(Rect2d rhs){
            _x.Set(rhs._x);
            _y.Set(rhs._y);
        }

        /// <summary>
        /// 从左下和右上点构造矩形
        /// </summary>
        public void Set(double left, double top, double right, double bottom){
            _x.Set(left, right);
            _y.Set(bottom, top);
        }

        /// <summary>
        /// 令当前矩形的左右边沿为left和right
        /// </summary>
        public void SetX(double left, double right){
            _x.Set(left, right);
        }

        /// <summary>
        /// 令当前矩形的左边沿为left和宽度为width
        /// </summary>
        public void SetLeftWidth(double left, double width){
            _x.Set(left, left+width);
        }

        /// <summary>
        /// 令当前矩形的宽度为width
        /// </summary>
        public void SetWidth(double width){
            // Keeps the current left edge: with Left 2 and width 3, the x interval becomes 2..5.
            // SetHeight does the same with Bottom.
            SetLeftWidth(Left, width);
        }

        /// <summary>
        /// 令当前矩形的上下边沿为bottom和top
        /// </summary>
        public void SetY(double bottom, double top){
            _y.Set(bottom, top);
        }

        /// <summary>
        /// 令当前矩形的下边沿为bottom和高度为height
        /// </summary>
        public void SetBottomHeight(double bottom, double height){
            _y.Set(bottom, bottom+height);
        }

        /// <summary>
        /// 令当前矩形的高度为height
        /// </summary>
        public void SetHeight(double height){
            SetBottomHeight(Bottom, height);
        }

        /// <summary>
        /// 左边沿坐标
        /// </summary>
        public double Left{
            get { return _x.Min; }
        }

        /// <summary>
        /// 右边沿坐标
        /// </summary>
        public double Right{
            get { return _x.Max; }
        }

        /// <summary>
        /// 顶边沿坐标
        /// </summary>
        public double Top{
            get { return _y.Max; }
        }

        /// <summary>
        /// 底边沿坐标
        /// </summary>
        public double Bottom{
            get { return _y.Min; }
        }

        /// <summary>
        /// 左上角点
        /// </summary>
        public Point2d TopLeft{
            get { return new Point2d(Left, Top); }
        }

        /// <summary>
        /// 右上角点
        /// </summary>
        public Point2d TopRight{
            get { return new Point2d(Right, Top); }
        }

        /// <summary>
        /// 右下角点
        /// </summary>
        public Point2d BottomRight{
            get { return new Point2d(Right, Bottom); }
        }

        /// <summary>
        /// 左下角点
        /// </summary>
        public Point2d BottomLeft{
            get { return new Point2d(Left, Bottom); }
        }

        /// <summary>
        /// 中心点
        /// </summary>
        public Point2d Center{
            get { return new Point2d(_x.Center, _y.Center); }
        }

        /// <summary>
        /// 矩形的宽度
        /// </summary>
        public double Width{
            get { return _x.Length; }
        }

        /// <summary>
        /// 矩形的高度
        /// </summary>
        public double Height{
            get { return _y.Length; }
        }

        /// <summary>
        /// 判断点是否被包容在当前矩形中(包括边界,根据误差进行判断)
        /// 返回两个方向上的判断结果之积,任一方向为负时返回-1
        /// </summary>
        public int Contains(Point2d pt){
            // Each axis answers through Interval.Contains, and a negative code on x returns before
            // y is checked.
            int xi = _x.Contains(pt.X);
            if (xi < 0)
                return -1;
            int yi = _y.Contains(pt.Y);
            if (yi < 0)
                return -1;
            // Reached only when both codes are non-negative. The early returns stop two negative
            // codes from multiplying into a positive result, which would report an outside point
            // as contained.
            return xi * yi;
        }

        /// <summary>
        /// 判断rhs是否被完全包容在当前矩形中(包括边界,根据误差进行判断)
        /// 返回两个方向上的判断结果之积,任一方向为负时返回-1
        /// </summary>
        public int Contains(Rect2d rhs){
            // Same per-axis scheme as the point overload, testing rhs's interval against this one
            // on each axis.
            int xi = _x.Contains(rhs._x);
            if (xi < 0)
                return -1;
            int yi = _y.Contains(rhs._y);
            if (yi < 0)
                return -1;
            return xi * yi;
        }

        /// <summary>
        /// 对当前矩形进行扩充以包容点
        /// </summary>
        public void ExpandToInclude(Point2d pt){
            _x.ExpandToInclude(pt.X);
            _y.ExpandToInclude(pt.Y);
        }

        /// <summary>
        /// 对当前矩形进行扩充以包容点
        /// </summary>
        public void ExpandToInclude(double x, double y){
            _x.ExpandToInclude(x);
            _y.ExpandToInclude(y);
        }

        /// <summary>
        /// 对当前矩形进行扩充以包容矩形
        /// </summary>
        public void ExpandToInclude(Rect2d rhs){
            _x.ExpandToInclude(rhs._x);
            _y.ExpandToInclude(rhs._y);
        }

        /// <summary>
        /// 对当前矩形进行水平向扩充以包容x坐标
        /// </summary>
        public void ExpandToIncludeX(double x){
            _x.ExpandToInclude(x);
        }

        /// <summary>
        /// 对当前矩形进行垂直向扩充以包容y坐标
        /// </summary>
        public void ExpandToIncludeY(double y){
            _y.ExpandToInclude(y);
        }

        /// <summary>
        /// 判断rhs是否与当前矩形重叠
        /// </summary>
        public bool Overlaps(Rect2d rhs){
            // Both axes must intersect, so rectangles that share an x range but are apart in y do
            // not overlap.
            return _x.IsIntersect(rhs._x) && _y.IsIntersect(rhs._y);
        }

        /// <summary>
        /// 判断rhs是否与当前矩形相交，
        /// 如果相交的话，result是交集区域，如果不相交的话result不变
        /// </summary>
        /// <param name="rhs">另一个矩形</param>
        /// <param name="result">交集区域，输入矩形时可以任意初始化</param>
        /// <returns>相交时返回真</returns>
        public bool Intersect(Rect2d rhs, ref Rect2d result){
            // The x intersection writes into result._x before y is tested, so the old x bounds are
            // saved here. If y then fails, they are put back and result keeps its previous x
            // bounds.
            double left = result._x.Min, right = result._x.Max;
            // When x fails, the method returns at once and result._x is left as Interval.Intersect
            // leaves it.
            if (!_x.Intersect(rhs._x, ref result._x))
                return false;
            if (!_y.Intersect(rhs._y, ref result._y)){
                result._x.Set(left, right);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 平移矩形
        /// </summary>
        public void Offset(Vector2d vt){
            _x.Offset(vt.I);
            _y.Offset(vt.J);
        }

        /// <summary>
        /// 膨胀矩形
        /// </summary>
        public void Inflate(double val){
            _x.Inflate(val);
            _y.Inflate(val);
        }

        /// <summary>
        /// 膨胀矩形,不改变自己并返回膨胀过后的矩形
        /// </summary>
        public Rect2d GetInflat(double val){
            // rt starts as a copy of this struct value; Inflate changes rt, and rt is returned.
            Rect2d rt = this;
            rt.Inflate(val);
            return rt;
        }

        /// <summary>
        /// 在水平方向膨胀矩形x,垂直方向上膨胀矩形y
        /// </summary>
        public void Inflate(double xval, double yval){
            _x.Inflate(xval);
            _y.Inflate(yval);
        }

        /// <summary>
        /// 在水平方向膨胀矩形x,垂直方向上膨胀矩形y
        /// </summary>
        public Rect2d GetInflat(double xval, double yval){
            Rect2d rt = this;
            rt.Inflate(xval, yval);
            return rt;
        }

        /// <summary>
        /// 求点到矩形的距离的平方
        /// </summary>
        public double DistanceSqr(Point2d pt){
            // Splits the plane into nine zones around the rectangle. Beyond a corner,
            // Point2d.DistanceSqr to that corner is used. Beside an edge, only the squared gap on
            // one axis counts. Inside or on the edge, the result is 0. Example: for x 0..4, y 0..2
            // and the point (6,1), x is past Right while y is in range, giving (6-4)² = 4.
            if (pt.X > Right){
                if (pt.Y > Top)
                    return pt.DistanceSqr(TopRight);
                else if (pt.Y < Bottom)
                    return pt.DistanceSqr(BottomRight);
                else
                    return (pt.X - Right) * (pt.X - Right);
            }
            if (pt.X < Left){
                if (pt.Y > Top)
                    return pt.DistanceSqr(TopLeft);
                else if (pt.Y < Bottom)
                    return pt.DistanceSqr(BottomLeft);
                else
                    return (Left - pt.X) * (Left - pt.X);
            }
            // Here x lies within Left..Right, so only the vertical gap counts.
            if (pt.Y > Top)
                return (pt.Y - Top) * (pt.Y - Top);
            else if (pt.Y < Bottom)
                return (Bottom - pt.Y) * (Bottom - pt.Y);
            // The point is inside or on the boundary.
            return 0;
        }

        /// <summary>
        /// 简单的将矩形绕中心旋转错位,即把中心移动到旋转后的位置,由于实现简单且不稳健,一般情况下不要使用!
        /// </summary>
        public void SimpleRotate(double radian){
            SimpleRotate(new Angle(radian));
        }

        /// <summary>
        /// 简单的将矩形绕中心旋转错位,即把中心移动到旋转后的位置,由于实现简单且不稳健,一般情况下不要使用!
        /// </summary>
        public void SimpleRotate(Angle angle){
            // Only the center's displacement is applied through Offset. Width and height are kept,
            // so the result is a moved copy of the same box, not the rotated outline.
            Point2d center = Center;
            Point2d pt = center;
            Point2d.Rotate(ref pt, angle);
            Offset(pt - center);
        }

        /// <summary>
        /// 简单的将矩形绕顶基点旋转错位,即把中心移动到旋转后的位置,由于实现简单且不稳健,一般情况下不要使用!
        /// </summary>
        public void SimpleRotateAt(Point2d center, double radian){
            SimpleRotateAt(center, new Angle(radian));
        }

        /// <summary>
        /// 简单的将矩形绕顶基点旋转错位,即把中心移动到旋转后的位置,由于实现简单且不稳健,一般情况下不要使用!
        /// </summary>
        public void SimpleRotateAt(Point2d center, Angle angle){
            Point2d cntr = Center;
            Point2d pt = cntr;
            Point2d.RotateAt(ref pt, center, angle);
            // Same translation-only approach as SimpleRotate, with the center moved by
            // Point2d.RotateAt about the given point.
            Offset(pt - cntr);
        }

        /// <summary>
        /// 简单镜像:只把矩形的中心移动到镜像后的位置
        /// </summary>
        public void SimpleReflect(Point2d pt, Angle angle){
            Point2d center = Center;
            Point2d mt = center;
            Point2d.Reflect(ref mt, pt, angle);
            // Translation only, like SimpleRotate: the center is mirrored across the line through
            // pt at angle, and the rectangle is offset by that move.
            Offset(mt - center);
        }

        /// <summary>
        /// 优化镜像:只对矩形的对角进行镜像
        /// </summary>
        public void SimpleReflect(Point2d pt){
            Point2d topLeft = TopLeft;
            Point2d.Reflect(ref topLeft, pt);
            Point2d bottomRight = BottomRight;
            Point2d.Reflect(ref bottomRight, pt);
            // Two opposite corners are reflected through pt, and the rectangle is rebuilt from
            // them with the diagonal-point constructor, replacing this value whole.
            this = new Rect2d(topLeft, bottomRight);
        }

        /// <summary>
        /// 转换为字符串(顺序为左上,右下)
        /// </summary>
        public override string ToString(){
            // Writes left, top, right, bottom through GeoMath.ToString, the order FromString reads
            // back.
            StringBuilder sb = new StringBuilder(GeoMath.ToString(Left));
            sb.Append(',');
            sb.Append(GeoMath.ToString(Top));
            sb.Append(',');
            sb.Append(GeoMath.ToString(Right));
            sb.Append(',');
            sb.Append(GeoMath.ToString(Bottom));
            return sb.ToString();
        }

        /// <summary>
        /// 从字符串转换(顺序为左上,右下)
        /// </summary>
        public static Rect2d? FromString(string str){
            if (string.IsNullOrEmpty(str))
                return null;
            try{
                string[] strs = str.Split(',');
                // Any count other than four comma-separated fields gives null.
                if (strs.Length != 4)
                    return null;
                double l = GeoMath.ToDouble(strs[0]);
                double t = GeoMath.ToDouble(strs[1]);
                double r = GeoMath.ToDouble(strs[2]);
                double b = GeoMath.ToDouble(strs[3]);
                return new Rect2d(l, t, r, b);
            }catch (Exception ex){
                // Any exception thrown inside the try is logged as a warning, and the method falls
                // through to null instead of throwing.
                LogGeo.LogWarn("Rect2d.FromString", ex);
            }
            return null;
        }

        /// <summary>
        /// 得到一组点的点框(点集为空时返回null)
        /// </summary>
        public static Rect2d? GetPointsRect(IList<Point2d> pts){
            if (pts == null || pts.Count == 0)
                return null;
            // Starts from a zero-size rectangle at the first point, so the box does not stretch to
            // the origin or any other seed value. The loop visits pts[0] again, which changes
            // nothing.
            Rect2d rc = new Rect2d(pts[0]);
            foreach (Point2d pt in pts)
                rc.ExpandToInclude(pt);
            return rc;
        }

        /// <summary>
        /// 对一组矩形进行排版,采用从左到右,从上到下的排版方法,每行矩形底部对齐,行间距为space.Height,
        /// 列间距为space.Width,每行的高度都取本行的最大高度,
        /// 排好之后的矩形可以通过Rect2d.Offset平移到合适的位置.
        /// 排版后各矩形的顺序不变,排版后要平移的向量为vts[i],其中i是该矩形在列表rcs中的索引,
        /// 排版后所有矩形的点框为rcAll.
        /// </summary>
        /// <param name="rcs">矩形列表,排版之后各矩形中的顺序不变</param>
        /// <param name="destWidth">对齐宽度</param>
        /// <param name="maxExceedWidth">允许超过对齐宽度destWidth的矩形宽度</param>
        /// <param name="space">矩形之间的间隔</param>
        /// <param name="vts">每个矩形平移的向量,此参数是输出参数</param>
        /// <param name="rcAll">计算排版后的所有矩形的点框,此参数是输出参数</param>
        public static void LayoutRects(IList<Rect2d> rcs, double destWidth, double maxExceedWidth, Size2d space, IList<Vector2d> vts, out Rect2d rcAll){
            // vts is emptied, then gets one vector per rectangle, appended row by row in list
            // order. For an empty list, no vectors are added and rcAll is a zero rectangle at the
            // origin.
            vts.Clear();
            ////计算本行的宽度
            double _curWidthSum = 0, nextRowDy = 0, curRowDy = 0;
            ////用于处理最后一行
            int lineFirstIndex = 0;
            double maxWidthSum = 0;
            bool processLastRow = false;
            // Rows grow downward from y = 0. A rectangle joins the current row if it is the row's
            // first, if the row width so far plus its own width stays within destWidth, or if the
            // row is still under destWidth and the sum overshoots by at most maxExceedWidth.
            // Otherwise the row is closed. Closing lowers nextRowDy by the row's tallest height,
            // places each member's bottom-left at (curX, nextRowDy), subtracts space.Height, and
            // backs i up so the same rectangle starts the next row.
            for (int i = 0; i < rcs.Count; ++i){
                Rect2d curRc = rcs[i];
                bool isNewLine = false;
                if (!processLastRow){
                    //如果本列的号码是本行的第一个,则不换行
                    if (lineFirstIndex == i){
                        isNewLine = false;
                    }else{
                        // _curWidthSum already includes space.Width after each earlier rectangle
                        // in the row, so this test counts the gaps too.
                        double tmp = _curWidthSum + curRc.Width;
                        //如果总宽度不超过目标宽度,肯定不换行
                        if (tmp <= destWidth){
                            isNewLine = false;
                        }else if (_curWidthSum >= destWidth){
                            //如果本行已经超过目标宽度,则肯定另行
                            isNewLine = true;
                        }else{
                            //剩下的情况就是本角色刚好超过目标宽度
                            double exceed = tmp - destWidth;
                            if (exceed > maxExceedWidth)
                                isNewLine = true;
                        }
                    }
                }else{
                    //如果是排版最后一行,则肯定另行
                    isNewLine = true;
                }
                //如果要新开行,则遍历本行,根据本行的对齐方法进行排版,然后清除一些值
                if (isNewLine){
                    ////本行的底部对齐
                    nextRowDy -= curRowDy;
                    //直接对齐
                    double curX = 0;
                    // In a normal break the row ends at i-1, because rcs[i] starts the next row.
                    // On the final pass it ends at i, the last rectangle.
                    for (int j = processLastRow ? i : i-1, k = lineFirstIndex; k <= j; ++k){
                        // Example: widths 3, 4, 5, heights 2, 1, 3, destWidth 6, maxExceedWidth 1,
                        // space 1×1. Adding the second rectangle would make 8, which is 2 over, so
                        // row one holds only the first, with its bottom-left at (0,-2). Row two
                        // starts below the gap at -3 and holds the second at (0,-4). Adding the
                        // third would make 10, so it forms the last row at (0,-8). maxWidthSum
                        // ends at 5, so rcAll spans x 0..5 and y -8..0.
                        Point2d pt = new Point2d(curX, nextRowDy);
                        vts.Add(pt - rcs[k].BottomLeft);
                        curX += rcs[k].Width;
                        //计算出右侧最大边界
                        if (k != j)
                            curX += space.Width;
                    }
                    // curX carries no trailing gap, so it is the row's real width; the widest row
                    // sets the layout width.
                    maxWidthSum = Math.Max(maxWidthSum, curX);
                    //保存下一行的第一个号码
                    lineFirstIndex = i;
                    //保存下一行的总宽度和最大高度,下一行的起始Y坐标
                    _curWidthSum = 0;
                    curRowDy = 0;
                    //下一行
                    --i;
                    //如果已经排对最后一行,则不需要行间距,直接退出
                    if (!processLastRow)
                        nextRowDy -= space.Height;
                    else
                        break;
                }else{
                    //开新行之后,重新计算当前行最大高度和宽度
                    //计算本行的下端基线坐标最大值
                    curRowDy = Math.Max(curRowDy, curRc.Height);
                    //计算本行的总宽度
                    _curWidthSum += curRc.Width + space.Width;
                }
                //必须要在如下代码放在最后,因为i在处理最后一行时会有改变,如果换行时i的取值为rcs.Count,超过边界
                if (i == rcs.Count - 1){
                    // The last index arms one more pass: --i plus the loop's ++i revisits that
                    // index, which then takes the new-line branch, places the final row and
                    // breaks.
                    processLastRow = true;
                    --i;
                }
            }//for
            ////得到起点为(0,0)的点框
            rcAll = new Rect2d(0, 0, maxWidthSum, nextRowDy);
        }

    }//Rect2d
}
