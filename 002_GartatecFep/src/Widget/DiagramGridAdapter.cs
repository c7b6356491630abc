/*
 * Grid version of the project-list adapter. It picks a tablet or phone cell layout and binds each
 * cell's title and thumbnail through the base class. Click handlers are attached once per created
 * holder and forward to the base events.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App;
using Gartatec.Fep.Graphics;
using Gartatec.Fep.Projects;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.Widget
{
    public class DiagramGridAdapter : DiagramAdapter
    {
        public DiagramGridAdapter() : base()
        {
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Expects every holder to come from OnCreateViewHolder below, so the cast yields a
            // DiagramViewHolder.
            var pv = holder as DiagramViewHolder;
            var projectInfoHolder = GetItem(position);
            ShowTitle(pv.TvName, projectInfoHolder.ProjectInfo);
            ShowImage(pv.IvThumbnail, projectInfoHolder.ProjectInfo);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var layoutId = Gartatec.ValvoLio.Setting.Setting.IsPad() ? Resource.Layout.diagramdashboarditem_grid_2 : Resource.Layout.diagramdashboarditem_grid;
            var vh = DiagramViewHolder.Create(parent,layoutId);
            // The handlers read BindingAdapterPosition at click time instead of capturing a
            // position, so a recycled holder reports the item it currently shows. The more event
            // also carries the more icon view.
            vh.IvThumbnail.Click += (s, e) => NotifyProjectClicked(vh.BindingAdapterPosition);
            vh.RlDashboard.Click += (s, e) => NotifyDashboardClicked(vh.BindingAdapterPosition);
            vh.IvMore.Click += (s, e) => NotifyMoreClicked(vh.IvMore, vh.BindingAdapterPosition);
            return vh;
        }

        private class DiagramViewHolder : RecyclerView.ViewHolder
        {
            public ImageView IvThumbnail { get; private set; }

            public TextView TvName { get; private set; }

            public RelativeLayout RlDashboard { get; private set; }

            public ImageView IvMore { get; private set; }

            public static DiagramViewHolder Create(ViewGroup parent, int layoutId)
            {
                return new DiagramViewHolder(LayoutInflater.From(parent.Context).Inflate(layoutId, parent, false));
            }

            public DiagramViewHolder(View itemView) : base(itemView)
            {
                // The four views are looked up once per holder, from ids that both layouts must
                // provide.
                IvThumbnail = itemView.FindViewById<ImageView>(Resource.Id.iv_thumbnail);
                TvName = itemView.FindViewById<TextView>(Resource.Id.tv_project_title);
                RlDashboard = itemView.FindViewById<RelativeLayout>(Resource.Id.rl_dashboard);
                IvMore = itemView.FindViewById<ImageView>(Resource.Id.iv_dashboard_more);
            }
        }
    }
}
