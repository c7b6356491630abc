/*
 * Caches derived data for one Region2dObj: the bounding rectangle, signed area and total line
 * count are computed on first request and kept in nullable fields. Transform methods pass the
 * change on to the region and keep the caches in step. Offset shifts a cached rectangle, Rotate
 * and RotateAt drop only the rectangle, and Transfrom drops both the rectangle and the area.
 * MapLineIndex converts between one index over all lines (frame first, then each hole in order)
 * and a polygon plus a local index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.GeometryLib{
  /// <summary>
  /// Region2dObj的辅助数据类
  /// </summary>
  public class Region2dObjInfo : Poly2dInfo{
    private Region2dObj _region;
    private Rect2d? _boundingRect;
    private double? _signedArea;
    private int? _lineCount;

    /// <summary>
    /// 构造函数
    /// </summary>
    public Region2dObjInfo(Region2dObj region){
      _region = region;
    }

    /// <summary>
    /// 拷贝一份辅助数据
    /// </summary>
    public override Poly2dInfo Clone(bool copyLineData){
      return new Polygon2dObjInfo(GeoApiPoly.CloneRegion(_region, copyLineData));
    }

    //把区域本身加入列表
    public override void GetSourcePolygon2dObjs(IList<Polygon2dObj> list){
      list.Add(_region);
    }

    /// <summary>
    /// 得到只包含区域本身的列表
    /// </summary>
    public override IList<Polygon2dObj> SourcePolygon2dObjs{
      get { return  new[]{  _region};}
    }

    public override Rect2d BoundingRect{
      get{
        if (_boundingRect.HasValue == false)
          _boundingRect = _region.BoundingRect;
        return _boundingRect.Value;
      }
    }

    public override double SignedArea{
      get{
        if (_signedArea.HasValue == false)
          _signedArea = _region.SignedArea;
        return _signedArea.Value;
      }
    }

    public override void Offset(Vector2d vt){
      base.Offset(vt);
      // A translation keeps the area, so only the cached rectangle moves. It is copied out, offset
      // and stored back, because Nullable's Value returns a copy.
      if (_boundingRect.HasValue){
        Rect2d tmp = _boundingRect.Value;
        tmp.Offset(vt);
        _boundingRect = tmp;
      }
      _region.Offset(vt);
    }

    public override void Rotate(Angle ang){
      if (!ang.IsValid || ang == Angle.Right)
        return;
      base.Rotate(ang);
      // Rotation changes the axis-aligned bounds but not the area, so _signedArea stays cached.
      _boundingRect = null;
      _region.Rotate(ang);
    }

    public override void RotateAt(Point2d pt, Angle ang){
      if (!ang.IsValid || ang == Angle.Right)
        return;
      base.RotateAt(pt, ang);
      _boundingRect = null;
      _region.RotateAt(pt, ang);
    }

    public override void Transfrom(Matrix2d mt){
      if (mt == null)
        return;
      base.Transfrom(mt);
      _boundingRect = null;
      _signedArea = null;
      _region.Transform(mt);
    }

    public override int PolyLineCount{
      get{
        if (_lineCount.HasValue == false){
          // Counts the frame lines plus each hole's lines; the total is cached after the first
          // count.
          int linesCount = _region.Lines.Count;
          for (int i = 0; i < _region.HoleCount; ++i){
            Polygon2dObj hole = _region.GetHole(i);
            linesCount += hole.Lines.Count;
          }
          _lineCount = linesCount;
        }
        return _lineCount.Value;
      }
    }
    /// <summary>
    /// Example: with a 4-line frame and a first hole of 3 lines, index 5 is past the frame, becomes
    /// 1 after subtracting 4, and maps to that hole with local index 1. An index beyond all lines
    /// returns false and leaves poly and polyInd untouched.
    /// </summary>
    public override bool MapLineIndex(int allLinesIndex, ref Polygon2dObj poly, ref int polyInd){
      if (allLinesIndex < 0)
        return false;
      int totalInd = allLinesIndex;
      int frameCnt = _region.Lines.Count;
      if (allLinesIndex < frameCnt){
        // The frame is reported as the region object itself, which the reverse MapLineIndex also
        // expects.
        poly = _region;
        polyInd = totalInd;
        return true;
      }
      totalInd -= frameCnt;
      for (int i = 0; i < _region.HoleCount; ++i){
        Polygon2dObj hole = _region.GetHole(i);
        int holeCnt = hole.Lines.Count;
        if (totalInd < holeCnt){
          poly = hole;
          polyInd = totalInd;
          return true;
        }
        totalInd -= holeCnt;
      }
      return false;
    }
    /// <summary>
    /// Reverse of the overload above: with a 4-line frame, local index 1 of the first hole gives 5.
    /// The frame must be passed as the region object; an unknown polygon or an out-of-range local
    /// index returns false.
    /// </summary>
    public override bool MapLineIndex(Polygon2dObj poly, int polyInd, ref int allLinesIndex){
      if (polyInd < 0)
        return false;
      if (poly == _region){
        if (polyInd >= _region.Lines.Count)
          return false;
        allLinesIndex = polyInd;
        return true;
      }
      int totalInd = _region.Lines.Count;
      for (int i = 0; i < _region.HoleCount; ++i){
        Polygon2dObj hole = _region.GetHole(i);
        if (poly == hole){
          if (polyInd >= hole.Lines.Count)
            return false;
          allLinesIndex = polyInd + totalInd;
          return true;
        }
        totalInd += hole.Lines.Count;
      }
      return false;
    }

    /// <summary>
    /// 判断pt是否在区域内部
    /// </summary>
    public override int Contains(Point2d pt){
      return GeoApiPoly.ContainsPoint(this, pt);
    }
  }
}
