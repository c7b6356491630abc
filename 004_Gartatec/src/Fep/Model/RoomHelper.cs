/*
 * Extension methods on rooms and prisms that read and change floor layout settings, measure the
 * floor region, walls and doors, and gather, remove or assign products. Layout changes go through
 * FloorHelper for the floor and then for each floor elevation, while area and perimeter come from
 * the floor's GeoRegion. Product assignment reaches into floor plan regions, floor plan counts and
 * wall base layer borders, and each Assign call in this file passes false as its second argument.
 */
using Gartatec.Fep.FepModel;
using Gartatec.GeometryLib;
using Gartatec.Production;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Gartatec.Fep.Model
{
    public static class RoomHelper
    {
        /// <summary>
        /// 是否自动铺贴
        /// </summary>
        public static bool IsAutoLayout(this IRoom room)
        {
            Debug.Assert(room.Floor != null);
            // The result comes only from the first plan region's AutoLayoutDir. The floor must
            // cast to IFepFloor and then to IPlanArea, and it needs at least one region, or this
            // line throws.
            return ((room.Floor as IFepFloor) as IPlanArea).PlanRegions[0].AutoLayoutDir;
        }

        /// <summary>
        /// 设置铺贴方式
        /// </summary>
        public static void SetAutoLayout(this IRoom room, bool isAutoLayout)
        {
            Debug.Assert(room.Floor != null);
            // The floor is set first and then every floor elevation gets the same flag, so
            // IsAutoLayout, which reads the floor, agrees with the elevations.
            FloorHelper.SetAutoLayout(room.Floor as IFepFloor, isAutoLayout);
            // 设置楼面
            foreach (IElevation elev in room.FloorElevations)
            {
                FloorHelper.SetAutoLayout(elev, isAutoLayout);
            }
        }

        /// <summary>
        /// 重置铺贴方向
        /// </summary>
        public static void ResetLayoutDirection(this IRoom room)
        {
            // Only regions returned by GetPlanRegions are reset, so regions that IsShapeOnWall
            // reports as on a wall keep their direction.
            foreach (IPlanRegion planRegion in room.GetPlanRegions())
            {
                FloorHelper.ResetLayoutDirection(planRegion);
            }
        }

        /// <summary>
        /// 获取房间内算料区域
        /// </summary>
        public static IEnumerable<IPlanRegion> GetPlanRegions(this IRoom room)
        {
            var assignments = new List<IAssignment>();
            // GetShapeAssignment fills the list right away, but the query below is lazy and runs
            // each time the result is enumerated.
            FepShape.GetShapeAssignment(room, assignments);
            // One region can carry several assignments, so Distinct keeps each region once. Nulls,
            // meaning shapes that are not plan regions, are dropped, and so is any region whose
            // IsShapeOnWall result is not null.
            return assignments.Select(a => a.AssignShape as IPlanRegion).Distinct().Where(p => p != null && p.IsShapeOnWall() == null);
        }

        #region 计算辅助

        /// <summary>
        /// 获取房间面积
        /// </summary>
        /// <param name="room">房间</param>
        /// <returns>房间面积</returns>
        public static double GetArea(this IRoom room)
        {
            // The sign of a signed area depends on the winding of the outline, so Abs gives a
            // positive area either way. For example, -12.5 becomes 12.5.
            return Math.Abs(room.Floor.GeoRegion.SignedArea);
        }

        /// <summary>
        /// 获取房间周长
        /// </summary>
        /// <param name="room">房间</param>
        /// <returns>房间周长</returns>
        public static double GetPemimeter(this IRoom room)
        {
            return room.Floor.GeoRegion.Perimeter;
        }

        /// <summary>
        /// 获取去门洞的房间周长
        /// </summary>
        /// <param name="room">房间</param>
        /// <returns>去门洞的房间周长</returns>
        public static double GetRoomLessDoorPerimeter(this IRoom room)
        {
            // Doors on both own and docked wall units are subtracted. For example, a perimeter of
            // 16000 with one own door 900 wide and one docked door 800 wide gives 14300.
            return GetPemimeter(room) - GetDoorsWidth(room.OwnWallUnits) - GetDoorsWidth(room.DockWallUnits);
        }

        /// <summary>
        /// Filters the units to doors and sums their Width. An empty sequence or one with no doors
        /// gives 0.
        /// </summary>
        private static double GetDoorsWidth(this IEnumerable<IWallUnit> opennings)
        {
            return opennings.Where(o => o.ShapeType == ShapeType.Door).Sum(o => o.Width);
        }

        /// <summary>
        /// 获得门数量
        /// </summary>
        public static int GetDoorCount(this IRoom room)
        {
            // Counts doors on own wall units only, unlike GetRoomLessDoorPerimeter, which also
            // subtracts docked ones.
            return room.OwnWallUnits.Where(o => o.ShapeType == ShapeType.Door).Count();
        }

        /// <summary>
        /// 获取墙面面积
        /// </summary>
        public static double GetWallArea(this IRoom room)
        {
            // Each wall's area is made positive before summing, so walls with opposite winding do
            // not cancel out.
            return room.Walls.Sum(w => Math.Abs(w.GeoRegion.SignedArea));
        }

        /// <summary>
        /// 获取房间墙面产品
        /// </summary>
        public static List<IProduct> GetWallProducts(this IRoom room)
        {
            List<IProduct> products = new List<IProduct>();
            List<IProduct> allProducts = new List<IProduct>();
            foreach (IWall wall in room.Walls)
            {
                products = wall.GetShapeAssignProduct();
                // Products from every wall are gathered first, so a product used on several walls
                // appears several times until Distinct below removes the repeats.
                allProducts.AddRange(products);
            }
            return allProducts.Distinct().ToList();
        }

        /// <summary>
        /// 删除墙面产品
        /// </summary>
        public static void RemoveWallProduct(this IRoom room, IProduct product)
        {
            foreach (IWall wall in room.Walls)
            {
                // RemoveProduct is called on every wall, whether or not that wall uses the
                // product.
                wall.RemoveProduct(product);
            }
        }

        /// <summary>
        /// 墙面铺贴方式
        /// </summary>
        public static ITilePattern GetWallAssignedTilePattern(this IRoom room, ITileProduct product)
        {
            foreach (IWall wall in room.Walls)
            {
                // Walls are searched in order and the first non-null pattern wins. When no wall
                // has one, null is returned.
                ITilePattern pattern = wall.GetShapeAssignTilePattern(product);
                if (pattern != null)
                {
                    return pattern;
                }
            }
            return null;
        }

        /// <summary>
        /// 重置算料
        /// </summary>
        public static void AssignFloorProduct(this IPrism prism, IProduct product)
        {
            // A null prism leaves everything unchanged. The product itself is not checked.
            if (prism == null)
            {
                return;
            }
            IFepFloor floor = prism.Floor as IFepFloor;
            if (product.AssignType == AssignType.Area)
            {
                // An area product goes onto every plan region of the floor.
                foreach (IPlanRegion region in floor.PlanRegions)
                {
                    region.AreaAssignment.Assign(product, false);
                }
            }
            else if (product.AssignType == AssignType.Count)
            {
                // Two random values from [0,1) form the point handed to GetAbsolutePos. If it
                // returns a position, a new plan count there gets the product and is added to the
                // floor; if not, nothing is added. Products of any other AssignType are ignored.
                Random ran = new Random();
                var position = floor.GeoRegion.PolyInfo.GetAbsolutePos(new Point2d(ran.NextDouble(), ran.NextDouble()));
                if (position.HasValue)
                {
                    IPlanCount planCount = FepShapeFactory.Instance.CreatePlanCount();
                    planCount.Position = position.Value;
                    planCount.CountAssignment.Assign(product, false);
                    floor.PlanCounts.Add(planCount);
                }
            }
        }

        /// <summary>
        /// 重置墙裙
        /// </summary>
        public static void AssignWallbase(this IPrism prism, IProduct product)
        {
            if (prism == null)
            {
                return;
            }
            foreach (IWall wall in prism.Walls)
            {
                IWallLayer layer = wall.WallBaseLayer;
                if (layer == null)
                {
                    // A wall without a base layer is given one at the minimum layer size, and the
                    // layer is read again afterwards. If it is still null, the wall is skipped.
                    wall.SetWallBaseLayerHeight(Shape.Settings.MinWallLayerSize);
                }
                layer = wall.WallBaseLayer;
                if (layer != null)
                {
                    foreach (IWallLayerBorder tile in layer.TopBorderLines)
                    {
                        // Only top borders that are IFepWallLayerBorder have a linear assignment
                        // to receive the product; other borders are passed over.
                        if (tile is IFepWallLayerBorder border)
                        {
                            border.LinearAssignment.Assign(product, false);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
