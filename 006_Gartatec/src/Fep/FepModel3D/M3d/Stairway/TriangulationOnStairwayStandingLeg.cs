/*
 * Builds the closed prism for a stairway standing leg. A four-corner footprint around the foot
 * center is extruded from minZ to maxZ into four side faces, a bottom and a top.
 * GetStandingLegSurfaces builds the footprint and its closed edge loop, and GetCubeSurfaces turns
 * the loop into faces through TriangulationCube in the Outer style. Every face is returned with no
 * texture.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.Toolkits;

namespace Gartatec.Fep.FepModel3D.M3d.Stairway
{
    internal static class TriangulationOnStairwayStandingLeg
    {
        /// <summary>
        /// The corners lie thickness away from the center along -X, -Y, +X and +Y, giving a diamond
        /// traced counterclockwise. For center (0,0) and thickness 0.1 the corners are (-0.1,0),
        /// (0,-0.1), (0.1,0) and (0,0.1), and each side is about 0.141 long.
        /// </summary>
        public static Surface[] GetStandingLegSurfaces(Coordinate3D coord, Point2D footCenter,
            double minZ, double maxZ, double thickness)
        {
            var unitX = new Vector2D(1.0, 0.0);
            var unitY = new Vector2D(0.0, 1.0);
            var pts = new[]
            {
                footCenter - unitX * thickness,
                footCenter - unitY * thickness,
                footCenter + unitX * thickness,
                footCenter + unitY * thickness
            };
            // The modulo closes the loop: index 3 wraps to 0, so the fourth edge runs from the
            // last corner back to the first.
            var lupPts = pts
                .Select((pt, index) => new Line2D { From = pts[index], To = pts[(index + 1) % pts.Length] })
                .ToArray();
            GetCubeSurfaces(coord, lupPts, minZ, maxZ,
                out var wallOuters, out var floorOuter, out var ceilingOuter);
            var surfaces = new List<Surface>();
            // Surfaces come out as the four sides, then the bottom, then the top.
            surfaces.AddRange(wallOuters.Select(part => new SurfaceLine(part, null)));
            surfaces.Add(new SurfaceLine(floorOuter, null));
            surfaces.Add(new SurfaceLine(ceilingOuter, null));
            return surfaces.ToArray();
        }
        /// <summary>
        /// Bottom at minZ and top at maxZ use the edges' From points with no holes. Each edge
        /// becomes one side face spanning minZ to maxZ, in loop order.
        /// </summary>
        private static void GetCubeSurfaces(Coordinate3D coord, Line2D[] polygon, double minZ, double maxZ,
            out SurfacePart[] wallOuters, out SurfacePart floorOuter, out SurfacePart ceilingOuter)
        {
            var lstWallOuters = new List<SurfacePart>();

            // 角柱の 床面・天井を作成する。
            var pts = polygon.Select(ln => ln.From).ToArray();
            TriangulationCube.GenerateFloor(coord, pts, new Point2D[0][], minZ, TriangulationCube.Style.Outer, out var fo);
            TriangulationCube.GenerateCeiling(coord, pts, new Point2D[0][], maxZ, TriangulationCube.Style.Outer, out var co);

            // 角柱の 面を作成する。
            foreach (var ln in polygon)
            {
                TriangulationCube.GenerateWall(coord, ln, minZ, maxZ, TriangulationCube.Style.Outer, 0, out var wo);
                lstWallOuters.Add(wo);
            }
            wallOuters = lstWallOuters.ToArray();
            floorOuter = fo;
            ceilingOuter = co;
        }
    }
}
