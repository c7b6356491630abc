/*
 * Turns an M3dRoom into an array of surfaces. GetSurfaces sets up an absolute frame and gathers
 * the body surfaces from the walls, the outer gap strips and the two floor faces. It then adds
 * floor elevations in a frame raised by the floor thickness, and elevations of visible straight
 * walls in each wall's inner-surface frame. The triangles of the wall surface lines are folded
 * into the inner floor surface. The ZFightingOption is passed unchanged to every helper.
 */
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.Toolkits;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    public static class TriangulationOnRoom
    {
        /// <summary>
        /// Output order is body surfaces, then floor elevations, then wall elevations. The array
        /// always holds at least the two floor faces, even for a room with no walls.
        /// </summary>
        public static void GetSurfaces(M3dRoom room, ZFightingOption option, out Surface[] surfaces)
        {
            var surfaceList = new List<Surface>();

            // 中心にCoordinate3Dを設定する
            // ※ Coordinate3Dは絶対座標とする。
            var origin = new Point3D(0, 0, 0);
            var axisX = new Vector3D(1, 0, 0);
            var axisY = new Vector3D(0, 1, 0);
            var axisZ = new Vector3D(0, 0, 1);
            var coord = new Coordinate3D(origin, axisX, axisY, axisZ);

            // 建屋本体表面を掘る。(注意：階層は無視する)
            Surface[] surfacesOfBody;
            // The body is built in the unshifted frame, so the outer floor face lies at z 0.
            GetBodySurfaces(coord, room, option, out surfacesOfBody);
            surfaceList.AddRange(surfacesOfBody);

            // 床段差を作り出す。
            foreach (var elv in room.Floor.Elevations.ToArray())
            {
                // elevationの位置はfloorの床の位置からroom.Floor.FloorThickness分だけ上に持ち上げる。
                var coord2 = new Coordinate3D(
                    coord.OriginPT + coord.AxisZ * room.Floor.FloorThickness, coord.AxisX, coord.AxisY, coord.AxisZ);

                // elevationの3次元形状を作り出す。
                Surface[] surfacesOfElevation;
                // Every floor elevation gets an equal raised frame; with FloorThickness 0.2 its
                // origin is (0, 0, 0.2).
                GetElevationSurfaces(coord2, elv, option, out surfacesOfElevation);
                surfaceList.AddRange(surfacesOfElevation);
            }

            // 壁の段差を作り出す。
            foreach (var wal in room.Walls.ToArray())
            {
                // Hidden walls add no elevations, as GetBodySurfaces also skips them.
                if (!wal.IsVisible) continue;
                // Arc sections fall through here, so elevations on an arc wall are not built.
                if (!(wal.Section is M3dWallSectionLine)) continue;    // at the moment

                // wall の情報を取得する。
                var wallSectionLine = wal.Section as M3dWallSectionLine;
                var wallSecPart = wallSectionLine.Part;
                // Computed once per wall before its elevation loop; the frame of this inner
                // surface part becomes the origin frame for all of the wall's elevations.
                var wallInnerSurfacePart = TriangulationOnRoomWall.GetWallInnerSurfacePart(coord, room, wallSecPart.Inner, option);
                var wallCoord = wallInnerSurfacePart.Coord;

                foreach (var elv in wal.Elevations.ToArray())
                {
                    // elevationの3次元形状を作り出す。
                    Surface[] surfacesOfElevation;
                    GetElevationSurfaces(wallCoord, elv, option, out surfacesOfElevation);
                    surfaceList.AddRange(surfacesOfElevation);
                }
            }

            surfaces = surfaceList.ToArray();
        }

        /// <summary>
        /// Forwards to TriangulationOnRoomElevation, reordering the arguments so the frame comes
        /// first.
        /// </summary>
        private static void GetElevationSurfaces(Coordinate3D coord, M3dElevation elevation, ZFightingOption option, out Surface[] surfaces)
        {
            // セットバッックとZファイティングを考慮した形状を取得する。
            TriangulationOnRoomElevation.GetSurfaces(coord, elevation, option, out surfaces);
        }

        private static void GetIndentSurfaces(Coordinate3D coord, M3dIndent indent, ZFightingOption option, out Surface[] surfaces)
        {
            // セットバッックとZファイティングを考慮した形状を取得する。
            TriangulationOnRoomIndent.GetSurfaces(indent, option, coord, coord, out surfaces);
        }

        /// <summary>
        /// Builds the room shell in this order: surfaces of each visible wall, then untextured
        /// outer strips along the contour's missing parts, then the inner floor face, then the
        /// outer floor face. The triangles of the wall surface lines are set aside while looping
        /// and passed to GetFloorInner.
        /// </summary>
        private static void GetBodySurfaces(Coordinate3D coord, M3dRoom room, ZFightingOption option, out Surface[] surfaces)
        {
            var surfaceList = new List<Surface>();
            var triangles = new List<Triangle3D>();
            foreach (var wal in room.Walls.ToArray())
            {
                if (!wal.IsVisible) continue;
                SurfaceLine[] wallSurfaceLines;
                var walSurfaces = TriangulationOnRoomWall.GetWall(coord, room, wal, option, out wallSurfaceLines);
                // Collects the triangles of every surface line of the wall so they can be appended
                // to the inner floor surface.
                triangles.AddRange(wallSurfaceLines.SelectMany(s => s.Part.Triangles));
                surfaceList.AddRange(walSurfaces);
            }

            // 住宅の外周部にてwallの設置されていない壁面に穴が開いているので、塞ぐ。
            var outerMissingPartLines = room.Floor.Contour.OuterMissingParts.ToArray();
            foreach (var outerMissingPartLine in outerMissingPartLines)
            {
                var outerPart = TriangulationOnRoomWall.GetWallOuterSurfacePart(coord, room, outerMissingPartLine, option);
                // Gap strips are added with no texture image.
                surfaceList.Add(new SurfaceLine(outerPart, null));
            }

            // Must run after the wall loop, because it needs every collected wall triangle.
            var floorInner = GetFloorInner(coord, room, triangles.ToArray());
            surfaceList.Add(floorInner);

            var floorOuter = GetFloorOuter(coord, room);
            surfaceList.Add(floorOuter);

            surfaces = surfaceList.ToArray();
        }

        /// <summary>
        /// Places the From point of each inner contour line at height FloorThickness, and does the
        /// same for each hole's inner lines. It triangulates the polygon with its holes and appends
        /// the wall triangles after the floor's own. The result is wrapped with the floor inner
        /// texture. For a four-line square contour and thickness 0.2, the polygon is the four line
        /// start points at z 0.2.
        /// </summary>
        private static Surface GetFloorInner(Coordinate3D coord, M3dRoom room, Triangle3D[] mergeToFloors)
        {
            var pts = room.Floor.Contour.Inners.Select(line =>
                coord.GetPoint(line.From.X, line.From.Y, room.Floor.FloorThickness)).ToArray();
            var holes = room.Floor.Holes.Select(hole =>
                hole.Inners.Select(line => coord.GetPoint(line.From.X, line.From.Y, room.Floor.FloorThickness)).ToArray()).ToArray();
            Triangle3D[] triangles;
            TriangulationHole3D.Process(coord, pts, holes, out triangles);
            // The vertex list holds only the contour points, while the triangle list also holds
            // the merged wall triangles.
            var surfacePart = new SurfacePart(coord, pts, triangles.Concat(mergeToFloors).ToArray());
            return new SurfaceLine(surfacePart, room.Floor.FloorInnerTextureImage);
        }

        /// <summary>
        /// Builds the bottom floor face at z 0 from the outer contour lines and each hole's outer
        /// lines. Point order is reversed, and triangulation runs in a frame with Y and Z negated,
        /// so this face is built the opposite way round to the inner floor.
        /// </summary>
        private static Surface GetFloorOuter(Coordinate3D coord, M3dRoom room)
        {
            // 非表示面も作成する。
            var pts = room.Floor.Contour.Outers.Select(line =>
                coord.GetPoint(line.From.X, line.From.Y, 0)).Reverse().ToArray();
            var holes = room.Floor.Holes.Select(hole =>
                hole.Outers.Select(line => coord.GetPoint(line.From.X, line.From.Y, 0)).Reverse().ToArray()).ToArray();
            // Negating Y and Z turns the frame half a turn about X; axis Z (0,0,1) becomes
            // (0,0,-1), so Z points down.
            var coordOuter = new Coordinate3D(coord.OriginPT, coord.AxisX, coord.AxisY * -1, coord.AxisZ * -1);
            Triangle3D[] triangles;
            TriangulationHole3D.Process(coordOuter, pts, holes, out triangles);
            // The part keeps the unflipped room frame; only the triangulation used the flipped
            // one.
            var surfacePart = new SurfacePart(coord, pts, triangles);
            return new SurfaceLine(surfacePart, room.Floor.FloorOuterTextureImage);
        }
    }
}
