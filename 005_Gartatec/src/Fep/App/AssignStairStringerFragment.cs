/*
 * Assign screen for a stair stringer, built on AssignShapeFragment. The title says left or right
 * when the parent is a stairway. The picker is the stringer picker, and a picked product is
 * resolved against the current database and assigned to the stringer's linear assignment inside
 * one command. The list is reloaded afterwards in every case.
 */
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Fep.FepModel;
using Gartatec.ValvoLio;
using Gartatec.Revertible;

namespace Gartatec.Fep.App
{
    public class AssignStairStringerFragment : AssignShapeFragment
    {
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            int titleRes = Resource.String.stringer_product;
            // The stringer that equals the stairway's LeftStringer is left. Any other stringer of
            // a stairway is titled right. Without a stairway parent the generic title stays.
            if (_shape.Parent is IStairway stairway)
            {
                titleRes = _shape == stairway.LeftStringer ? Resource.String.left_stringer_product : Resource.String.right_stringer_product;
            }
            Activity.SetTitle(titleRes);
        }

        public static AssignStairStringerFragment NewInstance(IFepModel model, IShape shape)
        {
            // The fields are set directly on the new instance, and base.OnCreate reads them when
            // the fragment is created.
            return new AssignStairStringerFragment { _fepModel = model, _shape = shape };
        }

        protected override void SelectProduct()
        {
            StartPickProductActivityForResult(typeof(PickStringerProductActivity), SELECT_PRODUCT_REQUEST_CODE);
        }

        protected override void AssignProduct(IProduct product)
        {
            var shapeProduct = _fepModel.GetProductForAssignment(product, _fepModel.CurrentProductDatabase);
            // If the product cannot be resolved for assignment, only the list is reloaded.
            if (shapeProduct == null)
            {
                RefreshData();
                return;
            }

            // A shape that is not a stringer gets no assignment but still triggers a reload.
            if (_shape is IFepStairStringer stringer)
            {
                using (_fepModel.Model.CommandMgr.Start("", false, "AssignProduct"))
                {
                    stringer.LinearAssignment.Assign(shapeProduct, true);
                    _fepModel.Model.CommandMgr.Commit(false);
                }
            }

            RefreshData();
        }
    }
}
