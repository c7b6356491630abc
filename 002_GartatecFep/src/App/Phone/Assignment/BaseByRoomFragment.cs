/*
 * Lists product assignments grouped by the shape that carries them, so a product can appear under
 * several shapes. LoadData walks each layer's rooms, top elevations, stairs and polylines and
 * builds a ByRoomItem for each assigned product. It keeps those items in _productItems, whose
 * indexes match adapter positions. Menu state, detail text, group labels and the replace and
 * delete actions all look up their row there. Changes go through the owning shape's model inside a
 * CommandMgr transaction. Edit and replace open activities for result, and the replace position
 * survives fragment recreation through the saved instance state.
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
using Gartatec.Droid.Widget;
using static Gartatec.Droid.Widget.LabelDecoration;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Production;
using GartatecFep = Gartatec.Fep;

namespace Gartatec.Fep.App.Phone.Assignment
{
    public abstract class BaseByRoomFragment : BaseProductsFragment, IDecorationCallback
    {
        protected ByRoomAdapter _adapter;
        /// <summary>
        /// Row model parallel to the adapter data: index i here describes the product at adapter
        /// position i. The whole list is replaced on every LoadData.
        /// </summary>
        protected List<ByRoomItem> _productItems;

        private const int EDIT_PRODUCT_REQUEST = 100;
        private const int REPLACE_PRODUCT_REQUEST = 101;

        /// <summary>
        /// Held in memory only. After recreation it is rebuilt from _currentProductPosition when
        /// the replace result arrives.
        /// </summary>
        private ByRoomItem _currentProductItem;
        private const string CURRENT_PRODUCT_POSITION_KEY = "current_product_position";
        /// <summary>
        /// Position of the row being replaced, -1 when none, saved in OnSaveInstanceState.
        /// </summary>
        private int _currentProductPosition = -1;

        protected abstract int GetLayoutId();
        protected abstract void InitRecyclerView(View view);

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var root = inflater.Inflate(GetLayoutId(), container, false);

            InitAdapter();
            InitRecyclerView(root);

            return root;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (savedInstanceState != null)
            {
                _currentProductPosition = savedInstanceState.GetInt(CURRENT_PRODUCT_POSITION_KEY, -1);
            }

            // Kept until OnDestroy, so every re-estimation reloads the grouped list.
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

            _fepModel.EstimateResultChanged -= OnEstimateResultChanged;
        }

        private void OnEstimateResultChanged(object sender, EstimateResultChangedEventArgs e)
        {
            RefreshData();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Cancelled or failed activities change nothing.
            if ((int)Result.Ok != resultCode)
                return;

            switch (requestCode)
            {
                case EDIT_PRODUCT_REQUEST:
                    RefreshData();
                    break;
                case REPLACE_PRODUCT_REQUEST:
                    // The saved position must lie within the current _productItems before it is
                    // used to pick the row again.
                    if (_currentProductItem == null && _productItems != null && _currentProductPosition >= 0 && _currentProductPosition < _productItems.Count)
                    {
                        _currentProductItem = _productItems[_currentProductPosition];
                    }
                    if (_currentProductItem != null)
                    {
                        DoReplaceProduct(_currentProductItem, BaseReplaceProductFragment.GetProduct(data));
                    }
                    break;
            }
        }

        private void InitAdapter()
        {
            _adapter = new ByRoomAdapter()
            {
                ProductDetailFunc = GetProductDetailText
            };
            _adapter.MenuEnableFunc = IsMenuEnable;
            _adapter.ItemClicked += (s, e) => OnItemClickListener(s as View, e);
            _adapter.ItemMenuClicked += (s, e) => OnItemMenuClickListener(s as View, e);

            // LoadData also rebuilds _productItems, so the adapter data and the row items are
            // always produced together.
            _adapter.Data = LoadData();
        }

        private List<IProduct> LoadData()
        {
            // Shapes are collected layer by layer in the order rooms, top elevations, stairs and
            // polylines. This fixes the row order, so each shape's rows sit next to each other for
            // the group labels.
            var shapes = new List<ILabelShape>();
            foreach (var layer in _modelContext.FepModel.Layers)
            {
                shapes.AddRange(layer.Rooms);
                shapes.AddRange(layer.TopElevations);
                shapes.AddRange(layer.Stairs);
                shapes.AddRange(layer.PolyLines);
            }

            _productItems = new List<ByRoomItem>();
            foreach (var shape in shapes)
            {
                var assignments = new List<IAssignment>();
                // Each shape gets its own fresh assignment list. That same list is kept in every
                // ByRoomItem of the shape for later usage totals.
                shape.GetShapeAssignment(assignments);

                var assignedProducts = new List<IProduct>();
                FepShape.GetAssignedProducts(assignments, assignedProducts, AssignedProductsType.AssignmentList);

                // One row per assigned product, each carrying its shape and the shape's
                // assignments. A shape with no assigned products adds no rows.
                var directProducts = assignedProducts.Select(p => new ByRoomItem(p, shape, assignments)).ToList();
                _productItems.AddRange(directProducts);
            }

            // The adapter receives only the products; everything else about a row is looked up in
            // _productItems by position.
            return _productItems.Select(p => p.Product).ToList();
        }

        public override void RefreshData()
        {
            base.RefreshData();

            // Before OnCreateView has created the adapter, only the base refresh runs.
            if (_adapter != null)
            {
                _adapter.Data = LoadData();
                _adapter.NotifyDataSetChanged();
            }
        }

        private string GetProductDetailText(int position)
        {
            var item = _productItems[position];
            // Usage is totalled over the shape's assignments for this product. With no usage the
            // row shows an empty detail; otherwise UsageToUnitString formats the value in the
            // product's unit.
            var usage = FepShape.GetTotalUsage(item.Assignments, item.Product);
            if (usage == null)
            {
                return string.Empty;
            }

            return ProductBase.UsageToUnitString(usage.Value, item.Product, false, false);
        }

        private bool IsMenuEnable(int position)
        {
            var item = _productItems[position];
            var product = item.Product;
            var shape = item.Shape;

            var isAssignedDirectly = shape.IsProductAssignedDirectly(product);
            var isAssignedDependent = shape.IsProductAssignedDependent(product);

            // Rows assigned only as dependants get no menu, while a product assigned both ways, or
            // not dependent at all, keeps it. For example, dependent=true and direct=false gives
            // false.
            return isAssignedDependent ? isAssignedDirectly : true;
        }

        private void OnItemMenuClickListener(View view, ItemClickEventArgs e)
        {
            var popupMenu = new PopupMenu(Activity, view);
            popupMenu.Inflate(Resource.Menu.product_menu);
            var pos = e.Position;
            // Edit is removed, so this menu offers only replace and delete.
            popupMenu.Menu.RemoveItem(Resource.Id.edit);

            popupMenu.MenuItemClick += (s, ee) =>
            {
                switch (ee.Item.ItemId)
                {
                    case Resource.Id.edit:
                        EditProduct(pos);
                        break;
                    case Resource.Id.replace:
                        ReplaceProduct(pos);
                        break;
                    case Resource.Id.delete:
                        ConfirmToDeleteProduct(pos);
                        break;
                }
            };

            popupMenu.Show();
        }

        private void ConfirmToDeleteProduct(int position)
        {
            // The confirmation text depends on the row's shape: a product assigned there both
            // directly and dependently gets the dependant warning.
            var resId = IsProductAssignedDirectlyAndDependent(position) ? Resource.String.M2_DEPENDANT_MSG_CONFIRM_TO_DELETE : Resource.String.M2_MSG_CONFIRM_TO_DELETE;
            new AlertDialog.Builder(Activity)
                .SetTitle(Resource.String.M2_MSG_CONFIRM_TO_DELETE_TITLE)
                .SetMessage(resId)
                .SetPositiveButton(Resource.String.M2_DLG_BTN_OK, (a, b) => DeleteProduct(position))
                .SetNegativeButton(Resource.String.M2_DLG_BTN_CANCEL, (a, b) => { })
                .Show();
        }

        private bool IsProductAssignedDirectlyAndDependent(int position)
        {
            var item = _productItems[position];
            var shape = item.Shape;
            var product = item.Product;
            return shape.IsProductAssignedDirectlyAndDependent(product);
        }

        protected virtual void DeleteProduct(int position)
        {
            var item = _productItems[position];
            var shape = item.Shape;
            var product = item.Product;

            // Deletion touches only this row's shape and runs in a committed transaction on that
            // shape's model.
            using (var trans = shape.Model.CommandMgr.Start())
            {
                shape.DeleteShapeProduct(product);
                shape.Model.CommandMgr.Commit();
            }
        }

        private void EditProduct(int position)
        {
            // Stored as the current item; the edit result only refreshes the list.
            _currentProductItem = _productItems[position];
            var product = _currentProductItem.Product;

            Intent intent;
            if (product.IsAddon)
            {
                intent = EditAssignedAddOnProductActivity.CreateIntent(Activity, ProjectId, product);
                StartActivityForResult(intent, EDIT_PRODUCT_REQUEST);
                return;
            }

            intent = EditAssignedProductActivity.CreateIntent(Activity, ProjectId, product);
            StartActivityForResult(intent, EDIT_PRODUCT_REQUEST);
        }

        private void ReplaceProduct(int position)
        {
            _currentProductItem = _productItems[position];
            // The position is stored so the replace can still find its row after the fragment is
            // recreated.
            _currentProductPosition = position;
            var product = _currentProductItem.Product;

            var intent = ReplaceProductActivity.CreateIntent(Activity, product, ProjectId);
            StartActivityForResult(intent, REPLACE_PRODUCT_REQUEST);
        }

        private void DoReplaceProduct(ByRoomItem productItem, IProduct replaceProduct)
        {
            var shape = productItem.Shape;
            var product = productItem.Product;

            // The shape's own model supplies the command manager. The replacement is applied as
            // picked, against the current product database, in one committed transaction.
            var fepModel = shape.Model as IFepModel;
            using (var trans = fepModel.CommandMgr.Start())
            {
                shape.ReplaceShapeProduct(product, replaceProduct, GartatecFep.AppContext.Default.ProductDatabaseManager.CurrentProductDatabase);
                fepModel.CommandMgr.Commit();
            }
        }

        private void OnItemClickListener(View view, ItemClickEventArgs e)
        {
            var product = _adapter.GetItem(e.Position);
            ShowAssignProductDialog(product);
        }

        /// <summary>
        /// Supplies the heading text for a row. Out-of-range positions get an empty label, and
        /// consecutive rows of the same shape share that shape's label.
        /// </summary>
        public string GetGroupLabel(int position)
        {
            if(position < 0 || position >= _productItems.Count)
            {
                return string.Empty;
            }

            var productItem = _productItems[position];
            return productItem.Shape.Label;
        }
    }
}
