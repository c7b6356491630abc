/*
 * Door variant of the shape-assignment screen. NewInstance puts the model and shape into
 * base-class fields, OnCreate titles the activity with the shape's label, and choosing a product
 * opens PickProductActivity.
 */
using Android.OS;
using Android.Views;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.App {
	public class AssignDoorFragment : AssignShapeFragment {
        public AssignDoorFragment() : base() {
		}

		public static AssignDoorFragment NewInstance(IFepModel model, IShape shape) {
            AssignDoorFragment fragment = new AssignDoorFragment() {
                _fepModel = model,
                _shape = shape,
            };
			return fragment; 
        }

		public override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			// The as-cast with ?. gives a null title, not an exception, when the shape has no
			// label interface.
			Activity.Title = (_shape as ILabelShape)?.Label;
		}

		protected override void SelectProduct() {
            StartPickProductActivityForResult(typeof(PickProductActivity), 0);
		}
    }
}
