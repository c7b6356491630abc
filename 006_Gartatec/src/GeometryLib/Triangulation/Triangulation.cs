using System;
using System.Collections.Generic;
using EarcutNet;

namespace Gartatec.GeometryLib.Triangulation {
  /// <summary>
  /// Polygon triangulation. Splits a polygon (with its holes) into triangles
  /// and returns their corner points, three per triangle. Returns an empty
  /// list when the input is null or cannot be triangulated.
  /// </summary>
  public static class Triangulation {
    public static IList<Point2d> GetTriPoints(Polygon2dObj poly, double divAng = Math.PI / 60) {
      if (poly == null) return _emptyPts;

      Polygon2dObj inscribed = poly.GetInscribedPolygon(false, divAng);
      List<double> coords = new List<double>();
      List<int> holes = new List<int>();

      AppendCoords(coords, inscribed);

      if (inscribed is Region2dObj region) {
        for (int i = 0; i < region.HoleCount; i++) {
          // Earcut wants hole starts as vertex indices, not double indices; e.g. a 4-corner
          // outline fills 8 doubles, so the first hole starts at 4.
          holes.Add(coords.Count / 2);
          AppendCoords(coords, region.GetHole(i));
        }
      }

      List<int> triIdx = null;
      try { triIdx = Earcut.Tessellate(coords, holes); }
      catch { return _emptyPts; }

      if (triIdx == null || triIdx.Count == 0) return _emptyPts;

      List<Point2d> pts = new List<Point2d>(triIdx.Count);
      for (int i = 0; i < triIdx.Count; i++) {
        // Indices count vertices; x sits at twice the index, y right after.
        int v = triIdx[i] * 2;
        pts.Add(new Point2d(coords[v], coords[v + 1]));
      }
      return pts;
    }

    private static readonly Point2d[] _emptyPts = new Point2d[0];

    private static void AppendCoords(List<double> coords, Polygon2dObj poly) {
      // One x,y pair per line, taken from its start point.
      foreach (Line2dObj l in poly.Lines) {
        Point2d p = l.From;
        coords.Add(p.X); coords.Add(p.Y);
      }
    }
  }
}
