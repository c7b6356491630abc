/*
 * Feeds a RecyclerView with recycle-bin entries. The adapter inflates one row per item and passes
 * each holder the ProjectFileInfo at that position and its checked state from the base class. The
 * holder then shows the name, a checked or unchecked icon and two short dates. Check state lives
 * in the base adapter rather than in the holders, so a reused holder is fully redrawn on every
 * bind.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.M2CloudData;

namespace Gartatec.Fep.App
{
    internal class RecycleBinAdapter : CheckRecyclerViewAdapter<ProjectFileInfo>
    {
        public RecycleBinAdapter()
        {
            // Multi lets any number of rows be checked at once, which the dialog's select-all and
            // its batch recover and delete rely on.
            CheckType = ItemCheckType.Multi;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as RecycleBinViewHolder;
            var info = Data[position];
            bool isChecked = IsCheckedAt(position);
            viewHolder.BindData(info, isChecked);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with a null root means the layout attributes on the row's root element are
            // not applied; RecyclerView gives the row default layout params when it is attached.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.recyclebin_item, (ViewGroup)null);
            return new RecycleBinViewHolder(view, this);
        }

        private class RecycleBinViewHolder : BaseViewHolder
        {
            public ImageView CheckButton { get; private set; }

            public TextView FileName { get; private set; }

            public TextView FileInfo { get; private set; }

            public RecycleBinViewHolder(View itemView, IItemViewActionCallback callback) : base(itemView, callback)
            {
                CheckButton = itemView.FindViewById<ImageView>(Resource.Id.check_button);
                FileName = itemView.FindViewById<TextView>(Resource.Id.file_name);
                FileInfo = itemView.FindViewById<TextView>(Resource.Id.file_info);
            }

            public void BindData(ProjectFileInfo info, bool isChecked)
            {
                FileName.Text = info.Name;
                int resId = isChecked ? Resource.Drawable.icon_checked : Resource.Drawable.icon_unchecked;
                CheckButton.SetImageDrawable(ContextCompat.GetDrawable(CheckButton.Context, resId));
                // Both dates use the current culture's short date pattern "d"; the second requires
                // Metas to implement ICloudSyncMetas with a non-null CloudSyncMeta.
                FileInfo.Text = FileInfo.Context.GetString(Resource.String.recyclebin_file_info,
                    info.Info.LastWriteTimeUtc.ToString("d"),
                    ((ICloudSyncMetas)info.Metas).CloudSyncMeta.CreatedTime.ToString("d"));
            }
        }
    }
}
