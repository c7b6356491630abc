/*
 * Geometry tests on 2D shapes: a rectangle check on line count, arcs and adjacent-line pairs, a
 * circle check passed to Circle, and a self-intersection test over lines treated as a closed ring.
 */
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Projects;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Polygon2dObj = Gartatec.GeometryLib.Polygon2dObj;

namespace Gartatec.Utilities
{
    public static class PolygonHelper
    {
        public static bool IsRectangle(this Polygon2dObj poly)
        {
            if (poly.Lines.Count != 4)
            {
                return false;
            }

            // Any valid arc among the four lines rules the shape out.
            if (poly.Lines[0].IsValidArc || poly.Lines[1].IsValidArc || poly.Lines[2].IsValidArc || poly.Lines[3].IsValidArc)
            {
                return false;
            }

            // IsTwoLinePlumb must hold for the pairs 0–1, 1–2 and 2–3.
            if (LineHelper.IsTwoLinePlumb(poly.Lines[0], poly.Lines[1])
                   && LineHelper.IsTwoLinePlumb(poly.Lines[1], poly.Lines[2])
                   && LineHelper.IsTwoLinePlumb(poly.Lines[2], poly.Lines[3]))
            {
                return true;
            }

            return false;
        }

        public static bool IsCircle(this Polygon2dObj polygon)
        {
            return Circle.IsCircle(polygon);
        }

        public static bool AreLinesIntersect(Line2dObj[] lines)
        {
            // Both loops cover every line, the last included, as line and as
            // checkLine.
            for (int i = 0; i < lines.Length; i++)
            {
                for (int j = 0; j < lines.Length; j++)
                {
                    Line2dObj line = lines[i];
                    Line2dObj beforeLine = i == 0 ? lines[lines.Length - 1] : lines[i - 1];
                    Line2dObj afterLine = i == lines.Length - 1 ? lines[0] : lines[i + 1];
                    Line2dObj checkLine = lines[j];
                    if (checkLine == line || checkLine == afterLine || checkLine == beforeLine)
                    {
                        continue;
                    }
                    CrossPoint2d result = new CrossPoint2d();
                    // Each unordered pair is tested twice, once from each side; the first crossing
                    // found returns true.
                    if (GeometryLib.GeoApiLine.Line_Crosses(line.From, line.To, checkLine.From, checkLine.To, ref result, LinePart.Line_Part, LinePart.Line_Part))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
