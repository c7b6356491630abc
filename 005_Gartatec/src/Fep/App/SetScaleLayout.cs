/*
 * Defines a form for entering a scale. It has one section with a length field for the actual size
 * and a list picker for the direction. Both items are bound to a SetScaleInfo through getter and
 * setter lambdas. SetScaleInfo is the plain value holder the form edits, and its direction starts
 * as ScaleDirection.Both.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Fep.DetailItems;
using Gartatec.ValvoLio;
using ListItem = Gartatec.Droid.DetailItems.ListItem<Gartatec.Fep.App.SetScaleInfo, Gartatec.Fep.App.ScaleDirection>;

namespace Gartatec.Fep.App
{
    public class SetScaleLayout : DetailItemsLayout<SetScaleInfo>
    {
        public SetScaleLayout(Context context) : base(context) { }

        public SetScaleLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public SetScaleLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public SetScaleLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public SetScaleLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Returns a single section; each item reads its value from the bound SetScaleInfo and
        /// writes the user's edit back through its Setter.
        /// </summary>
        protected override List<DetailSection> InitDetailSections()
        {
            var list = new List<DetailSection>();
            var section = new DetailSection(this);
            list.Add(section);

            // The length item reads and writes SetScaleInfo.Length.
            section.AddItem(new LengthItem<SetScaleInfo>(this)
            {
                Title = GetString(Resource.String.actual_size),
                Getter = (s) => s.Length,
                Setter = (s, d) => { s.Length = d; }
            });

            // The choices are the ScaleDirection values from CommonUtil.EnumToList; the selected
            // value is written back to ScaleDirection.
            section.AddItem(new ListItem(this)
            {
                Title = GetString(Resource.String.direction),
                Data = CommonUtil.EnumToList<ScaleDirection>(),
                Getter = (s) => s.ScaleDirection,
                Setter = (s, d) => { s.ScaleDirection = d; }
            });

            return list;
        }
    }

    public class SetScaleInfo
    {
        public double Length { get; set; }
        public ScaleDirection ScaleDirection { get; set; } = ScaleDirection.Both;
    }
}
