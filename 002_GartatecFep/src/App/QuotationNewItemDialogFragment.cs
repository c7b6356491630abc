/*
 * Shows a dialog that collects the product, floor, room and trade for a new quotation item. Create
 * stores the model and worksheet on a view model obtained from the activity. OnCreate fetches the
 * view model from the host activity again. It reads which grouping flags are on and lists the
 * floors for the layout. The done button completes only when the layout validates.
 */
using System;
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;

namespace Gartatec.Fep.App
{
    public class QuotationNewItemDialogFragment : DetailItemsDialogFragment<QuotationNewItemInfo>
    {
        private QuotationNewItemViewModel _viewModel;

        public static QuotationNewItemDialogFragment Create(FragmentActivity fa, IModel model, IFepWorkSheet ws, Action<DetailItemsDialogFragment<QuotationNewItemInfo>> action)
        {
            var viewModel = QuotationNewItemViewModel.CreateViewModel(fa);
            viewModel.Model = model;
            viewModel.WorkSheet = ws;

            var fragment = new QuotationNewItemDialogFragment();
            fragment.SetActions(fa, action);

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The dialog cannot be dismissed by back press or by tapping outside it.
            Cancelable = false;

            _viewModel = QuotationNewItemViewModel.CreateViewModel(Activity);
            // The flags are copied into the data context so the layout can decide which fields to
            // add when it builds its sections.
            DataContext = new QuotationNewItemInfo
            {
                IsByFloor = _viewModel.IsByFloor,
                IsByRoom = _viewModel.IsByRoom,
                IsByTrade = _viewModel.IsByTrade
            };
        }

        /// <summary>
        /// Receives the data context built in OnCreate. AllLayer supplies the floor choices.
        /// </summary>
        protected override DetailItemsLayout<QuotationNewItemInfo> CreateEditLayout(QuotationNewItemInfo dataContext)
        {
            return new QuotationNewItemLayout(Context)
            {
                DataContext = dataContext,
                AllLayer = _viewModel.GetAllLayers()
            };
        }

        protected override void DoneButtonClicked(object s, EventArgs e)
        {
            // Invalid input keeps the dialog open, and the base handler runs only when Validate
            // returns true.
            if (EditLayout.Validate())
            {
                base.DoneButtonClicked(s, e);
            }
        }
    }
}
