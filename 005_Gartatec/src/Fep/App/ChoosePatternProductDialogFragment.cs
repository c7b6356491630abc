/*
 * Dialog for assigning products to a tile pattern. Create puts the model and a clone of the
 * pattern into a view model scoped to the activity. It also registers a fragment-result listener
 * under a random key, which it saves in the dialog's arguments. The layout's quick-assign button
 * posts a result under that key, and the listener then runs quickAction or dismisses the dialog.
 * OnCreate edits a second clone as DataContext, and the Done button follows the model's assignment
 * check.
 */
using System;
using Android.OS;
using AndroidX.Lifecycle;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Android.Views;
using Gartatec.Fep.Views;
using Gartatec.Fep.FepModel;
using Gartatec.Production;
using Gartatec.Fep.App.Pattern;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Firebase;
using Gartatec.ValvoLio;
using Gartatec.Droid.Dialogs;

namespace Gartatec.Fep.App {
    public class ChoosePatternProductDialogFragment : DetailItemsDialogFragment<ITilePattern> {
		private ChoosePatternProductViewModel _viewModel;
		private const string REQUEST_QUICK_ASSIGN_KEY = "request_quick_assign_key";

		public static ChoosePatternProductDialogFragment Create(FragmentActivity fa, IFepModel model, ITilePattern pattern, Action<DetailItemsDialogFragment<ITilePattern>> okAction, Action<DetailItemsDialogFragment<ITilePattern>> cancelAction, Action<DetailItemsDialogFragment<ITilePattern>> quickAction) {
			// The view model is scoped to the activity, so the CreateViewModel(Activity) call in
			// OnCreate returns this same instance and sees the Model and TilePattern set here.
			var viewModel = ChoosePatternProductViewModel.CreateViewModel(fa);
			viewModel.Model = model;
			viewModel.TilePattern = pattern.Clone() as ITilePattern;
			ChoosePatternProductDialogFragment dialog = new ChoosePatternProductDialogFragment();
			dialog.SetActions(fa, okAction, cancelAction);
			// Each dialog gets a fresh key, so its listener reacts only to results posted under
			// that key. The key is kept in Arguments, so OnQuickAssign can read it back later.
			string requestQuickAssignKey = Java.Util.UUID.RandomUUID().ToString();
			if (dialog.Arguments == null) {
				dialog.Arguments = new Bundle();
			}
			dialog.Arguments.PutString(REQUEST_QUICK_ASSIGN_KEY, requestQuickAssignKey);
			// OnQuickAssign delivers its result to this listener. Without a quickAction the dialog
			// simply closes.
			fa.SupportFragmentManager.SetFragmentResultListener(requestQuickAssignKey, fa, new FragmentResultListener((k, b) => {
				if (quickAction == null) {
					dialog.Dismiss();
				} else {
					quickAction(dialog);
				}
			}));
			return dialog;
		}

		public override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			_viewModel = ChoosePatternProductViewModel.CreateViewModel(Activity);
			// TilePattern is null when no Create call filled this view model. The dialog then
			// closes itself instead of editing nothing.
			if (_viewModel.TilePattern == null) {
				DismissAllowingStateLoss();
				return;
			}
			//通过克隆出来的产品做编辑和赋值
			DataContext = _viewModel.TilePattern.Clone() as ITilePattern;
		}

		public override void OnResume() {
			base.OnResume();
			// Re-checks on every resume, so the Done button matches the current edits.
			UpdateDoneButtonEnable(DataContext);
		}

		protected override DetailItemsLayout<ITilePattern> CreateEditLayout(ITilePattern tilePattern) {
			ChoosePatternProductLayout layout = new ChoosePatternProductLayout(Context) {
				DataContext = tilePattern,
				ProductDatabase = _viewModel.CurrentProductDatabase,
				OnTilePatternUpdateAction = UpdateDoneButtonEnable,
				OnQuickAssignAction = OnQuickAssign
			};
			return layout;
		}

		void UpdateDoneButtonEnable(ITilePattern tilePattern) {
			// Done is enabled only while the model accepts the edited pattern as assignable.
			DoneButton.Enabled = _viewModel.CanAssign(tilePattern);
		}

		void OnQuickAssign(ITilePattern tilePattern) {
			this.LogClickEvent("quick assign");
			// Reads the key that Create stored. An empty Bundle is enough, because the listener
			// ignores the bundle's content.
			var key = Arguments.GetString(REQUEST_QUICK_ASSIGN_KEY);
			var result = new Bundle();
			ParentFragmentManager.SetFragmentResult(key, result);
		}
	}
}
