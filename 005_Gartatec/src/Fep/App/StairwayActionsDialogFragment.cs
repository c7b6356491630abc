/*
 * Shows the action menu for a stairway and carries out the chosen action. Create fills a view
 * model scoped to the given owner, and OnCreate fetches the view model again from the fragment's
 * activity, so the two share state only when that owner is the activity. Each handler logs a click
 * event, then opens another dialog, starts an activity, pushes a tool or changes the model through
 * the view model, and finally dismisses this menu. Clearing photos and deleting first ask for
 * confirmation in a MessageDialogFragment, whose callback runs after this menu has closed.
 */
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Dialogs;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Model;
using Gartatec.Fep.Models;
using Gartatec.Fep.Tools;
using Gartatec.Fep.ViewModels;
using Gartatec.ValvoLio;

namespace Gartatec.Fep.App
{
	public class StairwayActionsDialogFragment : ListDialogFragment
	{
		StairwayActionsViewModel _viewModel;

		/// <summary>
		/// The dialog instance receives no arguments; the tool manager, shape manager and stair
		/// unit reach it only through the owner's ViewModelStore.
		/// </summary>
		public static StairwayActionsDialogFragment Create(AndroidX.Lifecycle.IViewModelStoreOwner owner, ToolManager toolManager, ShapeManager shapeManager, IStairUnit stairUnit)
		{
			var viewModel = StairwayActionsViewModel.CreateViewModel(owner);
			viewModel.ToolManager = toolManager;
			viewModel.ShapeManager = shapeManager;
			viewModel.StairUnit = stairUnit;
			var dialog = new StairwayActionsDialogFragment();
			return dialog;
		}

		protected override string Title => GetString(Resource.String.stairway_details);

		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// The view model is fetched from the activity's store rather than passed in, so it is
			// the same object Create filled when Create was given this activity.
			_viewModel = StairwayActionsViewModel.CreateViewModel(this.Activity);
		}

		protected override List<DialogItem> CreateListItems()
		{
			var dialogItems = new List<DialogItem>()
			{
				new DialogItem(Resource.String.details, Resource.Drawable.ic_info_outline_black_24dp){ ItemClick = DetailItemClicked},
				new DialogItem(Resource.String.products, Resource.Drawable.ic_products_black_24dp){ ItemClick = ProductItemClicked},
				new DialogItem(Resource.String.stringer_product, Resource.Drawable.ic_products_black_24dp){ ItemClick = StringerProductItemClicked},
				new DialogItem(Resource.String.rotate, Resource.Drawable.ic_rotate_right_black_48dp){ ItemClick = RotateItemClicked},
			};

			// The label follows the current state: an active stairway offers deactivate, an
			// inactive one offers activate.
			var activateStrId = _viewModel.Stairway.IsActive ? Resource.String.deactivate : Resource.String.activate;
			dialogItems.Add(new DialogItem(activateStrId, Resource.Drawable.ic_deactivate_black_24dp) { ItemClick = ActiveItemClicked });
			dialogItems.Add(new DialogItem(Resource.String.photos, Gartatec.Droid.Resource.Drawable.ic_photo_black_24dp) { ItemClick = PhotosItemClicked });
			// Clear photos is listed only when the stairway has at least one photo.
			if (_viewModel.Stairway.Photos.Any())
			{
				dialogItems.Add(new DialogItem(Resource.String.clear_photos, Resource.Drawable.ic_close_black_24dp) { ItemClick = ClearPhotosItemClicked });
			}
			dialogItems.Add(new DialogItem(Resource.String.save_as_template, Resource.Drawable.ic_save_as_template_black_24dp) { ItemClick = SaveAsTemplateItemClicked });
			dialogItems.Add(new DialogItem(Resource.String.delete, Resource.Drawable.ic_delete_black_24dp) { ItemClick = DeleteItemClicked });

			return dialogItems;
		}

		void DetailItemClicked()
		{
			this.LogClickEvent("detail_button");
			var d = StairDetailsDialogFragment.Create(Activity, _viewModel.FepModel, _viewModel.StairUnit, false,
				(DetailItemsDialogFragment<StairwayInfo> dialog) =>
				{
					dialog.Dismiss();
				});
			// Shown on the activity's fragment manager, so the details dialog stays up after this
			// menu is dismissed on the next line.
			d.Show(Activity.SupportFragmentManager, string.Empty);
			this.Dismiss();
		}

		void ProductItemClicked()
		{
			this.LogClickEvent("products_button");
			var intent = AssignShapeActivity.CreateIntent(Context, _viewModel.FepModel, _viewModel.StairUnit);
			StartActivity(intent);
			this.Dismiss();
		}

        void StringerProductItemClicked()
        {
            this.LogClickEvent("stringer_product_button");
            var d = StringerProductDialogFragment.Create(Activity, _viewModel.Stairway);
            d.Show(Activity.SupportFragmentManager, string.Empty);
            this.Dismiss();
        }

        void RotateItemClicked()
		{
			this.LogClickEvent("rotate_button");
			// Switches the tool manager to the rotate tool, with the stairway as its subject.
			_viewModel.ToolManager.Push(typeof(RotateTool), _viewModel.Stairway);
			this.Dismiss();
		}

		void ActiveItemClicked()
		{
			this.LogClickEvent("active_button");
			_viewModel.ToggleActivation();
			this.Dismiss();
		}

		void PhotosItemClicked()
		{
			this.LogClickEvent("photos_button");
			PhotosActivity.StartShapePhoto(Context, _viewModel.Stairway);
			this.Dismiss();
		}

		void ClearPhotosItemClicked()
		{
			this.LogClickEvent("clear_photos_button");
			var title = GetString(Resource.String.warning);
			var message = GetString(Resource.String.sure_to_clear_photos);
			var d = MessageDialogFragment.Create(Activity, title, message, (MessageDialogFragment d) =>
				{
					// The model view is invalidated after clearing so the drawing repaints without
					// the photos.
					_viewModel.ClearPhotos();
					_viewModel.ToolManager.Host.ModelView.Invalidate();
					d.Dismiss();
				});
			d.Show(Activity.SupportFragmentManager, string.Empty);
			this.Dismiss();
		}

		void SaveAsTemplateItemClicked()
		{
			this.LogClickEvent("save_as_template_button");
			_viewModel.SaveAsTemplate();
			this.Dismiss();
		}

		void DeleteItemClicked()
		{
			this.LogClickEvent("delete_button");
			var title = GetString(Resource.String.warning);
			var message = GetString(Resource.String.confirm_to_delete_shape);
			var d = MessageDialogFragment.Create(Activity, title, message, (MessageDialogFragment d) =>
				{
					// After deletion, the tool view's tapped shape is reset to null so it no
					// longer refers to the removed stairway.
					_viewModel.DeleteStair();
					(_viewModel.ToolManager.Host as IModelToolHost).ToolView.TapShape = null;
					d.Dismiss();
				});
			d.Show(Activity.SupportFragmentManager, string.Empty);
			this.Dismiss();
		}
	}
}
