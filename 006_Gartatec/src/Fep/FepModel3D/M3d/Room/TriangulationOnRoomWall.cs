/*
 * Turns a room's 2D wall outlines into 3D wall meshes. Each wall gets inner and outer vertical
 * faces, two end caps, a top strip, rectangular openings for doors and windows with their reveal
 * faces, and holes for indents. GetWall sends straight sections to GetWallSectionLineCube and
 * every other section to GetWallSectionArcCube. Both extrude 2D lines into offset vertical quads
 * through LineToSurface and triangulate them with holes through GetWallPart. Each opening's cut
 * sections are keyed by the opening's index in the wallUnits array; GetWall reads that index back
 * to emit reveal faces and to route some door bottoms to the floor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;

namespace Gartatec.Fep.FepModel3D.M3d.Room
{
    /// <summary>
    /// Stateless helper; the arc path changes triangle normals and texture ranges on the
    /// SurfaceParts it gets back before wrapping them.
    /// </summary>
    internal static class TriangulationOnRoomWall
    {
        /// <summary>
        /// The outer face reaches down to z = 0, so it also covers the floor slab, while the inner
        /// face starts at the floor thickness.
        /// </summary>
        public static SurfacePart GetWallOuterSurfacePart(Coordinate3D coord, M3dRoom room, Line2D outer, ZFightingOption option)
        {
            Coordinate3D wallLineCoord;
            Point3D[] wallLinePTs;
            TriangulationOnRoomWall.GetWallOuterSurface(coord,
                                                        room,
                                                        room.WallHeight,
                                                        option,
                                                        outer,
                                                        out wallLineCoord,
                                                        out wallLinePTs);
            // An empty hole array makes the whole quad triangulate as one solid face.
            SurfacePart wallLine = TriangulationOnRoomWall.GetWallPart(wallLineCoord,
                                                                       wallLinePTs,
                                                                       new Point3D[0][]);
            return wallLine;
        }

        /// <summary>
        /// LineToSurface gets the line's points in reverse (To then From), so this face's normal
        /// points the opposite way from the outer face of the same line.
        /// </summary>
        public static SurfacePart GetWallInnerSurfacePart(Coordinate3D coord, M3dRoom room, Line2D inner, ZFightingOption option)
        {
            Coordinate3D wallLineCoord;
            Point3D[] wallLinePTs;
            TriangulationOnRoomWall.GetWallInnerSurface(coord,
                                                        room,
                                                        room.WallHeight,
                                                        option,
                                                        inner,
                                                        out wallLineCoord,
                                                        out wallLinePTs);
            SurfacePart wallLine = TriangulationOnRoomWall.GetWallPart(wallLineCoord,
                                                                       wallLinePTs,
                                                                       new Point3D[0][]);
            return wallLine;
        }

        /// <summary>
        /// Returns the wall's section surfaces followed by reveal faces for every opening; door
        /// bottoms flagged for floor merging come back only through mergeToFloors.
        /// </summary>
        public static Surface[] GetWall(Coordinate3D coord, M3dRoom room, M3dWall wall, ZFightingOption option, out SurfaceLine[] mergeToFloors)
        {
            // A wall height of exactly 0 means inherit the room's height, e.g. wall 0.0 and room
            // 2.4 give 2.4.
            double currentWallHeight = (wall.WallHeight == 0.0) ? room.WallHeight : wall.WallHeight;
            // Doors come first, then windows, and the index of each unit in this array is the key
            // used in cutsMapped. For example, two doors and one window give keys 0 and 1 for the
            // doors and key 2 for the window.
            var wallUnits = (new WallUnit[0])
                .Concat(wall.Doors.Select(door => new WallDoor(door)))
                .Concat(wall.Windows.Select(window => new WallWindow(window)))
            .ToArray();

            Surface[] wallSurfaces;
            Dictionary<int, WallCutSection[]> cutsMapped;

            // Any section that is not an M3dWallSectionLine takes the arc branch.
            if (wall.Section is M3dWallSectionLine) {
                M3dWallSectionLine sectionLine = wall.Section as M3dWallSectionLine;
                TriangulationOnRoomWall.GetWallSectionLineCube(coord,
                                                               room,
                                                               wall,
                                                               currentWallHeight,
                                                               wallUnits,
                                                               sectionLine,
                                                               option,
                                                               out wallSurfaces,
                                                               out cutsMapped);
            }
            else {
                M3dWallSectionArc sectionArc = wall.Section as M3dWallSectionArc;
                TriangulationOnRoomWall.GetWallSectionArcCube(coord,
                                                              room,
                                                              wall,
                                                              currentWallHeight,
                                                              wallUnits,
                                                              sectionArc,
                                                              option,
                                                              out wallSurfaces,
                                                              out cutsMapped);
            }

            var wallLines = new List<SurfacePart>();
            var wallMergeToFloors = new List<SurfacePart>();

            // A straight wall has one cut per opening. An arc wall has one cut for each segment
            // that reported that opening, in segment processing order.
            foreach (var kv in cutsMapped) {
                int key = kv.Key;
                WallCutSection[] cuts = kv.Value;
                foreach (var cut in cuts) {
                    wallLines.Add(cut.top.full);

                    // Windows give null here, so their full bottom face is always kept.
                    WallDoor door = wallUnits[key] as WallDoor;
                    bool isWallDoorBottomMergFloor = (door != null && door.door.IsMergeHalfBottomAreaToFloor);

                    // A door flagged IsMergeHalfBottomAreaToFloor keeps only the bottom's near
                    // half, and that half goes to the floor merge list instead of the wall.
                    if (isWallDoorBottomMergFloor) {
                        wallMergeToFloors.Add(cut.bottom.near);
                    }
                    else {
                        wallLines.Add(cut.bottom.full);
                    }
                }
                // Side reveals come only from the first and last cuts, so the boundaries between
                // segments inside one opening get no side faces.
                wallLines.Add(cuts.First().left.full);
                wallLines.Add(cuts.Last().right.full);
            }

            mergeToFloors = wallMergeToFloors.Select(part => new SurfaceLine(part, null)).ToArray();

            // Section surfaces come first, then the reveal lines, all without texture.
            Surface[] wall2DLines = wallSurfaces.Concat(wallLines.Select(part => new SurfaceLine(part, null))).ToArray();

            return wall2DLines;
        }

        /// <summary>
        /// Builds a straight wall from one inner/outer line pair. It outputs every face plus one
        /// cut section per opening, keyed by index into wallUnits.
        /// </summary>
        private static void GetWallSectionLineCube(Coordinate3D coord, M3dRoom room, M3dWall wall, double currentWallHeight, WallUnit[] wallUnits,
                                                   M3dWallSectionLine sectionLine, ZFightingOption option,
                                                   out Surface[] surfaces, out Dictionary<int, WallCutSection[]> cutsMapped)
        {
            var part = sectionLine.Part;

            var wallLines = new List<Surface>();
            var wallCutsMapped = new Dictionary<int, List<WallCutSection>>();
            {
                Surface[] wallLRs;
                // The left cap joins inner.To to outer.To and the right cap joins outer.From to
                // inner.From, closing both ends of the wall.
                TriangulationOnRoomWall.GetWallLRSurfaces(coord,
                                                          room,
                                                          currentWallHeight,
                                                          option,
                                                          new Line2D() { From = part.Inner.To, To = part.Outer.To },
                                                          new Line2D() { From = part.Outer.From, To = part.Inner.From },
                                                          out wallLRs);
                wallLines.AddRange(wallLRs);

                // The top strip is the quadrilateral between the inner and outer lines at full
                // wall height.
                var wallCeilingOuter = TriangulationOnRoomWall.GetWallCeilingOuter(coord,
                                                                                    room,
                                                                                    currentWallHeight,
                                                                                    new Point2D[] { part.Inner.From, part.Inner.To },
                                                                                    new Point2D[] { part.Outer.From, part.Outer.To });
                wallLines.Add(wallCeilingOuter);
            }

            {
                Coordinate3D wallInnerLineCoord;
                Point3D[] wallInnerLinePTs;
                // The inner frame's origin is at inner.To and its x axis runs towards inner.From,
                // so unit positions below are measured from the inner line's To end.
                TriangulationOnRoomWall.GetWallInnerSurface(coord, room, currentWallHeight, option, part.Inner,
                                                            out wallInnerLineCoord, out wallInnerLinePTs);

                Coordinate3D wallOuterLineCoord;
                Point3D[] wallOuterLinePTs;
                TriangulationOnRoomWall.GetWallOuterSurface(coord, room, currentWallHeight, option, part.Outer,
                                                            out wallOuterLineCoord, out wallOuterLinePTs);

                // One hole polygon per opening is collected for each face; indents add holes to
                // the inner face only.
                var wallInnerLinePTsCutted = new List<Point3D[]>();
                var wallOuterLinePTsCutted = new List<Point3D[]>();
                for (int i = 0; i < wallUnits.Length; i++) {
                    WallUnit unit = wallUnits[i];

                    var innerPTs = new List<Point3D>();
                    var outerPTs = new List<Point3D>();
                    {
                        // Opening edges are clamped inside the wall with a 0.00001 margin so a
                        // hole never touches the face's boundary. For example, position -0.1 and
                        // width 1.0 on a 3.0 inner length give left 0.00001 and right 0.9. Bottom
                        // and top are measured from the inner face's bottom edge, which sits at
                        // floor thickness.
                        double left = Math.Max(unit.Position, 0.00001);
                        double right = Math.Min(unit.Position + unit.Width, sectionLine.Part.Inner.Length - 0.00001);
                        double bottom = Math.Max(unit.AltitudeHeight, 0.00001);
                        double top = Math.Min(unit.AltitudeHeight + unit.Height, currentWallHeight - 0.00001);

                        // Corners go right-bottom, left-bottom, left-top, right-top; the cut, door
                        // and window builders rely on this order.
                        innerPTs.Add(wallInnerLineCoord.GetPoint(right, bottom, 0));
                        innerPTs.Add(wallInnerLineCoord.GetPoint(left, bottom, 0));
                        innerPTs.Add(wallInnerLineCoord.GetPoint(left, top, 0));
                        innerPTs.Add(wallInnerLineCoord.GetPoint(right, top, 0));

                        // Each inner corner is moved along the outer normal by its signed distance
                        // to the outer plane, which lands it on the outer face. The opening is
                        // therefore perpendicular to the outer face even when the two faces are
                        // not parallel.
                        foreach (var pt in innerPTs.ToArray()) {
                            double offset = Vector3D.Dot((pt - wallOuterLineCoord.OriginPT), wallOuterLineCoord.AxisZ);
                            Point3D outerPT = pt - wallOuterLineCoord.AxisZ * offset;
                            outerPTs.Add(outerPT);
                        }
                    }
                    wallInnerLinePTsCutted.Add(innerPTs.ToArray());
                    // The outer hole is reversed because the outer face's normal points the
                    // opposite way, which keeps the hole's winding consistent for that face.
                    wallOuterLinePTsCutted.Add(outerPTs.ToArray().Reverse().ToArray());

                    // The eight corners are passed in matching inner/outer order, so index k of
                    // each list is the same corner on both faces.
                    WallCutSection wallCutSection = TriangulationOnRoomWallCut.GetRectCutSection(
                        innerPTs[0], innerPTs[1], innerPTs[2], innerPTs[3],
                        outerPTs[0], outerPTs[1], outerPTs[2], outerPTs[3]);

                    // A straight wall produces exactly one cut per opening.
                    wallCutsMapped[i] = new List<WallCutSection>() {
                        wallCutSection,
                    };

                    // Door and window leaves use the same eight corners and both face frames, and
                    // their surfaces are added next to the wall faces.
                    if (unit is WallDoor) {
                        Surface[] doorSurfaces;
                        TriangulationOnRoomWallDoorLeaf.GetDoorLeaf(
                            (unit as WallDoor).door.DoorLeaf,
                            wallInnerLineCoord, wallOuterLineCoord,
                            innerPTs[0], innerPTs[1], innerPTs[2], innerPTs[3], outerPTs[0], outerPTs[1], outerPTs[2], outerPTs[3],
                            out doorSurfaces);
                        wallLines.AddRange(doorSurfaces);
                    }
                    else if (unit is WallWindow) {
                        Surface[] windowSurfaces;
                        TriangulationOnRoomWallWindowLeaf.GetWindowLeaf(
                            (unit as WallWindow).window.WindowLeaf,
                            wallInnerLineCoord, wallOuterLineCoord,
                            innerPTs[0], innerPTs[1], innerPTs[2], innerPTs[3], outerPTs[0], outerPTs[1], outerPTs[2], outerPTs[3],
                            out windowSurfaces);
                        wallLines.AddRange(windowSurfaces);
                    }
                }

                // Indent polygons are in the inner face's local x/y, so GetPoint with z 0 puts
                // them on the offset inner plane.
                foreach (var indent in wall.Indents.ToArray()) {
                    // Edge end points are flattened and reversed to form a closed hole polygon
                    // wound opposite to the face.
                    Point3D[] inerPTs = indent.Polygon.SelectMany(edge => edge.Edge.GetLines())
                                              .Reverse()
                                              .Select(ln => ln.To)
                                              .Select(pt => wallInnerLineCoord.GetPoint(pt.x, pt.y, 0))
                                              .ToArray();

                    wallInnerLinePTsCutted.Add(inerPTs);

                    Surface[] indentSurfaces;
                    TriangulationOnRoomIndent.GetSurfaces(indent,
                                                           option,
                                                           wallInnerLineCoord,
                                                           wallOuterLineCoord,
                                                           out indentSurfaces);
                    wallLines.AddRange(indentSurfaces);
                }

                // The inner face is triangulated with every opening and indent as a hole; the
                // outer face gets only the opening holes.
                SurfacePart wallInnerLinePart = TriangulationOnRoomWall.GetWallPart(wallInnerLineCoord,
                                                                                    wallInnerLinePTs,
                                                                                    wallInnerLinePTsCutted.ToArray());
                wallLines.Add(new SurfaceLine(wallInnerLinePart, wall.InnerTextureImage));

                SurfacePart wallOuterLinePart = TriangulationOnRoomWall.GetWallPart(wallOuterLineCoord,
                                                                                    wallOuterLinePTs,
                                                                                    wallOuterLinePTsCutted.ToArray());
                wallLines.Add(new SurfaceLine(wallOuterLinePart, wall.OuterTextureImage));
            }

            surfaces = wallLines.ToArray();
            // Lists become arrays; each key maps to a single-element array here.
            cutsMapped = wallCutsMapped.ToDictionary(@var => @var.Key, @var => @var.Value.ToArray());
        }

        /// <summary>
        /// Builds an arc wall from its chain of straight parts. Each part gets its own inner and
        /// outer faces, and the results are combined into one SurfaceArc per side, with cuts
        /// gathered per opening across all parts.
        /// </summary>
        private static void GetWallSectionArcCube(Coordinate3D coord, M3dRoom room, M3dWall wall, double currentWallHeight, WallUnit[] wallUnits,
                                                  M3dWallSectionArc sectionArc, ZFightingOption option,
                                                  out Surface[] surfaces, out Dictionary<int, WallCutSection[]> cutsMapped)
        {
            var parts = sectionArc.Parts;
            // The arc centre is placed at local z = 0, and FixWallArcNormal uses it only for
            // horizontal direction.
            var center = coord.GetPoint(sectionArc.Center.X, sectionArc.Center.Y, 0);

            var wallLines = new List<Surface>();
            var cutMappedTemp = new Dictionary<int, List<WallCutSection>>();
            {
                Surface[] wallLRs;
                // End caps close only the two ends of the whole chain: the last part's To end and
                // the first part's From end.
                TriangulationOnRoomWall.GetWallLRSurfaces(coord,
                                                          room,
                                                          currentWallHeight,
                                                          option,
                                                          new Line2D() { From = sectionArc.Parts.Last().Inner.To, To = sectionArc.Parts.Last().Outer.To },
                                                          new Line2D() { From = sectionArc.Parts.First().Outer.From, To = sectionArc.Parts.First().Inner.From },
                                                          out wallLRs);
                wallLines.AddRange(wallLRs);

                // Each part gets its own top strip, so the top of the arc is made of flat pieces.
                foreach (var pt in parts) {
                    var wallCeilingOuter = TriangulationOnRoomWall.GetWallCeilingOuter(coord,
                                                                                        room,
                                                                                        currentWallHeight,
                                                                                        new Point2D[] { pt.Inner.From, pt.Inner.To },
                                                                                        new Point2D[] { pt.Outer.From, pt.Outer.To });
                    wallLines.Add(wallCeilingOuter);
                }
            }

            {
                // Total inner length is the denominator for the texture U coordinates, so U runs 0
                // to 1 over the full arc.
                double sectionArcTotalLength = sectionArc.Parts.Sum(p => p.Inner.Length);
                double startLengthTotal = 0.0;

                var wallInnerPart = new List<SurfacePart>();
                var wallOuterPart = new List<SurfacePart>();
                // Parts are walked in reverse because each inner face runs from To towards From,
                // so lengths then accumulate in the inner face's own direction. Opening positions
                // are matched against the running range [inLengthStart, inLengthEnd].
                foreach (var part in parts.Reverse().ToArray()) {
                    double inLengthStart = startLengthTotal;
                    double inLengthEnd = startLengthTotal + part.Inner.Length;
                    startLengthTotal = inLengthEnd;

                    // For example, parts of inner length 1, 2 and 1 give a total of 4 and, in
                    // processing order, U ranges 0–0.25, 0.25–0.75 and 0.75–1.
                    double textureU_from = inLengthStart / sectionArcTotalLength;
                    double textureU_to = inLengthEnd / sectionArcTotalLength;

                    /// inner
                    Coordinate3D wallInnerLineCoord;
                    Point3D[] wallInnerLinePTs;
                    TriangulationOnRoomWall.GetWallInnerSurface(coord, room, currentWallHeight, option, part.Inner,
                                                                out wallInnerLineCoord, out wallInnerLinePTs);

                    Coordinate3D wallOuterLineCoord;
                    Point3D[] wallOuterLinePTs;
                    TriangulationOnRoomWall.GetWallOuterSurface(coord, room, currentWallHeight, option, part.Outer,
                                                                out wallOuterLineCoord, out wallOuterLinePTs);

                    SurfacePart wallInnerLinePart;
                    SurfacePart wallOuterLinePart;
                    Dictionary<int, WallCutSection> perCutMappedTemp;
                    // Returns this segment's inner and outer parts with openings cut in, plus a
                    // cut for each opening key that falls in this segment's length range.
                    TriangulationOnRoomWallSpace.GetWallPartSpace(wallInnerLineCoord, wallInnerLinePTs,
                                                                  wallOuterLineCoord, wallOuterLinePTs,
                                                                  inLengthStart, inLengthEnd,
                                                                  room, currentWallHeight, part, wallUnits,
                                                                  out wallInnerLinePart, out wallOuterLinePart, out perCutMappedTemp);

                    wallInnerLinePart.TextureXMin = textureU_from;
                    wallInnerLinePart.TextureXMax = textureU_to;
                    // Each changed triangle is written back into the array, so the new normals
                    // hold whether Triangle3D is a class or a struct.
                    for (int i = 0; i < wallInnerLinePart.Triangles.Length; i++) {
                        Triangle3D triangle = wallInnerLinePart.Triangles[i];
                        {
                            // Vertex normals point horizontally towards the arc centre instead of
                            // using each flat segment's normal, which shades the segments as one
                            // curved face.
                            triangle.NormalA = FixWallArcNormal(triangle.A, center, coord.AxisZ);
                            triangle.NormalB = FixWallArcNormal(triangle.B, center, coord.AxisZ);
                            triangle.NormalC = FixWallArcNormal(triangle.C, center, coord.AxisZ);
                        }
                        wallInnerLinePart.Triangles[i] = triangle;
                    }

                    wallInnerPart.Add(wallInnerLinePart);

                    /// outer
                    {
                        // The outer face runs From to To, opposite to the inner face, so its U
                        // range is mirrored; inner 0–0.25 becomes outer 0.75–1.0.
                        wallOuterLinePart.TextureXMin = 1.0 - textureU_to;
                        wallOuterLinePart.TextureXMax = 1.0 - textureU_from;
                        for (int i = 0; i < wallOuterLinePart.Triangles.Length; i++) {
                            Triangle3D triangle = wallOuterLinePart.Triangles[i];
                            {
                                // Negated so outer normals point away from the centre.
                                triangle.NormalA = FixWallArcNormal(triangle.A, center, coord.AxisZ) * -1.0;
                                triangle.NormalB = FixWallArcNormal(triangle.B, center, coord.AxisZ) * -1.0;
                                triangle.NormalC = FixWallArcNormal(triangle.C, center, coord.AxisZ) * -1.0;
                            }
                            wallOuterLinePart.Triangles[i] = triangle;
                        }

                        wallOuterPart.Add(wallOuterLinePart);
                    }

                    /// cut
                    {
                        // Per-segment cuts are appended under the opening's key. An opening
                        // spanning two segments gets two cuts, and GetWall takes its left reveal
                        // from the first and its right reveal from the last.
                        foreach (var kv in perCutMappedTemp) {
                            int key = kv.Key;
                            WallCutSection val = kv.Value;
                            if (false == cutMappedTemp.ContainsKey(key)) {
                                cutMappedTemp[key] = new List<WallCutSection>();
                            }
                            cutMappedTemp[key].Add(val);
                        }
                    }
                }

                // All segment parts of one side become a single SurfaceArc carrying that side's
                // texture.
                wallLines.Add(new SurfaceArc(wallInnerPart.ToArray(), wall.InnerTextureImage));
                wallLines.Add(new SurfaceArc(wallOuterPart.ToArray(), wall.OuterTextureImage));
            }

            surfaces = wallLines.ToArray();
            cutsMapped = cutMappedTemp.ToDictionary(@var => @var.Key, @var => @var.Value.ToArray());
        }

        /// <summary>
        /// The point is moved along floorAxisZ to the centre's height, and the normal is the unit
        /// horizontal vector from there to the centre. For example, pt (3,0,2), centre (0,0,0) and
        /// axis (0,0,1) give distance -2, projection (3,0,0) and normal (-1,0,0).
        /// </summary>
        private static Vector3D FixWallArcNormal(Point3D pt, Point3D center, Vector3D floorAxisZ)
        {
            double distance = Vector3D.Dot((center - pt), floorAxisZ);
            Point3D projection = pt + (floorAxisZ * distance);

            Vector3D normal = (center - projection);
            normal.Normalize();

            return normal;
        }

        /// <summary>
        /// The inner face spans floor thickness to floor thickness plus wall height, with points
        /// passed To then From and pushed along its normal by WallInnerOffsetZ.
        /// </summary>
        private static void GetWallInnerSurface(Coordinate3D coord, M3dRoom room,
                                                double currentWallHeight, ZFightingOption option,
                                                Line2D inner,
                                                out Coordinate3D innerCoord, out Point3D[] innerPTs)
        {
            var from = inner.From;
            var to = inner.To;

            double minZ = room.Floor.FloorThickness;
            double maxZ = room.Floor.FloorThickness + currentWallHeight;

            TriangulationOnRoomWall.LineToSurface(coord, to, from, minZ, maxZ,
                                   option.WallInnerOffsetZ,
                                   out innerCoord, out innerPTs);
        }

        /// <summary>
        /// The outer face starts at z = 0, so it is taller than the inner face by the floor
        /// thickness, and it is pushed by WallOuterOffsetZ.
        /// </summary>
        private static void GetWallOuterSurface(Coordinate3D coord, M3dRoom room,
                                                double currentWallHeight, ZFightingOption option,
                                                Line2D outer,
                                                out Coordinate3D outerCoord, out Point3D[] outerPTs)
        {
            var from = outer.From;
            var to = outer.To;

            double minZ = 0.0;
            double maxZ = room.Floor.FloorThickness + currentWallHeight;

            TriangulationOnRoomWall.LineToSurface(coord, from, to, minZ, maxZ,
                                   option.WallOuterOffsetZ,
                                   out outerCoord, out outerPTs);
        }

        /// <summary>
        /// Both caps use the inner face's vertical range and WallInnerOffsetZ, and each line is
        /// extruded To then From.
        /// </summary>
        private static void GetWallLRSurfaces(Coordinate3D coord, M3dRoom room,
                                              double currentWallHeight, ZFightingOption option,
                                              Line2D left, Line2D right,
                                              out Surface[] LR)
        {
            Line2D[] LineLR = new Line2D[] {
                left,
                right,
            };
            var surfaceLines = new List<Surface>();
            foreach (var ln in LineLR) {
                var from = ln.From;
                var to = ln.To;

                double minZ = room.Floor.FloorThickness;
                double maxZ = room.Floor.FloorThickness + currentWallHeight;

                Coordinate3D wallLineCoord;
                Point3D[] wallLinePTs;
                TriangulationOnRoomWall.LineToSurface(coord, to, from, minZ, maxZ,
                                       option.WallInnerOffsetZ,
                                       out wallLineCoord, out wallLinePTs);

                SurfacePart wallLine = TriangulationOnRoomWall.GetWallPart(wallLineCoord,
                                                                           wallLinePTs,
                                                                           new Point3D[0][]);
                surfaceLines.Add(new SurfaceLine(wallLine, null));
            }
            LR = surfaceLines.ToArray();
        }

        /// <summary>
        /// Inner points reversed followed by outer points give the closed loop inner.To,
        /// inner.From, outer.From, outer.To, all raised to the wall's top height.
        /// </summary>
        private static Surface GetWallCeilingOuter(Coordinate3D coord, M3dRoom room,
                                                   double currentWallHeight,
                                                   Point2D[] inners, Point2D[] outers)
        {
            double weightZ = room.Floor.FloorThickness + currentWallHeight;

            var pts = (new Point2D[0])
                            .Concat(inners.Reverse())
                            .Concat(outers)
                            .Select(pt => coord.GetPoint(pt.X, pt.Y, weightZ))
                            .ToArray();

            Triangle3D[] tr;
            // The same coord frame is used to triangulate the polygon, with no holes.
            bool isReverseFace = TriangulationHole3D.Process(coord, pts, out tr);

            SurfacePart wallLine = new SurfacePart(coord, pts, tr);
            return new SurfaceLine(wallLine, null);
        }

        /// <summary>
        /// Extrudes a 2D line into a vertical quad between minZ and maxZ and returns a local frame
        /// for it: x along the line, y up, z the face normal.
        /// </summary>
        private static void LineToSurface(Coordinate3D coord,
                                          Point2D ptFrom, Point2D ptTo,
                                          double minZ, double maxZ, double zOffsetValue,
                                          out Coordinate3D surfaceCoord, out Point3D[] surfacePTs)
        {
            var bottomFrom = coord.GetPoint(ptFrom.X, ptFrom.Y, minZ);
            var bottomTo = coord.GetPoint(ptTo.X, ptTo.Y, minZ);
            var topTo = coord.GetPoint(ptTo.X, ptTo.Y, maxZ);
            var topFrom = coord.GetPoint(ptFrom.X, ptFrom.Y, maxZ);

            { // calc axisZ
                var pos = bottomFrom;

                var axisX = (bottomTo - bottomFrom);
                axisX.Normalize();
                var axisY = (topFrom - bottomFrom);
                axisY.Normalize();
                // Normal = X × Y, so swapping ptFrom and ptTo flips the face's side; the inner and
                // outer callers use this to face opposite ways.
                var axisZ = Vector3D.Cross(axisX, axisY);
                axisZ.Normalize();

                // All four corners and the frame origin move along the normal by zOffsetValue,
                // separating faces that would otherwise be coplanar (z-fighting).
                bottomFrom += axisZ * zOffsetValue;
                bottomTo += axisZ * zOffsetValue;
                topTo += axisZ * zOffsetValue;
                topFrom += axisZ * zOffsetValue;

                // In this frame GetPoint(x, y, 0) means x along the line from ptFrom and y up from
                // minZ, which is how callers place opening corners.
                surfaceCoord = new Coordinate3D(pos + (axisZ * zOffsetValue), axisX, axisY, axisZ);
            }

            // Corner order is bottom-from, bottom-to, top-to, top-from: counter-clockwise when
            // viewed against the normal.
            surfacePTs = new Point3D[] { bottomFrom, bottomTo, topTo, topFrom };
        }

        /// <summary>
        /// Triangulates the polygon pts in coord's plane, with each multiHolePTs entry as a hole.
        /// </summary>
        private static SurfacePart GetWallPart(Coordinate3D coord, Point3D[] pts, Point3D[][] multiHolePTs)
        {
            Triangle3D[] tr;
            bool isReverseFace = TriangulationHole3D.Process(coord, pts, multiHolePTs, out tr);
            return new SurfacePart(coord, pts, tr);
        }
    }
}
