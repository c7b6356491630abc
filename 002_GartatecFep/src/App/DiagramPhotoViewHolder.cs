/*
 * View holder for one photo tile: it sizes the tile as a square and binds an image file and a
 * label. Inside a grid the side is the list's measured width divided by the span count, so a 1080
 * px wide list with 3 spans gives 360 by 360 tiles. Outside a grid the tile is 140 dp square.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Utilities;
using Resource = Gartatec.Fep.Resource;

namespace Gartatec.Fep.App
{
    public class DiagramPhotoViewHolder : BaseViewHolder
    {
        public ImageView PhotoImageView { get; private set; }

        public TextView NameTextView { get; private set; }

        private static View CreateView(ViewGroup parent)
        {
            var view = CreateView(parent, Resource.Layout.diagram_photo_item);
            return view;
        }

        public DiagramPhotoViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
        {
            if (parent is RecyclerView rv && rv.GetLayoutManager() is GridLayoutManager lm)
            {
                var itemW = rv.MeasuredWidth / lm.SpanCount;
                ItemView.LayoutParameters = new RecyclerView.LayoutParams(itemW, itemW);
            }
            else
            {
                var size = DeviceUtil.Dip2Px(ItemView.Context, 140);
                // In this case the inflated view's existing layout parameters are resized rather
                // than replaced.
                ItemView.LayoutParameters.Width = size;
                ItemView.LayoutParameters.Height = size;
            }

            PhotoImageView = ItemView.FindViewById<ImageView>(Resource.Id.diagram_photo_item_view);
            NameTextView = ItemView.FindViewById<TextView>(Resource.Id.diagram_photo_item_room_name);
        }

        public void SetData(string filePath, string name)
        {
            // Loads the image from the file path into the tile, then sets the label text.
            ImageLoader.LoadImage(ItemView.Context, new Java.IO.File(filePath), PhotoImageView);
            NameTextView.Text = name;
        }
    }
}
