/*
 * Section heading row in a detail form. It owns an ordered list of items and keeps their
 * visibility in step with its own.
 */
using System.Collections.Generic;
using Android.Views;
using Android.Widget;

namespace Gartatec.Droid.DetailItems
{
    public class DetailSection : BaseDetailItem
    {
        List < BaseDetailItem > _detailItems;
        public IReadOnlyList<BaseDetailItem> DetailItems => _detailItems;

        /// <summary>
        /// Showing or hiding the section applies the same value to every item it holds.
        /// </summary>
        public override bool Visible
        {
            get => base.Visible;
            set
            {
                base.Visible = value;

                foreach (var item in _detailItems)
                    item.Visible = value;
            }
        }

        public DetailSection(IBaseDetailItemHost host) : base(host)
        {
            _detailItems = new List<BaseDetailItem>();
        }

        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.detail_section);

            return view;
        }

        /// <summary>
        /// The title view is hidden when the section is first in the form and has no title. This
        /// overrides the Visible state set by the base refresh.
        /// </summary>
        public override void RefreshItem()
        {
            base.RefreshItem();

            var tvTitle = View as TextView;
            tvTitle.Text = Title;
            tvTitle.Paint.FakeBoldText = BoldTitle;

            bool visible = Visible;
            if (Position == 0 && string.IsNullOrEmpty(Title))
            {
                visible = false;
            }

            tvTitle.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        public void RefreshSection()
        {
            RefreshItem();

            foreach (var item in _detailItems)
                item.RefreshItem();
        }

        /// <summary>
        /// Only the list is cleared; item views already placed in the layout stay where they are.
        /// </summary>
        public void ClearItems()
        {
            _detailItems.Clear();
        }

        /// <summary>
        /// Sections cannot be nested. An item added to a hidden section is hidden as well. Adding
        /// an item here does not put its view in the layout; DetailItemsLayout.AddItems does that.
        /// </summary>
        public void AddItem(BaseDetailItem item)
        {
            if (item is DetailSection)
                throw new System.ArgumentException("Can't add DetailSection");
            _detailItems.Add(item);

            if(Visible == false)
            {
                item.Visible = false;
            }
        }

        public void RemoveItem(BaseDetailItem item)
        {
            _detailItems.Remove(item);
        }
    }
}
