/*
 * Finds plan regions whose area assignment reports invalid tile replacements, and has each such
 * assignment validate its replacements. DetectFault walks the model and collects the assignments.
 * FixImpl and Shapes use that list, so DetectFault must run first. Shapes yields the shape each
 * collected assignment belongs to.
 */
using System;
using System.Collections.Generic;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// Description: Fixer for removing invalid tile replacement.
    /// </summary>
    public sealed class TileReplacementFixer : ModelFixer
    {
        /// <summary>
        /// Assignments collected during traversal; DetectFault fills this list, and FixImpl and
        /// Shapes read it.
        /// </summary>
        private TileReplacementEnumObj _obj = new TileReplacementEnumObj();

        #region Constructor
        /// <summary/>       
        public TileReplacementFixer(IModel model) : base(model) { }
        #endregion // Constructor

        protected override bool DetectFault(ref string title, ref string desc)
        {
            title = ModelLocalization.GetLocalization("MF_InvalidTileReplacement", "Invalid Tile Replacement.");
            desc = ModelLocalization.GetLocalization("MF_InvalidTileReplacement_Desc", "There are some invalid tile replacements need to be removed.");

            IFepModel model = this.Model as IFepModel;
            // Only an IFepModel can be traversed, so any other model reports no fault.
            if (model == null)
                return false;

            model.Traverse(_obj);
            return _obj.Assignments.Count > 0;
        }

        protected override bool FixImpl()
        {
            if (_obj.Assignments.Count == 0)
                return false;
            // Once any assignment has been collected, the result is true; the outcome of
            // ValidateTileReplacement is not checked.
            bool res = true;
            foreach (IAssignment assign in _obj.Assignments)
                assign.ValidateTileReplacement();
            return res; 
        }

        public override IEnumerable<IShape> Shapes
        {
            get 
            {
                foreach (IAssignment assign in _obj.Assignments)
                    yield return assign.AssignShape;
            }
        }

        #region privates
        private class TileReplacementEnumObj : IShapeEnumerator
        {
            public List<IAssignment> Assignments
            {
                get { return _assignments; }
            }

            #region IShapeEnumerator Members

            public bool EnumrateShape(IShape shape)
            {
                // Only plan regions are considered, and only through their AreaAssignment; regions
                // without one are skipped.
                IPlanRegion pr = shape as IPlanRegion;
                IAssignment assign = pr != null ? pr.AreaAssignment : null;
                if (assign != null && assign.HasInvalidReplacement)
                    _assignments.Add(assign);
                // Returns false in every case, whether or not the assignment was collected.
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

            private List<IAssignment> _assignments = new List<IAssignment>();
            #endregion
        }
        #endregion
    }

}
