/*
 * Base fragment that lists the products assigned to one shape and lets the user add or delete
 * them. Subclasses set _fepModel and _shape before OnCreate. OnCreate then runs InitParameter and
 * builds the adapter from LoadData, which also refills Assignments. Adding goes through
 * SelectProduct, a picker activity and OnActivityResult into AssignProduct. Deleting goes through
 * the row menu and a confirm dialog into DeleteProduct. Both paths end in RefreshData.
 */
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products.Widges;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Revertible;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Fep.App
{
    public abstract class AssignShapeFragment : StackFragment
    {
        /// <summary>
        /// Rebuilt on every LoadData call and filled by ShapeHelper.GetShapeAssignProduct. The menu
        /// and delete checks read it.
        /// </summary>
        protected List<IAssignment> Assignments = new List<IAssignment>();

        protected IFepModel _fepModel;
        protected IShape   _shape;
        protected ProductsRecyclerViewAdapter _adapter;

        RecyclerView _recyclerView;
        RecyclerView.ItemDecoration _itemDecoration;

        /// <summary>
        /// Request codes passed to StartActivityForResult. This class acts only on
        /// SELECT_PRODUCT_REQUEST_CODE.
        /// </summary>
        protected const int SELECT_PRODUCT_REQUEST_CODE = 0;
        protected const int SELECT_FLOOR_PRODUCT_REQUEST_CODE = 1;
        protected const int SELECT_WALL_PRODUCT_REQUEST_CODE = 2;
        protected const int SELECT_WALL_BASE_REQUEST_CODE = 3;

        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            HidePreviousMenus = true;

            // InitParameter runs before InitAdapter because LoadData reads _shape when the
            // adapter's data is first set.
            InitParameter();
            InitAdapter();
        }

        protected virtual void InitParameter()
        { }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_assign_shape, null);
            InitView(view);
            return view;
        }

        protected abstract void SelectProduct();

        public override void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled or failed pick changes nothing.
            if (resultCode != (int)Android.App.Result.Ok)
            {
                return;
            }

            if(requestCode == SELECT_PRODUCT_REQUEST_CODE)
            {
                // The chosen product is resolved against the current product database from the
                // result intent.
                IProduct product = PickProductActivity.GetProductFromData(_fepModel.CurrentProductDatabase, data);
                AssignProduct(product);
            }
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Undoes the AddItemDecoration made in InitView.
            _recyclerView.RemoveItemDecoration(_itemDecoration);
        }

        void InitAdapter()
        {
            _adapter = new ProductsRecyclerViewAdapter
            {
                MenuEnableFunc = IsMenuEnable
            };
            // Adapter events are forwarded to virtual handlers, so subclasses can change what a
            // click does.
            _adapter.ItemClicked += (s, e) => OnItemClickListener(s as Android.Views.View, e);
            _adapter.ItemMenuClicked += (s, e) => OnItemMenuClickListener(s as Android.Views.View, e);
            _adapter.Data = LoadData();
        }

        /// <summary>
        /// An add-on product's menu is enabled only when some assignment contains it directly. For
        /// example, an add-on that appears only through another product gets false, so it cannot be
        /// deleted on its own.
        /// </summary>
        protected virtual bool IsMenuEnable(int position)
        {
            var product = _adapter.GetItem(position);
            GetShape();
            if (product.IsAddon && !Assignments.Any(a => a.ContainsDirectly(product)))
            {
                return false;
            }
            return true;
        }

        protected virtual RecyclerView.ItemDecoration CreateItemDecoration()
        {
            return new AndroidX.RecyclerView.Widget.DividerItemDecoration(Activity, AndroidX.RecyclerView.Widget.RecyclerView.Vertical);
        }

        void InitView(View view)
        {
            // InitView calls this for each new view, so each view gets its own decoration.
            _itemDecoration = CreateItemDecoration();
            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            _recyclerView.AddItemDecoration(_itemDecoration);
            _recyclerView.SetAdapter(_adapter);

            var button = view.FindViewById<AddActionButton>(Resource.Id.add_action_button);
            button.Click += (a, b) => AddActionButtonClicked(button);
        }

        protected virtual void AddActionButtonClicked(AddActionButton aab)
        {
            // With no product database yet, a dialog is shown instead of the picker. Dismissing it
            // closes the whole activity.
            if (_fepModel.CurrentProductDatabase == null)
            {
                var dialog = MessageDialogFragment.Create(this, GetString(Resource.String.message_dialog_title),
                    GetString(Resource.String.product_syncing), (d) =>
                    {
                        d.Dismiss();
                        Activity.Finish();
                    });
                dialog.Show(ChildFragmentManager, string.Empty);
                return;
            }
            SelectProduct();
        }

        /// <summary>
        /// The default handling applies to doors only. For any other shape it does nothing.
        /// </summary>
        protected virtual void AssignProduct(IProduct product)
        {
            if (!(_shape is IFepDoor door))
            {
                return;
            }

            // A product that conflicts with the project is refused with a warning naming its
            // FepID. The model is not touched.
            if (_fepModel.IsConflictWithProject(product))
            {
                var message = GetString(Resource.String.product_conflict_warning, product.FepID);
                var dialog = MessageDialogFragment.Create(this, null, message);
                dialog.Show(ChildFragmentManager, string.Empty);
                return;
            }

            var fepModel = door.Model as IFepModel;
            var albumProduct = fepModel.GetProductForAssignment(product, fepModel.CurrentProductDatabase);
            // The linear assignment is changed inside a command. It is committed only if the
            // assignment exists, can take the product, does not already contain it and Assign
            // succeeds. In every other case the command is cancelled and the list is not
            // refreshed.
            using (door.Model.CommandMgr.Start("", false, "AssignProduct"))
            {
                var assignment = (door as IPlanShape).GetAssignment(AssignType.Linear);
                if (assignment != null && assignment.CanAssign(albumProduct) && !assignment.Contains(albumProduct)
                    && assignment.Assign(albumProduct, false))
                {
                    door.Model.CommandMgr.Commit(false);
                    RefreshData();
                    return;
                }
                door.Model.CommandMgr.Cancel();
            }
        }

        protected void RefreshData()
        {
            // The adapter gets a new list. NotifyDataSetChanged then redraws every row.
            _adapter.Data = LoadData();
            _adapter.NotifyDataSetChanged();
        }

        protected virtual List<IProduct> LoadData()
        {
            // A fresh list keeps assignments from the previous load out of the menu and delete
            // checks.
            Assignments = new List<IAssignment>();
            if (_shape!=null)
            {
                return ShapeHelper.GetShapeAssignProduct(_shape, Assignments);
            }
            // With no shape the list is empty and Assignments stays empty.
            return new List<IProduct>();
        }

        protected virtual void OnItemClickListener(View view, ItemClickEventArgs e)
        {
        }

        protected virtual void OnItemMenuClickListener(View view, ItemClickEventArgs e)
        {
            ShowItemMenu(view, e.Position);
        }

        void ShowItemMenu(Android.Views.View view, int position)
        {
            PopupMenu popupMenu = new PopupMenu(Activity, view);
            popupMenu.Inflate(Resource.Menu.assign_shape_menu);
            // The position is captured when the menu opens, so deletion acts on the row that was
            // tapped.
            popupMenu.MenuItemClick += (s, e) =>
            {
                // Only the delete item of the menu is handled.
                if (Resource.Id.action_delete == e.Item.ItemId)
                {
                    ConfirmToDeleteProduct(position);
                }
            };
            popupMenu.Show();
        }

        protected virtual void DeleteProduct(int position)
        {
            // Removes the product from the shape and reloads the list. This path has no command
            // transaction.
            var shape = GetShape();
            var product = _adapter.GetItem(position);
            ShapeHelper.RemoveProduct(shape, product);
            RefreshData();
        }

        protected void StartPickProductActivityForResult(Type type, int requestCode)
        {
            var intent = PickProductActivity.CreateIntent(Context, type, _fepModel.CurrentProductDatabase);
            StartActivityForResult(intent, requestCode);
        }

        protected virtual bool IsProductAssignedDirectlyAndDependent(int position)
        {
            // Decides which confirm message is shown before a delete.
            return _adapter.GetItem(position).ContainsDirectAndIndirectAssign(Assignments);
        }

        void ConfirmToDeleteProduct(int position)
        {
            // A product with dependent assignments gets the add-on warning. Any other product gets
            // the plain confirm text.
            int tip = IsProductAssignedDirectlyAndDependent(position) ? Resource.String.msg_delete_addon_product : Resource.String.confirm_to_delete_product;
            new Android.App.AlertDialog.Builder(Activity)
                .SetTitle(Resource.String.confirm_to_delete_title)
                .SetMessage(tip)
                .SetPositiveButton(Resource.String.yes, (a, b) =>
                {
                    DeleteProduct(position);
                })
                .SetNegativeButton(Resource.String.no, (a, b) => { })
                .Show();
        }

        IShape GetShape()
        {
            return _shape;
        }
    }
}
