/*
 * Lets the user pick one FindUsChannel from a list and returns its description as the activity
 * result. LoadData lists the enum values, and the nested adapter shows each value's GetDescription
 * text. A tap puts that same text under RESULT_KEY, sets Result.Ok and finishes. GetResult reads
 * the text back from the returned intent.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Object = Java.Lang.Object;
using Gartatec.Droid.App;
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Utilities;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.App
{
    [Activity]
    public class SelectFindUsOtherActivity : RecyclerViewActivity<FindUsChannel>
    {
        private const string RESULT_KEY = "result_key";
        public static string GetResult(Intent intent)
        {
            return intent.GetStringExtra(RESULT_KEY);
        }

        public override RecyclerViewAdapter<FindUsChannel> CreateAdapter()
        {
            // The adapter is kept in a field so that OnItemClicked can turn the clicked position
            // into its description.
            _selectAdapter = new SelectFindUsOtherAdapter();
            return _selectAdapter;
        }

        SelectFindUsOtherAdapter _selectAdapter;

        protected override List<FindUsChannel> LoadData()
        {
            // Enum.GetValues lists all FindUsChannel members, so a member added to the enum
            // becomes a new row here.
            return Enum.GetValues(typeof(FindUsChannel)).Cast<FindUsChannel>().ToList();
        }

        protected override void OnItemClicked(View view, ItemClickEventArgs e)
        {
            base.OnItemClicked(view, e);

            var resultIntent = new Intent();
            // The result is the description text rather than the enum value, so callers receive a
            // display string.
            var resultData = _selectAdapter.GetValue(e.Position);
            resultIntent.PutExtra(RESULT_KEY, resultData);
            SetResult(Android.App.Result.Ok, resultIntent);
            Finish();
        }

        class SelectFindUsOtherAdapter : RecyclerViewAdapter<FindUsChannel>
        {
            public string GetValue(int position)
            {
                return GetItem(position).GetDescription();
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var itemHolder = holder as ItemViewHolder;
                itemHolder.Name.Text = GetValue(position);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Rows reuse the item_license_feature layout, and ItemViewHolder needs only its
                // tv_name text view.
                var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_license_feature, parent, false);
                return new ItemViewHolder(itemView, this);
            }

            class ItemViewHolder : BaseViewHolder
            {
                public TextView Name { get; private set; }

                public ItemViewHolder(View itemView, IItemViewActionCallback callback) : base(itemView, callback)
                {
                    Name = itemView.FindViewById<TextView>(Resource.Id.tv_name);
                }
            }
        }
    }
}
