/*
 * Shows a project's photos as a horizontal strip with an add button. The constructor resolves the
 * model context from the project pool and hooks the adapter's item click to open
 * PhotoPagesActivity at the tapped position. When that activity returns, OnActivityResult reloads
 * the strip from the model. Each cell shows the photo file with its shape's label, or the overview
 * string when there is none.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.ProgressIndicator;
using Java.Lang;
using Newtonsoft.Json.Linq;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;
using Gartatec.Fep.Utils;
using Gartatec.Fep.ViewModels;
using Gartatec.M2CloudClient;
using Gartatec.Utilities;
using System;
using System.Text;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramPhotosItem : DetailItem<Projects.ProjectInfo, Projects.ProjectInfo, Projects.ProjectInfo>
    {
        public Action OnAddClicked;
        public Action<int> OnPhotoClicked;
        public Action OnProjectChanged;

        private readonly ModelContext _modelContext;
        private RecyclerView _recyclerView;
        private readonly DashboardPhotoAdapter _adapter;

        public DiagramPhotosItem(IDetailItemHost<Projects.ProjectInfo> host) : base(host)
        {
            // DataContext must be set by the host before construction, because the pool lookup
            // uses its Id.
            _modelContext = AppContext.Default.ProjectPool.Get(DataContext.Id);
            _adapter = new DashboardPhotoAdapter();
            _adapter.ItemClicked += DashboardPhotosActivity_OnAddClicked;
        }


        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Refreshes for any request or result code, so the strip reflects the model after the
            // pages activity returns.
            RefreshItem();
        }

        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.diagram_photos_item);

            var addTextView = view.FindViewById<TextView>(Resource.Id.add_textview);
            addTextView.Click += (s, e) => OnAddClicked?.Invoke();

            _recyclerView = view.FindViewById<RecyclerView>(Resource.Id.photos_listview);
            _recyclerView.SetAdapter(_adapter);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false));

            return view;
        }

        public override void RefreshItem()
        {
            base.RefreshItem();

            // The whole list is rebuilt from the model on each refresh, followed by a full
            // data-set change.
            _adapter.Data = DiagramPhotoItem.GetListFromModel(_modelContext.Model);
            _adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Despite its name, this handles taps on existing photos. It passes the tapped position so
        /// the pages activity opens at that photo.
        /// </summary>
        private void DashboardPhotosActivity_OnAddClicked(object s, ItemClickEventArgs e)
        {
            var intent = PhotoPagesActivity.CreateIntent(Context, _modelContext.Model, e.Position, true);
            StartActivityForResult(intent);
        }

        private class DashboardPhotoAdapter : RecyclerViewAdapter<DiagramPhotoItem>
        {
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var dashboardPhotoViewHolder = (holder as DiagramPhotoViewHolder);
                var photo = GetItem(position);
                string label = GetPhotoShapeLabel(holder.ItemView.Context, photo.PhotoShape);
                dashboardPhotoViewHolder.SetData(photo.Photo.FilePath, label);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return new DiagramPhotoViewHolder(parent, this);
            }

            /// <summary>
            /// Label shapes use ShapeHelper's label, falling back to the overview string when that
            /// is null. Any other shape always gets the overview string.
            /// </summary>
            private string GetPhotoShapeLabel(Android.Content.Context context, IPhotoShape shape)
            {
                if (shape is ILabelShape labelShape)
                {
                    return Gartatec.Utilities.ShapeHelper.GetShapeLabel(labelShape, context) ?? context.GetString(Resource.String.overview);
                }
                else
                {
                    return context.GetString(Resource.String.overview);
                }
            }
        }
    }
}
