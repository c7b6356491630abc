/*
 * Builds the detail-edit form for an elevation: one section holds a label text field and a height
 * field, a second holds an assignment action row, and a third, present only when the bound info
 * object asks for it, holds a switch for the cutout-details pop-up setting. ElevationDetailsInfo
 * is the bound object. When constructed, it copies the label and wall height from an IElevation,
 * and the items read and write those copies through their Getter and Setter delegates. The
 * assignment row edits nothing and only raises OnAssignmentClicked for a subscriber.
 */
using Android.Content;
using Android.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Dimensions;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;
using Gartatec.ValvoLio.Setting;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.ShapeDetails
{
    public class ElevationDetailsLayout : DetailItemsLayout<ElevationDetailsInfo>
    {
        /// <summary>
        /// Raised with this layout as sender and empty args when the assignment row is tapped; with
        /// no subscriber the tap does nothing.
        /// </summary>
        public event EventHandler OnAssignmentClicked;

        /// <summary>
        /// These bounds give the height item a range of 0 to 9 feet; in the LengthItem call below
        /// they are passed maximum first, then minimum.
        /// </summary>
        private readonly Length MinHeight = Length.FromFeet(0);
        private readonly Length MaxHeight = Length.FromFeet(9);

        public ElevationDetailsLayout(Context context) : base(context)
        {
        }

        public ElevationDetailsLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ElevationDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ElevationDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public ElevationDetailsLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            var formSection = new DetailSection(this);
            sections.Add(formSection);

            formSection.AddItem(new EditTextItem<ElevationDetailsInfo>(this)
            {
                Title = GetString(Resource.String.label),
                Getter = e => e.Label,
                Setter = (e, s) => e.Label = s,
            });

            formSection.AddItem(new LengthItem<ElevationDetailsInfo>(this, MaxHeight, MinHeight)
            {
                Title = GetString(Resource.String.height),
                Getter = e => e.ElevationHeight,
                Setter = (e, d) => e.ElevationHeight = d
            });

            var assignmentSection = new DetailSection(this);
            sections.Add(assignmentSection);

            assignmentSection.AddItem(new ActionItem<ElevationDetailsInfo, string>(this)
            {
                Title = GetString(Resource.String.assignment),
                Action = i => { OnAssignmentClicked?.Invoke(this, EventArgs.Empty); }
            });

            // DataContext is read while the sections are built, so it must already be set when
            // this runs. The switch binds to the global Setting.IsShowCutoutDetailsEntry rather
            // than to the info object, so toggling it changes that setting directly.
            if (DataContext.IsShowCutoutDetailsEntry)
            {
                var settingSection = new DetailSection(this);

                sections.Add(settingSection);
                settingSection.AddItem(new SwitchItem<ElevationDetailsInfo>(this)
                {
                    Title = GetString(Resource.String.pop_up_cutout_details_entry),
                    Getter = s => Setting.IsShowCutoutDetailsEntry,
                    Setter = (s, b) => Setting.IsShowCutoutDetailsEntry = b
                });
            }

            return sections;
        }
    }

    public class ElevationDetailsInfo
    {
        public string Label { get; set; }
        public double ElevationHeight { get; set; }

        public bool IsShowCutoutDetailsEntry { get; set; }

        public ElevationDetailsInfo(IElevation elevation, bool showEntry)
        {
            Label = elevation.Label;
            // Only the numeric Value of WallHeight is kept, so later edits land in this plain
            // double and not on the elevation.
            ElevationHeight = elevation.WallHeight.Value;

            IsShowCutoutDetailsEntry = showEntry;
        }
    }
}
