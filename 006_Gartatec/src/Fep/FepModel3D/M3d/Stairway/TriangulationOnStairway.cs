/*
 * Turns a stairway model into triangulated, textured surfaces. GetSurfaces walks the steps in
 * order and stacks each step on the summed rise heights of the steps before it. For each step it
 * asks GetStepTreadSurface for a horizontal slab and GetStepRiseSurface for a vertical slab, and
 * both are extruded through GetCubeSurfaces. Handrails are built separately for the left and right
 * sides: each side collects HandrailPT points step by step, set in by the handrail margin, and
 * GetHandrailALL turns them into a rail polyline plus standing legs. All geometry is built in a
 * unit world frame at the origin, so the step frames differ only by their Z offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.Toolkits;

namespace Gartatec.Fep.FepModel3D.M3d.Stairway
{
    public static class TriangulationOnStairway
    {
        /// <summary>
        /// The output array holds tread and rise surfaces in step order, then the left handrail,
        /// then the right. The visibility flags only suppress step geometry. Handrails are always
        /// generated, and a side gives no surfaces when no step has connections on that side.
        /// </summary>
        public static void GetSurfaces(M3dStairway stairway, ZFightingOption option, out Surface[] surfaces)
        {
            var partSurfaces = new List<Surface>();
            // World frame: the origin with unit axes. Every step frame and both handrails are
            // expressed in it.
            var ptZero = new Point3D(0, 0, 0);
            var vecUnitX = new Vector3D(1, 0, 0);
            var vecUnitY = new Vector3D(0, 1, 0);
            var vecUnitZ = new Vector3D(0, 0, 1);
            var coordZero = new Coordinate3D(ptZero, vecUnitX, vecUnitY, vecUnitZ);
            // Bottom height of the current step. For the second step it equals the first step's
            // rise, so rises of 0.2 and 0.18 give 0 for the first step and 0.2 for the second.
            double currentZ = 0;

            //全段ループ
            foreach (var step in stairway.Steps.ToArray())
            {
                //段のOriginPTを算出
                var coordCurrentStep = new Coordinate3D(
                    coordZero.OriginPT + (coordZero.AxisZ * currentZ),
                    coordZero.AxisX,
                    coordZero.AxisY,
                    coordZero.AxisZ);

                //ステップの踏み面
                if (stairway.IsTreadVisible == true)
                {
                    Surface[] stepTreadSurfaces;
                    GetStepTreadSurface(coordCurrentStep, step, option, out stepTreadSurfaces);
                    partSurfaces.AddRange(stepTreadSurfaces);
                }

                //ステップの蹴上げ部
                if (stairway.IsRiseVisible == true)
                {
                    Surface[] stepRiseSurfaces;
                    GetStepRiseSurface(coordCurrentStep, step, option, out stepRiseSurfaces);
                    partSurfaces.AddRange(stepRiseSurfaces);
                }
                //立ち上がり
                currentZ += step.RiseHeight;
            }

            //左側の手すり
            {
                Surface[] handrailLhse = GetHandrailLhs(coordZero, stairway, option);
                partSurfaces.AddRange(handrailLhse);
            }

            //右側の手すり
            {
                Surface[] handrailRhses = GetHandrailRhs(coordZero, stairway, option);
                partSurfaces.AddRange(handrailRhses);
            }

            //戻り値編集
            surfaces = partSurfaces.ToArray();
        }

        /// <summary>
        /// 三角形ポリゴンを生成し、ステップの踏み面を取得します
        /// </summary>
        /// <param name="coord">底面の基礎座標</param>
        /// <param name="step">ステップ</param>
        /// <param name="option"></param>
        /// <param name="surfaces">出力三角形ポリゴン</param>
        private static void GetStepTreadSurface(Coordinate3D coord, M3dStairwayStep step, ZFightingOption option, out Surface[] surfaces)
        {
            // The floor of 0.00001 keeps the slab from collapsing to zero height when
            // TreadThickness is zero or negative.
            var treadThickness = Math.Max(step.TreadThickness, 0.00001);

            // The slab is centred on the step's rise height in the step frame. For example,
            // RiseHeight 0.2 and thickness 0.04 give minZ 0.18 and maxZ 0.22.
            double minZ = step.RiseHeight + (treadThickness * 0.5 * -1);
            double maxZ = step.RiseHeight + (treadThickness * 0.5);

            // Frames serve as the closed outline of the tread. GetCubeSurfaces reads each line's
            // From as a vertex, so the lines must follow one another around the outline.
            var lines = step.Frames.ToArray();

            SurfacePart[] wallOuters;
            SurfacePart floorOuter;
            SurfacePart ceilingOuter;
            GetCubeSurfaces(coord, lines, minZ, maxZ, out wallOuters, out floorOuter, out ceilingOuter);
            var list = new List<Surface>();
            list.AddRange(wallOuters.Select(part => new SurfaceLine(part, null)));
            list.Add(new SurfaceLine(floorOuter, null));
            // Only the top face at maxZ carries the tread texture; the walls and the underside get
            // none.
            list.Add(new SurfaceLine(ceilingOuter, step.TreadTextureImage));

            surfaces = list.ToArray();
        }

        /// <summary>
        /// 三角形ポリゴンを生成し、ステップの蹴上げ部を取得します
        /// </summary>
        /// <param name="coord">底面の基礎座標</param>
        /// <param name="step">ステップ</param>
        /// <param name="option"></param>
        /// <param name="surfaces">出力三角形ポリゴン</param>
        private static void GetStepRiseSurface(Coordinate3D coord, M3dStairwayStep step, ZFightingOption option, out Surface[] surfaces)
        {
            // Clamped so that the riser rectangle has a non-zero height and LineToSurface can
            // normalize its vertical axis.
            var riseHeight = Math.Max(step.RiseHeight, 0.00001);

            var line = step.UpGoingSource;
            var ptFrom = line.From;
            var ptTo = line.To;

            Coordinate3D innerCoord;
            Point3D[] innerPTs;
            // Builds the vertical rectangle standing on the UpGoingSource line from 0 up to the
            // rise height, pushed along its normal by StairwayStepRiseOffsetZ. It also returns
            // that rectangle's own frame.
            LineToSurface(coord, ptFrom, ptTo, 0, riseHeight, option.StairwayStepRiseOffsetZ, out innerCoord, out innerPTs);
            Line2D[] innerlines;
            {
                // Re-expresses the four 3D corners in innerCoord, keeping the x and y weights from
                // GetWeight and dropping z, so the outline lies in the rectangle's own plane.
                var liPTs = innerPTs.Select(p3d =>
                            {
                                double x;
                                double y;
                                double z;
                                innerCoord.GetWeight(p3d, out x, out y, out z);
                                return new Point2D(x, y);
                            });
                var pts = liPTs.ToArray();
                // Closes the ring: the modulo makes the last edge run from corner 3 back to corner
                // 0, so four corners give four edges.
                innerlines = pts.Select((pt, index) => new Line2D() { From = pts[index], To = pts[(index + 1) % pts.Length] }).ToArray();
            }
            // The riser slab takes its thickness from RiseThickness, clamped like the tread. It is
            // centred on the rectangle plane and extruded along innerCoord's normal rather than
            // world Z.
            var treadThickness = Math.Max(step.RiseThickness, 0.00001);
            double minZ = treadThickness * 0.5 * -1;
            double maxZ = treadThickness * 0.5;
            SurfacePart[] wallOuters;
            SurfacePart floorOuter;
            SurfacePart ceilingOuter;
            GetCubeSurfaces(innerCoord, innerlines, minZ, maxZ, out wallOuters, out floorOuter, out ceilingOuter);
            var list = new List<Surface>();
            list.AddRange(wallOuters.Select(part => new SurfaceLine(part, null)));
            list.Add(new SurfaceLine(floorOuter, null));
            // The face at maxZ, on the side the rectangle's normal points to, carries the rise
            // texture.
            list.Add(new SurfaceLine(ceilingOuter, step.RiseTextureImage));

            surfaces = list.ToArray();
        }

        /// <summary>
        /// Returns the corners of a vertical quad over the 2D segment ptFrom→ptTo in coord, ordered
        /// bottom-from, bottom-to, top-to, top-from. It also returns a frame whose X runs along the
        /// segment, whose Y runs from minZ toward maxZ, and whose Z is their cross product. ptFrom
        /// and ptTo must differ, and minZ must differ from maxZ, for these axes to be defined.
        /// </summary>
        private static void LineToSurface(Coordinate3D coord, Point2D ptFrom, Point2D ptTo, double minZ, double maxZ, double zOffsetValue, out Coordinate3D surfaceCoord, out Point3D[] surfacePTs)
        {
            var ptFromMin = coord.GetPoint(ptFrom.X, ptFrom.Y, minZ);
            var ptToMin = coord.GetPoint(ptTo.X, ptTo.Y, minZ);
            var ptToMax = coord.GetPoint(ptTo.X, ptTo.Y, maxZ);
            var ptFromMax = coord.GetPoint(ptFrom.X, ptFrom.Y, maxZ);

            Point3D surfaceOriginPT = ptFromMin;
            Vector3D vecTo = (ptToMin - ptFromMin);
            vecTo.Normalize();
            Vector3D vecZ = (ptFromMax - ptFromMin);
            vecZ.Normalize();
            // With an upright unit coord, a segment along +X gives vecTo (1,0,0) and vecZ (0,0,1),
            // so the normal is (0,-1,0).
            Vector3D surfaceCrossVec = Vector3D.Cross(vecTo, vecZ);
            surfaceCrossVec.Normalize();

            // The corners and the frame origin move by the same offset, so the shifted quad still
            // lies at local z 0 of the returned frame.
            ptFromMin += surfaceCrossVec * zOffsetValue;
            ptToMin += surfaceCrossVec * zOffsetValue;
            ptToMax += surfaceCrossVec * zOffsetValue;
            ptFromMax += surfaceCrossVec * zOffsetValue;

            surfaceCoord = new Geometry3D.Coordinate3D(surfaceOriginPT + surfaceCrossVec * zOffsetValue, vecTo, vecZ, surfaceCrossVec);
            surfacePTs = new Point3D[] { ptFromMin, ptToMin, ptToMax, ptFromMax };
        }

        /// <summary>
        /// 指定した矩形から壁・床・天井の三角形ポリゴンを取得します
        /// </summary>
        /// <param name="coord">底面の基礎座標</param>
        /// <param name="polygon">底面矩形</param>
        /// <param name="minZ"></param>
        /// <param name="maxZ"></param>
        /// <param name="wallOuters"></param>
        /// <param name="floorOuter"></param>
        /// <param name="ceilingOuter"></param>
        private static void GetCubeSurfaces(Coordinate3D coord, Line2D[] polygon, double minZ, double maxZ, out SurfacePart[] wallOuters, out SurfacePart floorOuter, out SurfacePart ceilingOuter)
        {
            var listOuters = new List<SurfacePart>();

            // Only each line's From is taken, so the lines must form a closed, ordered chain. The
            // empty array of hole rings means the floor and ceiling have no holes.
            Point2D[] outOfTriangulationHoleOuter = polygon.Select(ln => ln.From).ToArray();

            //Floor
            SurfacePart absoluteFloorOuter;
            {
                // The floor sits at minZ and the ceiling at maxZ, both over the same outline.
                TriangulationCube.GenerateFloor(coord, outOfTriangulationHoleOuter, new Point2D[0][], minZ, TriangulationCube.Style.Outer, out absoluteFloorOuter);
            }

            //Ceiling
            SurfacePart absoluteCeilingOuter;
            {
                TriangulationCube.GenerateCeiling(coord, outOfTriangulationHoleOuter, new Point2D[0][], maxZ, TriangulationCube.Style.Outer, out absoluteCeilingOuter);
            }

            //Wall
            foreach (var ln in polygon)
            {
                SurfacePart absoluteWallOuter;
                {
                    TriangulationCube.GenerateWall(coord, ln, minZ, maxZ, TriangulationCube.Style.Outer, 0, out absoluteWallOuter);
                    listOuters.Add(absoluteWallOuter);
                }
            }

            wallOuters = listOuters.ToArray();
            floorOuter = absoluteFloorOuter;
            ceilingOuter = absoluteCeilingOuter;
        }

        //左ハンドレール生成
        private static Surface[] GetHandrailLhs(Coordinate3D coord, M3dStairway stairway, ZFightingOption option)
        {
            //マージン
            double margin = Math.Max(stairway.HandrailMargin, 0.00001);

            // Points from all steps go into one list, so the left rail becomes a single polyline
            // through every step that has left connections.
            var listPTs = new List<HandrailPT>();
            double currentZ = 0;
            // 各段ループ
            foreach (var step in stairway.Steps.ToArray())
            {
                // Applied before the skip test, so a step without left connections still raises
                // later rail points. This equals the tread centre height of this step in
                // GetSurfaces.
                currentZ += step.RiseHeight;

                //上り接続情報がない場合
                if (step.UpGoingConnectionLhs == null || step.UpGoingConnectionLhs.Count == 0)
                {
                    //何もしない
                    continue;
                }

                Point2D firstPT;
                Point2D[] innerCrosses;
                {
                    // The rail starts at a distance of margin along the source line, measured from
                    // its From end.
                    Vector2D diffVec = step.UpGoingSource.To - step.UpGoingSource.From;
                    diffVec.Normalize();
                    firstPT = step.UpGoingSource.From + diffVec * margin;
                }
                // Turns the left connection chain into points set in by margin at each interior
                // corner. A chain of n lines gives n-1 points.
                innerCrosses = GetInnerOffsetCrosses(step.UpGoingConnectionLhs.ToArray(), margin);
                //反転
                innerCrosses = innerCrosses.Reverse().ToArray();
                // minZ is the running height after this step's rise, which is the tread centre of
                // this step. For example, rises of 0.2 and 0.2 give 0.4 on the second step, and
                // the rail top sits HandrailHeight above that.
                double minZ = currentZ;
                double maxZ = currentZ + stairway.HandrailHeight;
                listPTs.Add(new HandrailPT(firstPT, minZ, maxZ));
                listPTs.AddRange(innerCrosses.Select(pt => new HandrailPT(pt, minZ, maxZ)));

                //最後の手すりの場合
                if (step == stairway.Steps.LastOrDefault())
                {
                    Point2D lastPT;
                    {
                        Vector2D diffVec = step.UpGoingTarget.To - step.UpGoingTarget.From;
                        diffVec.Normalize();
                        // The rail ends margin short of the target line's To end.
                        lastPT = step.UpGoingTarget.To - diffVec * margin;
                    }
                    listPTs.Add(new HandrailPT(lastPT, minZ, maxZ));
                }
            }

            Surface[] handrailLhses = GetHandrailALL(coord, stairway.HandrailLhsTextureImage, listPTs.ToArray(), stairway.HandrailThickness);
            return handrailLhses.ToArray();
        }
        //右ハンドレール生成
        private static Surface[] GetHandrailRhs(Coordinate3D coord, M3dStairway stairway, ZFightingOption option)
        {
            //マージン
            double margin = Math.Max(stairway.HandrailMargin, 0.00001);

            var listPTs = new List<HandrailPT>();
            double currentZ = 0;
            // 各段ループ
            foreach (var step in stairway.Steps.ToArray())
            {
                // As on the left, a skipped step still adds its height.
                currentZ += step.RiseHeight;

                //上り接続情報がない場合
                if (step.UpGoingConnectionRhs == null || step.UpGoingConnectionRhs.Count == 0)
                {
                    //何もしない
                    continue;
                }

                Point2D firstPT;
                Point2D[] innerCrosses;
                {
                    // This mirrors the left side. The rail starts margin back from the source
                    // line's To end, the corner points are used in list order without reversing,
                    // and the end point is margin in from the target line's From end.
                    Vector2D diffVec = step.UpGoingSource.To - step.UpGoingSource.From;
                    diffVec.Normalize();
                    firstPT = step.UpGoingSource.To - diffVec * margin;
                }
                innerCrosses = GetInnerOffsetCrosses(step.UpGoingConnectionRhs.ToArray(), margin);
                double minZ = currentZ;
                double maxZ = currentZ + stairway.HandrailHeight;
                listPTs.Add(new HandrailPT(firstPT, minZ, maxZ));
                listPTs.AddRange(innerCrosses.Select(pt => new HandrailPT(pt, minZ, maxZ)));

                //最後の手すりの場合
                if (step == stairway.Steps.LastOrDefault())
                {
                    Point2D lastPT;
                    {
                        Vector2D diffVec = step.UpGoingTarget.To - step.UpGoingTarget.From;
                        diffVec.Normalize();
                        lastPT = step.UpGoingTarget.From + diffVec * margin;
                    }
                    listPTs.Add(new HandrailPT(lastPT, minZ, maxZ));
                }
            }

            Surface[] handrailRhses = GetHandrailALL(coord, stairway.HandrailRhsTextureImage, listPTs.ToArray(), stairway.HandrailThickness);
            return handrailRhses.ToArray();
        }

        /// <summary>
        /// Produces one point per corner between consecutive lines. The loop stops at max - 1, so
        /// the modulo never wraps: an n-line chain gives n-1 points, and fewer than two lines give
        /// none.
        /// </summary>
        private static Point2D[] GetInnerOffsetCrosses(Line2D[] lines, double margin)
        {
            var listPTs = new List<Point2D>();

            int max = lines.Length;

            for (int i = 0; i < max - 1; i++)
            {
                var current = lines[i];
                var next = lines[(i + 1) % max];

                Vector2D currentReverse = current.From - current.To;
                currentReverse.Normalize();

                Vector2D nextDiff = next.To - next.From;
                nextDiff.Normalize();

                // Half of the angle between the incoming line, reversed, and the outgoing line.
                // Rotating currentReverse by this angle points it along the bisector of the
                // corner.
                var angle = Vector2D.AngleBetween(currentReverse, nextDiff);
                angle /= 2;

                // This is the distance along the bisector at which a point lies margin away from
                // both lines. For a right-angle corner the sine of the half-angle is √2/2, so
                // offset is about 1.414 × margin.
                var offset = margin / Math.Sin(angle);

                Vector2D offsetVec;
                {
                    double cos = Math.Cos(angle);
                    double sin = Math.Sin(angle);

                    var xx = currentReverse.x * cos - currentReverse.y * sin;
                    var yy = currentReverse.x * sin + currentReverse.y * cos;

                    offsetVec = new Vector2D(xx, yy);
                }

                // The corner is taken as current.To, so the connection lines must be chained, with
                // each To matching the next line's From.
                var cross = current.To;
                var result = cross + offsetVec * offset * -1;
                listPTs.Add(result);
            }

            return listPTs.ToArray();
        }

        /// <summary>
        /// 全ポリゴンオブジェクトを作成する
        /// </summary>
        /// <param name="coord">底面の基礎座標</param>
        /// <param name="textureImage">テクスチャ画像</param>
        /// <param name="handrailPTs">手すりの点</param>
        /// <param name="thickness">厚み</param>
        private static Surface[] GetHandrailALL(Coordinate3D coord,
                                            M3dBackgroundImage textureImage,
                                            HandrailPT[] handrailPTs,
                                            double thickness
                                            )
        {
            var listsurface = new List<Surface>();

            //手すり
            var railPTs = handrailPTs.Select(h => new Point3D(h.pt.X, h.pt.Y, h.maxZ)).ToArray();
            Surface[] railSurfaces = TriangulationOnStairwayHandrail.GetHandrailSurfaces(coord, textureImage, railPTs, thickness);
            listsurface.AddRange(railSurfaces);

            //支柱
            int max = handrailPTs.Length;
            // One leg per pair of consecutive points, so n points give n-1 legs and the modulo
            // never wraps. A pair that spans two steps also gets a leg.
            for (int i = 0; i < max - 1; i++)
            {
                var current = handrailPTs[i];
                var next = handrailPTs[(i + 1) % max];

                // Each leg stands at the pair's midpoint and runs from the lower floor height up
                // to the mean rail height. For example, minZ 0.2 and 0.4 with maxZ 1.1 and 1.3
                // give a leg from 0.2 to 1.2, which is the rail height at that midpoint.
                Point2D legPT = current.pt + (next.pt - current.pt) * 0.5;
                double minZ = Math.Min(current.minZ, next.minZ);
                double maxZ = (current.maxZ + next.maxZ) / 2;

                Surface[] legSurfaces = TriangulationOnStairwayStandingLeg.GetStandingLegSurfaces(coord, legPT, minZ, maxZ, thickness);
                listsurface.AddRange(legSurfaces);
            }
            return listsurface.ToArray();
        }

        /// <summary>
        /// An immutable rail point: a plan position plus minZ, the floor height used for the legs,
        /// and maxZ, the height of the rail top.
        /// </summary>
        private sealed class HandrailPT
        {
            internal readonly Point2D pt;
            internal readonly double minZ;
            internal readonly double maxZ;

            public HandrailPT(Point2D pt, double minZ, double maxZ)
            {
                this.pt = pt;
                this.minZ = minZ;
                this.maxZ = maxZ;
            }
        }
    }
}
