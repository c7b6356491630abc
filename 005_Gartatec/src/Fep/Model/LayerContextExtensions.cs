/*
 * Finds which plan shape lies under a point on a layer, and also provides small helpers for
 * zooming and selection. HitTestShape is the main entry point. It tries each kind of shape in a
 * fixed priority order and returns the first hit. Wall tests take a device point and map it
 * through the inverse of each wall's drawing matrix into that wall's own logical space. Most other
 * tests take logical points directly. Several tests read DrawerManager.ViewOption, so hidden walls
 * or elevations cannot be hit. The selection helpers forward to the static
 * LayerContext.SelectionController and do nothing when it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Gartatec.Commands;
using Gartatec.Droid;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Preferences;
using Gartatec.Fep.ViewModels;
using Gartatec.Fep.Views;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Utilities;

namespace Gartatec.Fep.Model
{
    public static class LayerContextExtensions
    {
        /// <summary>
        /// Earlier kinds win when shapes overlap: walls of selected shapes, then doors and windows,
        /// then room annotations and lines, then stair units, then any selectable shape, and
        /// finally draw images.
        /// </summary>
        public static IShape HitTestShape(this LayerContext layerContext, Point2d logicalPoint)
        {
            // The wall and draw-image tests need device coordinates because wall layouts are
            // matrices in device space; the other tests use the logical point as given.
            var deivcePoint = layerContext.Coordinate.LogicalToDevice(logicalPoint);
            // HitTestWall only examines shapes in the current selection, so this step never finds
            // walls of unselected rooms.
            var shape = layerContext.HitTestWall(deivcePoint);

            if (shape == null)
            {
                shape = layerContext.HitTestOpening(logicalPoint);

                if (shape == null)
                {
                    shape = layerContext.HitTestRoomChild(logicalPoint);

                    if (shape == null)
                    {
                        shape = layerContext.HitTestStairUnit(logicalPoint);

                        if (shape == null)
                        {
                            shape = layerContext.HitTest(logicalPoint, s => s.CanSelect());

                            if (shape == null)
                            {
                                shape = DrawImageHelper.HitTestDrawImage(layerContext, deivcePoint);
                            }
                        }
                    }
                }
            }

            return shape;
        }

        /// <summary>
        /// Each room is checked in Layer.Rooms order. Within a room, annotations on floor
        /// elevations come before the room's own floor annotations, then floor lines, then plan
        /// lines.
        /// </summary>
        public static IShape HitTestRoomChild(this LayerContext layerContext, Point2d point)
        {
            foreach (var prism in layerContext.Layer.Rooms)
            {
                foreach (IElevation elevation in prism.FloorElevations)
                {
                    var shape = HitTestAnnotationArea(elevation.Floor, layerContext.Coordinate, point);
                    if (shape != null)
                        return shape;
                }

                var floorEeaShape = HitTestAnnotationArea(prism.Floor, layerContext.Coordinate, point);
                if (floorEeaShape != null) return floorEeaShape;

                var floorLine = ModelHelper.HitTestLine(prism, point, layerContext.Coordinate);
                if (floorLine != null) return floorLine;

                var planLine = ModelHelper.HitTestPlanLine(prism, point, layerContext.Coordinate);
                if (planLine != null) return planLine;
            }

            return null;
        }

        /// <summary>
        /// Notes, dimensions and handwritings of the area are joined into one IShape sequence and
        /// tested together with HitTestAny.
        /// </summary>
        static IShape HitTestAnnotationArea(IAnnotationArea area, Coordinate coordinate, Point2d pt)
        {
            return area.Notes.Cast<IShape>().Concat(area.Dimensions).Concat(area.Handwritings).HitTestAny(coordinate, pt);
        }

        public static IShape HitTestStairUnit(this LayerContext layerContext, Point2d point)
        {
            // Stairs are scanned from last to first, so where stairways overlap, a unit of the
            // later one in the list is returned.
            foreach (IStairway stairway in layerContext.Layer.Stairs.Reverse())
            {
                foreach (IStairUnit stairUnit in stairway.Units)
                {
                    if (HitTestStairUnit(stairUnit, point))
                    {
                        return stairUnit;
                    }
                }
            }

            return null;
        }

        private static bool HitTestStairUnit(IStairUnit stairUnit, Point2d point)
        {
            // Unlike most tests in this class, which require Contains(...) > 0, a result of 0 also
            // counts as a hit here.
            var pt = stairUnit.GeoRegion.Contains(point);
            return pt >= 0;
        }

        public static IShape HitTestOpening(this LayerContext layerContext, Point2d point)
        {
            // The first door or window found, in room order, is returned.
            foreach (IRoom room in layerContext.Layer.Rooms)
            {
                var shape = HitTestOpening(room, point);
                if (shape != null)
                {
                    return shape;
                }
            }

            return null;
        }

        static IShape HitTestOpening(IRoom room, Point2d point)
        {
            // Union merges own and docked wall units and drops duplicates, so a unit in both lists
            // is tested once; for each unit the door test runs before the window test.
            foreach (var unit in room.OwnWallUnits.Union(room.DockWallUnits))
            {
                if (unit is IDoor door && WallUnitHelper.Hittest(door, point))
                {
                    return door;
                }

                if (unit is IWindow window && WallUnitHelper.HitTest(window, point))
                {
                    return window;
                }
            }

            return null;
        }

        public static IShape HitTestWall(this LayerContext layerContext, Point2d point)
        {
            // When walls are hidden in the current view option, nothing can be hit as a wall.
            if (!DrawerManager.ViewOption.WallVisible)
                return null;
            
            // The first selected item that yields a wall hit decides the result.
            foreach (var item in layerContext.Selection)
            {
                var selected = HitTestWall(layerContext, item, point);
                if (selected != null) return selected;
            }
            
            return null;
        }

        /// <summary>
        /// Which walls are searched depends on the shape. A prism searches its own walls, a wall
        /// searches its parent prism's walls, and an elevation whose deck is a wall searches the
        /// walls of its enclosing room. The transform filled by the search is not used here.
        /// </summary>
        public static IShape HitTestWall(this LayerContext layerContext, IShape shape, Point2d point)
        {
            if (shape == null)
            {
                return null;
            }

            var transform = new Matrix2d();

            if (shape is IPrism)
            {
                var prism = shape as IPrism;
                var planAreaChild = HitTestWallPlanAreaChild(layerContext, prism, point, ref transform);

                // If the raw hit cannot be mapped, the prism itself is returned, so any hit on its
                // walls still yields a shape.
                if (planAreaChild != null)
                {
                    var requireType = GetRequireTypeOfPlanAreaChild(shape, planAreaChild);
                    return requireType ?? prism; //如点中的是壁面，直接返回房间
                }
            }

            if (shape is IFepWall)
            {
                IPrism prism = shape.Parent as IPrism;
                var planAreaChild = HitTestWallPlanAreaChild(layerContext, prism, point, ref transform);

                // For a wall the mapped result is returned even when it is null, so the elevation
                // branch below is not tried.
                if (planAreaChild != null)
                {
                    return GetRequireTypeOfPlanAreaChild(shape, planAreaChild);
                }
            }

            var elevation = shape as IElevation;
            if (elevation != null && elevation.Deck is IWall)
            {
                var room = shape.GetParentShape<IRoom>();
                if (room == null)
                {
                    return null;
                }

                var planAreaChild = HitTestWallPlanAreaChild(layerContext, room, point, ref transform);
                if (planAreaChild != null)
                {
                    var requireType = GetRequireTypeOfPlanAreaChild(shape, planAreaChild);
                    if (requireType != null)
                    {
                        return requireType;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Walls are scanned in prism.Walls order, and the layout list from GetPrismWallsLayout is
        /// indexed in parallel, one matrix per wall. For each wall the device point is mapped into
        /// the wall's drawing and converted to logical units. The tests then run in this order:
        /// split lines, the room's elevations on that wall, plan counts, and plan regions.
        /// transform is set for split-line, count and region hits but not for elevation hits.
        /// </summary>
        private static IShape HitTestWallPlanAreaChild(LayerContext layerContext, IPrism prism, Point2d point,
            ref Matrix2d transform)
        {
            var matrixes = layerContext.GetPrismWallsLayout(prism);
            int wallIndex = 0;
            foreach (var wall in prism.Walls.Select(w => w as IFepWall))
            {
                var matrix = matrixes[wallIndex].ToMatrix();
                // Invert writes the inverse into the same matrix, so MapPoints then carries the
                // device point back from screen space into the wall's drawing space.
                matrix.Invert(matrix);
                float[] pts = { (float)point.X, (float)point.Y };
                matrix.MapPoints(pts);
                var pt1 = layerContext.Coordinate.DeviceToLogical(new Point2d(pts[0], pts[1]));
                var tolerance = layerContext.Coordinate.DeviceToLogical(128);
                foreach (var wallLayerLine in wall.LayerLines)
                {
                    foreach (IWallLayerSplitLine splitLine in wallLayerLine.SplitLines)
                    {
                        if (splitLine.GeoLine.DistanceSqr(pt1) <= tolerance)
                        {
                            transform = matrixes[wallIndex];
                            return splitLine;
                        }
                    }
                }

                // Only rooms carry wall elevations, so other prisms skip straight to the layer
                // tests.
                var room = prism as IRoom;
                if (room != null)
                {
                    var elevations = room.WallElevations.Where(e => e.Deck == wall);
                    foreach (var elevation in elevations)
                    {
                        var childShape = HitTestElevation(elevation, pt1);
                        if (childShape != null) return childShape;
                    }
                }

                foreach (var wallLayer in wall.WallLayers)
                {
                    foreach (IWallLayerRegion region in wallLayer.Regions)
                    {
                        var layerRegion = region as IFepWallLayerRegion;
                        var tolerance1 = layerContext.Coordinate.DeviceToLogical(20);

                        foreach (IPlanCount planCount in layerRegion.PlanCounts)
                        {
                            var pos = planCount.Position;
                            // A plan count is hit inside a square of half-size tolerance1 around
                            // its position. For example, with position (100, 50) and tolerance1 =
                            // 5, the square spans 95–105 by 45–55.
                            var rect = new Rect2d(pos.X - tolerance1, pos.Y - tolerance1, pos.X + tolerance1, pos.Y + tolerance1);
                            if (rect.Contains(pt1) > 0)
                            {
                                transform = matrixes[wallIndex];
                                return planCount;
                            }
                        }
                        
                        foreach (IPlanRegion item in layerRegion.PlanRegions)
                        {
                            if (item.GeoRegion.Contains(pt1) > 0)
                            {
                                transform = matrixes[wallIndex];
                                // A hit on a plan region returns the wall itself, not the region.
                                return wall;
                            }
                        }
                    }
                }

                // The index moves on only after every test for this wall has failed, which keeps
                // it aligned with the layout list.
                wallIndex++;
            }

            return null;
        }

        /// <summary>
        /// Maps a raw hit to the shape handed back to callers. A split line maps to its grandparent
        /// when that is an IWall, and an IWall is kept as is. Counts and elevations are kept only
        /// when the starting shape is a prism or a wall elevation; anything else gives null.
        /// </summary>
        private static IShape GetRequireTypeOfPlanAreaChild(IShape shape, IShape planAreaChild)
        {
            if (planAreaChild is IWallLayerSplitLine)
            {
                var wall = planAreaChild.Parent.Parent as IWall;
                if (wall != null)
                {
                    return wall;
                }
            }

            if (planAreaChild is IWall)
            {
                return planAreaChild;
            }

            if (shape is IPrism ||
                shape is IElevation elevation && elevation.Deck is IWall)
            {
                if (planAreaChild is IPlanCount || planAreaChild is IElevation)
                {
                    return planAreaChild;
                }
            }

            return null;
        }

        /// <summary>
        /// Recursion returns the deepest nested elevation whose floor region contains the point.
        /// The result is null when elevations are hidden or the point lies outside this elevation's
        /// floor.
        /// </summary>
        private static IElevation HitTestElevation(IElevation elevation, Point2d point)
        {
            if (!DrawerManager.ViewOption.ElevationVisible)
                return null;
            
            if (!(elevation.Floor.GeoRegion.Contains(point) > 0))
                return null;
            
            foreach (IElevation floorElevation in elevation.FloorElevations)
            {
                var childElevation = HitTestElevation(floorElevation, point);
                if (childElevation != null)
                {
                    return childElevation;
                }
            }

            return elevation;
        }

        public static IPlanRegion HitTestWallLayerRegion(this LayerContext layerContext, IFepWall wall, Point2d point,
            Coordinate coordinate)
        {
            if (wall != null)
            {
                // The point is moved into the wall's logical space before any region is tested.
                var pt1 = TranslateWallPoint(layerContext, wall, point, coordinate);

                foreach (IWallLayer wallLayer in wall.WallLayers)
                {
                    foreach (IWallLayerRegion region in wallLayer.Regions)
                    {
                        var layerRegion = region as IFepWallLayerRegion;

                        foreach (IPlanRegion planRegion in layerRegion.PlanRegions)
                        {
                            if (planRegion.GeoRegion.Contains(pt1) > 0)
                            {
                                return planRegion;
                            }
                        }
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// The 48-unit device tolerance is converted to logical units and squared so it can be
        /// compared with DistanceSqr. For example, a logical tolerance of 12 becomes 144: a point
        /// 11 away (121) hits, but one exactly 12 away does not, because the comparison is strict.
        /// </summary>
        public static IPlanShape HitTestWallBorder(this LayerContext layerContext, IFepWall wall, Point2d point, Coordinate coordinate)
        {
            if (wall != null)
            {
                double tolerance = coordinate.DeviceToLogical(48);
                tolerance *= tolerance;

                var pt1 = TranslateWallPoint(layerContext, wall, point, coordinate);

                foreach (IWallLayer wallLayer in wall.WallLayers)
                {
                    foreach (IWallLayerBorder border in wallLayer.BorderLines)
                    {
                        if (border.GeoLine.DistanceSqr(pt1) < tolerance)
                        {
                            // If the first border within tolerance is not an IFepWallLayerBorder,
                            // the as-cast yields null and the search ends with null.
                            return border as IFepWallLayerBorder;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first layer region containing the point, rather than a plan region inside
        /// it.
        /// </summary>
        public static IPlanArea HitTestWallPlanArea(this LayerContext layerContext, IFepWall wall, Point2d point,
            Coordinate coordinate)
        {
            if (wall != null)
            {
                var pt1 = TranslateWallPoint(layerContext, wall, point, coordinate);

                foreach (IWallLayer wallLayer in wall.WallLayers)
                {
                    foreach (IWallLayerRegion region in wallLayer.Regions)
                    {
                        var layerRegion = region as IFepWallLayerRegion;

                        if (layerRegion.GeoRegion.Contains(pt1) > 0)
                        {
                            return layerRegion;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The matrix comes from WallDrawerExt.GetWallMatrix and is inverted in place. X and Y are
        /// truncated to int before mapping, so 10.7 is treated as 10. The mapped point is then
        /// converted from device to logical units.
        /// </summary>
        public static Point2d TranslateWallPoint(this LayerContext layerContext, IFepWall wall, Point2d point, Coordinate coordinate)
        {
            var matrix1 = WallDrawerExt.GetWallMatrix(wall, layerContext);
            float[] pts = {(int)point.X, (int)point.Y};
            matrix1.Invert(matrix1);
            matrix1.MapPoints(pts);
            return coordinate.DeviceToLogical(new Point2d(pts[0], pts[1]));
        }

        public static Handle HitTestLineHandle(this LayerContext layerContext, PointF point)
        {
            foreach (var item in layerContext.Selection)
            {
                // Only selected notes and handwritings are checked. Both are cast to INote, so a
                // handwriting item that does not implement INote throws here.
                if (item.ShapeType == ShapeType.Note || item.ShapeType == ShapeType.Handwriting)
                {
                    var handle = HandleHelper.HitNoteHandle((INote)item, point, layerContext.Coordinate);
                    if (handle != null) return handle;
                }
            }

            return null;
        }

        public static void ZoomToFit(this LayerContext layerContext, int width, int height, int margin = 8, bool includeDrawImage = false)
        {
            // When no fitting coordinate can be computed, the current scale and offset are left
            // unchanged.
            var coordinate = LayerDrawer.GetCoordinate(layerContext.Layer, width, height, margin, includeDrawImage);
            if (coordinate == null)
                return;

            // Scale and offset are copied into the existing Coordinate rather than replacing the
            // object, so holders of that object see the new view.
            layerContext.Coordinate.Scale = coordinate.Scale;
            layerContext.Coordinate.Offset = coordinate.Offset;
        }

        public static void Select(this LayerContext layerContext, IShape shape)
        {
            LayerContext.SelectionController?.Select(shape, layerContext);
        }

        public static void SelectMany(this LayerContext layerContext, IEnumerable<IShape> shapes)
        {
            LayerContext.SelectionController?.SelectMany(layerContext, shapes);
        }

        public static void Unselect(this LayerContext layerContext, IShape shape)
        {
            LayerContext.SelectionController?.Unselect(shape, layerContext);
        }

        public static void UnselectMany(this LayerContext layerContext, IEnumerable<IShape> shapes)
        {
            LayerContext.SelectionController?.UnselectMany(layerContext, shapes);
        }

        /// <summary>
        /// Checks units in stairway order; inside the first unit containing the point, the first
        /// step containing it is used. Steps that are not IFepStairStep are skipped and the search
        /// continues.
        /// </summary>
        public static IPlanRegion HitTestStairStepPlanRegion(this LayerContext layerContext, Point2d point)
        {
            foreach (IStairway stairway in layerContext.Layer.Stairs)
            {
                foreach (IStairUnit stairUnit in stairway.Units)
                {
                    if (stairUnit.GeoRegion.Contains(point) > 0)
                    {
                        foreach (IStairStep stairStep in stairUnit.Steps)
                        {
                            if (stairStep.GeoRegion.Contains(point) > 0)
                            {
                                var fepStep = stairStep as IFepStairStep;
                                if (fepStep != null)
                                {
                                    return fepStep.PlanRegion;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only the currently selected shapes are tested.
        /// </summary>
        public static IShape HitTestSelections(this LayerContext layerContext, Point2d point)
        {
            return layerContext.Selection.HitTestAny(layerContext.Coordinate, point);
        }

        public static IShape AddAnnotationHitTestShape(this LayerContext layerContext, Point2d pt, IShape ignoreShape = null)
        {
            // Rooms other than ignoreShape are tested last-first, with a predicate that admits
            // only rooms and elevations.
            return layerContext.Layer.Rooms
                .Where(r => r != ignoreShape)
                .Reverse()
                .HitTestAny(layerContext.Coordinate,
                    pt, s => s is IRoom || s is IElevation);
        }

        public static IPlanLine HitTestRoomsPlanLine(this LayerContext layerContext, Point2d point, bool checkActive = false)
        {
            // Rooms are tested from last to first; with checkActive, inactive rooms are skipped.
            for (int i = layerContext.Layer.Rooms.Count - 1; i >= 0; i--)
            {
                IRoom room = layerContext.Layer.Rooms[i];

                if (!checkActive || room.IsActive)
                {
                    var planLine = HitTestPlanLine(layerContext, room, point);
                    if (planLine != null)
                        return planLine;
                }
            }

            return null;
        }

        /// <summary>
        /// The search runs in two passes. The first pass tests only the lines of the first region
        /// containing the point, then breaks even if no line matched. The second pass tests the
        /// lines of every region, so a line near the point but outside its region can still be
        /// found.
        /// </summary>
        private static IPlanLine HitTestPlanLine(LayerContext layerContext, IPrism prism, Point2d point)
        {
            var floor = prism.Floor as IFepFloor;
            if (floor == null)
            {
                return null;
            }

            foreach (var planRegion in floor.PlanRegions)
            {
                if (planRegion.GeoRegion.Contains(point) > 0)
                {
                    foreach (IPlanLine planLine in planRegion.PlanLines)
                    {
                        if (LineUtil.Contains(planLine.GeoLine, layerContext.Coordinate, point))
                        {
                            return planLine;
                        }
                    }
                    break;
                }
            }

            foreach (var planRegion in floor.PlanRegions)
            {
                foreach (IPlanLine planLine in planRegion.PlanLines)
                {
                    if (LineUtil.Contains(planLine.GeoLine, layerContext.Coordinate, point))
                    {
                        return planLine;
                    }
                }
            }

            return null;
        }

        public static IPlanRegion HitTestPlanRegion(this LayerContext layerContext, Point2d point, bool checkActive = false)
        {
            // Rooms are tested from last to first; with checkActive, inactive rooms are skipped.
            for (int i = layerContext.Layer.Rooms.Count - 1; i >= 0; i--)
            {
                IRoom room = layerContext.Layer.Rooms[i];

                if (!checkActive || room.IsActive)
                {
                    var region = HitTestPrismPlanRegions(room, point);
                    if (region != null)
                        return region;
                }
            }

            return null;
        }

        static IPlanRegion HitTestPrismPlanRegions(IPrism prism, Point2d point)
        {
            // Nested elevations are searched recursively before this prism's own floor, so the
            // innermost region containing the point wins.
            if (DrawerManager.ViewOption.ElevationVisible)
            {
                foreach (IElevation elevation in prism.FloorElevations)
                {
                    var region = HitTestPrismPlanRegions(elevation, point);
                    if (region != null) return region;
                }
            }

            var floor = prism.Floor as IFepFloor;
            if (floor != null)
            {
                foreach (var planRegion in floor.PlanRegions)
                {
                    if (planRegion.GeoRegion.Contains(point) > 0)
                    {
                        return planRegion;
                    }
                }
            }

            return null;
        }

        public static ICut HitTestCut(this LayerContext layerContext, Point2d point)
        {
            // Cuts on room floors are checked first, then cuts on the layer's top elevations;
            // elevations nested deeper are not searched.
            foreach (var room in layerContext.Layer.Rooms)
            {
                var floor = room.Floor as IFepFloor;
                foreach (var planRegion in floor.PlanRegions)
                {
                    foreach (var cut in planRegion.Cuts)
                    {
                        if (cut.GeoRegion.Contains(point) > 0)
                        {
                            return cut;
                        }
                    }
                }
            }

            foreach (var elevation in layerContext.Layer.TopElevations)
            {
                var floor = elevation.Floor as IFepFloor;
                foreach (var planRegion in floor.PlanRegions)
                {
                    foreach (var cut in planRegion.Cuts)
                    {
                        if (cut.GeoRegion.Contains(point) > 0)
                        {
                            return cut;
                        }
                    }
                }
            }

            return null;
        }

        public static IStairway HitTestStairway(this LayerContext layerContext, Point2d point)
        {
            // Stairways are tested in list order, unlike HitTestStairUnit, which goes last-first.
            // A unit result of 0 from Contains also counts as a hit.
            foreach (var item in layerContext.Layer.Stairs)
            {
                if (HitTestStairway(item, point) != null)
                    return item;
            }

            return null;
        }

        private static IStairway HitTestStairway(IStairway stairway, Point2d point)
        {
            foreach (var item in stairway.Units)
            {
                var pt = item.GeoRegion.Contains(point);
                if (pt >= 0)
                {
                    return stairway;
                }
            }

            return null;
        }
    }
}
