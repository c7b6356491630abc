/*
 * Shows the favourites of the shared FavoriteProductManager as a draggable vertical product list.
 * OnCreate subscribes to the manager's Loaded, Added and Deleted events and builds the adapter.
 * OnCreateView then creates the DragRecyclerView around that adapter, so OnCreate must run first.
 * Each favourite is turned into a product of the current product database by matching FepID, and
 * favourites with no match are skipped. Loads and deletions rebuild the whole list, while an
 * addition inserts one product. The item popup menu removes a favourite through the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using AndroidX.AppCompat.Widget;
using Gartatec.Droid.Utils;
using static Gartatec.Droid.Widget.LabelDecoration;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Views;
using Gartatec.Production;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Products.Widges;
using Android.OS;
using Android.Views;

namespace Gartatec.Fep.App
{
    public class PadFavoriteProductsFragment : BaseProductsFragment, IDecorationCallback
    {
        private DragRecyclerView _recyclerView;
        private ProductsRecyclerViewAdapter _adapter;
        private FavoriteProductManager _faviriteProductManager;
        private DividerItemDecoration _labelDecoration;
        /// <summary>
        /// Half the side of the square drag shadow, in pixels, converted from 30 dp in OnCreate;
        /// the square drawn around the touch point is twice this wide.
        /// </summary>
        private int _productShadowSize;

        public static PadFavoriteProductsFragment NewInstance(string projectId)
        {
            return new PadFavoriteProductsFragment { Arguments = CreateArguments(projectId) };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this._productShadowSize = Gartatec.Droid.Utils.DeviceUtil.Dip2Px((Context)this.Activity, 30f);
            this.InitFavoriteProducts();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // The manager comes from the app-wide AppContext.Default and can outlive this
            // fragment, so these handlers are detached here; otherwise its events would keep
            // refreshing a destroyed fragment's adapter.
            this._faviriteProductManager.Loaded -= new EventHandler<EventArgs>(this.FaviritePMLoaded);
            this._faviriteProductManager.Added -= new EventHandler<FavoriteProductEventArgs>(this.FaviritePMAdded);
            this._faviriteProductManager.Deleted -= new EventHandler<FavoriteIndexEventArgs>(this.FaviritePMDeleted);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return (View)this.InitView();
        }

        private DragRecyclerView InitView()
        {
            this._labelDecoration = new DividerItemDecoration(Activity, DividerItemDecoration.Vertical);
            _recyclerView = new DragRecyclerView((Context)this.Activity);
            this._recyclerView.AddItemDecoration(_labelDecoration);
            this._recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            // The recycler view calls these back with an adapter position to get the drag payload,
            // to ask whether a drag may start, and to draw the drag shadow.
            this._recyclerView.DragDataFunc = new Func<int, object>(this.GetProductByPosition);
            this._recyclerView.CanPerformDragFunc = new Func<int, bool>(this.CanPerFormDrag);
            this._recyclerView.DrawDragShadowAction = new Action<Canvas, PointF, int>(this.DrawDragShadow);
            // _adapter already exists here because OnCreate created it in InitFavoriteProducts
            // before the view is built.
            this._recyclerView.SetAdapter((RecyclerView.Adapter)this._adapter);
            return this._recyclerView;
        }

        private void InitFavoriteProducts()
        {
            this._faviriteProductManager = Gartatec.Fep.AppContext.Default.FavoriteProductManager;
            this._faviriteProductManager.Loaded += new EventHandler<EventArgs>(this.FaviritePMLoaded);
            this._faviriteProductManager.Added += new EventHandler<FavoriteProductEventArgs>(this.FaviritePMAdded);
            this._faviriteProductManager.Deleted += new EventHandler<FavoriteIndexEventArgs>(this.FaviritePMDeleted);
            this._adapter = new ProductsRecyclerViewAdapter
            {
                MenuEnableFunc = (i => true)
            };
            this._adapter.ItemMenuClicked += (s, e) =>
            {
                ProductInfoClicked(e.Position, e.View);
            };
            // The first fill comes straight from the manager's current favourites; later changes
            // arrive through the three event handlers.
            this._adapter.Data = this.LoadData();
        }

        private void FaviritePMLoaded(object s, EventArgs e)
        {
            this.RefreshData();
        }

        private void FaviritePMAdded(object sender, FavoriteProductEventArgs e)
        {
            // May be null when the product is absent from the current database; such a favourite
            // is not listed, as in LoadData.
            IProduct product = this.GetProductFromId(e.FavoriteProductInfo.ProductId);
            if (product == null)
            {
                return;
            }
            this._adapter.InsertData(product);
        }

        private void FaviritePMDeleted(object sender, FavoriteIndexEventArgs e)
        {
            // The manager's index need not match the adapter position, since LoadData skips
            // unresolved favourites, so the list is rebuilt instead.
            this.RefreshData();
        }

        protected void ProductInfoClicked(int position, View view)
        {
            // The product is captured when the menu opens, so the delete action applies to it even
            // if the list changes before the click.
            IProduct product = _adapter.GetItem(position);

            PopupMenu popupMenu = new PopupMenu(Activity, view);
            popupMenu.Inflate(Resource.Menu.product_favorite_popup_menu);

            popupMenu.MenuItemClick += (s, e) =>
            {
                if (e.Item.ItemId == Resource.Id.del)
                {
                    DeleteFavoriteProduct(product);
                }
            };
            popupMenu.Show();

        }

        public List<IProduct> LoadData()
        {
            // Keeps the manager's order and drops favourites whose id matches no product in the
            // current database.
            var products = this._faviriteProductManager.FavoriteProducts.Select(fp =>
            {
                return GetProductFromId(fp.ProductId);
            }).Where(p => p != null).ToList();

            return products;
        }

        private IProduct GetProductFromId(string id)
        {
            // Linear search returning the first product with this FepID, or null when none
            // matches.
            return Gartatec.Fep.AppContext.Default.ProductDatabaseManager.CurrentProductDatabase.Products
                .FirstOrDefault(p => p.FepID == id);
        }

        private void DeleteFavoriteProduct(IProduct product)
        {
            // Finds the favourite entry by comparing its ProductId with the product's FepID, the
            // reverse of the lookup in GetProductFromId.
            var info = this._faviriteProductManager.FavoriteProducts.FirstOrDefault(p => p.ProductId == product.FepID);
            this._faviriteProductManager.Remove(info);
        }

        private void DrawDragShadow(Canvas canvas, PointF point, int position)
        {
            var product = GetProductByPosition(position);
            if (product == null)
            {
                return;
            }

            // The inherited Paint is shared, so it is reset to the default fill before its colour
            // and alpha are overridden.
            DrawerManager.DrawScheme.SetDefaultFillPaint(this.Paint);

            Paint.Color = product.DisplayColor.ToColor();
            // 128 of 255 makes the shadow about half transparent.
            Paint.Alpha = 128;

            // For example, a touch at (200, 300) with a shadow size of 60 draws the rectangle from
            // (140, 240) to (260, 360).
            canvas.DrawRect(
                point.X - _productShadowSize, point.Y - _productShadowSize,
               point.X + _productShadowSize, point.Y + _productShadowSize,
               Paint);
        }

        private bool CanPerFormDrag(int position)
        {
            // Every row can be dragged.
            return true;
        }

        private IProduct GetProductByPosition(int position)
        {
            return _adapter.GetItem(position);
        }

        public string GetGroupLabel(int position)
        {
            // Returns the same empty label for every position.
            return string.Empty;
        }

        public override void RefreshData()
        {
            // Replaces the data and notifies a full data set change, so positions from before the
            // refresh are no longer valid.
            this._adapter.Data = LoadData();
            this._adapter.NotifyDataSetChanged();
        }
    }
}
