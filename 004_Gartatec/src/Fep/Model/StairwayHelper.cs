/*
 * Moves stair settings between the StairwayInfo value holder and the stair model. GetStairwayInfo
 * fills it from a stair unit and its parent stairway, and CreateStairway and UpdateStairway write
 * it back, set the plan region direction, then call Update(false). The file also computes stairway
 * bounds and routes products to area, linear or count assignments, either for a whole stairway or
 * for one unit. Stairway-level values live on the parent IFepStairway, so a unit's Parent must
 * cast to it. The IsHorizontal flag maps to the Angle values Right for true and Down for false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Gartatec.Fep.FepModel;
using Gartatec.GeometryLib;
using Gartatec.Production;

namespace Gartatec.Fep.Model
{
    /// <summary>
    /// Holds every editable stair value in one object. It has no behaviour of its own beyond the
    /// defaults set in its constructor.
    /// </summary>
    public class StairwayInfo
    {
        /// <summary>
        /// 是否支持左转
        /// </summary>
        public bool CanTurnsLeft { get; set; }

        /// <summary>
        /// 左转,false为右转
        /// </summary>
        public bool TurnsLeft { get; set; }

        /// <summary>
        /// 梯跑宽（单位MM）
        /// </summary>
        public double StairWidth { get; set; }

        /// <summary>
        /// 踏步高（单位MM）
        /// </summary>
        public double RiseHeight { get; set; }

        /// <summary>
        /// 踏步宽（单位MM）
        /// </summary>
        public double TreadWidth { get; set; }

        /// <summary>
        /// 踏步板厚度（单位MM）
        /// </summary>
        public double StepThickness { get; set; }

        /// <summary>
        /// 出沿宽度（单位MM）
        /// </summary>
        public double Nosing { get; set; }

        /// <summary>
        /// 踏步数
        /// </summary>
        public int Steps { get; set; }

        /// <summary>
        /// 踏步板放样步数
        /// </summary>
        public int StepPerBreak { get; set; }

        /// <summary>
        /// 定义方式
        /// </summary>
        public StairCoveringStyle CoveringStyle { get; set; }
        /// <summary>
        /// Copied to and from the stairway's Label.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 倍数
        /// </summary>
        public int Duplication { get; set; }

        /// <summary>
        /// 水平
        /// </summary>
        public bool IsHorizontal { get; set; }

        /// <summary>
        /// 延长一步踢面
        /// </summary>
        public bool HasExtraTopRise { get; set; }

        /// <summary>
        /// 是否支持延长一步踢面
        /// </summary>
        public bool EnableExtraTopRise { get; set; }

        /// <summary>
        /// 左爬梯梁长度
        /// </summary>
        public double? LeftStringerLength { get; set; }

        /// <summary>
        /// 右爬梯梁长度
        /// </summary>
        public double? RightStringerLength { get; set; }

        /// <summary>
        /// 楼梯左侧爬梯梁的默认长度
        /// </summary>
        public double LeftStringerDefaultLength { get; set; }

        /// <summary>
        /// 楼梯右侧爬梯梁的默认长度
        /// </summary>
        public double RightStringerDefaultLength { get; set; }
        /// <summary>
        /// Defaults are given in inches and converted at 25.4 mm per inch: a 48 inch width becomes
        /// 1219.2 mm, and an 11 inch tread or rise becomes 279.4 mm. The stringer lengths stay null
        /// and the flags stay false.
        /// </summary>
        public StairwayInfo()
        {
            CanTurnsLeft = true;
            TurnsLeft = true;
            StairWidth = 48 * 25.4;
            TreadWidth = 11 * 25.4;
            RiseHeight = 11 * 25.4;
            Steps = 9;
            StepPerBreak = 3;
            CoveringStyle = StairCoveringStyle.Custom;
            Name = "Stair";
            Duplication = 1;
            Nosing = 0;
            StepThickness = 0;
        }
    }

    public static class StairwayHelper
    {
        /// <summary>
        /// 获取楼梯包围盒
        /// </summary>
        public static GeometryLib.Rect2d GetStairwayBounds(this IStairway stairway)
        {
            // The union starts from a zero rectangle, which Union passes over as empty.
            GeometryLib.Rect2d bounds = new GeometryLib.Rect2d(0, 0, 0, 0);
            // Each unit's bounding rectangle is merged in turn. When there are no units, the start
            // rectangle is returned unchanged.
            foreach (IStairUnit unit in stairway.Units)
            {
                GeometryLib.Rect2d rect = unit.GeoRegion.BoundingRect;
                bounds = Geometries.RectHelper.Union(bounds, rect);
            }
            return bounds;
        }

        /// <summary>
        /// Tracks extremes directly instead of merging rectangles. Top takes the largest value and
        /// Bottom the smallest. For example, units spanning x 0 to 100, y 0 to 50 and x 80 to 200,
        /// y 20 to 120 give left 0, right 200, top 120, bottom 0. With no units, the starting
        /// sentinels are returned, giving left greater than right.
        /// </summary>
        public static GeometryLib.Rect2d GetBounds(this IStairway stairway)
        {
            double left = double.MaxValue;
            double right = double.MinValue;
            double top = double.MinValue;
            double bottom = double.MaxValue;

            foreach (IStairUnit unit in stairway.Units)
            {
                GeometryLib.Rect2d rect = unit.GeoRegion.BoundingRect;
                left = Math.Min(left, rect.Left);
                right = Math.Max(right, rect.Right);
                top = Math.Max(top, rect.Top);
                bottom = Math.Min(bottom, rect.Bottom);
            }

            return new GeometryLib.Rect2d(left, top, right, bottom);
        }

        public static StairwayInfo GetStairwayInfo(this IStairUnit stairUnit)
        {            
            StairwayInfo info = new StairwayInfo();
            // Turning can be chosen for every unit style except Custom.
            info.CanTurnsLeft = stairUnit.UnitStyle != StairUnitStyle.Custom;
            info.TurnsLeft = stairUnit.TurnsLeft;
            info.Steps = stairUnit.StepCount;
            info.RiseHeight = stairUnit.RiseHeight;
            info.StairWidth = stairUnit.StairWidth;
            info.TreadWidth = stairUnit.TreadWidth;
            info.StepThickness = stairUnit.StepThickness;
            info.Nosing = stairUnit.Nosing;

            // Everything from here on requires the parent to be an IFepStairway with both
            // stringers present, or it throws.
            var stairway = stairUnit.Parent as IFepStairway;
            info.CoveringStyle = stairway.CoveringStyle;
            info.StepPerBreak = stairway.StepPerBreak;
            info.Name = stairway.Label;
            info.Duplication = stairway.Duplication;
            info.LeftStringerLength = stairway.LeftStringerLength;
            info.RightStringerLength = stairway.RightStringerLength;
            info.LeftStringerDefaultLength = stairway.LeftStringer.GeoLine.Length;
            info.RightStringerDefaultLength = stairway.RightStringer.GeoLine.Length;
            info.HasExtraTopRise = stairway.HasExtraTopRise;
            // The extra top rise can be enabled only when the stairway's last unit is Custom. With
            // no units it is false.
            info.EnableExtraTopRise = stairway.Units.Count == 0 ? false : stairway.Units[stairway.Units.Count - 1].UnitStyle == StairUnitStyle.Custom;

            // The flag is read from the first step's plan region, so the unit needs at least one
            // step. If the step or its region is not of the expected type, IsHorizontal keeps its
            // default false.
            IFepStairStep step = stairUnit.Steps[0] as IFepStairStep;
            if (step != null)
            {
                var planRegion = step.PlanRegion as IPlanRegion;
                if (planRegion != null)
                {
                    info.IsHorizontal = planRegion.LayoutDirection.AngleToBool();
                }
            }
            return info;
        }

        private static bool AngleToBool(this Angle angle)
        {
            // Only Right counts as horizontal. Any other angle reads as false and, when written
            // back by BoolToAngle, becomes Down.
            return angle == Angle.Right ? true : false;
        }

        private static Angle BoolToAngle(this bool isHorizontal)
        {
            return isHorizontal ? Angle.Right : Angle.Down;
        }

        public static IStairway CreateStairway(this StairwayInfo stairwayInfo)
        {
            // Only Steps, StairWidth and TreadWidth shape the new unit, plus RiseHeight set just
            // after. Nosing, StepThickness, TurnsLeft, the stringer lengths and HasExtraTopRise
            // are not applied here.
            var stairUnit = Shape.Factory.CreateStairUnitRegular(stairwayInfo.Steps, stairwayInfo.StairWidth, stairwayInfo.TreadWidth);
            stairUnit.RiseHeight = stairwayInfo.RiseHeight;
            IFepStairway stairway = Shape.Factory.CreateStairway(stairUnit) as IFepStairway;
            stairway.CoveringStyle = stairwayInfo.CoveringStyle;
            stairway.StepPerBreak = stairwayInfo.StepPerBreak;
            stairway.Label = stairwayInfo.Name;
            stairway.Duplication = stairwayInfo.Duplication;
            SetLayoutDirection(stairway, stairwayInfo.IsHorizontal);
            // The direction is set before Update, so the single update rebuilds the stairway with
            // every value in place.
            stairway.Update(false);
            return stairway;
        }

        private static void SetLayoutDirection(IFepStairway stairway, bool isHorizontal)
        {
            var angle = isHorizontal.BoolToAngle();
            foreach (IStairPlanRegion planRegion in stairway.StairRegions)
            {
                // Only regions whose direction differs are changed. Each change resets the cut and
                // then the tile cut, so untouched regions keep their existing cuts.
                if (planRegion.LayoutDirection != angle)
                {
                    planRegion.LayoutDirection = angle;
                    planRegion.ResetCutAndUpdate(null, false);
                    planRegion.ResetTileCut();
                }
            }
        }

        public static void UpdateStairway(this IStairUnit stairUnit, StairwayInfo stairwayInfo)
        {
            //base
            stairUnit.StepCount = stairwayInfo.Steps;
            var stairway = stairUnit.Parent as IFepStairway;
            // The width goes to the stairway's first unit, not necessarily to stairUnit. The
            // remaining unit values below go to stairUnit itself.
            stairway.Units[0].StairWidth = stairwayInfo.StairWidth;
            stairUnit.TreadWidth = stairwayInfo.TreadWidth;
            stairUnit.RiseHeight = stairwayInfo.RiseHeight;
            stairUnit.Nosing = stairwayInfo.Nosing;
            stairUnit.StepThickness = stairwayInfo.StepThickness;
            stairUnit.TurnsLeft = stairwayInfo.TurnsLeft;
            stairway.CoveringStyle = stairwayInfo.CoveringStyle;
            stairway.StepPerBreak = stairwayInfo.StepPerBreak;
            stairway.Label = stairwayInfo.Name;
            // The usage dirty notice is sent only when the multiple actually changes, so saving
            // the same value does not trigger it.
            if (stairway.Duplication != stairwayInfo.Duplication)
            {
                stairway.Duplication = stairwayInfo.Duplication;
                FepShape.NotifyShapeUsageDirty(stairway, null, true);
            }
            stairway.LeftStringerLength = stairwayInfo.LeftStringerLength;
            stairway.RightStringerLength = stairwayInfo.RightStringerLength;
            stairway.HasExtraTopRise = stairwayInfo.HasExtraTopRise;
            SetLayoutDirection(stairway, stairwayInfo.IsHorizontal);
            // All properties and the direction are set before this one Update call.
            stairway.Update(false);            
        }

        public static void AssignProduct(this IStairway stairway, IProduct product)
        {
            // Anything that is not an IFepStairway is left unchanged. Dispatch uses the product's
            // AssignType, and a Count product goes to one random unit through AssignCountProduct.
            IFepStairway st = stairway as IFepStairway;
            if (st == null)
            {
                return;
            }
            if (product.AssignType == AssignType.Area)
            {
                AssignAreaProduct(st, product);
            }
            else if (product.AssignType == AssignType.Linear)
            {
                AssignLinearProduct(st, product);
            }
            else if (product.AssignType == AssignType.Count)
            {
                stairway.AssignCountProduct(product);
            }
        }

        public static void AssignCountProduct(this IStairway stairway, IProduct product)
        {
            if (stairway.Units.Count > 0)
            {
                Random ran = new Random();
                // Picks a unit index in the range 0 to Count-1. If that unit is not an
                // IFepStairUnit, nothing is added.
                int index = ran.Next(stairway.Units.Count);
                var stairUnit = stairway.Units[index] as IFepStairUnit;
                if (stairUnit != null)
                {
                    var position = stairUnit.GeoRegion.PolyInfo.GetAbsolutePos(new GeometryLib.Point2d(ran.NextDouble(), ran.NextDouble()));
                    IPlanCount planCount = FepShapeFactory.Instance.CreatePlanCount();
                    // Reading Value when GetAbsolutePos returned no position throws
                    // InvalidOperationException.
                    planCount.Position = position.Value;
                    planCount.CountAssignment.Assign(product, false);
                    stairUnit.PlanCounts.Add(planCount);

                }
            }
        }
        /// <summary>
        /// Same placement as the public overload, but on a given unit. The final cast requires the
        /// unit to be an IFepStairUnit.
        /// </summary>
        private static void AssignCountProduct(IStairUnit stairUnit, IProduct product)
        {
            Random ran = new Random();
            var position = stairUnit.GeoRegion.PolyInfo.GetAbsolutePos(new GeometryLib.Point2d(ran.NextDouble(), ran.NextDouble()));
            IPlanCount planCount = FepShapeFactory.Instance.CreatePlanCount();
            planCount.Position = position.Value;
            planCount.CountAssignment.Assign(product, false);
            (stairUnit as IFepStairUnit).PlanCounts.Add(planCount);
        }

        private static void AssignAreaProduct(IFepStairway stairway, IProduct product)
        {
            foreach (IStairPlanRegion planRegion in stairway.StairRegions)
            {
                // Every stair region of the stairway gets the area product, whatever the covering
                // style. This differs from the unit-level path, which depends on Precast.
                planRegion.AreaAssignment.Assign(product, false);
            }
        }

        private static void AssignLinearProduct(IFepStairway stairway, IProduct product)
        {
            foreach (IStairUnit stairUnit in stairway.Units)
            {
                // Each unit's tread lines receive the product through GetLinearAssignment.
                AssignLinearProduct(stairUnit, product);
            }
        }

        public static void AssignProduct(this IStairUnit stairUnit, IProduct product)
        {
            // Unit-level dispatch checks the product's interface type instead of AssignType, in
            // the order area, linear, count. A product matching none of them is ignored.
            if (product is IAreaProduct)
            {
                AssignAreaProduct(stairUnit, product);
            }
            else if (product is ILinearProduct)
            {
                AssignLinearProduct(stairUnit, product);
            }
            else if (product is ICountProduct)
            {
                AssignCountProduct(stairUnit, product);
            }
        }

        private static void AssignAreaProduct(IStairUnit stairUnit, IProduct product)
        {
            AssignProduct(stairUnit.GetAreaAssignment(), product);
        }

        private static void AssignLinearProduct(IStairUnit stairUnit, IProduct product)
        {
            AssignProduct(stairUnit.GetLinearAssignment(), product);
        }

        private static void AssignProduct(IEnumerable<IAssignment> assignments, IProduct product)
        {
            // The assignment sequences are lazy, so they are evaluated here as they are assigned.
            foreach (var assignment in assignments)
            {
                assignment.Assign(product, false);
            }
        }

        private static IEnumerable<IStairPlanRegion> GetPlanRegions(this IStairUnit stairUnit)
        {
            // Several steps can share one plan region, so Distinct keeps each region once. Every
            // step must be an IFepStairStep, or the cast throws.
            return stairUnit.Steps.Select(s => ((IFepStairStep)s).PlanRegion).Distinct();
        }
        public static IEnumerable<IAssignment> GetAreaAssignment(this IStairUnit stairUnit)
        {
            // For a Precast stairway the product goes on the riser regions of the steps that have
            // one. Otherwise it goes on the distinct step plan regions that are not null. The unit
            // must have an IFepStairway ancestor.
            if (Shape.GetParentShape<IFepStairway>(stairUnit).CoveringStyle == StairCoveringStyle.Precast)
            {
                return stairUnit.Steps.Where(s => ((IFepStairStep)s).RiseRegion != null).Select(s => ((IFepStairStep)s).RiseRegion.AreaAssignment);
            }
            else
            {
                return stairUnit.GetPlanRegions().Where(r=>r != null).Select(r => r.AreaAssignment);
            }
        }

        public static IEnumerable<IAssignment> GetLinearAssignment(this IStairUnit stairUnit)
        {
            // Yields one assignment per step, taken from that step's tread line as a linear
            // assignment.
            return stairUnit.Steps.Select(s => (s.TreadLine as IPlanShape).GetAssignment(AssignType.Linear));
        }

        private static IEnumerable<IAssignment> GetCountAssignment(this IStairUnit stairUnit)
        {
            if (stairUnit is IFepStairUnit)
            {
                // Only an IFepStairUnit holds plan counts. Any other unit yields an empty
                // sequence.
                return (stairUnit as IFepStairUnit).PlanCounts.Select(s => s.CountAssignment);
            }
            return Enumerable.Empty<IAssignment>();
        }

        public static List<IAssignment> GetStairUnitAssignment(this IStairUnit stairUnit)
        {
            // Union concatenates the three groups and drops repeats, so an assignment found in
            // more than one group is listed once.
            return stairUnit.GetAreaAssignment().Union(stairUnit.GetLinearAssignment()).Union(stairUnit.GetCountAssignment()).ToList();
        }
    }
}
