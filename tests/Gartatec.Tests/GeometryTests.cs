/*
 * Exercises the geometry and measurement layers through xunit facts. These cover reading and
 * writing lengths, combining polygon outlines, and clipping rooms against plain, ring-shaped and
 * arc-bounded shapes. Others find tilings, keep a room's elevation through a command commit, build
 * walls for a round room, and triangulate a region with a hole. The rest mesh rooms, stairways and
 * arc walls into 3D surfaces. Each fact builds its own model or shapes, so no geometry is shared
 * between them.
 */
using System.Globalization;
using System.Threading;
using System.Linq;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel3D.Geometry2D;
using Gartatec.Fep.FepModel3D.Geometry3D;
using Gartatec.Fep.FepModel3D.M3d;
using Gartatec.Fep.FepModel3D.M3d.Room;
using Gartatec.Fep.FepModel3D.Toolkits;
using Gartatec.GeometryLib;
using Gartatec.GeometryLib.ClipperEx;
using Gartatec.Fep.Model;
using Gartatec.Measurement;
using Stairs = Gartatec.Fep.FepModel3D.M3d.Stairway;
using Xunit;

namespace Gartatec.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// xunit creates a new instance for each fact, so FepShape.Initialize runs before every
        /// fact in this class.
        /// </summary>
        public GeometryTests()
        {
            FepShape.Initialize();
        }

        [Fact]
        public void LengthTextReadsInAnyUnitAndWritesInTheDefault()
        {
            // The invariant culture makes the decimal separator a dot, so the written text does
            // not vary with the machine's settings.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Measure.CurrentSystem = MeasureSystem.Metric;
            Measure.DefaultLengthUnit = LengthUnit.Meter;

            // Lengths are held in millimetres, so 280 cm becomes 2800 and is written back in
            // metres as 2.80M.
            PrecisionDouble cm = Measure.StringToPrecisionLength("280 cm").Value;
            Assert.Equal(2800, cm.Value, 9);
            Assert.Equal("2.80M", Measure.LengthToString(cm));
            LengthUnit? unit;
            // 10 ft 6 1/2 in is 126.5 in, and 126.5 × 25.4 = 3213.1 mm; the out parameter reports
            // the unit the text was written in.
            PrecisionDouble fi = Measure.StringToPrecisionLength("10'6-1/2\"", out unit).Value;
            Assert.Equal(LengthUnit.FeetInchFraction, unit);
            Assert.Equal((10 * 12 + 6.5) * 25.4, fi.Value, 9);
            Assert.Equal("10'6-1/2\"", Measure.LengthToString(fi, LengthUnit.FeetInchFraction));
            // A unit with no number cannot be read, and the result is null.
            Assert.Null(Measure.StringToPrecisionLength("cm"));

            // The metre setting is a metric one: its areas are written in square metres.
            MeasureHelper.SetMeasurementByUnit(Gartatec.Dimensions.Units.m);
            Assert.Equal(MeasureSystem.Metric, Measure.CurrentSystem);
            Assert.Equal(AreaUnit.SquareMeter, Measure.DefaultAreaUnit);
        }

        /// <summary>
        /// Builds a polygon from a flat list of x, y pairs taken in order as its corners; integer
        /// division drops an odd trailing value.
        /// </summary>
        static Polygon2d Poly(params double[] xy)
        {
            var pts = Enumerable.Range(0, xy.Length / 2).Select(i => new Point2d(xy[2 * i], xy[2 * i + 1])).ToList();
            return new Polygon2d(pts, true);
        }

        [Fact]
        public void CombiningAnEarlierCombinationWithMoreLeavesItUnchanged()
        {
            // Each unit square has 4 lines, so the first combination has 8. Adding a third square
            // to it gives 12, and the earlier combination still reports 8 afterwards.
            var first = Poly2dInfo.GetPolyInfo(new[] { Poly(0, 0, 1, 0, 1, 1, 0, 1).PolyInfo, Poly(2, 0, 3, 0, 3, 1, 2, 1).PolyInfo });
            var both = Poly2dInfo.GetPolyInfo(new[] { first, Poly(4, 0, 5, 0, 5, 1, 4, 1).PolyInfo });
            Assert.Equal(8, first.PolyLineCount);
            Assert.Equal(12, both.PolyLineCount);
        }

        [Fact]
        public void RoomClippedByColumnKeepsAreaAndWallData()
        {
            var room = Poly(0, 0, 4000, 0, 4000, 3000, 0, 3000);
            for (int i = 0; i < room.Lines.Count; i++)
                room.Lines[i].Data = "wall" + i;
            // The column overlaps the room's top-right corner by 500 × 500, so the room loses
            // 250000 of its 12000000.
            var column = Poly(3500, 2500, 4500, 2500, 4500, 3500, 3500, 3500);

            var left = ClipperAdapter.polygon_clip(room.PolyInfo, column.PolyInfo, false, true);
            Assert.Single(left);
            Assert.Equal(4000 * 3000 - 500 * 500, left[0].SignedArea, 3);
            // The column never reaches the bottom wall, so its line keeps its Data and its full
            // 4000 length.
            Assert.Contains(left[0].Lines, l => "wall0".Equals(l.Data) && l.Length > 3999);
            // With these flags, a column lying wholly outside the room makes the call return null
            // instead of a list.
            Assert.Null(ClipperAdapter.polygon_clip(room.PolyInfo, Poly(5000, 0, 6000, 0, 6000, 1000, 5000, 1000).PolyInfo, true, true));
        }

        [Fact]
        public void ARoomClippedByARingColumnKeepsTheIslandInsideTheRing()
        {
            // The ring (6 x 6 m, a 2 x 2 m hole) cut out of a 10 x 10 m room leaves the room with a hole and the island.
            var room = Poly(0, 0, 10000, 0, 10000, 10000, 0, 10000);
            var ring = Region2d.CreateDirect(Poly(2000, 2000, 8000, 2000, 8000, 8000, 2000, 8000));
            ring.AddHole(Poly(4000, 4000, 6000, 4000, 6000, 6000, 4000, 6000), true);

            // Two pieces come back: the room with a 6 × 6 m hole (64e6) and the 2 × 2 m island
            // (4e6), 68e6 in all. Absolute areas make the sum independent of each piece's winding.
            var left = ClipperAdapter.polygon_clip(room.PolyInfo, ring.PolyInfo, false, true);
            Assert.Equal(2, left.Count);
            Assert.Equal(100e6 - 36e6 + 4e6, left.Sum(p => System.Math.Abs(p.SignedArea)), 0);
        }

        [Fact]
        public void AClippedRoomKeepsItsCurvedWallBulgingTheSameWay()
        {
            // A 4 m wall closed by an arc over more than half a circle (centre 1 m above the wall); a column cuts into
            // the middle of the straight wall only, so the arc comes back whole and on its own side.
            var arc = new Arc2d(new Point2d(4000, 0), new Point2d(0, 0), new Point2d(2000, 1000 + System.Math.Sqrt(5e6)));
            var room = new Polygon2d(new Line2dObj[] { new Line2d(new Point2d(0, 0), new Point2d(4000, 0)), arc });
            // The 200 × 200 column is centred on the wall, so only its upper half (200 × 100) lies
            // inside the room.
            var column = Poly(1900, -100, 2100, -100, 2100, 100, 1900, 100);

            var left = ClipperAdapter.polygon_clip(room.PolyInfo, column.PolyInfo, false, true);
            var kept = Assert.Single(left);
            // The ±1000 band lets the clipped area differ slightly from the exact area under the
            // arc.
            Assert.InRange(System.Math.Abs(kept.SignedArea) - (System.Math.Abs(room.SignedArea) - 200 * 100), -1000, 1000);
            // IsMajorArc confirms that the kept arc still spans more than half a circle and was
            // not replaced by the minor arc on the other side.
            Assert.Contains(kept.Lines, l => l is Arc2dAbs a && a.IsMajorArc);
        }

        [Fact]
        public void ATileWithAnArcBumpAndAMatchingDentTilesInRows()
        {
            // A 1 m square whose bottom bulges down and whose top is dented down by the same arc.
            var tile = new Polygon2d(new Line2dObj[] {
                new Arc2d(new Point2d(0, 0), new Point2d(1000, 0), new Point2d(500, -200)),
                new Line2d(new Point2d(1000, 0), new Point2d(1000, 1000)),
                new Arc2d(new Point2d(1000, 1000), new Point2d(0, 1000), new Point2d(500, 800)),
                new Line2d(new Point2d(0, 1000), new Point2d(0, 0)) });
            // Each found tiling is a pair of translation vectors.
            var tilings = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<Vector2d, Vector2d>>();
            Assert.True(GeoApiTiling.GetTesselation(tile, tilings, false));
            // Because the bump and the dent match, a plain grid of 1000 across and 1000 up must be
            // among the tilings found.
            Assert.Contains(tilings, t => GeoApiTiling.AreSameTiling(t.Key, t.Value, new Vector2d(1000, 0), new Vector2d(0, 1000)));
        }

        [Fact]
        public void AnElevationInARoomStaysWhenItsCommandCommits()
        {
            // The floor's update rebuilds the elevation from the pieces GetDivideRegion cuts, which must lead back
            // to the elevation's own lines, or it is dropped.
            var model = new FepModel();
            IRoom room;
            // Each change to the model is made inside a command that is started and then
            // committed.
            using (model.CommandMgr.Start("", false))
            {
                model.Layers.Add(Shape.Factory.CreateLayer("Level 1", new Size2d(20000, 20000)));
                room = Shape.Factory.CreateRoom(new Polygon2d(new Rect2d(0, 3000, 4000, 0)), false);
                model.Layers[0].Rooms.Add(room);
                model.CommandMgr.Commit(false);
            }
            using (model.CommandMgr.Start("", false))
            {
                var elevation = Shape.Factory.CreateElevation(Poly(1000, 1000, 2000, 1000, 2000, 2000, 1000, 2000), 100, false);
                // The elevation is set on the room's floor before it is added, so the floor update
                // finds it.
                elevation.Deck = room.Floor;
                room.AddElevation(elevation);
                room.Floor.Update(true);
                model.CommandMgr.Commit(false);
            }
            // The 1000 × 1000 elevation must survive the commit with its floor area of 1e6.
            Assert.Equal(1e6, Assert.Single(room.FloorElevations).Floor.GeoRegion.SignedArea, 3);
        }

        [Fact]
        public void AnElevationNotYetOnADeckUpdatesItsDeckChainWithoutFailing()
        {
            var elevation = Shape.Factory.CreateElevation(Poly(1000, 1000, 2000, 1000, 2000, 2000, 1000, 2000), 100, false);
            // UpdateElevationDeck returns true even though Deck was never set on this elevation.
            Assert.True(Shape.UpdateElevationDeck(elevation));
        }

        [Fact]
        public void ARoundRoomGetsItsWalls()
        {
            // A round room of radius 2 m: its floor is two half-circle arcs, each with a wall round it.
            var model = new FepModel();
            IRoom room;
            using (model.CommandMgr.Start("", false))
            {
                model.Layers.Add(Shape.Factory.CreateLayer("Level 1", new Size2d(20000, 20000)));
                // GetCircleLines splits the 2000-radius circle into 2 pieces, so one wall section
                // is expected for each.
                room = Shape.Factory.CreateRoom(new Polygon2d(Circle.GetCircleLines(new Point2d(3000, 3000), 2000, 2)), false);
                model.Layers[0].Rooms.Add(room);
                model.CommandMgr.Commit(false);
            }
            Assert.Equal(2, room.WallSections.Count());
            Assert.All(room.WallSections, ws => Assert.True(System.Math.Abs(((IAreaShape)ws).GeoRegion.SignedArea) > 0));
            // The wall frame must enclose more than the floor itself, which is π·2000² ≈ 12.57e6.
            Assert.True(System.Math.Abs(room.WallSectionFrame.SignedArea) > System.Math.PI * 2000 * 2000);
        }

        [Fact]
        public void RegionWithHoleTriangulatesToItsArea()
        {
            // A 10 × 10 square minus a 3 × 3 hole leaves an area of 91.
            var region = Region2d.CreateDirect(Poly(0, 0, 10, 0, 10, 10, 0, 10));
            region.AddHole(Poly(3, 3, 6, 3, 6, 6, 3, 6), true);
            Assert.Equal(100 - 9, region.SignedArea, 6);
            // The points come in consecutive triples, one triple for each triangle.
            var pts = GeometryLib.Triangulation.Triangulation.GetTriPoints(region);
            double area = 0;
            for (int i = 0; i < pts.Count; i += 3)
                area += ((pts[i + 1] - pts[i]).I * (pts[i + 2] - pts[i]).J - (pts[i + 1] - pts[i]).J * (pts[i + 2] - pts[i]).I) / 2;
            Assert.Equal(100 - 9, System.Math.Abs(area), 6);
        }

        [Fact]
        public void RectangularRoomMeshesWallsDoorAndFloor()
        {
            // 4000 x 3000 inside, walls 100 thick, 2500 high on a 50 slab; a door in the first wall.
            var inner = new[] { new Point2D(0, 0), new Point2D(4000, 0), new Point2D(4000, 3000), new Point2D(0, 3000) };
            // The outer outline is offset 100 from the inner one, which gives walls 100 thick.
            var outer = new[] { new Point2D(-100, -100), new Point2D(4100, -100), new Point2D(4100, 3100), new Point2D(-100, 3100) };
            var room = new M3dRoom { WallHeight = 2500 };
            room.Floor.FloorThickness = 50;
            for (int i = 0; i < 4; i++)
            {
                var innerLine = new Line2D { From = inner[i], To = inner[(i + 1) % 4] };
                var outerLine = new Line2D { From = outer[i], To = outer[(i + 1) % 4] };
                room.Floor.Contour.Inners.Add(innerLine);
                room.Floor.Contour.Outers.Add(outerLine);
                // Each wall is one section joining its inner line to its matching outer line.
                room.Walls.Add(new M3dWall(new M3dWallSectionLine(new M3dWallSectionPart(innerLine, outerLine))));
            }
            // The door is 900 wide at position 1000 along the first wall and 2000 high.
            room.Walls[0].Doors.Add(new M3dDoor { Position = 1000, Width = 900, Height = 2000 });

            Surface[] surfaces;
            TriangulationOnRoom.GetSurfaces(room, new ZFightingOption(), out surfaces);

            var positions = new System.Collections.Generic.List<Point3D>();
            foreach (var surface in surfaces)
            {
                Point3D[] pts; Vector3D[] normals; Point2D[] textures;
                surface.GenerateMesh(out pts, out normals, out textures);
                positions.AddRange(pts);
            }
            // Plain walls: 2 end caps, top, inner and outer face (10 triangles); the door wall adds a hole in
            // each face (8 triangles each) and 4 reveals; 2 floor faces.
            Assert.Equal(3 * 10 + 30 + 4, positions.Count / 3);
            // Each plain wall has 5 surfaces and the door wall has 9 (its 5 plus 4 reveals), and
            // the floor adds 2.
            Assert.Equal(3 * 5 + 9 + 2, surfaces.Length);
            Assert.Equal(-100, positions.Min(p => p.X), 6);
            Assert.Equal(4100, positions.Max(p => p.X), 6);
            Assert.Equal(0, positions.Min(p => p.Z), 6);
            // The top at 2550 is the 2500 wall height on top of the 50 slab, whose underside sits
            // at 0.
            Assert.Equal(2550, positions.Max(p => p.Z), 6);
        }

        [Fact]
        public void AStepWithoutARailStillRaisesTheRailOfTheStepsAbove()
        {
            // Three steps 200 high going up along Y; the middle one (a landing) has no rail on that side, so the
            // rail's top is 1000 above the third tread (600) plus its 30 half-thickness.
            double RailTop(bool left)
            {
                // Treads and rises are hidden, so the highest mesh point comes from the handrail.
                var stairway = new Stairs.M3dStairway { IsTreadVisible = false, IsRiseVisible = false, HandrailMargin = 100, HandrailHeight = 1000, HandrailThickness = 30 };
                for (int i = 0; i < 3; i++)
                {
                    // Step i runs from y = i·300 to i·300 + 300, and each step rises 200.
                    var step = new Stairs.M3dStairwayStep(new Line2D { From = new Point2D(0, i * 300), To = new Point2D(1000, i * 300) },
                                                          new Line2D { From = new Point2D(0, i * 300 + 300), To = new Point2D(1000, i * 300 + 300) }) { RiseHeight = 200 };
                    // The middle step gets no connection line on the chosen side, which leaves a
                    // gap in the rail there.
                    if (i != 1)
                        (left ? step.UpGoingConnectionLhs : step.UpGoingConnectionRhs).Add(new Line2D { From = new Point2D(0, i * 300), To = new Point2D(0, i * 300 + 300) });
                    stairway.Steps.Add(step);
                }
                Surface[] surfaces;
                TriangulationAPIs.GetStairwaySurfaces(stairway, new Stairs.ZFightingOption(), out surfaces);
                // Every surface is meshed, and the highest Z across all the points is returned.
                return surfaces.SelectMany(s => { Point3D[] pts; Vector3D[] normals; Point2D[] textures; s.GenerateMesh(out pts, out normals, out textures); return pts; }).Max(p => p.Z);
            }
            Assert.Equal(1630, RailTop(true), 6);
            // Both sides give the same top, so the rail gap is handled alike on the left and the
            // right.
            Assert.Equal(1630, RailTop(false), 6);
        }

        [Fact]
        public void AnArcWallsTextureRunsOnAcrossItsPieces()
        {
            // A quarter circle of radius 1000 in two pieces: either style gives the joint one texture X from both.
            var joint = new Point2D(1000 * System.Math.Sqrt(0.5), 1000 * System.Math.Sqrt(0.5));
            // The quarter arc is centred at the origin, and its two chords meet at 45°.
            var arc = new M3dEdgeArc(new Point2D(0, 0), new[] { new Line2D { From = new Point2D(1000, 0), To = joint }, new Line2D { From = joint, To = new Point2D(0, 1000) } });
            // The frame is the identity, so mesh points stay in the arc's own x, y coordinates.
            var coord = new Coordinate3D(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 1, 0), new Vector3D(0, 0, 1));
            foreach (var style in new[] { TriangulationCube.Style.Inner, TriangulationCube.Style.Outer })
            {
                SurfacePart[] parts;
                TriangulationCube.GenerateWall(coord, arc, 0, 2500, style, 0, out parts);
                var atJoint = parts.Select(part =>
                {
                    Point3D[] pts; Vector3D[] normals; Point2D[] textures;
                    part.GenerateMesh(out pts, out normals, out textures);
                    // Finds the mesh vertex at the joint by its position, within 1e-6, and reads
                    // its texture X.
                    return textures[System.Array.FindIndex(pts, p => System.Math.Abs(p.X - joint.X) < 1e-6 && System.Math.Abs(p.Y - joint.Y) < 1e-6)].X;
                }).ToArray();
                // The joint lies halfway along the arc, and both pieces give 0.5 there, so the
                // second piece carries on from where the first ends instead of starting again.
                Assert.Equal(0.5, atJoint[0], 6);
                Assert.Equal(0.5, atJoint[1], 6);
            }
        }
    }
}
