/*
 * Detects floors whose plan regions contain no plan line tied to a source line, and asks each such
 * floor to update itself. DetectFault walks the model with a private enumerator that gathers the
 * matching floors into a list. FixImpl and Shapes then read that same list, so DetectFault must
 * run first or there is nothing to fix. The list is the only state the three members share.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Description: Fixer for base perimeter backward compatibility.
    /// </summary>
    public sealed class BasePerimeterAddonFixer : ModelFixer
    {
        /// <summary>
        /// Holds the floors found during traversal; DetectFault fills it, and FixImpl and Shapes
        /// read it.
        /// </summary>
        private BasePerimeterEnumObj _obj = new BasePerimeterEnumObj();

        #region Constructor
        /// <summary/>       
        public BasePerimeterAddonFixer(IModel model) : base(model) { }
        #endregion // Constructor

        protected override bool DetectFault(ref string title, ref string desc)
        {
            title = ModelLocalization.GetLocalization("MF_BasePerimeterAddon", "Base perimeter");
            desc = ModelLocalization.GetLocalization("MF_BasePerimeterAddon_Desc", "Base perimeter calculate backward compatibility.");

            IFepModel model = this.Model as IFepModel;
            // Only an IFepModel can be traversed, so any other model reports no fault.
            if (model == null)
                return false;

            model.Traverse(_obj);
            return _obj.Floors.Count > 0;
        }

        protected override bool FixImpl()
        {
            if (_obj.Floors.Count == 0)
                return false;

            foreach (IFepFloor floor in _obj.Floors)
                ((IDelayUpdate)floor).Update(false);
            return true; 
        }

        public override IEnumerable<IShape> Shapes
        {
            get { return _obj.Floors; }
        }
        #region privates
        private class BasePerimeterEnumObj : IShapeEnumerator
        {            
            public List<IFepFloor> Floors
            {
                get { return _floors; }
            }

            #region IShapeEnumerator Members

            /// <summary>
            /// Selects a shape only when it is a Floor-typed IFepFloor with no SelfCovingSize and
            /// at least one plan region, and no plan line in any of its regions has a SourceLine.
            /// It returns false in every case.
            /// </summary>
            public bool EnumrateShape(IShape shape)
            {
                if (shape.ShapeType != ShapeType.Floor)
                    return false;

                IFepFloor floor = shape as IFepFloor;
                if (floor == null || floor.SelfCovingSize.HasValue || floor.PlanRegions.Count == 0)
                    return false;

                bool exist = false;
                foreach (IPlanRegion reg in floor.PlanRegions)
                {
                    foreach (IPlanLine line in reg.PlanLines)
                        if (line.SourceLine != null)
                            exist = true;
                    if (exist)
                        break;
                }
                if (!exist)
                    _floors.Add(floor);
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

            private List<IFepFloor> _floors = new List<IFepFloor>();
            #endregion
        }
        #endregion
    }
}
