/*
 * Binds a list of cuts to rows, choosing how to fill each row by the runtime type of the item.
 * Roll cuts show a roll label, a size and a roll number; layout cuts show a piece label and a
 * size; anything else clears the row. Every branch writes all four text views, because recycled
 * holders keep the text of their previous item.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Widget;
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;

namespace Gartatec.Fep.Widget
{
    public class CutListAdapter : RecyclerViewAdapter<object>
    {
        /// <summary>
        /// Optional; when it is null, roll cut rows leave the roll number blank.
        /// </summary>
        public IRollEstimateResult RollResult { get; set; } = null;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            CutListAdapter.CutViewHolder cutViewHolder = holder as CutListAdapter.CutViewHolder;
            object itemObj = GetItem(position);
            // An item that is both an IRollCut and an ILayoutCut is shown as a roll cut, since
            // that test comes first.
            if (itemObj is IRollCut)
            {
                ShowRollCutInfo(cutViewHolder, itemObj as IRollCut);
            }
            else if (itemObj is ILayoutCut)
            {
                ShowLayoutCutInfo(cutViewHolder, itemObj as ILayoutCut);
            }
            else
            {
                ShowNothing(cutViewHolder);
            }
        }

        private void ShowRollCutInfo(CutViewHolder holder, IRollCut rollCut)
        {
            holder.RollCutTextView.Text = CutLabeling.GetRollCutLabel(rollCut);
            holder.PieceCutTextView.Text = string.Empty;
            // Shows height by roll cut length, each formatted by Measure.LengthToString.
            holder.CutSizeTextView.Text = Measure.LengthToString(rollCut.BoundingRect.Height) + " x " + Measure.LengthToString(rollCut.RollCutLength);

            if (RollResult != null)
            {
                // Roll numbers are 1-based positions in RollResult.Rolls; a roll that is not in
                // the list gives IndexOf -1 and shows 0.
                holder.RollNumberTextView.Text = (RollResult.Rolls.IndexOf(rollCut.Roll) + 1).ToString();
            }
            else
            {
                holder.RollNumberTextView.Text = string.Empty;
            }
        }

        private void ShowLayoutCutInfo(CutViewHolder holder, ILayoutCut layoutCut)
        {
            holder.RollCutTextView.Text = string.Empty;
            holder.PieceCutTextView.Text = CutLabeling.GetLayoutCutLabel(layoutCut, CutLabelStyle.Format3);
            // Shows height by width of the region's bounding rectangle.
            holder.CutSizeTextView.Text = Measure.LengthToString(layoutCut.GeoRegion.BoundingRect.Height) + " x " + Measure.LengthToString(layoutCut.GeoRegion.BoundingRect.Width);
            holder.RollNumberTextView.Text = string.Empty;
        }

        private void ShowNothing(CutViewHolder holder)
        {
            holder.RollCutTextView.Text = string.Empty;
            holder.PieceCutTextView.Text = string.Empty;
            holder.CutSizeTextView.Text = string.Empty;
            holder.RollNumberTextView.Text = string.Empty;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Passes the adapter itself as the holder's callback.
            return new CutViewHolder(parent, this);
        }

        private class CutViewHolder : BaseViewHolder
        {
            public TextView RollCutTextView { get; set; }
            public TextView PieceCutTextView { get; set; }
            public TextView CutSizeTextView { get; set; }
            public TextView RollNumberTextView { get; set; }

            private static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.cut);
            }

            public CutViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
            {
                // Rows span the parent width and wrap their content height.
                this.ItemView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                RollCutTextView = this.ItemView.FindViewById<TextView>(Resource.Id.rollCutTextView);
                PieceCutTextView = this.ItemView.FindViewById<TextView>(Resource.Id.pieceCutTextView);
                CutSizeTextView = this.ItemView.FindViewById<TextView>(Resource.Id.cutSizeTextView);
                RollNumberTextView = this.ItemView.FindViewById<TextView>(Resource.Id.rollNumberTextView);
            }
        }
    }
}
