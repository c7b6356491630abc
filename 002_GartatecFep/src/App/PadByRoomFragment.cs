/*
 * Pad-layout version of the by-room assignment list. Its rows sit in a DragRecyclerView decorated
 * with group labels from LabelDecoration, with this fragment as the label callback. Dragging a row
 * passes its product as drag data and draws a half-transparent square in the product's display
 * colour. A deletion runs the base removal, then RefreshData, then DeleteProductAction.
 */
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Phone.Assignment;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Graphics;
using Gartatec.Fep.Views;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Utilities;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using System;

namespace Gartatec.Fep.App
{
    public class PadByRoomFragment : BaseByRoomFragment
    {
        /// <summary>
        /// Half the side of the drag shadow square in pixels, derived from 30 dp in OnCreate; 0
        /// before then.
        /// </summary>
        int _productShadowSize;

        public Action DeleteProductAction { get; set; }

        public static PadByRoomFragment NewInstance(string projectId)
        {
            return new PadByRoomFragment()
            {
                Arguments = CreateArguments(projectId)
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _productShadowSize = DeviceUtil.Dip2Px(Activity, 30);
        }

        protected override int GetLayoutId()
        {
            return Resource.Layout.pad_product_assignment_products_fragment;
        }

        protected override void DeleteProduct(int position)
        {
            base.DeleteProduct(position);
            // RefreshData runs before DeleteProductAction, so any handler runs after the refresh.
            RefreshData();

            DeleteProductAction?.Invoke();
        }

        protected override void InitRecyclerView(View view)
        {
            // This fragment is passed as the decoration's callback, so group labels replace the
            // plain dividers of the by-product list.
            var decoration = new LabelDecoration(Activity, this);
            var recyclerView = view.FindViewById<DragRecyclerView>(Resource.Id.productsRecyclerView);
            recyclerView.AddItemDecoration(decoration);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerView.SetAdapter(_adapter);
            // The drag data and the shadow both resolve the product from the adapter position.
            recyclerView.DragDataFunc = GetProductByPosition;
            recyclerView.DrawDragShadowAction = DrawDragShadow;
        }

        void DrawDragShadow(Android.Graphics.Canvas canvas, Android.Graphics.PointF point, int position)
        {
            var product = GetProductByPosition(position);
            // Nothing is drawn when the position has no product.
            if (product == null)
                return;

            // Resets the shared Paint to the default fill, then applies the product colour at
            // alpha 128 of 255.
            DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
            Paint.Color = product.DisplayColor.ToColor();
            Paint.Alpha = 128;
            // A square twice _productShadowSize wide, centred on the drag point.
            canvas.DrawRect(point.X - _productShadowSize, point.Y - _productShadowSize, point.X + _productShadowSize, point.Y + _productShadowSize, Paint);
        }

        IProduct GetProductByPosition(int position)
        {
            return _adapter.GetItem(position);
        }
    }
}
