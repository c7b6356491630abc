/*
 * Shows the project's owner and job-site contacts as two fixed-width cards in a horizontal
 * RecyclerView. CreateView builds the adapter and routes each card's edit tap by position: 0 goes
 * to OnEditCustomerClick and 1 to OnEditJobSiteClicked. RefreshItem fills the adapter with the
 * owner first and the address second. The card title is also picked by position 0, so that list
 * order ties the callbacks, the titles and the data together.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Widget;
using Gartatec.Fep.Model;
using System.Collections.Generic;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramContactItem : DetailItem<Projects.ProjectInfo, IProjectInfo, IProjectInfo>
    {
        /// <summary>
        /// Assigned by the host. While a callback is null, a tap on that card is ignored.
        /// </summary>
        public System.Action<DiagramContactItem> OnEditCustomerClick;
        public System.Action<DiagramContactItem> OnEditJobSiteClicked;

        private DiagramContactAdapter _adapter;

        public DiagramContactItem(IDetailItemHost<Projects.ProjectInfo> host) : base(host)
        {
        }


        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.diagram_contact_item);
            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.diagram_contact_recyclerview);
            _adapter = new DiagramContactAdapter
            {
                EditClicked = (position) =>
                {
                    // Any other position is ignored, including RecyclerView.NoPosition (-1), which
                    // AdapterPosition reports for a holder no longer bound.
                    switch (position)
                    {
                        case 0:
                            OnEditCustomerClick?.Invoke(this); break;
                        case 1:
                            OnEditJobSiteClicked?.Invoke(this); break;
                    }
                }
            };
            recyclerView.SetAdapter(_adapter);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Context, LinearLayoutManager.Horizontal, false));

            return view;
        }

        /// <summary>
        /// _adapter is created in CreateView, so this must run after CreateView.
        /// </summary>
        public override void RefreshItem()
        {
            base.RefreshItem();

            // Order matters: index 0 must be the owner, which the callbacks and the owner title
            // rely on.
            var data = new List<IContactInfo>() { GetValue().ProjectOwner, GetValue().ProjectAddress };
            _adapter.Data = data;
            _adapter.NotifyDataSetChanged();
        }

        private class DiagramContactAdapter : RecyclerViewAdapter<IContactInfo>
        {
            public System.Action<int> EditClicked { get; set; }

            /// <summary>
            /// Only position 0 is titled as owner; every other position gets the job-site title.
            /// </summary>
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                ((holder as DiagramContactViewHolder))
                    .SetData(GetItem(position), position == 0);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                var view = BaseViewHolder.CreateView(parent, Resource.Layout.diagram_contact_viewholder_item);
                var viewHolder = new DiagramContactViewHolder(view, this);
                // Reads AdapterPosition at click time rather than capturing a position, so a
                // recycled holder reports the slot it currently shows.
                viewHolder.Edit.Click += (s, e) => EditClicked?.Invoke(viewHolder.AdapterPosition);

                return viewHolder;
            }
        }

        private class DiagramContactViewHolder : BaseViewHolder
        {
            public TextView Title { get; private set; }
            public TextView Edit { get; private set; }
            public TextView ContactName { get; private set; }
            public TextView ContactPhone { get; private set; }
            public TextView ContactEmail { get; private set; }
            public TextView ContactAddress { get; private set; }

            public DiagramContactViewHolder(View itemView, IItemViewActionCallback callback) : base(itemView, callback)
            {
                // Fixes each card at 270dp wide with a 10dp right gap, so the horizontal list
                // shows distinct cards instead of stretching one.
                var width = DeviceUtil.Dip2Px(itemView.Context, 270);
                var margin = DeviceUtil.Dip2Px(itemView.Context, 10);
                var layoutParam = new RecyclerView.LayoutParams(width, RecyclerView.LayoutParams.WrapContent);
                layoutParam.SetMargins(0, 0, margin, 0);
                ItemView.LayoutParameters = layoutParam;
                Title = ItemView.FindViewById<TextView>(Resource.Id.title_textview);
                Edit = ItemView.FindViewById<TextView>(Resource.Id.edit_textview);

                ContactName = ItemView.FindViewById<TextView>(Resource.Id.contact_name_textview);
                ContactPhone = ItemView.FindViewById<TextView>(Resource.Id.contact_phone_textview);
                ContactEmail = ItemView.FindViewById<TextView>(Resource.Id.contact_email_textview);
                ContactAddress = ItemView.FindViewById<TextView>(Resource.Id.contact_address_textview);
            }

            public void SetData(IContactInfo info, bool isOwner)
            {
                Title.Text = isOwner ? ItemView.Context.GetString(Resource.String.owner) : ItemView.Context.GetString(Resource.String.job_site);
                ContactName.Text = info.Name;
                // Mobile wins; Phone is used only when Mobile is null, not when it is empty.
                ContactPhone.Text = info.Mobile ?? info.Phone;
                ContactEmail.Text = info.Email;
                // Address must be non-null here; only the street is displayed.
                ContactAddress.Text = info.Address.Street;
            }
        }
    }
}
