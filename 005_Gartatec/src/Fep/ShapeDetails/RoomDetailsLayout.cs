/*
 * Builds the Android detail form for a RoomDetailsInfo as three sections of items, each bound
 * through getter and setter lambdas. The first section holds the editable label, duplication, wall
 * height and self coving size. The second holds read-only floor area, perimeters, door count and
 * wall area, and the third holds a switch for the room label pop-up. Visibility is read from
 * DataContext.IsPreAddRoom while the sections are built, so the info must already be assigned; the
 * pre-add flag hides the measured items and shows the switch instead.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Validators;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Gartatec.ValvoLio.Validators;
using Gartatec.ValvoLio.Setting;
using Gartatec.Measurement;
using Gartatec.ValvoLio;
using Gartatec.Utilities;
using Gartatec.Fep.Converters;

namespace Gartatec.Fep.ShapeDetails
{
    public class RoomDetailsLayout : DetailItemsLayout<RoomDetailsInfo>
    {
        public RoomDetailsLayout(Context context) : base(context)
        {
        }

        public RoomDetailsLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RoomDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RoomDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// This is the constructor the Xamarin.Android runtime uses when it wraps an existing Java
        /// object.
        /// </summary>
        public RoomDetailsLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            var section = new DetailSection(this);
            sections.Add(section);

            var defaultLabels = RoomUtils.GetDefaultLabels(Context);
            // The combo offers RoomUtils' default labels as choices, and the chosen text goes
            // straight into RoomLabel.
            var roomLabelItem = new ComboItem<RoomDetailsInfo>(this)
            {
                Title = GetString(Resource.String.label),
                Data = defaultLabels,
                Getter = r => r.RoomLabel,
                Setter = (r, s) => r.RoomLabel = s
            };
            roomLabelItem.AddValidator(new RequiredValidator(Context));
            section.AddItem(roomLabelItem);

            // Editing is enabled only when the license's IsRoomDuplicationEnabled returns true.
            // The input type allows a leading minus sign, and the text becomes an int through
            // IntergerConverter.
            var duplicationItem = new EditTextItem<RoomDetailsInfo, int>(this)
            {
                Title = GetString(Resource.String.duplication),
                IsEnableFunc = () => M2Client.Instance.License.IsRoomDuplicationEnabled(),
                InputType = InputTypes.ClassNumber | InputTypes.NumberFlagSigned,
                Converter = IntergerConverter.Instance,
                Getter = l => l.Duplication,
                Setter = (l, duplication) => l.Duplication = duplication
            };
            duplicationItem.AddValidator(new DuplicationValidator(Context));
            section.AddItem(duplicationItem);

            // The setter goes through SetWallHeight, so an out-of-range entry leaves RoomHeight as
            // it was, while a valid one rewrites the walls and WallArea. While the walls differ in
            // height, the formatter shows the different_wall_size string instead of the 0.0 that
            // RoomHeight holds.
            var wallHeightItem = new LengthItem<RoomDetailsInfo>(this)
            {
                Title = GetString(Resource.String.wall_height),
                Getter = r => r.RoomHeight,
                Setter = (r, s) => r.SetWallHeight(s),
                Formatter = d => DataContext.IsDifferentSize ? GetString(Resource.String.different_wall_size) : Measurement.Measure.LengthToString(d),
                Visible = !DataContext.IsPreAddRoom
            };
            section.AddItem(wallHeightItem);

            // This item is built with 5 ft and 0 ft lengths passed to it. Its value is kept only
            // in PreSelfCovingSize and is not written to the floor here.
            section.AddItem(new LengthItem<RoomDetailsInfo>(this, Dimensions.Length.FromFeet(5), Dimensions.Length.FromFeet(0))
            {
                Title = GetString(Resource.String.self_coving_size),
                Getter = r => r.PreSelfCovingSize,
                Setter = (r, d) => r.PreSelfCovingSize = d,
                Visible = !DataContext.IsPreAddRoom
            });

            section = new DetailSection(this);
            sections.Add(section);

            // The second section shows strings that RoomDetailsInfo computed once in its
            // constructor.
            var areaItem = new LabelItem<RoomDetailsInfo>(this)
            {
                Title = GetString(Resource.String.floor_area),
                Getter = r => r.RoomArea,
                Visible = !DataContext.IsPreAddRoom
            };
            section.AddItem(areaItem);

            section.AddItem(new LabelItem<RoomDetailsInfo>(this)
            {
                Title = GetString(Resource.String.perimeter),
                Getter = r => r.Pemimeter,
                Clickable = false,
                Visible = !DataContext.IsPreAddRoom
            });

            section.AddItem(new LabelItem<RoomDetailsInfo>(this)
            {
                Title = GetString(Resource.String.perimeter_less_door_width),
                Getter = r => r.RoomLessDoorPerimeter,
                Clickable = false,
                Visible = !DataContext.IsPreAddRoom
            });

            section.AddItem(new LabelItem<RoomDetailsInfo>(this)
            {
                Title = GetString(Resource.String.number_of_door),
                Getter = r => r.DoorCount,
                Clickable = false,
                Visible = !DataContext.IsPreAddRoom
            });

            var wallAreaItem = new LabelItem<RoomDetailsInfo>(this)
            {
                Title = GetString(Resource.String.wall_area),
                Getter = r => r.WallArea,
                Clickable = false,
                Visible = !DataContext.IsPreAddRoom
            };
            section.AddItem(wallAreaItem);

            // SetWallHeight recomputes WallArea, so the wall height item names the wall area item
            // as affected by it.
            wallHeightItem.AffectedItems = new List<BaseDetailItem>
            {
                wallAreaItem
            };

            section = new DetailSection(this);
            sections.Add(section);

            // This switch is shown only for the pre-add room, the reverse of the measured items
            // above. It edits the info's copy of the setting, which was read from
            // Setting.IsShowRoomLabelEntry.
            section.AddItem(new SwitchItem<RoomDetailsInfo>(this)
            {
                Title = GetString(Resource.String.pop_up_room_label_entry),
                Getter = s => s.IsShowRoomLabelEntry,
                Setter = (s, b) => s.IsShowRoomLabelEntry = b,
                Visible = DataContext.IsPreAddRoom
            });

            return sections;
        }

        /// <summary>
        /// This is the same lookup as in RoomDetailsInfo: it returns the floor's self coving size,
        /// or 0.0 when it has none.
        /// </summary>
        private double GetSelfCovingSize(IRoom room)
        {
            var floor = room.Floor as IFepFloor;
            return floor.SelfCovingSize.HasValue ? floor.SelfCovingSize.Value : 0.0;
        }
    }
}
