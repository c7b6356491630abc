/*
 * Input shapes are reduced to lists of corner points, with arcs flattened first, then clipped by
 * Clipper2 under the even-odd rule. The resulting contours are closed back into line polygons, and
 * their frames and holes are then paired. The vertex lists are the only state passed between
 * steps. Hole flags set on the input are not read by the clip, since even-odd filling decides
 * inside and outside from nesting alone.
 */
using System.Collections.Generic;
using Clipper2Lib;

namespace Gartatec.GeometryLib.GPC
{
    /// <summary>
    /// Polygon clipping on the gpc contours: the fallback when ClipperAdapter gives nothing.
    /// Arcs are flattened and line data is not carried over. The even-odd clip itself is handed
    /// on to the Clipper2 package, in doubles.
    /// </summary>
    public static class GPCS
    {
        /// <summary>
        /// The inside flags pick the operation as in ClipperAdapter.polygon_clip: both inside is
        /// the intersection, neither the union, one the difference that keeps the other operand.
        /// Null when nothing is left.
        /// </summary>
        public static List<Polygon2dObj> polygon_clip(Poly2dInfo lhs, Poly2dInfo rhs, bool lhsInside, bool rhsInside)
        {
            // Neither side inside leaves the default union.
            GPC_OP op = GPC_OP.GPC_UNION;
            if (lhsInside && rhsInside)
                op = GPC_OP.GPC_INT;
            else if (lhsInside || rhsInside)
            {
                op = GPC_OP.GPC_DIFF;
                // The swap makes the outside operand the subject: with lhs inside, the result is
                // rhs minus lhs; with rhs inside, it is lhs minus rhs.
                if (lhsInside)
                {
                    var temp = lhs;
                    lhs = rhs;
                    rhs = temp;
                }
            }
            return to_geolib(gpc_polygon_clip(op, to_gpc(lhs), to_gpc(rhs)));
        }

        static gpc_polygon to_gpc(Poly2dInfo info)
        {
            var poly = new gpc_polygon();
            // A null side becomes an empty polygon, so the clip still runs; for example, a
            // difference with an empty clip gives back the subject.
            if (info == null)
                return poly;
            // Arcs cannot go into the vertex lists, so they are replaced by inscribed straight
            // segments first.
            if (info.HasArcLines(true))
                info = info.GetInscribedInfo(false, GeoMath.ARC_INSCRIBED_ANG);
            foreach (var src in info.SourcePolygon2dObjs)
            {
                // A region gives its frame plus each hole as a separate contour; any other polygon
                // becomes one outer contour.
                var reg = src as Region2dObj;
                if (reg == null)
                {
                    add_contour(poly, src, false);
                    continue;
                }
                add_contour(poly, reg.Frame, false);
                for (int i = 0; i < reg.HoleCount; i++)
                    add_contour(poly, reg.GetHole(i), true);
            }
            return poly;
        }

        static void add_contour(gpc_polygon poly, Polygon2dObj contour, bool hole)
        {
            if (contour == null || contour.IsEmpty)
                return;
            var list = new gpc_vertex_list();
            list.IsHole = hole;
            // Only each line's start point is kept; the closing edge back to the first point is
            // implied and restored in to_geolib.
            foreach (var line in contour.Lines)
                list.Add(new gpc_vertex { x = line.From.X, y = line.From.Y });
            poly.Add(list);
        }

        static PathsD to_paths(Igpc_polygon poly)
        {
            var paths = new PathsD();
            for (int i = 0; i < poly.Count; i++)
            {
                var list = poly[i];
                // Vertex flags are dropped here; under the even-odd rule a hole is recognised by
                // lying inside a frame.
                var path = new PathD(list.Count);
                for (int j = 0; j < list.Count; j++)
                    path.Add(new PointD(list[j].x, list[j].y));
                paths.Add(path);
            }
            return paths;
        }

        static gpc_polygon gpc_polygon_clip(GPC_OP op, gpc_polygon subj, gpc_polygon clip)
        {
            // Any operation not matched falls back to union.
            ClipType type = op == GPC_OP.GPC_INT ? ClipType.Intersection
                : op == GPC_OP.GPC_DIFF ? ClipType.Difference
                : op == GPC_OP.GPC_XOR ? ClipType.Xor : ClipType.Union;
            // Coordinates are rounded to six decimal places for Clipper2's integer arithmetic.
            var clipper = new ClipperD(6);
            clipper.AddSubject(to_paths(subj));
            clipper.AddClip(to_paths(clip));
            var solution = new PathsD();
            clipper.Execute(type, FillRule.EvenOdd, solution);

            var result = new gpc_polygon();
            foreach (var path in solution)
            {
                var list = new gpc_vertex_list();
                // A negative signed area marks a contour whose orientation is opposite to the
                // outer ones, and it is taken as a hole.
                list.IsHole = Clipper.Area(path) < 0;
                foreach (var pt in path)
                    list.Add(new gpc_vertex { x = pt.x, y = pt.y });
                result.Add(list);
            }
            return result;
        }

        static List<Polygon2dObj> to_geolib(gpc_polygon poly)
        {
            // Empty clip output is reported as null, not as an empty list.
            if (poly.Count == 0)
                return null;
            var polys = new List<Polygon2d>();
            for (int i = 0; i < poly.Count; i++)
            {
                var list = poly[i];
                var lines = new List<Line2dObj>();
                for (int j = 0; j < list.Count; j++)
                {
                    var f = list[j];
                    // The modulo wraps the last vertex to the first and closes the contour: with
                    // three vertices the lines run 0 to 1, 1 to 2 and 2 to 0.
                    var t = list[(j + 1) % list.Count];
                    lines.Add(new Line2d(new Point2d(f.x, f.y), new Point2d(t.x, t.y)));
                }
                var p = new Polygon2d();
                p.CreateDirect(lines);
                polys.Add(p);
            }
            var frames = new List<Polygon2d>();
            var holes = new List<Polygon2d>();
            // Frames and holes are told apart geometrically here, with zero tolerance; each hole
            // is then attached to its frame.
            GeoApiPoly.DetectHoleFrame(polys, frames, holes, 0.0);
            var polyObjs = new List<Polygon2dObj>();
            GeoApiPoly.AddHolesToFrames(frames, holes, polyObjs);
            // Null also when no frame came out of the pairing.
            return polyObjs.Count == 0 ? null : polyObjs;
        }
    }
}
