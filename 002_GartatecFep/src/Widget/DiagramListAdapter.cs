/*
 * Binds project diagrams to card rows and chooses a larger or a smaller card layout by device
 * type. Each holder gets its click handlers once, when it is created. Each handler looks up the
 * holder's position at click time before notifying the base adapter, so a recycled holder reports
 * the item it currently shows.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Gartatec.M2CloudData;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Gartatec.Fep.Projects;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Widget
{
    public class DiagramListAdapter : DiagramAdapter
    {
        private class DiagramViewHolder : RecyclerView.ViewHolder
        {
            public ImageView IvThumbnail { get; private set; }
            public TextView TvName { get; private set; }
            public TextView TvCreateTime { get; private set; }
            public TextView TvModifiedTime { get; private set; }
            public ImageButton IbDashboard { get; private set; }
            public ImageButton IbMore { get; private set; }

            public static DiagramViewHolder Create(ViewGroup parent)
            {
                // IsPad picks the full card layout; otherwise the small one is used.
                int resId = ValvoLio.Setting.Setting.IsPad() ? Resource.Layout.diagram_card : Resource.Layout.diagram_card_small;
                // attachToRoot is false because RecyclerView adds the item view itself.
                View itemView = LayoutInflater.From(parent.Context).Inflate(resId, parent, false);
                return new DiagramViewHolder(itemView);
            }

            public DiagramViewHolder(View itemView) : base(itemView)
            {
                IvThumbnail = ItemView.FindViewById<ImageView>(Resource.Id.ivThumbnail);
                TvName = ItemView.FindViewById<TextView>(Resource.Id.tvName);
                TvCreateTime = ItemView.FindViewById<TextView>(Resource.Id.tvCreateTime);
                TvModifiedTime = ItemView.FindViewById<TextView>(Resource.Id.tvModifiedTime);
                IbDashboard = ItemView.FindViewById<ImageButton>(Resource.Id.ibDashboard);
                IbMore = ItemView.FindViewById<ImageButton>(Resource.Id.ibMore);
            }
        }

        public DiagramListAdapter() : base()
        {

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            DiagramViewHolder diagramViewHolder = holder as DiagramViewHolder;
            ProjectInfo dbInfo = GetItem(position).ProjectInfo;

            // Dates are converted to local time and formatted with the "g" pattern, which gives
            // short date and short time in the current culture.
            diagramViewHolder.TvCreateTime.Text = Com.Pelvizo.Utilcode.Util.StringUtils.GetString(Resource.String.diagram_create_time) + " " + dbInfo.CreateDate.ToLocalTime().ToString("g");
            diagramViewHolder.TvModifiedTime.Text = Com.Pelvizo.Utilcode.Util.StringUtils.GetString(Resource.String.diagram_last_update) + " " + dbInfo.LastModified.ToLocalTime().ToString("g");
            ShowTitle(diagramViewHolder.TvName, dbInfo);
            ShowImage(diagramViewHolder.IvThumbnail, dbInfo);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            DiagramViewHolder viewHolder = DiagramViewHolder.Create(parent);
            // BindingAdapterPosition is read when the click happens, not captured here, so the
            // handler follows the data through rebinding.
            viewHolder.ItemView.Click += (s, e) => NotifyProjectClicked(viewHolder.BindingAdapterPosition);
            viewHolder.IbDashboard.Click += (s, e) => NotifyDashboardClicked(viewHolder.BindingAdapterPosition);
            // Also passes the more button itself to the handler.
            viewHolder.IbMore.Click += (s, e) => NotifyMoreClicked(viewHolder.IbMore, viewHolder.BindingAdapterPosition);
            return viewHolder;
        }
    }
}
