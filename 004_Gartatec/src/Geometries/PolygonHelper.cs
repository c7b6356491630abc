/*
 * Shape tests on polygons: IsRectangle checks for four straight sides at right angles using
 * LineHelper, and IsCircle defers to Circle.IsCircle.
 */
using Gartatec.GeometryLib;

namespace Gartatec.Geometries;

public static class PolygonHelper
{
    public static bool IsRectangle(this Polygon2dObj poly)
    {
        if (poly.Lines.Count != 4)
        {
            return false;
        }

        if (poly.Lines[0].IsValidArc || poly.Lines[1].IsValidArc || poly.Lines[2].IsValidArc || poly.Lines[3].IsValidArc)
        {
            return false;
        }

        if (LineHelper.IsTwoLinePlumb(poly.Lines[0], poly.Lines[1]) && LineHelper.IsTwoLinePlumb(poly.Lines[1], poly.Lines[2])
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
}
