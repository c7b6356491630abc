/*
 * Lists PDF page images so the user can select them before import. SetItemCount must run first to
 * fill Data with one empty entry per page, and bitmaps are then fetched lazily through the
 * constructor's position callback as rows bind. Clicks toggle an item's IsSelected, a running
 * counter tracks how many items are selected, and AllItemChecked is told after each click whether
 * every item is selected.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Gartatec.Droid.Widget;
using Gartatec.Fep.App;
using Gartatec.Fep.Custom.View;
using Gartatec.Fep.Utils;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.Widget
{
    public class ImportPdfRecyclerViewAdapter : RecyclerViewAdapter<PdfImageData>
    {
        /// <summary>
        /// Called after each item click, with true when all items are selected.
        /// </summary>
        public Action<bool> AllItemChecked;

        /// <summary>
        /// Kept equal to the number of selected entries by CheckItem, which changes it only on a
        /// real state change.
        /// </summary>
        private int _checkedItemCount = 0;

        private int _itemCount = 0;

        private Func<int,Bitmap> _getBitmap;

        public void SetItemCount(int count)
        {
            _itemCount = count;
            // Replaces Data with count new entries that are unselected and have no bitmap.
            Data = new List<PdfImageData>(_itemCount);
            for (int i = 0; i < _itemCount; i++)
            {
                Data.Add(new PdfImageData());
            }
        }

        public ImportPdfRecyclerViewAdapter(Func<int,Bitmap> getBitmapByPosition) : base()
        {
            _getBitmap = getBitmapByPosition;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ImportPdfViewHolder importPdfViewHolder = holder as ImportPdfViewHolder;
            PdfImageData pdfImageData = GetItem(position);
            // The label shows the zero-based position, and the check mark text is set only for
            // selected items.
            importPdfViewHolder.PositionTextView.Text = position.ToString();
            importPdfViewHolder.CheckMarkTextView.Text = IsPositionSelected(position) ? holder.ItemView.Context.GetString(Resource.String.check_mark) : string.Empty;
            // A missing bitmap is requested from the callback and cached in the item. A null
            // answer leaves the slot empty, so the bitmap is requested again on the next bind and
            // a transparent placeholder shows in the meantime.
            if (pdfImageData.Bitmap == null)
            {
                Bitmap bitmap = _getBitmap.Invoke(position);
                if (bitmap != null)
                {
                    pdfImageData.Bitmap = bitmap;
                }
            }
            if (pdfImageData.Bitmap == null)
            {
                Glide.With(holder.ItemView).Load(Resource.Drawable.transparent_background).Into(importPdfViewHolder.ImageView);
            }
            else
            {
                Glide.With(holder.ItemView).Load(pdfImageData.Bitmap).Into(importPdfViewHolder.ImageView);
            }
        }

        public override void OnItemClick(BaseViewHolder viewHolder, View view, int position)
        {
            base.OnItemClick(viewHolder, view, position);
            // Toggles the selection, reports the all-checked state, then rebinds only this row so
            // its check mark updates.
            CheckItem(position, !IsPositionSelected(position));
            AllItemChecked?.Invoke(IsAllItemChecked());
            NotifyItemChanged(position);
        }

        private bool IsPositionSelected(int position)
        {
            return GetItem(position).IsSelected;
        }

        public void CheckAllItems(bool isChecked)
        {
            // Neither refreshes rows nor raises AllItemChecked, so callers notify the view
            // themselves.
            for (int i = 0; i < ItemCount; i++)
            {
                CheckItem(i, isChecked);
            }
        }

        public void CheckItem(int position, bool isChecked)
        {
            // Setting an item to its current state returns early, so repeated calls cannot skew
            // the counter. With 3 items, checking 0 and 2 gives 2, checking 2 again leaves 2, and
            // checking 1 gives 3.
            if (Data[position].IsSelected == isChecked)
            {
                return;
            }
            Data[position].IsSelected = isChecked;
            if (isChecked)
            {
                _checkedItemCount += 1;
            }
            else
            {
                _checkedItemCount -= 1;
            }
        }

        public bool IsAllItemChecked()
        {
            // Returns false for an empty list, where zero selected of zero would otherwise count
            // as all.
            return ItemCount > 0 && _checkedItemCount == ItemCount;
        }

        public List<int> GetSelectedIndexs()
        {
            List<int> selectedIndexs = new List<int>();
            // Indices come back in ascending order.
            for (int i = 0; i < Data.Count; i++)
            {
                if (Data[i].IsSelected)
                {
                    selectedIndexs.Add(i);
                }
            }
            return selectedIndexs;
        }

        public int GetSelectedBitmapCount()
        {
            return _checkedItemCount;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new ImportPdfViewHolder(parent, this);
        }

        private class ImportPdfViewHolder : BaseViewHolder
        {
            public ImageView ImageView { get; private set; }

            public TextView PositionTextView { get; private set; }

            public TextView CheckMarkTextView { get; private set; }

            private static View CreateView(ViewGroup parent)
            {
                return BaseViewHolder.CreateView(parent, Resource.Layout.import_pdf_item);
            }

            public ImportPdfViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
            {
                ImageView = ItemView.FindViewById<ImageView>(Resource.Id.imageView);
                PositionTextView = ItemView.FindViewById<TextView>(Resource.Id.positionTextView);
                CheckMarkTextView = ItemView.FindViewById<TextView>(Resource.Id.checkMarkTextView);
            }
        }
    }
}
