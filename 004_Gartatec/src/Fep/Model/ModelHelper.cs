/*
 * Static extension helpers for the floor model, in four groups. Hit tests match a point against
 * walls, floor lines, plan lines and arcs, and return the first match or null. Polygon edits move
 * a vertex or a side of a floor region in place, and the room wrappers then refresh the floor and
 * the label. Layout, first-cut and estimate helpers change plan regions and roll estimate results,
 * usually inside a CommandMgr command that commits or cancels as one step. Where a commandEnabled
 * flag is passed as true, the first-cut helpers start no command of their own and assume the
 * caller already has one open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Modeling;
using Gartatec.Fep.Views;
using Gartatec.Geometries;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Revertible;

namespace Gartatec.Fep.Model
{
    public static class ModelHelper
    {
        public static IProduct CurrentProduct { get; set; }

        /// <summary>
        /// Removes every product whose FepID equals id by reaching the model's private
        /// List&lt;IProduct&gt; field "_lstProducts" through reflection, so the concrete model type
        /// must declare a field with that exact name and type.
        /// </summary>
        public static void RemoveRedundantProduct(this IFepModel model, string id)
        {
            FieldInfo fieldLstProducts = model.GetType().GetField("_lstProducts", BindingFlags.NonPublic | BindingFlags.Instance);
            var lstProducts = fieldLstProducts.GetValue(model) as List<IProduct>;
            // ToArray snapshots the matches first, because removing from the list while the Where
            // query is still enumerating it would throw InvalidOperationException.
            foreach (var product in lstProducts.Where(p => p.FepID == id).ToArray())
            {
                lstProducts.Remove(product);
            }
            // Modified is set even when no product matched.
            model.Modified = true;
        }

        /// <summary>
        /// Collects doors for this wall from two sources: doors the room owns whose FloorLine is
        /// this wall's floor line, and doors docked into the room whose DockLine is that line.
        /// wall.Parent must be an IRoom. A door present in both lists is added twice.
        /// </summary>
        public static List<IDoor> GetDoor(this IWall wall)
        {
            List<IDoor> doors = new List<IDoor>();
            IRoom room = wall.Parent as IRoom;
            foreach (var unit in room.OwnWallUnits)
            {
                var door = unit as IDoor;
                if(door != null && door.FloorLine == wall.FloorLine)
                {
                    doors.Add(door);
                }
            }
            foreach (var unit in room.DockWallUnits)
            {
                var door = unit as IDoor;
                if(door != null && door.DockLine == wall.FloorLine)
                {
                    doors.Add(door);
                }
            }
            return doors;
        }

        /// <summary>
        /// Range 0 means the point must lie on a wall's floor line itself, with no tolerance band.
        /// The first section in WallSections order wins.
        /// </summary>
        public static IWallSection HittestWall(this IRoom room, Point2d point, Coordinate coordinate)
        {
            foreach (var unit in room.WallSections)
            {
                if(LineUtil.Contains(unit.FloorLine.GeoLine, coordinate, point, 0d))
                {
                    return unit;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first floor line of the prism's floor within range of the point, in
        /// FloorLines order, or null if none is close enough.
        /// </summary>
        public static IFloorLine HitTestLine(this IPrism prism, Point2d point, Coordinate coordinate, double range = 16d)
        {
            foreach (var floorLine in prism.Floor.FloorLines)
            {
                if (LineUtil.Contains(floorLine.GeoLine, coordinate, point, range))
                {
                    return floorLine;
                }
            }
            return null;
        }

        /// <summary>
        /// The point comes after coordinate here, the reverse of HitTestLine. When the point is
        /// near one of the prism's own floor lines or inside its floor region (Contains &gt; 0),
        /// the floor elevations are searched first and any elevation hit takes precedence. Example:
        /// a point inside the region but far from every line gives floorLine null, so the first
        /// elevation hit is returned, or null if there is none.
        /// </summary>
        public static IFloorLine HitTestFloorLine(this IPrism prism, Coordinate coordinate, Point2d point, double range = 16)
        {
            var floorLine = prism.HitTestLine(point, coordinate, range);
            if (floorLine != null || prism.Floor.GeoRegion.Contains(point) > 0)
            {
                foreach (var elevation in prism.FloorElevations)
                {
                    var result = elevation.HitTestFloorLine(coordinate, point, range);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return floorLine;
        }

        public static IPlanLine HitTestPlanLine(this IPrism prism, Point2d point, Coordinate coordinate, double range = 16)
        {
            // A null prism, or a floor that isn't an IFepFloor, gives null without searching.
            var floor = prism?.Floor as IFepFloor;
            if (floor != null)
            {
                foreach (var region in floor.PlanRegions)
                {
                    foreach (var line in region.PlanLines)
                    {
                        // Inactive plan lines are skipped. The first active line within range, in
                        // region order and then line order, is returned.
                        if (line.IsActive && LineUtil.Contains(line.GeoLine, coordinate, point, range))
                        {
                            return line;
                        }
                    }
                }
            }
            return null;
        }

        public static bool HitTestLine(Point2d start, Point2d end, Point2d point, Coordinate coordinate, double range = 16)
        {
            return LineUtil.Contains(start, end, coordinate, point, range);
        }

        /// <summary>
        /// Here range is in device units. It is converted to logical units and halved, so the
        /// accepted band straddles the circle with a total width of the converted range. Example:
        /// if 16 device units convert to 8 logical units, a point passes when its distance from the
        /// center differs from the radius by at most 4.
        /// </summary>
        public static bool HitTestArc(Arc2dAbs arc, Point2d point, Coordinate coordinate, float range = 16)
        {
            var logicalRange = coordinate.DeviceToLogical(range);
            logicalRange /= 2;

            var center = arc.Center;
            var radius = arc.Radius;

            bool saveResult = Math.Abs(point.Distance(center) - radius) <= logicalRange;
            // Being near the circle is not enough; the point must also pass IsClamp against the
            // center and the arc's From and To.
            saveResult &= point.IsClamp(center, arc.From, arc.To);
            return saveResult;
        }

        public static void MoveVertex(this Polygon2dObj polygon, int index, Point2d point)
        {
            int previous = index == 0 ? polygon.Lines.Count - 1 : index - 1;
            var previousLine = polygon.Lines[previous];
            var currentLine = polygon.Lines[index];

            previousLine.To = point;
            currentLine.From = point;
        }

        /// <summary>
        /// Slides a vertex along line index instead of setting it directly. With isLeft the vertex
        /// moved is the line's To end, so index advances (wrapping 3→0 with 4 lines) and the new
        /// point comes from GetPointOnPosition on the line. Otherwise the line's From vertex moves,
        /// and the point comes from GetPointOnPosition on the reversed line.
        /// </summary>
        public static void MoveVertex(this Polygon2dObj polygon, int index, double length, bool isLeft)
        {
            var line = polygon.Lines[index];
            if (isLeft) index = index == polygon.Lines.Count - 1 ? 0 : index + 1;
            var point = isLeft ?
                line.GetPointOnPosition(length) : new Line2d(line.To, line.From).GetPointOnPosition(length);
            int previous = index == 0 ? polygon.Lines.Count - 1 : index - 1;
            var previousLine = polygon.Lines[previous];
            var currentLine = polygon.Lines[index];

            previousLine.To = point;
            currentLine.From = point;
        }

        /// <summary>
        /// Moves one whole side parallel to itself by length, then re-joins it to its two
        /// neighbours. With isLeft the moved side is the line after index; otherwise it is the line
        /// before index. Example with 4 lines: index 3 and isLeft gives previous 3, current 0, next
        /// 1; index 0 without isLeft gives previous 2, current 3, next 0.
        /// </summary>
        public static void MoveSide(this Polygon2dObj polygon, int index, double length, bool isLeft)
        {
            int previous, current, next;
            if (isLeft)
            {
                previous = index;
                current = index == polygon.Lines.Count - 1 ? 0 : index + 1;
                next = current == polygon.Lines.Count - 1 ? 0 : current + 1;
            }
            else
            {
                next = index;
                current = index == 0 ? polygon.Lines.Count - 1 : index - 1;
                previous = current == 0 ? polygon.Lines.Count - 1 : current - 1;
            }

            var previousLine = polygon.Lines[previous];
            var currentLine = polygon.Lines[current];
            var nextLine = polygon.Lines[next];

            var moveLine = new Line2d(currentLine.From, currentLine.To);
            // The offset direction follows an adjacent side: the previous line's From→To with
            // isLeft, or the next line's To→From otherwise. So the side slides along its neighbour
            // rather than along its own normal.
            var vector = isLeft ? new Vector2d(previousLine.From, previousLine.To) : new Vector2d(nextLine.To, nextLine.From);
            vector.SetLength(length);
            moveLine.Offset(vector);

            CrossPoint2d previousCrossPoint = new CrossPoint2d(), nextCrossPoint = new CrossPoint2d();
            // LinePart.All intersects the full infinite lines, so the neighbours can be stretched
            // or shortened to meet the moved side.
            bool crossPrevious = GeoApiLine.Line_Crosses(previousLine.From, previousLine.To, moveLine.From, moveLine.To, ref previousCrossPoint, LinePart.All, LinePart.All);
            bool crossNext = GeoApiLine.Line_Crosses(nextLine.From, nextLine.To, moveLine.From, moveLine.To, ref nextCrossPoint, LinePart.All, LinePart.All);

            // When a neighbour doesn't cross the moved side (for example when they are parallel),
            // the offset endpoint is used as the new shared vertex instead.
            if(crossPrevious)
            {
                previousLine.To = previousCrossPoint;
                currentLine.From = previousCrossPoint;
            }
            else
            {
                previousLine.To = moveLine.From;
                currentLine.From = moveLine.From;
            }

            if(crossNext)
            {
                currentLine.To = nextCrossPoint;
                nextLine.From = nextCrossPoint;
            }
            else
            {
                currentLine.To = moveLine.To;
                nextLine.From = moveLine.To;
            }
        }

        /// <summary>
        /// Edits GeoRegion in place with no command of its own, so grouping the change for undo is
        /// left to the caller. The floor is updated before the label is repositioned.
        /// </summary>
        public static void MoveRoomSide(this IRoom room, int index, double length, bool isLeft)
        {
            room.Floor.GeoRegion.MoveSide(index, length, isLeft);
            room.Floor.Update(true);
            room.UpdateLabelPos();
        }

        public static void MoveRoomVertex(this IRoom room, int index, Point2d point)
        {
            room.Floor.GeoRegion.MoveVertex(index, point);
            room.Floor.Update(true);
            room.UpdateLabelPos();
        }

        public static void MoveRoomVertex(this IRoom room, int index, double length, bool isLeft)
        {
            room.Floor.GeoRegion.MoveVertex(index, length, isLeft);
            room.Floor.Update(true);
            room.UpdateLabelPos();
        }

        /// <summary>
        /// Applies one layout direction to every plan region of every IFepFloor room on the layer.
        /// Clearing SeamTreeRoot discards each region's current seam tree before Update(false).
        /// </summary>
        public static void SetFloorLayoutDirection(this ILayer layer, Angle angle)
        {
            bool changed = false;
            using (CommandManagerDisposer autoCommitter = layer.Model.CommandMgr.Start("", false, "SetFloorLayoutDirection"))
            {
                foreach (var room in layer.Rooms)
                {
                    var floor = room.Floor as IFepFloor;
                    if (floor != null)
                    {
                        foreach (var region in floor.PlanRegions)
                        {
                            region.LayoutDirection = angle;
                            region.SeamTreeRoot = null;
                            region.Update(false);
                            changed = true;
                        }
                    }
                }

                // The command is committed only if at least one region changed; otherwise it is
                // cancelled, so a layer with no plan regions records nothing.
                if (changed)
                {
                    layer.Model.CommandMgr.Commit();
                }
                else
                {
                    layer.Model.CommandMgr.Cancel();
                }
            }
        }

        #region results

        /// <summary>
        /// RollEstDirection.None means keep the result's current direction and estimate with it.
        /// </summary>
        public static void Estimate(this IFepModel model, IRollEstimateResult rollEstimateResult, RollEstDirection direction)
        {
            if (direction != RollEstDirection.None)
            {
                rollEstimateResult.EstDirection = direction;
            }
            model.Estimate(rollEstimateResult);
        }

        public static void Estimate(this IFepModel model, IRollEstimateResult[] results, RollEstDirection direction)
        {
            // A null or empty array returns before the model is asked to estimate.
            if (results == null || results.Length == 0) return;
            if (direction != RollEstDirection.None)
            {
                foreach (var result in results)
                {
                    result.EstDirection = direction;
                }
            }
            model.Estimate(results);
        }

        /// <summary>
        /// Like the overload above, but only regions whose shape-assigned products contain one of
        /// the given products are changed. An empty sequence returns before a command is started. A
        /// region matching several products is updated once per match.
        /// </summary>
        public static void SetFloorLayoutDirection(this ILayer layer, Angle angle, IEnumerable<IProduct> products)
        {
            if (products.Count() < 1) return;
            bool changed = false;
            using (CommandManagerDisposer autoCommitter = layer.Model.CommandMgr.Start("", false, "SetFloorLayoutDirection"))
            {
                foreach (var room in layer.Rooms)
                {
                    var floor = room.Floor as IFepFloor;
                    if (floor != null)
                    {
                        foreach (var region in floor.PlanRegions)
                        {
                            var shapeProducts = region.GetShapeAssignProduct();
                            foreach (var product in products)
                            {
                                if (shapeProducts.Contains(product))
                                {
                                    region.LayoutDirection = angle;
                                    region.SeamTreeRoot = null;
                                    region.Update(false);
                                    changed = true;
                                }
                            }
                        }
                    }
                }

                if (changed)
                {
                    layer.Model.CommandMgr.Commit();
                }
                else
                {
                    layer.Model.CommandMgr.Cancel();
                }
            }
        }

        /// <summary>
        /// With commandEnabled true the first-cut work runs directly with no command started here.
        /// Otherwise it runs inside its own command, which is always committed.
        /// </summary>
        public static void SetRollPatternFirstCut(this IFepModel model, bool commandEnabled, IEnumerable<IProduct> products)
        {
            if (commandEnabled)
            {
                SetFirstCut();
            }
            else
            {
                using (CommandManagerDisposer commandCommitter = model.CommandMgr.Start("", false, "SetRollPatternFirstCut"))
                {
                    SetFirstCut();
                    model.CommandMgr.Commit();
                }
            }

            void SetFirstCut()
            {
                IRollProduct[] rollProducts = new IRollProduct[0];
                // This is all or nothing: if any product isn't an IRollProduct with HasPattern
                // true, rollProducts stays empty and nothing changes. An empty products sequence
                // also yields no work.
                if (products.All(p => (p as IRollProduct)?.HasPattern == true))
                {
                    rollProducts = products.Cast<IRollProduct>().ToArray();
                }

                foreach (var roll in rollProducts)
                {
                    foreach (var estArea in model.EstimateAreas)
                    {
                        // Every estimate area is asked for a result for each roll. The shapes
                        // walked come from the result's own EstimateArea, and that area must have
                        // a model.
                        var estResult = estArea.GetEstimateResult(roll) as IRollEstimateResult;
                        if (estResult != null)
                        {
                            if (estResult.EstimateArea?.Model != null)
                            {
                                foreach (IFepTopLevelShape shape in estResult.EstimateArea.TopShapesCtner.FepTopLevelShapes)
                                {
                                    List<IAssignment> assignments = new List<IAssignment>();
                                    if (shape.GetShapeAssignment(assignments, false, estResult.Product) > 0)
                                    {
                                        // The typed range variable casts each AssignShape to
                                        // IPlanRegion, so every assigned shape must be a plan
                                        // region.
                                        var topPlanRegions = (from IPlanRegion planRegion in assignments.Select(x => x.AssignShape)
                                                              select planRegion);
                                        foreach (var item in topPlanRegions)
                                        {
                                            // After the first cut is set automatically, the
                                            // region's area assignment is told its usage is dirty.
                                            item.AutoSetFirstCut();
                                            item.AreaAssignment.NotifyUsageDirty();
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the model overload but limited to one estimate area. The command, when needed,
        /// is opened on that area's model.
        /// </summary>
        public static void SetRollPatternFirstCut(this IEstimateArea estimateArea, bool commandEnabled, IEnumerable<IProduct> products)
        {
            if (commandEnabled)
            {
                SetFirstCut();
            }
            else
            {
                var model = estimateArea.Model;
                using (CommandManagerDisposer commandCommitter = model.CommandMgr.Start("", false, "SetRollPatternFirstCut"))
                {
                    SetFirstCut();
                    model.CommandMgr.Commit();
                }
            }

            void SetFirstCut()
            {
                IRollProduct[] rollProducts = new IRollProduct[0];
                // As in the model overload, one non-patterned or non-roll product cancels the
                // first-cut work for all of them.
                if (products.All(p => (p as IRollProduct)?.HasPattern == true))
                {
                    rollProducts = products.Cast<IRollProduct>().ToArray();
                }

                foreach (var roll in rollProducts)
                {
                    var estResult = estimateArea.GetEstimateResult(roll) as IRollEstimateResult;
                    if (estResult != null)
                    {
                        if (estResult.EstimateArea?.Model != null)
                        {
                            foreach (IFepTopLevelShape shape in estResult.EstimateArea.TopShapesCtner.FepTopLevelShapes)
                            {
                                List<IAssignment> assignments = new List<IAssignment>();
                                if (shape.GetShapeAssignment(assignments, false, estResult.Product) > 0)
                                {
                                    var topPlanRegions = (from IPlanRegion planRegion in assignments.Select(x => x.AssignShape)
                                                          select planRegion);
                                    foreach (var item in topPlanRegions)
                                    {
                                        item.AutoSetFirstCut();
                                        item.AreaAssignment.NotifyUsageDirty();
                                    }
                                }

                            }
                        }
                    }
                }
            
            }
        }

        /// <summary>
        /// Re-estimates each roll result this area holds for the given products. The whole product
        /// list is passed on each time, because it decides whether FirstCutOption is copied.
        /// </summary>
        public static void ReestimateRollResult(this IEstimateArea estimateArea, bool commandEnabled, IEnumerable<IProduct> products, RollEstimateOption rollEstimateOption)
        {
            if (!products.Any())
            {
                return;
            }

            foreach (var product in products)
            {
                if (estimateArea.GetEstimateResult(product) is IRollEstimateResult roll)
                {
                    ReestimateRollResult(estimateArea.Model, roll, commandEnabled, products, rollEstimateOption);
                }
            }
        }

        /// <summary>
        /// Walks every estimate area against every product, so one product with results in several
        /// areas is re-estimated once per area.
        /// </summary>
        public static void ReestimateRollResult(this IFepModel model, bool commandEnabled, IEnumerable<IProduct> products, RollEstimateOption rollEstimateOption)
        {
            if (!products.Any())
            {
                return;
            }

            foreach (var estimateArea in model.EstimateAreas)
            {
                foreach (var product in products)
                {
                    if (estimateArea.GetEstimateResult(product) is IRollEstimateResult roll)
                    {
                        ReestimateRollResult(model, roll, commandEnabled, products, rollEstimateOption);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the option fields from rollEstimateOption into the result's LayoutOptions and
        /// EstDirection, then runs the result's own Estimate with commandEnabled.
        /// </summary>
        public static void ReestimateRollResult(this IFepModel model, IRollEstimateResult estimateResult, bool commandEnabled, IEnumerable<IProduct> products, RollEstimateOption rollEstimateOption)
        {
            estimateResult.LayoutOptions.RollLengthOption = rollEstimateOption.LayoutOptions.RollLengthOption;
            estimateResult.LayoutOptions.PreAtticStock = rollEstimateOption.LayoutOptions.PreAtticStock;
            estimateResult.LayoutOptions.PreMaxRollCutDistance = rollEstimateOption.LayoutOptions.PreMaxRollCutDistance;
            // AllocationInfo is copied only when IsSameWith reports a difference, so an equal
            // allocation is left untouched.
            if (!estimateResult.LayoutOptions.AllocationInfo.IsSameWith(rollEstimateOption.LayoutOptions.AllocationInfo))
            {
                estimateResult.LayoutOptions.AllocationInfo.CopyFrom(rollEstimateOption.LayoutOptions.AllocationInfo);
            }
            estimateResult.EstDirection = rollEstimateOption.EstDirection;
            estimateResult.LayoutOptions.PreMinReuseLength = rollEstimateOption.LayoutOptions.PreMinReuseLength;
            estimateResult.LayoutOptions.PreMaxRollCutLength = rollEstimateOption.LayoutOptions.PreMaxRollCutLength;
            estimateResult.LayoutOptions.PreCutMargin = rollEstimateOption.LayoutOptions.PreCutMargin;
            estimateResult.LayoutOptions.PreRollCutRoundUp = rollEstimateOption.LayoutOptions.PreRollCutRoundUp;
            estimateResult.LayoutOptions.MaxTSeamCount = rollEstimateOption.LayoutOptions.MaxTSeamCount;
            estimateResult.LayoutOptions.MarginOption = rollEstimateOption.LayoutOptions.MarginOption;
            estimateResult.LayoutOptions.RollCutOption = rollEstimateOption.LayoutOptions.RollCutOption;
            estimateResult.LayoutOptions.SpeedOption = rollEstimateOption.LayoutOptions.SpeedOption;
            estimateResult.LayoutOptions.PatternMatchRoundup = rollEstimateOption.LayoutOptions.PatternMatchRoundup;
            estimateResult.LayoutOptions.PatternMatchWidth = rollEstimateOption.LayoutOptions.PatternMatchWidth;
            estimateResult.LayoutOptions.PatternMatchLength = rollEstimateOption.LayoutOptions.PatternMatchLength;
            estimateResult.LayoutOptions.PreLinearLenRoundUp = rollEstimateOption.LayoutOptions.PreLinearLenRoundUp;
            // FirstCutOption is copied only when every product is a patterned roll product;
            // otherwise the result keeps its current first-cut setting.
            if (products.All(p => (p as IRollProduct)?.HasPattern == true))
            {
                estimateResult.LayoutOptions.FirstCutOption = rollEstimateOption.LayoutOptions.FirstCutOption;
            }
            estimateResult.Estimate(commandEnabled);
        }

        #endregion

        /// <summary>
        /// model must be an IFepModel. With commandEnabled the re-estimate runs inside an invisible
        /// command that is committed; otherwise it runs with no command.
        /// </summary>
        public static void Reestimate(this IModel model, bool commandEnabled = true)
        {
            if (commandEnabled)
            {
                using (CommandManagerDisposer committer = model.CommandMgr.StartInvisible())
                {
                    (model as IFepModel).ReEstimate(commandEnabled);
                    model.CommandMgr.Commit();
                }
            }
            else
            {
                (model as IFepModel).ReEstimate(commandEnabled);
            }
        }

        /// <summary>
        /// Expands tile patterns into their child products; the pattern itself isn't added.
        /// Products are kept in assignment order, and duplicates are kept.
        /// </summary>
        public static List<IProduct> GetAssignedProducts(this IFepModel model)
        {
            var productList = model.GetShapeAssignProduct();
            List<IProduct> result = new List<IProduct>();
            foreach (var item in productList)
            {
                if (item is ITilePattern)
                {
                    result.AddRange(((ITilePattern)item).ChildProducts);
                }
                else
                {
                    result.Add(item);
                }
            }
            return result;
        }

        public static IEstimateArea GetLayerEstimateArea(this IFepModel model,IFepLayer layer)
        {
            // In EstimateMode.None the layer is ignored and the first estimate area is returned,
            // or null if the model has none. In other modes the layer must be castable to
            // ITopShapesContainer.
            if(model.EstimationMode == EstimateMode.None)
            {
                return model.EstimateAreas.FirstOrDefault();
            }
            return model.GetEstimateArea((ITopShapesContainer)layer);

        }
    }
}
