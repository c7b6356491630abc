/*
 * Holds the data and the dialog for adding photos to a diagram shape. Create stores the model in a
 * view model obtained from the activity. OnCreate reads it back from that view model to seed the
 * data context's target shape, so both calls rely on the activity yielding the same view model.
 * The layout's add-photo action opens a picker whose chosen photos are appended to the data
 * context, and Done proceeds only if the layout validates.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Gartatec.Droid;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Dialogs;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.App.DetailItems
{
    public class AddDiagramPhotoData
    {
        /// <summary>
        /// Starts empty and is only appended to, so AddRange in the picker callback never meets a
        /// null list.
        /// </summary>
        public List<string> Photos { get; private set; } = new List<string>();
        public string Description { get; set; }
        public Model.IPhotoShape TargetShape { get; set; }
    }

    public class AddDiagramPhotoDialogFragment : DetailItemsDialogFragment<AddDiagramPhotoData>
    {
        AddDiagramPhotoViewModel _viewModel;

        public static AddDiagramPhotoDialogFragment Create(FragmentActivity fa, FepModel.IFepModel model, Action<DetailItemsDialogFragment<AddDiagramPhotoData>> okAction)
        {
            AddDiagramPhotoViewModel.CreateViewModel(fa).Model = model;
            var dialog = new AddDiagramPhotoDialogFragment();
            dialog.SetActions(fa, okAction, null);
            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = AddDiagramPhotoViewModel.CreateViewModel(Activity);
            DataContext = new AddDiagramPhotoData
            {
                TargetShape = _viewModel.Model
            };
        }

        protected override DetailItemsLayout<AddDiagramPhotoData> CreateEditLayout(AddDiagramPhotoData dataContext)
        {
            // The layout receives the photo shapes from the view model and routes its add-photo
            // click back to ShowAddPhotoDialog.
            return new AddDiagramPhotoLayout(Context, _viewModel.GetPhotoshapes())
            {
                DataContext = dataContext,
                OnAddPhotoClickAction = i =>ShowAddPhotoDialog(i)
            }; ;
        }

        void ShowAddPhotoDialog(BaseDetailItem item)
        {
            // The picked list l is appended, not assigned, so repeated picks accumulate. The item
            // is refreshed afterwards so it shows them.
            AddPhotoDialogFragment.Create(this, true, (d, l) =>
            {
                d.Dismiss();
                DataContext.Photos.AddRange(l);
                item.RefreshItem();
            }).Show(ChildFragmentManager, string.Empty);
        }

        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            // Check if the edit layout is valid
            if (EditLayout.Validate())
            {
                // When the layout fails validation, the base Done handling is skipped.
                base.DoneButtonClicked(sender, e);
            }
        }
    }
}
