/*
 * Builds the dialog for adding a diagram form. Create stores the model context and worksheet type
 * on an activity-scoped view model. OnCreate then reads them back from the view model it obtains
 * from its Activity, so Create must have been given that same activity. From those values OnCreate
 * builds the default AddDiagramFormData, which the edit layout edits. Pressing done reaches the
 * base handler only when the layout validates.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Utils;
using Gartatec.Fep.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App.DetailItems
{
    public class AddDiagramFormData
    {
        public FepWorkSheetType Type { get; set; }
        public FepWorkSheetStyle Style { get; set; }
        public string Name { get; set; }
        public KeyValuePair<string, string> VendonSKU { get; set; }
        public List<ILayer> Layers { get; set; }
        public bool ByLayer { get; set; }

        /// <summary>
        /// Starts from an allocated form name and a snapshot of the model's layers. Later changes
        /// to model.Layers do not alter this list.
        /// </summary>
        public AddDiagramFormData(IFepModel model, FepWorkSheetType type)
        {
            Name = WorksheetHelper.AllocateFormName(model, type);
            Type = type;
            Layers = model.Layers.ToList();
            ByLayer = IsByLayer(model);
        }

        /// <summary>
        /// True only when the model estimates by layer and has more than one layer. For example,
        /// ByLayer mode with a single layer yields false.
        /// </summary>
        private bool IsByLayer(IFepModel model)
        {
            return model.EstimationMode == EstimateMode.ByLayer
                && model.Layers.Count > 1;
        }
    }

    public class AddDiagramFormDialogFragment : DetailItemsDialogFragment<AddDiagramFormData>
    {
        private AddDiagramFormViewModel _viewModel;

        /// <summary>
        /// The returned dialog holds no context or type itself; they travel through the view model
        /// set up here. The OK callback is registered via SetActions.
        /// </summary>
        public static AddDiagramFormDialogFragment Create(FragmentActivity fa, ModelContext context, FepWorkSheetType type, System.Action<DetailItemsDialogFragment<AddDiagramFormData>> okAction)
        {
            var viewModel = AddDiagramFormViewModel.CreateViewModel(fa);
            viewModel.ModelContext = context;
            viewModel.Type = type;

            var dialog = new AddDiagramFormDialogFragment();
            dialog.SetActions(fa, okAction);
            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _viewModel = AddDiagramFormViewModel.CreateViewModel(Activity);
            DataContext = new AddDiagramFormData(_viewModel.ModelContext.FepModel, _viewModel.Type);
        }

        protected override DetailItemsLayout<AddDiagramFormData> CreateEditLayout(AddDiagramFormData dataContext)
        {
            // The layout receives its own fresh list of layers, taken from ModelContext.Model.
            var layers = _viewModel.ModelContext.Model.Layers.ToList();
            return new AddDiagramFormLayout(Context, layers)
            {
                DataContext = dataContext,
                GetVendorFunc = _viewModel.GetVendorFunc
            };
        }

        protected override void DoneButtonClicked(object sender, System.EventArgs e)
        {
            // When validation fails the base handler is skipped, so the dialog stays open.
            if (EditLayout.Validate())
            {
                base.DoneButtonClicked(sender, e);
            }
        }
    }
}
