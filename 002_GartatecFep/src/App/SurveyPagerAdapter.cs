/*
 * Lists the fixed answer choices for one survey page, plus an optional trailing free-text row, and
 * keeps the chosen strings in SelectedData. Tapping a row toggles its text. In single-select mode,
 * a new choice clears the others. Typing in the other row swaps its old text for the new text in
 * SelectedData, and focusing that row in single-select mode drops the fixed choices. Each change
 * raises ItemClicked so the host can re-check whether anything is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Gartatec.Droid;
using Gartatec.Droid.Widget;
using static AndroidX.RecyclerView.Widget.RecyclerView;
using Resource = M2.Resource;

namespace Gartatec.Fep.App 
{

    public class SurveyPagerAdapter : RecyclerView.Adapter, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Selection is tracked by string, not by position, so two rows with equal text, or typed
        /// text equal to a fixed answer, share one selected state.
        /// </summary>
        IList<string> _data;
        private bool _canInputOther;
        private bool _canMultipleSelect;
        public IList<string> SelectedData { get; private set; } = new List<string>();

        /// <summary>
        /// The last text typed in the other row, kept so it can be removed from SelectedData when
        /// the text changes.
        /// </summary>
        private string _otherText;

        public event EventHandler<int> ItemClicked;

        public SurveyPagerAdapter(IList<string> data, bool canInputOther, bool canMultipleSelect)
        {
            _data = data;
            _canInputOther = canInputOther;
            _canMultipleSelect = canMultipleSelect;
        }

        public override int ItemCount => GetItemCount();

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            if (holder is SurveyOtherViewHolder otherHolder)
            {
                // The other row shows as selected only when its text is non-empty and still
                // present in SelectedData.
                var selectEd = !string.IsNullOrEmpty(_otherText) && SelectedData.Contains(_otherText);
                otherHolder.SetStatus(selectEd);
            }
            else if (holder is SurveyViewHolder normalHolder)
            {
                // Guards against binding a normal holder at the trailing position.
                if (position >= _data.Count) return;
                var title = _data[position];
                var selectEd = SelectedData.Contains(title);
                normalHolder.SetData(title, selectEd, _canMultipleSelect);
            }
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            if (viewType == (int)Type.Other)
            {
                var holder = SurveyOtherViewHolder.Create(parent);
                // Handlers are attached once, when the holder is created, not on each bind.
                holder.EditText.AfterTextChanged += (s, e) => TextChanged(holder, e);
                holder.EditText.FocusChange += (s, e) => FoucsChanged(holder, e);
                holder.EditText.SetOnEditorActionListener(this);
                return holder;
            }
            else
            {
                var holder = SurveyViewHolder.Create(parent);
                // BindingAdapterPosition is read at click time, so it gives the row's current
                // position.
                holder.ItemView.Click += (s, e) => HolderItemClicked(holder.BindingAdapterPosition);
                return holder;
            }
        }

        private void FoucsChanged(SurveyOtherViewHolder holder, View.FocusChangeEventArgs args)
        {
            if (args.HasFocus)
            {
                // In single-select mode, focusing the other row clears fixed choices.
                // NotifyItemRangeChanged(0, count - 1) rebinds every row except the last: with 5
                // answers plus other, the count is 6 and rows 0 to 4 are refreshed. Existing typed
                // text is then added back as the only selection.
                if (!_canMultipleSelect)
                {
                    SelectedData.Clear();
                    NotifyItemRangeChanged(0, GetItemCount() - 1);
                    if (!string.IsNullOrEmpty(_otherText))
                    {
                        SelectedData.Add(_otherText);
                    }
                }
                // The row is highlighted even when the text is empty and nothing was added to
                // SelectedData.
                holder.SetStatus(true);
                // Reports the position of the other row, which is always the last one.
                ItemClicked?.Invoke(this, GetItemCount() - 1);
            }
        }

        private void TextChanged(SurveyOtherViewHolder holder, Android.Text.AfterTextChangedEventArgs args)
        {
            var originalData = _otherText;
            _otherText = holder.EditText.Text;
            // The old text is removed first, so at most the latest typed value is selected. Typing
            // "ab" and then "abc" removes "ab" and adds "abc".
            if (SelectedData.Contains(originalData))
            {
                SelectedData.Remove(originalData);
            }
            // Clearing the text leaves the other row deselected, and any fixed choices still
            // selected in multi-select mode are kept.
            if (!string.IsNullOrEmpty(_otherText))
            {
                if (!_canMultipleSelect)
                {
                    SelectedData.Clear();
                }
                SelectedData.Add(_otherText);
            }
            // The range leaves out the last row, so the other row is not rebound while it is being
            // typed into.
            NotifyItemRangeChanged(0, GetItemCount() - 1);
            ItemClicked?.Invoke(this, GetItemCount() - 1);
        }

        private void HolderItemClicked(int position)
        {
            var selectedData = _data[position];
            // Tapping a selected row deselects it, so even single-select mode can end up with
            // nothing chosen.
            if (SelectedData.Contains(selectedData))
            {
                SelectedData.Remove(selectedData);
            }
            else 
            {
                if (!_canMultipleSelect)
                {
                    SelectedData.Clear();
                }
                SelectedData.Add(selectedData);
            }
            // In multi-select mode only the tapped row changes. In single-select mode a previous
            // choice may have been cleared, so every row is rebound.
            if (_canMultipleSelect)
            {
                NotifyItemChanged(position);
            }
            else 
            {
                NotifyDataSetChanged();
            }
            ItemClicked?.Invoke(this, position);
        }

        public override int GetItemViewType(int position)
        {
            // The last position is the text row only when typed answers are allowed.
            if (_canInputOther && position == GetItemCount() - 1) return (int)Type.Other;
            return (int)Type.Normal;
        }

        private int GetItemCount()
        {
            var extraCount = _canInputOther ? 1 : 0;
            // Null data gives zero rows, even when the other row is enabled.
            return _data != null ? _data.Count + extraCount : 0;
        }

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Done)
            {
                // Clearing focus on Done ends editing, and the resulting focus-loss event is
                // ignored by FoucsChanged.
                v.ClearFocus();
            }
            // Returning false leaves the editor's default handling in place.
            return false;
        }

        #region Item 

        private class SurveyOtherViewHolder : RecyclerView.ViewHolder
        {
            public EditText EditText { get; private set; }

            public static SurveyOtherViewHolder Create(ViewGroup parent)
            {
                return new SurveyOtherViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_survey_other, parent, false));
            }

            public SurveyOtherViewHolder(View itemView) : base(itemView)
            {
                EditText = ItemView.FindViewById<EditText>(Resource.Id.etAnswer);
                EditText.ImeOptions = ImeAction.Done;
            }

            /// <summary>
            /// True gives the highlighted yellow background, and false restores the white one.
            /// </summary>
            public void SetStatus(bool hasFocus)
            {
                var context = ItemView.Context;
                if (hasFocus)
                {
                    ItemView.Background = context.GetDrawable(Resource.Drawable.bk_rect_yellow4);
                    return;
                }
                ItemView.Background = context.GetDrawable(Resource.Drawable.bk_rect_white4);
            }
        }

        private class SurveyViewHolder : RecyclerView.ViewHolder
        {
            public TextView Text { get; private set; }
            public ImageView Icon { get; private set; }

            public static SurveyViewHolder Create(ViewGroup parent)
            {
                return new SurveyViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_survey, parent, false));
            }

            public SurveyViewHolder(View itemView) : base(itemView)
            {
                Text = itemView.FindViewById<TextView>(Resource.Id.ivTitle);
                Icon = itemView.FindViewById<ImageView>(Resource.Id.ivCheck);
            }

            public void SetData(string data, bool isSeleted, bool isMultiSeleted)
            {
                Text.Text = data;
                var context = Text.Context;

                if (isSeleted)
                {
                    var selectTextColor = new Android.Graphics.Color(ContextCompat.GetColor(context, Resource.Color.yellow4));
                    Text.SetTextColor(selectTextColor);
                    // Multi-select rows use a checkbox icon and single-select rows a circle,
                    // tinted to match the text color.
                    var selectDrawable = isMultiSeleted ? context.GetDrawable(Resource.Drawable.icon_checkbox_select) : context.GetDrawable(Resource.Drawable.icon_circle_select);
                    selectDrawable.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(selectTextColor, Android.Graphics.PorterDuff.Mode.SrcAtop));
                    Icon.Background = selectDrawable;
                    ItemView.Background = context.GetDrawable(Resource.Drawable.bk_rect_yellow4);
                    return;
                }

                var normalTextColor = new Android.Graphics.Color(ContextCompat.GetColor(context, Resource.Color.gray4));
                Text.SetTextColor(normalTextColor);
                var normalDrawable = isMultiSeleted ? context.GetDrawable(Resource.Drawable.icon_checkbox_normal) : context.GetDrawable(Resource.Drawable.icon_circle_normal);
                normalDrawable.SetColorFilter(new Android.Graphics.PorterDuffColorFilter(normalTextColor, Android.Graphics.PorterDuff.Mode.SrcAtop));
                Icon.Background = normalDrawable;
                ItemView.Background = context.GetDrawable(Resource.Drawable.bk_rect_white4);

            }
        }

        private enum Type 
        {
            Normal,
            Other
        }

        #endregion
    }
}
