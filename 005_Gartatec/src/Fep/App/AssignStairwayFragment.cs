/*
 * Assign screen for a stair unit, built on AssignShapeFragment. The title is the parent's label.
 * Picked products are checked for project conflicts, resolved against the current database and
 * applied inside one command, in a way chosen by the product's assign type. Deleting a tile
 * product first swaps it for the pattern found on the shape.
 */
using Android.App;
using Java.Lang;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Revertible;
using System;
using System.Linq;

namespace Gartatec.Fep.App
{
    public class AssignStairwayFragment : AssignShapeFragment
    {
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The parent is cast with as, and its Label is read without a null check.
            var label = _shape.Parent as ILabelShape;
            Activity.Title = label.Label;
        }

        public static AssignStairwayFragment NewInstance(IFepModel model, IShape shape)
        {
            return new AssignStairwayFragment { _fepModel = model, _shape = shape };
        }

        protected override void SelectProduct()
        {
            StartPickProductActivityForResult(typeof(PickStairwayProductActivity), SELECT_PRODUCT_REQUEST_CODE);
        }

        protected override void AssignProduct(IProduct product)
        {
            // The list is reloaded even when a conflict stopped the assignment.
            AssignStairwayProduct(product);
            RefreshData();
        }

        void AssignStairwayProduct(IProduct product)
        {
            if (_fepModel.IsConflictWithProject(product))
            {
                var message = GetString(Resource.String.product_conflict_warning, product.FepID);
                var dialog = MessageDialogFragment.Create(this, null, message);
                dialog.Show(ChildFragmentManager, string.Empty);
                return;
            }

            var stairUnit = _shape as IFepStairUnit;
            var shapeProduct = _fepModel.GetProductForAssignment(product, _fepModel.CurrentProductDatabase);
            // The command is committed at the end of the block whatever the branch. A product
            // whose assign type matches none of the three branches commits with no change.
            using (ShapeHelper.StartCommand(stairUnit, true))
            {
                // A count product becomes a new plan count at a random point of the unit's region.
                // NextDouble gives each coordinate a relative value in [0, 1), for example (0.3,
                // 0.7), and GetAbsolutePos maps that point into the region.
                if (shapeProduct.AssignType == AssignType.Count)
                {
                    var count = new System.Random();
                    var pos = (stairUnit as IAreaShape).GeoRegion.PolyInfo.GetAbsolutePos(new Point2d(count.NextDouble(), count.NextDouble()));
                    IPlanCount planCount = FepShapeFactory.Instance.CreatePlanCount();
                    planCount.Position = pos.Value;
                    planCount.CountAssignment.Assign(shapeProduct, false);
                    (stairUnit as IPlanArea).PlanCounts.Add(planCount);
                }
                else if (shapeProduct.AssignType == AssignType.Area)
                {
                    // An area product is assigned to every area assignment of the unit.
                    foreach (var assignment in stairUnit.GetAreaAssignment())
                    {
                        assignment.Assign(shapeProduct, false);
                    }
                }
                else if (shapeProduct.AssignType == AssignType.Linear)
                {
                    // A linear product is assigned to every linear assignment of the unit.
                    foreach (var assignment in stairUnit.GetLinearAssignment())
                    {
                        assignment.Assign(shapeProduct, false);
                    }
                }
                stairUnit.Model.CommandMgr.Commit(false);
            }
        }

        protected override void DeleteProduct(int position)
        {
            var product = _adapter.GetItem(position);
            // For a tile product, the pattern assigned on the shape is removed when one is found.
            // Otherwise the product itself is removed.
            if(product is ITileProduct tileProduct)
            {
                var albumProduct = ShapeHelper.GetShapeAssignTilePattern(_shape, product);
                product = albumProduct ?? product;
            }
            ShapeHelper.RemoveProduct(_shape as IStairUnit, product);
            RefreshData();
        }
    }
}
