/*
 * Shows a list of tag strings in a RecyclerView, each row a TextView whose background marks
 * whether the tag is selected. Selection is not stored here: the function passed to the
 * constructor is asked at every bind, so a row's look changes only when that row is bound again. A
 * row tap is turned back into its string and raised through ItemClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Fep.App
{
    public class TagAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        public IList<string> Data { get; set; }
        public event EventHandler<string> ItemClicked;
        private Func<string, bool> _isSelectedFunc;

        public TagAdapter(Func<string, bool> isSelectedFunc)
        {
            _isSelectedFunc = isSelectedFunc;
        }

        /// <summary>
        /// A null Data gives an empty list instead of an exception.
        /// </summary>
        public override int ItemCount => Data?.Count ?? 0;

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder,
         int position)
        {
            var tagHolder = holder as TagHolder;
            var value = Data[position];
            tagHolder.SetData(value, _isSelectedFunc(value));
        }

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ItemTagLayout, parent, false);

            var vh = new TagHolder(view);
            // The handler is attached once per created holder, not per bind, so it reads
            // AdapterPosition at click time; the range check drops taps while the position is -1
            // (no position) or beyond the end of Data.
            vh.ItemView.Click += (s, e) =>
            {
                var position = vh.AdapterPosition;

                if (position >= 0 && position < Data.Count)
                {
                    ItemClicked?.Invoke(this, Data[position]);
                }
            };

            return vh;
        }

        // 用於回收View，RecyclerView中使用的View容器
        private class TagHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public Android.Widget.TextView Tag { get; private set; }

            public TagHolder(View itemView) : base(itemView)
            {
                Tag = itemView.FindViewById<Android.Widget.TextView>(Resource.Id.TagTextView);
            }

            public void SetData(string value, bool isSelected)
            {
                Tag.Text = value;
                Tag.SetBackgroundResource(isSelected ? Resource.Drawable.TagSelectedShape : Resource.Drawable.TagShape);
            }
        }
    }
}
