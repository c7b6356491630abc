/*
 * Feeds a RecyclerView with a flat list mixing three kinds of rows: section headers, room rows and
 * photo tiles. The adapter owns no item list of its own. The owner passes in a function that maps
 * each position to its item, and the adapter only counts rows per section for the current sort
 * type. Header clicks fold or unfold the section's rows and raise SectionClicked, and photo clicks
 * raise ItemClicked with the photo under the tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using Gartatec.Utilities;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace Gartatec.Fep.App
{
    public class DashboardPhotoAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Maps an adapter position to a DiagramPhotoSection, DiagramPhotoRoom or DiagramPhotoItem.
        /// It must agree with Sections and SortType, or the row counts and the items will not
        /// match.
        /// </summary>
        private readonly Func<int, object> _getItemFunc;

        public event EventHandler<DiagramPhotoItem> ItemClicked;

        public event EventHandler<DiagramPhotoSection> SectionClicked;

        public List<DiagramPhotoSection> Sections { get; set; }

        public DigramPhotoSortType SortType { get; set; }

        public DashboardPhotoAdapter(Func<int, object> getItem)
        {
            _getItemFunc = getItem;
        }

        public override int ItemCount => GetItemCount();

        private int GetItemCount()
        {
            if (Sections == null)
                return 0;

            // The total is the sum of each section's row count for the current sort type; a null
            // Sections gives an empty list.
            return Sections.Sum(s => s.GetCountBySortType(SortType));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var context = holder.ItemView.Context;
            var item = _getItemFunc(position);
            if (item is DiagramPhotoSection section && holder is FoldSectionHolder sectionHolder)
            {
                var name = string.Empty;
                // A layer section shows the layer name, a model section shows the default area
                // name, and any other shape shows an empty header.
                if (section.Shape is ILayer layer)
                    name = layer.Name;
                else if (section.Shape is IModel) name = context.GetString(Resource.String.area_default_name);
                sectionHolder.SetData(name, section.IsFold);
            }
            else if (item is DiagramPhotoItem photoItem && holder is DiagramPhotoViewHolder viewHolder)
            {
                // In room sort order the tiles carry no room label; in other orders each tile
                // shows its shape's label.
                var roomName = SortType == DigramPhotoSortType.Room ? string.Empty : GetPhotoShapeLabel(context, photoItem.PhotoShape);
                viewHolder.SetData(photoItem.Photo.FilePath, roomName);
            }
            else if (item is DiagramPhotoRoom roomItem && holder is RoomHolder roomHolder)
            {
                var room = string.Empty;
                if (roomItem.Shape is ILabelShape label)
                    room = label.GetShapeLabel(context) ?? context.GetString(Resource.String.area_default_name);
                roomHolder.SetData(room);
            }
        }

        private string GetPhotoShapeLabel(Context context, IPhotoShape shape)
        {
            // Falls back to the default area name when the shape has no label or its label is
            // null.
            return shape is ILabelShape label ? label.GetShapeLabel(context) ?? context.GetString(Resource.String.area_default_name) : context.GetString(Resource.String.area_default_name);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            RecyclerView.ViewHolder holder = null;
            // The view type comes from GetItemViewType, cast back to the private Type enum.
            if ((Type)viewType == Type.Tab)
            {
                var vh = FoldSectionHolder.Create(parent);
                vh.ItemView.Click += (s, e) => { FoldLayer(vh); };
                holder = vh;
            }
            else if ((Type)viewType == Type.Room)
            {
                holder = RoomHolder.Create(parent);
            }
            else
            {
                var vh = new DiagramPhotoViewHolder(parent, null);
                vh.ItemView.Click += (s, e) =>
                {
                    // Reads the position at click time, because a recycled holder may now show
                    // another row; the as cast yields null for a row that is not a photo.
                    ItemClicked?.Invoke(this, _getItemFunc(vh.BindingAdapterPosition) as DiagramPhotoItem);
                };
                holder = vh;
            }

            return holder;
        }

        public override int GetItemViewType(int position)
        {
            var item = _getItemFunc(position);
            if (item is DiagramPhotoSection)
                return (int)Type.Tab;
            else if (item is DiagramPhotoRoom)
                return (int)Type.Room;
            else
                return (int)Type.Photo;
        }

        private void FoldLayer(FoldSectionHolder holder)
        {
            var pos = holder.BindingAdapterPosition;
            var section = _getItemFunc(pos) as DiagramPhotoSection;
            // IsFold is cleared for a moment so the count comes back for the unfolded section,
            // then the new state is set. Because the range starts at pos + 1 and spans count - 1
            // rows, the count includes the header. For a header at 2 with a count of 5, rows 3
            // through 6 are removed or inserted.
            var fold = !section.IsFold;
            section.IsFold = false;
            var totalPhotoCount = section.GetCountBySortType(SortType);
            section.IsFold = fold;
            if (section.IsFold)
            {
                // The arrow turns to 0 degrees when folded and 90 when open, over 200 ms.
                holder.Arrow.Animate().Rotation(0).SetDuration(200).Start();
                NotifyItemRangeRemoved(pos + 1, totalPhotoCount - 1);
            }
            else
            {
                holder.Arrow.Animate().Rotation(90).SetDuration(200).Start();
                NotifyItemRangeInserted(pos + 1, totalPhotoCount - 1);
            }

            SectionClicked?.Invoke(this, section);
        }

        private enum Type
        {
            Tab,
            Photo,
            Room
        }

        private class RoomHolder : RecyclerView.ViewHolder
        {
            public TextView RoomName { get; private set; }

            public static RoomHolder Create(ViewGroup parent) =>
                new RoomHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.diagram_photo_room_type, parent, false));

            public RoomHolder(View itemView) : base(itemView)
            {
                RoomName = itemView.FindViewById<TextView>(Resource.Id.room_name);
            }

            public void SetData(string name)
            {
                RoomName.Text = name;
            }
        }
    }
}
