/*
 * Finds plan areas whose plan regions no longer match their decks, and regenerates those regions.
 * DetectFault walks the model with a private enumerator that keeps every IPlanArea for which
 * DetectOverflow is true. FixImpl and Shapes read that list, so DetectFault must run first.
 * FixImpl calls UpdatePlanRegions on each area, then applies the same test again to report whether
 * the repair held.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Description: Fixer for plan region overflow.
    /// </summary>
    public sealed class PlanRegionOverflowFixer : ModelFixer
    {
        /// <summary>
        /// Plan areas collected during traversal; DetectFault fills this list, and FixImpl and
        /// Shapes read it.
        /// </summary>
        private PlanRegionOverflowEnumObj _obj = new PlanRegionOverflowEnumObj();

        #region Constructor
        /// <summary/>       
        public PlanRegionOverflowFixer(IModel model) : base(model) { }
        #endregion // Constructor

        protected override bool DetectFault(ref string title, ref string desc)
        {
            title = ModelLocalization.GetLocalization("MF_PlanRegionOverflow", "Product Region Error.");
            desc = ModelLocalization.GetLocalization("MF_PlanRegionOverflow_Desc", "Some product region need to be regenerated.");

            IFepModel model = this.Model as IFepModel;
            // Only an IFepModel can be traversed, so any other model reports no fault.
            if (model == null)
                return false;

            model.Traverse(_obj);
            return _obj.PlanAreas.Count > 0;
        }

        protected override bool FixImpl()
        {
            if (_obj.PlanAreas.Count == 0)
                return false;
            // Every area is regenerated even after one fails; the result is false if any area
            // still overflows.
            bool res = true;
            foreach (IPlanArea pa in _obj.PlanAreas)
            {
                pa.UpdatePlanRegions();
                if (PlanRegionOverflowEnumObj.DetectOverflow(pa))
                    res = false;
            }
            return res;
        }

        public override IEnumerable<IShape> Shapes
        {
            get { return _obj.PlanAreas; }
        }
        #region privates
       private class PlanRegionOverflowEnumObj : IShapeEnumerator
        {
            public List<IPlanArea> PlanAreas
            {
                get { return _planAreas; }
            }

            #region IShapeEnumerator Members

            public bool EnumrateShape(IShape shape)
            {
                // Any shape that is an IPlanArea is tested, whatever its ShapeType.
                IPlanArea pa = shape as IPlanArea;
                if (pa == null)
                    return false;

                if (DetectOverflow(pa))
                {
                    _planAreas.Add(pa);
                    return false;
                }

                return false;
            }

            /// <summary>
            /// True when a region has a negative signed area, or when the summed region area
            /// differs from the summed deck area by more than a tolerance. Stair units, and floors
            /// that have PreSelfCovingSize, are never reported.
            /// </summary>
            public static bool DetectOverflow(IPlanArea pa)
            {
                if (pa is IFepStairUnit)
                    return false;

                IFepFloor floor = pa as IFepFloor;
                if (floor != null && floor.PreSelfCovingSize.HasValue)
                    return false;

                double preArea = 0;
                foreach (Polygon2dObj obj in pa.GetPlanDecks())
                    preArea += obj.SignedArea;

                double curArea = 0;
                foreach (IPlanRegion region in pa.PlanRegions)
                {
                    double regionArea = region.GeoRegion.SignedArea;
                    // One negative region is enough to report, without summing the rest.
                    if (GeoMath.AreGeoLess(regionArea, 0, null))
                        return true;
                    curArea += regionArea;
                }
                // The tolerance is a thousandth of the deck area but at least 9, since the second
                // Max overrides the first floor of 1. Example: a deck area of 20000 gives 20; a
                // deck area of 5000 gives 5, which is raised to 9.
                double eps = Math.Max(preArea / 1000, 1);   // 1M^2
                eps = Math.Max(eps, 9);                     // 9 sqft.
                if (!GeoMath.AreGeoEqual(preArea, curArea, eps))
                    return true;
                return false;
            }
            public void OnEnter(IShape shape, Type type)
            {
            }

            public void OnLeave(IShape Shape, Type type)
            {
            }

            public bool Skip(IShape shape)
            {
                return false;
            }

            public bool SkipLines
            {
                get { return false; }
            }

            private List<IPlanArea> _planAreas = new List<IPlanArea>();
            #endregion
        }
        #endregion
    }
}
