/*
 * Holds the views of one collapsible section header row in a RecyclerView. The static factory
 * inflates the row layout without attaching it to the parent. The constructor looks up the title
 * and arrow once, and SetData fills them on each bind.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Fep.App
{
    public class FoldSectionHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; private set; }

        public ImageView Arrow { get; private set; }

        public static FoldSectionHolder Create(ViewGroup parent)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_fold_section, parent, false);
            return new FoldSectionHolder(view);
        }

        public FoldSectionHolder(View itemView) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.tv_title);
            Arrow = itemView.FindViewById<ImageView>(Resource.Id.iv_arrow);
        }

        public void SetData(string name, bool isFold)
        {
            Title.Text = name;
            // A folded section shows the arrow at 0 degrees, and an unfolded one turns it 90
            // degrees.
            Arrow.Rotation = isFold ? 0 : 90;
        }
    }
}
