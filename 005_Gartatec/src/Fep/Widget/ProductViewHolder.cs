/*
 * Recycler item holder that shows one product as a colour swatch with a texture, a title and
 * detail text. The constructor inflates the item layout, looks up its views and routes menu-icon
 * clicks to the callback with the adapter position. ShowItemInfo fills the views from a product,
 * using the tool manager to build the detail text.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Fep.Tools;
using Gartatec.ValvoLio;

using Gartatec.Production;
using Gartatec.Utilities;

namespace Gartatec.Fep.Widget
{
    public class ProductViewHolder : BaseViewHolder
    {
        public ImageView ImageView { get; private set; }

        public TextView TitleTextView { get; private set; }

        public TextView DetailTextView { get; private set; }

        public ImageView MenuImageView { get; private set; }

        public CheckTextView CheckTextView { get; private set; }

        static View CreateView(ViewGroup parent)
        {
            // Static so it can be called in the base constructor argument, before this holder
            // exists.
            return CreateView(parent, Resource.Layout.item_product);
        }

        public ProductViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
        {
            ImageView = ItemView.FindViewById<ImageView>(Resource.Id.icon_image_view);
            TitleTextView = ItemView.FindViewById<TextView>(Resource.Id.title_text_view);
            DetailTextView = ItemView.FindViewById<TextView>(Resource.Id.detail_text_view);
            CheckTextView = ItemView.FindViewById<CheckTextView>(Resource.Id.check_text_view);
            MenuImageView = ItemView.FindViewById<ImageView>(Resource.Id.menu_image_view);
            // Center-crop makes textures fill the square icon instead of being letterboxed.
            ImageView.SetScaleType(ImageView.ScaleType.CenterCrop);

            MenuImageView.Click += (s, e) =>
            {
                // The position is checked at click time, because a holder being removed or rebound
                // can report an invalid adapter position.
                if (IsPositionValid(AdapterPosition))
                {
                    callback?.OnMenuClick(this, s as View, AdapterPosition);
                }
            };
        }

        public virtual void ShowItemInfo(IProduct product, ToolManager toolManager)
        {
            // The display colour is set as the background first, so the swatch shows even while
            // the texture loads or when none loads.
            var color = ColorExtensions.ToColor(product.DisplayColor);
            ImageView.SetBackgroundColor(color);
            ImageLoader.LoadImage(ImageView.Context, ProductHelper.GetTexturePath(product), ImageView);
            TitleTextView.Text = ProductHelper.GetProductTitle(product);
            DetailTextView.Text = ProductExtensions.GetDetailText(product, ItemView.Context, toolManager);
        }
    }
}
