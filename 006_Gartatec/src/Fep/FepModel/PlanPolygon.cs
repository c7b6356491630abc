/*
 * Builds the plan outline of a plan region as a list of plan lines, converting each line of a 2D
 * polygon into a plan arc or a straight plan line through the shape factory.
 */
using System.Collections.Generic;
using Gartatec.GeometryLib;
using Gartatec.Fep.Model.Shapes;
using Gartatec.Fep.Model;
using Gartatec.Xmlable;

namespace Gartatec.Fep.FepModel
{
    [Xmlable("PlanPolygon", IsUnique = false, OnlyRefByOwner = true)]
    class PlanPolygon : FramePolygon<IPlanLine>
    {
        protected PlanPolygon() : base() { }
        public PlanPolygon(IPlanRegion pr)
            : base(pr) { }
        public PlanPolygon(IPlanRegion pr, Polygon2dObj rhs, bool copyLineData)
            : this(pr)
        {
            // Lines are converted in source order; anything that is not an Arc2dAbs becomes a
            // straight line between its From and To points.
            for (int ind = 0; ind < rhs.Lines.Count; ind++)
            {
                var l = rhs.Lines[ind];
                IPlanLine lp;
                var arc = l as Arc2dAbs;
                if (arc != null)
                    lp = FepShapeFactory.Instance.CreatePlanArc(arc);
                else
                    lp = FepShapeFactory.Instance.CreatePlanLine(l.From, l.To);
                // With copyLineData false, the new geometry line keeps whatever Data the factory
                // gave it.
                if (copyLineData)
                    lp.GeoLine.Data = l.Data;
                _frameLines.Add(lp);
            }
        }

        /// <summary>
        /// Hides the base property; the getter yields null when the parent shape is not an
        /// IPlanRegion.
        /// </summary>
        internal new IPlanRegion PlanRegion
        {
            get
            {
                return _parentShape as IPlanRegion;
            }
            set
            {
                _parentShape = value;
            }
        }
        public IList<IPlanLine> PlanLines
        {
            get
            {
                return _frameLines;
            }
        }

    }
}
