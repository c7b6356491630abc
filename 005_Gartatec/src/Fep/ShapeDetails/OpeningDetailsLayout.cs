/*
 * Builds the Android panel for editing one door or window on a wall. InitData picks width and
 * height limits for the unit's shape type, and InitDetailSections then builds items whose getters
 * and setters read and write the wall unit in DataContext. Those limits are passed into the item
 * constructors, so they must be set before the sections are built. Most setters call
 * RefreshAllItems, because width, position and door options change what other items show. Doors
 * get extra items and a second section whose action raises AssignmentClicked.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Java.Lang;
using Gartatec.Dimensions;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Dialogs;
using Gartatec.Fep.Model;
using Gartatec.ValvoLio;

namespace Gartatec.Fep.ShapeDetails {
    public class OpeningDetailsLayout : DetailItemsLayout<OpeningDetailInfo> {
        /// <summary>
        /// Fixed per-type limits. InitData copies them into the wall-unit fields below, and the
        /// width, height and floor-distance items use them as their bounds.
        /// </summary>
        readonly Length MinDoorWidth = Length.FromFeet(1);
        readonly Length MaxDoorWidth = Length.FromFeet(40);
        readonly Length MinDoorHeight = Length.FromFeet(3);
        readonly Length MaxDoorHeight = Length.FromFeet(15);
        readonly Length MinDoorDistance = Length.FromInches(1);
        readonly Length MinWindowWidth = Length.FromFeet(1);
        readonly Length MaxWindowWidth = Length.FromFeet(10);
        readonly Length MinWindowHeight = Length.FromFeet(1);
        readonly Length MaxWindowHeight = Length.FromFeet(15);
        readonly Length MinWindowDistanceFromFloor = Length.FromInches(0);

        /// <summary>
        /// The limits for the unit now being edited. Only Door and Window assign them, so other
        /// shape types leave whatever values were there before.
        /// </summary>
        Length MinWallUnitWidth;
        Length MaxWallUnitWidth;

        Length MinWallUnitHeight;
        Length MaxWallUnitHeight;

        /// <summary>
        /// Raised by the assignment action item in the door's second section, with null event args.
        /// </summary>
        public event EventHandler AssignmentClicked;

        public OpeningDetailsLayout(Context context) : base(context)
        {
        }

        public OpeningDetailsLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public OpeningDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public OpeningDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public OpeningDetailsLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Example: a door gets width 1 to 40 ft and height 3 to 15 ft. A window gets width 1 to 10
        /// ft and height 1 to 15 ft.
        /// </summary>
        protected override void InitData(OpeningDetailInfo info)
        {
            base.InitData(info);

            switch (info.Wall.ShapeType) {
                case ShapeType.Door:
                    MinWallUnitWidth = MinDoorWidth;
                    MaxWallUnitWidth = MaxDoorWidth;
                    MinWallUnitHeight = MinDoorHeight;
                    MaxWallUnitHeight = MaxDoorHeight;
                    break;
                case ShapeType.Window:
                    MinWallUnitWidth = MinWindowWidth;
                    MaxWallUnitWidth = MaxWindowWidth;
                    MinWallUnitHeight = MinWindowHeight;
                    MaxWallUnitHeight = MaxWindowHeight;
                    break;
            }
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();

            var s = new DetailSection(this);
            sections.Add(s);

            s.BoldTitle = true;
            // Only doors get a label item, reached by casting the door's wall to ITextShape. A
            // window section has just a title before the shared items.
            switch (DataContext.Wall.ShapeType) {
                case ShapeType.Door:
                    s.Title = GetString(Resource.String.door_details);
                    s.AddItem(new EditTextItem<OpeningDetailInfo>(this) {
                        Title = GetString(Resource.String.label),
                        Getter = w => ((ITextShape)w.Wall).Label,
                        Setter = (w, s) => ((ITextShape)w.Wall).Label = s
                    });
                    break;
                case ShapeType.Window:
                    s.Title = GetString(Resource.String.window_details);
                    break;
            }

            // LengthItem takes the maximum first and the minimum second, the reverse of the field
            // order.
            s.AddItem(new LengthItem<OpeningDetailInfo>(this, MaxWallUnitWidth, MinWallUnitWidth) {
                Title = GetString(Resource.String.width),
                Getter = w => w.Wall.Width,
                Setter = (w, p) => {
                    // Refreshing redraws the two corner distances, which both depend on Width.
                    w.Wall.Width = p;
                    RefreshAllItems();
                }
            });

            s.AddItem(new LengthItem<OpeningDetailInfo>(this, MaxWallUnitHeight, MinWallUnitHeight) {
                Title = GetString(Resource.String.height),
                Getter = w => w.Wall.Height,
                Setter = (w, p) => {
                    w.Wall.Height = p;
                    RefreshAllItems();
                }
            });

            s.AddItem(new LengthItem<OpeningDetailInfo>(this) {
                Title = GetString(Resource.String.distance_from_left_corner),
                Getter = w => WallUnitHelper.GetWallUnitLeftPosition(w.Wall),
                Setter = (w, p) => {
                    // Position holds the distance from the right corner, so a left distance p is
                    // converted as line length minus width minus p. Example: a 120 in floor line,
                    // a 36 in unit and a left distance of 30 give a Position of 54.
                    w.Wall.Position = -p + w.Wall.FloorLine.GeoLine.Length - w.Wall.Width;
                    RefreshAllItems();
                }
            });

            s.AddItem(new LengthItem<OpeningDetailInfo>(this) {
                Title = GetString(Resource.String.distance_from_right_corner),
                Getter = w => WallUnitHelper.GetWallUnitRightPosition(w.Wall),
                Setter = (w, p) => {
                    // The right distance is stored directly, capped at length minus width so the
                    // unit ends at the left corner. Example: a 120 in line, a 36 in unit and an
                    // entry of 100 store 84.
                    var max = w.Wall.FloorLine.GeoLine.Length - w.Wall.Width;
                    w.Wall.Position = System.Math.Min(max, p);
                    RefreshAllItems();
                }
            });

            switch (DataContext.Wall.ShapeType) {
                case ShapeType.Window:
                    // The floor-distance bound is computed once, when the sections are built, from
                    // the current wall and window heights.
                    s.AddItem(new LengthItem<OpeningDetailInfo>(this, GetMaxDistanceFromFloor(DataContext.Wall), MinWindowDistanceFromFloor) {
                        Title = GetString(Resource.String.distance_from_floor),
                        Getter = w => ((IWindow)w.Wall).Altitude,
                        Setter = (w, p) => ((IWindow)w.Wall).Altitude = p,
                    });
                    break;
                case ShapeType.Door:
                    // These switches are cast to IDoor and refresh everything, since the door's
                    // drawn swing depends on them.
                    var openOnLeftItem = new SwitchItem<OpeningDetailInfo>(this) {
                        Title = GetString(Resource.String.open_on_left),
                        Getter = w => ((IDoor)w.Wall).OpenLeft,
                        Setter = (w, b) => {
                            ((IDoor)w.Wall).OpenLeft = b;
                            RefreshAllItems();
                        },
                    };
                    var openInRoomItem = new SwitchItem<OpeningDetailInfo>(this) {
                        Title = GetString(Resource.String.open_in_room),
                        Getter = w => ((IDoor)w.Wall).OpenIn,
                        Setter = (w, b) => {
                            ((IDoor)w.Wall).OpenIn = b;
                            RefreshAllItems();
                        },
                    };
                    // Choosing a style shows or hides the two switches through UpdateItemsVisible.
                    // They are also listed in the style item's AffectedItems.
                    var doorStyleItem = new ListItem<OpeningDetailInfo, DoorStyle> (this) {
                        Title = GetString(Resource.String.style),
                        Data = CommonUtil.EnumToList<DoorStyle>(),
                        Getter = w => ((IDoor)w.Wall).Style,
                        Setter = (w, ds) => {
                            ((IDoor)w.Wall).Style = ds;
                            UpdateItemsVisible(ds, openOnLeftItem, openInRoomItem);
                        },
                    };
                    doorStyleItem.AffectedItems.Add(openOnLeftItem);
                    doorStyleItem.AffectedItems.Add(openInRoomItem);

                    // Items are added in display order: the style first, then the two switches it
                    // governs.
                    s.AddItem(doorStyleItem);
                    s.AddItem(openOnLeftItem);
                    s.AddItem(openInRoomItem);

                    var door = (IDoor)DataContext.Wall;
                    // Applies visibility for the style the door already has, because the style
                    // setter runs only when the style changes.
                    UpdateItemsVisible(door.Style, openOnLeftItem, openInRoomItem);

                    // The pop-up entry toggle is added only when the info object asks for it, and
                    // it writes to the info object rather than to the wall.
                    if (DataContext.ShowExtraItem) {
                        s.AddItem(new SwitchItem<OpeningDetailInfo>(this) {
                            Title = GetString(Resource.String.pop_up_door_parameter_entry),
                            Getter = w => w.IsShowDoorParameterEntry,
                            Setter = (w, b) => w.IsShowDoorParameterEntry = b,
                        });
                    }

                    // The assignment action sits in a separate, untitled section that follows the
                    // door details.
                    s = new DetailSection(this);
                    sections.Add(s);

                    s.AddItem(new ActionItem<OpeningDetailInfo, string>(this) {
                        Title = GetString(Resource.String.assignment),
                        Action = ai => AssignmentClicked?.Invoke(this, null)
                    });

                    break;
            }

            return sections;
        }

        /// <summary>
        /// Only Common and French (swing) doors have a side to open on. Sliding and folding doors
        /// still have an inward or outward direction, and every other style hides both switches.
        /// </summary>
        void UpdateItemsVisible(DoorStyle style, BaseDetailItem openOnLeftItem, BaseDetailItem openInRoomItem)
        {
            // Example: a Sliding door hides the left switch but keeps the in-room switch visible.
            openOnLeftItem.Visible = style == DoorStyle.Common || style == DoorStyle.French;
            openInRoomItem.Visible = style == DoorStyle.Common || style == DoorStyle.French || style == DoorStyle.Sliding || style == DoorStyle.Folding;
        }

        Length GetMaxDistanceFromFloor(IWallUnit wallUnit)
        {
            // The ceiling is the parent wall's height minus the unit's height, floored at zero.
            // Example: a 96 wall and a 48 window give 48, and a 100 window on a 96 wall gives 0.
            double d = wallUnit.FloorLine.Wall.Height - wallUnit.Height;
            d = d < 0 ? 0 : d;
            return new Length(d);
        }
    }
}
