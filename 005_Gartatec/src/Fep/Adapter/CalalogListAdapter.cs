/*
 * Shows a checkable list of plain strings. Each row is built in code as a LinearLayout wrapping
 * one TextView, and binding writes the string at that position into it. The holder finds its
 * TextView as child 0 of the root, so CreateView and the holder constructor must keep that layout
 * in step.
 */
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Fep.Model;
using Gartatec.Droid.DetailItems;


namespace Gartatec.Fep.Adapter
{
    public class CalalogListAdapter : CheckRecyclerViewAdapter<string>
    {
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast depends on OnCreateViewHolder always producing a CalalogCheckNameHolder;
            // any other holder type would make item null and throw on the next line.
            CalalogCheckNameHolder item = holder as CalalogCheckNameHolder;

            item.TextView.Text = GetItem(position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new CalalogCheckNameHolder(parent, this);
        }
    }

    public class CalalogCheckNameHolder : BaseViewHolder
    {
        public TextView TextView { get; private set; }

        static View CreateView(ViewGroup parent)
        {
            LinearLayout linearLayout = new LinearLayout(parent.Context);
            // LayoutParams sizes are in raw pixels, so a 300 by 100 row covers less physical space
            // on denser screens.
            linearLayout.LayoutParameters = new RelativeLayout.LayoutParams(300, 100);

            TextView textName = new TextView(parent.Context);
            RelativeLayout.LayoutParams nametParms = new RelativeLayout.LayoutParams(300, 100);
            textName.LayoutParameters = nametParms;

            linearLayout.AddView(textName);
            
            return linearLayout;
        }

        public CalalogCheckNameHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
        {
            TextView = ((base.ItemView as LinearLayout).GetChildAt(0) as TextView);
        }
    }
}
