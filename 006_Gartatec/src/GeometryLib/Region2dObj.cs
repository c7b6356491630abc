/*
 * An abstract base that builds the polygon operations of a holed region from two members a
 * subclass supplies, Frame and Holes. Transform, Rotate, RotateAt, Offset and Reflect apply to the
 * frame and then to each hole in turn. BoundingRect, ExpandRectToInclude and both Project
 * overloads read the frame alone. Distance, signed area, arc detection and line merging combine
 * results over the frame and every hole.
 */
using System;
using System.Collections.Generic;

namespace Gartatec.GeometryLib {
  /// <summary>
  /// 可挖空的区域。不管由多少个Polygon2dObj组成，都只有一个外框。在旋转的时候应该保持外框和内洞的旋转方向不变。
  /// 本类定义了一些公共的功能:包括旋转、镜像、偏移、DistanceSqr、DistanceSqrLine等等操作,不需要子类重复实现
  /// </summary>
  public abstract class Region2dObj : Polygon2dObj {
    /// <summary>
    /// 区域的外框
    /// </summary>
    public abstract Polygon2dObj Frame { get; }
    /// <summary>
    /// 区域的内洞
    /// </summary>
    protected abstract IList<Polygon2dObj> Holes { get; }
    /// <summary>
    /// IHolededShape2d：存在着几个Holes
    /// </summary>
    public virtual int HoleCount {
      get { return Holes.Count; }
    }
    /// <summary>
    /// IHolededShape2d：得到第index个Hole
    /// </summary>
    public virtual Polygon2dObj GetHole(int index) {
      return Holes[index];
    }
    /// <summary>
    /// IHolededShape2d：查找Hole多边形的索引
    /// </summary>
    public virtual int GetHoleIndex(Polygon2dObj hole) {
      return Holes.IndexOf(hole);
    }

    /// <summary>
    /// IHolededShape2d：新建一个Holes
    /// </summary>
    /// <param name="hole">洞</param>
    /// <param name="checkClockwise">是否检查并使hole的缠绕方向为顺时针</param>
    public virtual void AddHole(Polygon2dObj hole, bool checkClockwise) {
      if (hole == null)
        return;
      if (checkClockwise)
        hole.MakeClockwise();
      // Holes may be read-only in a subclass; Region2d's Holes is until its list is allocated,
      // which is why Region2d overrides this method to allocate first.
      Holes.Add(hole);
    }

    /// <summary>
    /// IHolededShape2d：去掉一个Holes(初衷是为了实现RemoveOutlyPoints中把所有的小的Holes都去掉的功能)
    /// </summary>
    /// <param name="ind">ind表示要移除的洞的下标</param>
    public virtual void RemoveHole(int ind) {
      // Out-of-range indices, negative ones included, are ignored instead of throwing.
      if (ind < 0 || ind >= Holes.Count) //对界外删除数据的保护
        return;
      Holes.RemoveAt(ind);
    }

    /// <summary>
    /// IHolededShape2d：清除所有的holes
    /// </summary>
    public virtual void ClearHole() {
      Holes.Clear();
    }

    /// <summary>
    /// 区域Polygon2dObj：多边形类型
    /// </summary>
    public override PolyType PolyType {
      get { return PolyType.Holed; }
    }

    //Polygon2dObj：点在多边形的距离
    public override double DistanceSqr(ref Point2d pt) {
      Line2dObj ln;
      return DistanceSqrLine(ref pt, out ln);
    }

    //Polygon2dObj：点在多边形的距离
    public override double DistanceSqrLine(ref Point2d pt, out Line2dObj ln) {
      // Each candidate gets its own copy of pt, because DistanceSqrLine writes through its ref
      // argument. The copy from the best polygon so far is kept in rtr.
      Point2d rt = pt;
      double res = Frame.DistanceSqrLine(ref rt, out ln);
      Point2d rtr = rt;
      for (int i = 0; i < Holes.Count; ++i) {
        rt = pt;
        Line2dObj tmp;
        double tmpres = Holes[i].DistanceSqrLine(ref rt, out tmp);
        // Strict less-than keeps the earlier polygon on a tie, so the frame wins over a hole at
        // equal distance.
        if (tmpres < res) {
          ln = tmp;
          res = tmpres;
          rtr = rt;
        }
      }
      // pt leaves holding the point the winning call wrote back, and ln holds that polygon's line.
      pt = rtr;
      return res;
    }

    //Polygon2dObj：包围该形体的最小矩形
    public override Rect2d BoundingRect {
      get { return Frame.BoundingRect; }
    }

    //Polygon2dObj：扩充矩形到包容形体
    public override void ExpandRectToInclude(ref Rect2d rect) {
      Frame.ExpandRectToInclude(ref rect);
    }

    #region Polygon2dObj：旋转、镜像、偏移和投影
    //Polygon2dObj：线性转换
    public override void Transform(Matrix2d matrix) {
      Region2dObjTransform(matrix);
    }
    //因为框架方法中不能直接基于上面的Transform实现，可以独立出来定义，并让子类调用
    protected void Region2dObjTransform(Matrix2d matrix) {
      Frame.Transform(matrix);
      for (int i = 0; i < Holes.Count; ++i) {
        Holes[i].Transform(matrix);
      }
    }

    //Polygon2dObj：绕原点旋转
    public override void Rotate(Angle angle) {
      // An invalid angle, or one equal to Angle.Right, leaves the region unchanged. Otherwise the
      // frame and every hole turn by the same angle, so the holes keep their place inside the
      // frame.
      if (!angle.IsValid || angle == Angle.Right)
        return;
      Frame.Rotate(angle);
      for (int i = 0; i < Holes.Count; ++i) {
        Holes[i].Rotate(angle);
      }
    }

    //Polygon2dObj：绕任意点center旋转
    public override void RotateAt(Point2d center, Angle angle) {
      if (!angle.IsValid || angle == Angle.Right)
        return;
      Frame.RotateAt(center, angle);
      for (int i = 0; i < Holes.Count; ++i) {
        Holes[i].RotateAt(center, angle);
      }
    }

    //Polygon2dObj：偏移
    public override void Offset(Vector2d vt) {
      Frame.Offset(vt);
      for (int i = 0; i < Holes.Count; ++i) {
        Holes[i].Offset(vt);
      }
    }

    //Polygon2dObj：将区域投影到过原点的直线
    public override Interval Project(Angle angle) {
      return Frame.Project(angle);
    }

    //Polygon2dObj：将区域投影到直线
    public override Interval Project(Point2d pt, Angle angle) {
      return Frame.Project(pt, angle);
    }

    //Polygon2dObj：沿过点pt和角度为angle的直线反射
    public override void Reflect(Point2d pt, Angle angle) {
      Frame.Reflect(pt, angle);
      for (int i = 0; i < Holes.Count; ++i) {
        Holes[i].Reflect(pt, angle);
      }
    }
    //Polygon2dObj：基于点pt反射
    public override void Reflect(Point2d pt) {
      Frame.Reflect(pt);
      for (int i = 0; i < Holes.Count; ++i) {
        Holes[i].Reflect(pt);
      }
    }
    #endregion

    #region Polygon2dObj：判断各种特征
    //Polygon2dObj：有向面积
    public override double SignedArea {
      get {
        // Hole areas are added, not subtracted, so each hole's own sign decides whether it reduces
        // the total.
        double area = Frame.SignedArea;
        for (int i = 0; i < HoleCount; ++i)
          area += GetHole(i).SignedArea;
        return area;
      }
    }
    //Polygon2dObj：测试多边形是否为矩形(排除完全重合点,但必须有一个边为直线)
    public override bool IsRectangle {
      get {
        // Any hole rules out a rectangle before the base test runs.
        if (HoleCount != 0)
          return false;
        return base.IsRectangle;
      }
    }
    //Polygon2dObj：判断一个拥有直线边的多边形是否为横平竖直的多边形
    public override bool IsRectangleHori {
      get {
        if (HoleCount != 0)
          return false;
        return base.IsRectangleHori;
      }
    }


    //Polygon2dObj：得到内接曲线的一个多边形
    public override Polygon2dObj GetInscribedPolygon(bool copyLineData, double divAng = 0.05235987755982988) {
      Polygon2dObj poly = Frame.GetInscribedPolygon(copyLineData, divAng);
      // Always returns a new Region2d built from the inscribed frame. Each hole is inscribed with
      // the same divAng and added with checkClockwise false, so its winding is kept.
      Region2d region = new Region2d(poly, copyLineData);
      for (int i = 0; i < HoleCount; ++i) {
        region.AddHole(Holes[i].GetInscribedPolygon(copyLineData, divAng), false);
      }
      return region;
    }

    //Polygon2dObj：多边形是否排含有圆弧类型的边
    public override bool HasArcLines(bool onlyValid) {
      // Stops at the first polygon that has an arc.
      if (Frame.HasArcLines(onlyValid))
        return true;
      else {
        for (int i = 0; i < HoleCount; ++i) {
          if (Holes[i].HasArcLines(onlyValid))
            return true;
        }
      }
      return false;
    }

    //Polygon2dObj：是否合并连续的直线
    public override bool MergeCoherentLines() {
      bool re = Frame.MergeCoherentLines();
      for (int i = 0; i < HoleCount; ++i) {
        // Every hole is called even after one merge has happened, so all polygons get merged. The
        // result is true if any of them changed.
        if (Holes[i].MergeCoherentLines())
          re = true;
      }
      return re;
    }
    #endregion
  }//Region2dObj
}
