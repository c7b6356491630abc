/*
 * Pad-layout version of the by-product assignment list, shown in a vertical DragRecyclerView with
 * divider lines. Dragging a row gives the product at that position as drag data. The drag shadow
 * is a half-transparent square in the product's display colour. After the base deletion,
 * DeleteProductAction lets the host react. The row menu is off for products the model reports as
 * child addons.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App.Phone.Assignment;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Graphics;
using Gartatec.Fep.Tools;
using Gartatec.Fep.Views;
using Gartatec.ValvoLio;
using Gartatec.Production;
using Gartatec.Utilities;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Gartatec.Fep.App
{
    public class PadByProductFragment : BaseByProductFragment
    {
        /// <summary>
        /// Half the side of the drag shadow square in pixels. It is set in OnCreate from 30 dp and
        /// stays 0 before then.
        /// </summary>
        int _productShadowSize;

        public Action DeleteProductAction { get; set; }

        public static PadByProductFragment NewInstance(string projectId, ToolManager toolManager)
        {
            // _toolManager is set on this instance through the initializer and is not placed in
            // Arguments.
            return new PadByProductFragment
            {
                Arguments = CreateArguments(projectId),
                _toolManager = toolManager,
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // If this gives 60 px, DrawDragShadow draws a square 120 px wide centred on the touch
            // point.
            _productShadowSize = DeviceUtil.Dip2Px(Activity, 30);
        }

        protected override void DeleteProduct(int position)
        {
            base.DeleteProduct(position);

            // Called after the base deletion, and only when a handler is assigned.
            DeleteProductAction?.Invoke();
        }

        protected override int GetLayoutId()
        {
            return Resource.Layout.pad_product_assignment_products_fragment;
        }

        protected override void InitRecyclerView(View view)
        {
            var recyclerView = view.FindViewById<DragRecyclerView>(Resource.Id.productsRecyclerView);
            var decorationItem = new DividerItemDecoration(Activity, LinearLayoutManager.Vertical);
            recyclerView.AddItemDecoration(decorationItem);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
            recyclerView.SetAdapter(_adapter);
            // Both the drag data and the shadow look up the product by adapter position.
            recyclerView.DragDataFunc = GetProductByPosition;
            recyclerView.DrawDragShadowAction = DrawDragShadow;
        }

        protected override bool IsMenuEnable(int position)
        {
            var product = _adapter.GetItem(position);
            // Child addons get no row menu.
            return !_fepModel.IsChildAddon(product);
        }

        void DrawDragShadow(Android.Graphics.Canvas canvas, Android.Graphics.PointF point, int position)
        {
            var product = GetProductByPosition(position);
            // A position without a product draws no shadow.
            if (product == null)
                return;

            // The shared Paint is reset to the default fill first. Then the colour and an alpha of
            // 128 out of 255, about half opacity, are applied.
            DrawerManager.DrawScheme.SetDefaultFillPaint(Paint);
            Paint.Color = product.DisplayColor.ToColor();
            Paint.Alpha = 128;
            // A square of side twice _productShadowSize, centred on the drag point.
            canvas.DrawRect(point.X - _productShadowSize, point.Y - _productShadowSize, point.X + _productShadowSize, point.Y + _productShadowSize, Paint);
        }

        IProduct GetProductByPosition(int position)
        {
            return _adapter.GetItem(position);
        }
    }
}
