/*
 * Holder scoped to the activity that lets the product dialog reach the model and pattern after
 * Create. ViewModelProvider returns the existing instance for the same owner, so both calls share
 * this state. The other members pass through to Model, so Model must be set before they are used.
 */
using AndroidX.Lifecycle;
using Gartatec.Fep.FepModel;
using Gartatec.Production;

namespace Gartatec.Fep.App {
	public class ChoosePatternProductViewModel : ViewModel {
		public IFepModel Model { get; set; }

		public ITilePattern TilePattern { get; set; }

		public static ChoosePatternProductViewModel CreateViewModel(IViewModelStoreOwner owner) {
			ViewModelProvider vp = new ViewModelProvider(owner);
			Java.Lang.Class vmClass = Java.Lang.Class.FromType(typeof(ChoosePatternProductViewModel));
			ChoosePatternProductViewModel viewModel =
				vp.Get(vmClass) as ChoosePatternProductViewModel;
			return viewModel;
		}

		public IProductDatabase CurrentProductDatabase => Model.CurrentProductDatabase;

		public bool CanAssign(ITilePattern pattern) {
			return Model.IsValidTilePatternInstanceForAssignment(pattern);
		}

		public string GetUniqueId(string name) {
			return Model.GetUniqueId(name);
		}
	}
}
