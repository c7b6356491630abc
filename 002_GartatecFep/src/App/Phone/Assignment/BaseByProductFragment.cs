/*
 * Lists every product of the FEP model in a recycler view and lets the user assign, edit, replace
 * or delete each one. OnCreateView builds the adapter from a snapshot of the model's products
 * before the subclass wires up its recycler view. The adapter's click and menu events then route
 * back into this fragment by position. Edit and replace open other activities with
 * StartActivityForResult, and the product being acted on is held in _currentProduct. For replace,
 * its position is also saved in the instance state so the result can still be applied after the
 * fragment is recreated. Model changes run inside a CommandMgr transaction and are re-estimated,
 * and the EstimateResultChanged handler reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;
using Gartatec.Production;
using GartatecFep = Gartatec.Fep;

namespace Gartatec.Fep.App.Phone.Assignment
{
    public abstract class BaseByProductFragment : BaseProductsFragment
    {
        private const int EDIT_PRODUCT_REQUEST = 100;
        private const int REPLACE_PRODUCT_REQUEST = 101;

        /// <summary>
        /// Product the open edit or replace activity acts on. It lives only in memory, so after
        /// recreation it is null and OnActivityResult rebuilds it from _currentProductPosition.
        /// </summary>
        private IProduct _currentProduct;
        private const string CURRENT_PRODUCT_POSITION_KEY = "current_product_position";
        /// <summary>
        /// Adapter position of the product being replaced, -1 when none. It is persisted across
        /// recreation through OnSaveInstanceState.
        /// </summary>
        private int _currentProductPosition = -1;

        /// <summary>
        /// Handed to the adapter only when the adapter is built, so it must be set before
        /// OnCreateView runs for the adapter to receive it.
        /// </summary>
        protected ToolManager _toolManager;
        protected ProductsRecyclerViewAdapter _adapter;

        protected abstract int GetLayoutId();
        protected abstract void InitRecyclerView(View view);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The adapter is created before InitRecyclerView so the subclass can attach an already
            // filled adapter to its view.
            var root = inflater.Inflate(GetLayoutId(), container, false);

            InitAdapter();
            InitRecyclerView(root);

            return root;
        }

        /// <summary>
        /// Replaces the adapter data with a fresh copy of the model's products and redraws every
        /// row. It does nothing before OnCreateView has built the adapter.
        /// </summary>
        public override void RefreshData()
        {
            if (_adapter != null)
            {
                _adapter.Data = LoadData();
                _adapter.NotifyDataSetChanged();
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (savedInstanceState != null)
            {
                // Restores only the position; the product itself is looked up again once the
                // replace result arrives.
                _currentProductPosition = savedInstanceState.GetInt(CURRENT_PRODUCT_POSITION_KEY, -1);
            }

            // Subscribed here and removed in OnDestroy, so the list follows re-estimations for the
            // fragment's whole life.
            _fepModel.EstimateResultChanged += OnEstimateResultChanged;
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutInt(CURRENT_PRODUCT_POSITION_KEY, _currentProductPosition);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            _adapter.ToolManager = null;
            _fepModel.EstimateResultChanged -= OnEstimateResultChanged;
        }

        private void OnEstimateResultChanged(object sender, EstimateResultChangedEventArgs e)
        {
            RefreshData();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed activities leave the model and the list untouched.
            if ((int)Result.Ok != resultCode)
                return;

            switch (requestCode)
            {
                case EDIT_PRODUCT_REQUEST:
                    RefreshData();
                    break;
                case REPLACE_PRODUCT_REQUEST:
                    // After recreation _currentProduct is null. The saved position is
                    // bounds-checked against the current adapter before it is used to fetch the
                    // product again.
                    if (_currentProduct == null && _adapter != null && _currentProductPosition >= 0 && _currentProductPosition < _adapter.ItemCount)
                    {
                        _currentProduct = _adapter.GetItem(_currentProductPosition);
                    }
                    if (_currentProduct != null)
                    {
                        // The chosen replacement is read out of the result intent by
                        // BaseReplaceProductFragment.GetProduct.
                        DoReplaceProduct(_currentProduct, BaseReplaceProductFragment.GetProduct(data));
                    }
                    break;
            }
        }

        private void InitAdapter()
        {
            _adapter = new ProductsRecyclerViewAdapter()
            {
                ToolManager = _toolManager,
            };
            // Decides per row whether its item menu is offered.
            _adapter.MenuEnableFunc = IsMenuEnable;
            _adapter.ItemClicked += (s, e) => ItemClicked(s as View, e.Position);
            _adapter.ItemMenuClicked += (s, e) => ShowItemMenu(s as View, e.Position);
            _adapter.Data = LoadData();
        }

        private void ItemClicked(View view, int position)
        {
            var product = _adapter.GetItem(position);
            ShowAssignProductDialog(product);
        }

        protected virtual bool IsMenuEnable(int position)
        {
            var product = _adapter.GetItem(position);
            // Add-ons that are children of another product get no item menu.
            return !_fepModel.IsChildAddon(product);
        }

        private List<IProduct> LoadData()
        {
            // ToList takes a snapshot, so model changes only reach the list through RefreshData.
            return _fepModel.Products.ToList();
        }

        private void ShowItemMenu(View view, int position)
        {
            var popupMenu = new PopupMenu(Activity, view);
            popupMenu.Inflate(Resource.Menu.product_menu);

            var product = _adapter.GetItem(position);
            var isAssignedDirectly = _fepModel.IsProductAssignedDirectly(product);
            var isAssignedDependent = _fepModel.IsProductAssignedDependent(product);
            var estimateResult = _modelContext.GetEstimateArea().GetEstimateResult(product);

            // A product assigned only as a dependant can be neither replaced nor deleted from
            // here. For example, dependent=true and direct=false leaves only the edit entry.
            if (isAssignedDependent && !isAssignedDirectly)
            {
                popupMenu.Menu.RemoveItem(Resource.Id.replace);
                popupMenu.Menu.RemoveItem(Resource.Id.delete);
            }

            // Without an estimate result for the product, replace is not offered even when the
            // product is directly assigned.
            if (estimateResult == null)
                popupMenu.Menu.RemoveItem(Resource.Id.replace);

            // The handler captures the position rather than the product, so each action reads the
            // adapter again at click time.
            popupMenu.MenuItemClick += (s, e) =>
            {
                switch (e.Item.ItemId)
                {
                    case Resource.Id.edit:
                        EditProduct(position);
                        break;
                    case Resource.Id.replace:
                        ReplaceProduct(position);
                        break;
                    case Resource.Id.delete:
                        ConfirmToDeleteProduct(position);
                        break;
                }
            };

            popupMenu.Show();
        }

        private bool IsProductAssignedDirectlyAndDependent(int position)
        {
            var product = _adapter.GetItem(position);
            return _fepModel.IsProductAssignedDirectlyAndDependent(product);
        }

        protected virtual void DeleteProduct(int position)
        {
            var product = _adapter.GetItem(position);

            // Deletion runs in a command transaction that is committed before the using block
            // disposes it.
            using (var trans = _fepModel.CommandMgr.Start())
            {
                _fepModel.DeleteShapeProduct(product);
                _fepModel.CommandMgr.Commit();
            }

            // Any exception from re-estimation is discarded, so the list is still refreshed
            // afterwards.
            try
            {
                _fepModel.ReEstimate(true);
            }
            catch { }

            RefreshData();
        }

        private void EditProduct(int position)
        {
            // Add-ons and ordinary products open different edit activities. Both answer with
            // EDIT_PRODUCT_REQUEST, which only triggers a refresh.
            _currentProduct = _adapter.GetItem(position);
            var intent = _currentProduct.IsAddon
                ? EditAssignedAddOnProductActivity.CreateIntent(Activity, ProjectId, _currentProduct)
                : EditAssignedProductActivity.CreateIntent(Activity, ProjectId, _currentProduct);
            StartActivityForResult(intent, EDIT_PRODUCT_REQUEST);
        }

        private void ReplaceProduct(int position)
        {
            _currentProduct = _adapter.GetItem(position);
            _currentProductPosition = position;
            var intent = ReplaceProductActivity.CreateIntent(Activity, _currentProduct, ProjectId);
            StartActivityForResult(intent, REPLACE_PRODUCT_REQUEST);
        }

        private void DoReplaceProduct(IProduct product, IProduct replaceProduct)
        {
            // The picked replacement is resolved against the current product database before the
            // model is changed.
            var pool = GartatecFep.AppContext.Default.ProductDatabaseManager.CurrentProductDatabase;
            var replacableProduct = _fepModel.GetProductForAssignment(replaceProduct, pool);
            // When no assignable product is found, a tile replacement shows a message with its
            // FepID and any other type returns silently. In both cases the model stays unchanged.
            if (replacableProduct == null)
            {
                if (replaceProduct is ITileProduct tile)
                {
                    var dialog = MessageDialogFragment.Create(this, GetString(Resource.String.M2_MSG_TILE_PRODUCT_REPLACE_TITLE), GetString(Resource.String.M2_MSG_TILE_PRODUCT_REPLACE, tile.FepID), (dlg) => dlg.Dismiss(),
                    false);
                    dialog.Show(ChildFragmentManager, string.Empty);
                }
                return;
            }

            using (var trans = _fepModel.CommandMgr.Start())
            {
                _fepModel.ReplaceShapeProduct(product, replacableProduct, pool);
                _fepModel.CommandMgr.Commit();
            }

            // Re-estimation failures are swallowed, and the committed replacement stays in place.
            try
            {
                _fepModel.ReEstimate(true);
            }
            catch { }
        }

        private void ConfirmToDeleteProduct(int position)
        {
            // Products that are both direct and dependent get a distinct warning text. OK deletes
            // the product and Cancel does nothing.
            var resId = IsProductAssignedDirectlyAndDependent(position) ? Resource.String.M2_DEPENDANT_MSG_CONFIRM_TO_DELETE : Resource.String.M2_MSG_CONFIRM_TO_DELETE;
            new AlertDialog.Builder(Activity)
                .SetTitle(Resource.String.M2_MSG_CONFIRM_TO_DELETE_TITLE)
                .SetMessage(resId)
                .SetPositiveButton(Resource.String.M2_DLG_BTN_OK, (a, b) => DeleteProduct(position))
                .SetNegativeButton(Resource.String.M2_DLG_BTN_CANCEL, (a, b) => { })
                .Show();
        }
    }
}
