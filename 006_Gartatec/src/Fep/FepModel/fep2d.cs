/*
 * Declares the FEP versions of the cell, dimension and ceiling shapes, plus an elevation updater.
 * When the updater copies frame lines, it also copies product assignments. FepCeiling owns two
 * child lists, plan regions and plan counts, and includes them in traversal, transformation and
 * XML reading and writing. Each inner update of the ceiling rebuilds its plan regions through
 * PlanAreaUpdater.
 */
using Gartatec.Xmlable;
using Gartatec.GeometryLib;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using System.Xml;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// FEP范围内的字迹
    /// </summary>
    [Xmlable("FepCell", IsUnique=true)]
    class FepCell : Gartatec.Fep.Model.Shapes.Cell
    {
        protected FepCell()
            : base()
        {
        }

        public FepCell(ModelFont font, uint background, CellHoriAlign horiAlign)
            : base(font, background, horiAlign)
        {
        }
    }

    /// <summary>
    /// 各个标高的标注线
    /// </summary>
    [Xmlable("FepLocDimension", IsUnique=true)]
    class FepDimensioning : Fep.Model.Shapes.Dimensioning, IFepDimensioning
    {
        protected FepDimensioning()
            :base()
        {
        }

        public FepDimensioning(Point2d from, Point2d to)
            : base(from, to)
        {
        }
    }

    /// <summary>
    /// 自动修改标高
    /// </summary>
    public class FepElevationUpdater : ElevationUpdater
    {
        public FepElevationUpdater(IAreaShape deck, IList<IElevation> eles, bool delayedUpdate)
            : base(deck, eles, delayedUpdate)
        {
        }

        /// <summary>
        /// After the base copy, products are copied only when both lines are plan lines and both
        /// are assignable. The count and linear assignments are copied separately, each only when
        /// both lines have one.
        /// </summary>
        protected override void CopyDataFromSourceLine(IFrameLine newFl, IFrameLine srcLine)
        {
            base.CopyDataFromSourceLine(newFl, srcLine);

            IPlanLine newPl = newFl as IPlanLine;
            IPlanLine srcPl = srcLine as IPlanLine;

            if(newPl != null && newPl.IsAssignable && srcPl != null && srcPl.IsAssignable)
            {
                if(newPl.CountAssignment != null && srcPl.CountAssignment != null)
                    newPl.CountAssignment.CopyProductsFrom(srcPl.CountAssignment);

                if(newPl.LinearAssignment != null && srcPl.LinearAssignment != null)
                    newPl.LinearAssignment.CopyProductsFrom(srcPl.LinearAssignment);
            }
        }
    }

    /// <summary>
    /// FEP中的天花
    /// </summary>
    [Xmlable("FepCeiling", IsUnique = true)]
    class FepCeiling : Fep.Model.Shapes.Ceiling, IFepCeiling
    {
        /// <summary>
        /// Both lists are created with this ceiling as their owner.
        /// </summary>
        protected ShapeChildrenList<IPlanRegion> _planRgns;
        protected ShapeChildrenList<IPlanCount> _planCounts;

        protected FepCeiling()
            : base()
        {
            this.Init();
        }

        public FepCeiling(IRoom rm)
            : base(rm)
        {
            this.Init();
        }

        /// <summary>
        /// Both constructors call Init, so the lists exist before FromXml fills them or Traverse
        /// walks them.
        /// </summary>
        private void Init()
        {
            this._planRgns = new ShapeChildrenList<IPlanRegion>(this);
            this._planCounts = new ShapeChildrenList<IPlanCount>(this);
        }

        /// <summary>
        /// When the parent is not a room, null elevations are passed on to FepShape.GetPlanDecks.
        /// </summary>
        public IList<Polygon2dObj> GetPlanDecks()
        {
            IList<IElevation> eles = null;
            IRoom rm = this.Parent as IRoom;
            if(rm != null)
                eles = rm.CeilingElevations;

            return FepShape.GetPlanDecks(this.GeoRegion, eles);
        }

        public void UpdatePlanRegions()
        {
            PlanAreaUpdater updr = new PlanAreaUpdater(this);
            updr.Update();
        }

        #region IPlanArea 成员

        public IList<IPlanRegion> PlanRegions
        {
            get { return this._planRgns; }
        }

        public void AddPlanRegion(IPlanRegion pr)
        {
            FepShape.AddPlanRegion(this, pr);
        }

        public IList<IPlanCount> PlanCounts
        {
            get { return this._planCounts; }
        }

        /// <summary>
        /// Returns true to signal a stop, and false when the shape is skipped or fully walked. The
        /// base shape is walked first, then plan regions, then plan counts. The finally block still
        /// calls OnLeave on an early return, and both calls pass IFepFloor as the type.
        /// </summary>
        public override bool Traverse(IShapeEnumerator se)
        {
            if(se.Skip(this))
                return false;

            se.OnEnter(this, typeof(IFepFloor));
            try
            {

                if(base.Traverse(se))
                    return true;

                if(Shape.TraverseShapes(this._planRgns, se))
                    return true;

                if(Shape.TraverseShapes(this._planCounts, se))
                    return true;
            }
            finally
            {
                se.OnLeave(this, typeof(IFepFloor));
            }

            return false;
        }

        protected override void TransformChildren(Matrix2d matrix)
        {
            base.TransformChildren(matrix);

            // The plan regions and counts are transformed with the same matrix after the base
            // children.
            FepFloor.TransformPlanArea(this, matrix);
        }

        public override void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.FromXml(xmlEle, cnt);

            // These child element names must match the ones written in ToXml, or the lists will
            // load empty.
            XmlToolkit.FromChildElement(xmlEle, cnt, "planRegions", this._planRgns);
            XmlToolkit.FromChildElement(xmlEle, cnt, "planCounts", this._planCounts);
        }

        public override void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            base.ToXml(xmlEle, cnt);

            XmlToolkit.ToChildElement(xmlEle, cnt, "planRegions", this._planRgns, null);
            XmlToolkit.ToChildElement(xmlEle, cnt, "planCounts", this._planCounts, null);
        }

        #endregion

        /// <summary>
        /// Calls the base update first, then rebuilds the plan regions.
        /// </summary>
        protected override void UpdateInner(bool delayedUpdate)
        {
            base.UpdateInner(delayedUpdate);

            this.UpdatePlanRegions();
        }
    }
}
