/*
 * Builds the form for a room sized by width and length. InitDetailSections returns three sections:
 * a label picked from default labels, a width and a length, and a Disto action row. Each item
 * reads and writes the BySizeRoomInfo through its Getter and Setter lambdas, so the form keeps no
 * separate copy of the values. A Disto tap is not handled here; it is forwarded to whoever sets
 * OnDistoItemClick.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Dimensions;
using Gartatec.Droid;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Validators;
using Gartatec.Fep.DetailItems;
using Gartatec.Utilities;
using Google.Android.Material.Snackbar;

namespace Gartatec.Fep.App
{
    public class RoomBySizeLayout : DetailItemsLayout<BySizeRoomInfo>
    {
        public Action<BaseDetailItem, View> OnItemFocusChanged { get; set; }
        public Action<BaseDetailItem> OnDistoItemClick { get; set; }

        /// <summary>
        /// Bounds for both length items, passed as maximum then minimum, so that width and length
        /// are each limited to the range from 1 to 500 feet.
        /// </summary>
        private readonly Length MinLength = Length.FromFeet(1);
        private readonly Length MaxLength = Length.FromFeet(500);

        public RoomBySizeLayout(Context context)
            : base(context)
        {
        }

        public RoomBySizeLayout(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public RoomBySizeLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        public RoomBySizeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            // 標籤
            var section = new DetailSection(this);
            sections.Add(section);

            // The combo lists the default labels from RoomUtils and stores the chosen string in
            // RoomLabel; a RequiredValidator is attached to it just below.
            var labelItem = new ComboItem<BySizeRoomInfo>(this)
            {
                Title = GetString(Resource.String.ItemLabel),
                Data = RoomUtils.GetDefaultLabels(Context),
                Getter = r => r.RoomLabel,
                Setter = (r, s) => r.RoomLabel = s
            };
            labelItem.AddValidator(new RequiredValidator(Context));
            section.AddItem(labelItem);

            // 區域
            section = new DetailSection(this);
            sections.Add(section);

            section.AddItem(new LengthItem<BySizeRoomInfo>(this, MaxLength, MinLength)
            {
                Title = GetString(Resource.String.Width),
                Getter = r => r.Width,
                Setter = (r, d) => r.Width = d
            });
            section.AddItem(new LengthItem<BySizeRoomInfo>(this, MaxLength, MinLength)
            {
                Title = GetString(Resource.String.Length),
                Getter = r => r.Length,
                Setter = (r, d) => r.Length = d
            }); ;

            // Disto
            section = new DetailSection(this);
            sections.Add(section);

            var distoItem = new ActionItem<BySizeRoomInfo, string>(this)
            {
                Title = GetString(Resource.String.Disto),
                IconBitmapId = Resource.Drawable.Disto16
            };

            // The action ignores its argument and passes the item itself to OnDistoItemClick; with
            // no handler set, a tap does nothing.
            distoItem.Action = i =>
            {
                OnDistoItemClick?.Invoke(distoItem);
            };

            section.AddItem(distoItem);

            // A new list and new items are built on each call, so no item is shared between calls.
            return sections;
        }
    }
}
