/*
 * Finds which polygon of its floor's region holds a floor line, using the line's index among the
 * floor's lines.
 */
using System;
using System.Linq;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.Model
{
    public static class FloorLineHelper
    {
        public static Polygon2dObj GetShapeFrame(this IFloorLine floorLine)
        {
            IFloor floor = Shape.GetParentShape<IFloor>(floorLine);
            int index = floor.FloorLines.ToList().IndexOf(floorLine);
            Polygon2dObj outPoly = null;
            int outIndex = 0;
            // Only the polygon is returned; the line's index inside that polygon is dropped.
            floor.GeoRegion.PolyInfo.MapLineIndex(index, ref outPoly, ref outIndex);
            return outPoly;
        }
    }
}
