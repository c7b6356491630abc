/*
 * Builds the save-template form: a label field on the shape, then target checkboxes that act as a
 * single-choice group. Each checkbox setter ignores the passed value. On a pad it selects its own
 * target, clears the other two and refreshes every item so the other boxes redraw unchecked.
 * Tapping an already selected box does nothing, so a selection cannot be cleared by tapping it.
 * Off a pad the setters return at once and the preselected target cannot change. Which second box
 * appears depends on whether the shape is a room.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Util;

using Gartatec.Droid.DetailItems;
using Gartatec.Fep.App;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Model;
using Gartatec.Fep.ShapeDetails;
using Gartatec.Measurement;
using Gartatec.ValvoLio.Setting;

namespace Gartatec.Fep.Dialogs
{
    internal class SaveTemplateLayout : DetailItemsLayout<SaveTemplateInfo>
    {
        private CheckBoxItem<SaveTemplateInfo> _showerItem;
        private CheckBoxItem<SaveTemplateInfo> _roomItem;
        private CheckBoxItem<SaveTemplateInfo> _elevationItem;

        public SaveTemplateLayout(Context context) : base(context)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var result = new List<DetailSection>();
            var section = new DetailSection(this);
            result.Add(section);

            section.AddItem(new EditTextItem<SaveTemplateInfo>(this)
            {
                Title = GetString(Resource.String.label),
                Getter = e => e.Shape.Label,
                Setter = (e, s) => e.Shape.Label = s,
            });

            section = new DetailSection(this);
            result.Add(section);

            // Getters read DataContext rather than the item's argument, so all three boxes reflect
            // the same shared flags.
            _showerItem = new CheckBoxItem<SaveTemplateInfo>(this)
            {
                Title = "Shower",
                Getter = s => DataContext.SaveToShower,
                Setter = (s, v) =>
                {
                    if(!Setting.IsPad())
                    {
                        return;
                    }
                    if(DataContext.SaveToShower)
                    {
                        return;
                    }
                    DataContext.SaveToShower = true;
                    DataContext.SaveToElevation = false;
                    DataContext.SaveToRoom = false;
                    RefreshAllItems();
                }
            };

            _roomItem = new CheckBoxItem<SaveTemplateInfo>(this)
            {
                Title = GetString(Resource.String.room),
                Getter = s => DataContext.SaveToRoom,
                Setter = (s, v) =>
                {
                    if(!Setting.IsPad())
                    {
                        return;
                    }
                    // Example: with Shower selected, tapping Room sets Shower and Elevation false
                    // and Room true, then RefreshAllItems redraws Shower unchecked. Tapping Room
                    // again hits this early return.
                    if(DataContext.SaveToRoom)
                    {
                        return;
                    }
                    DataContext.SaveToShower = false;
                    DataContext.SaveToElevation = false;
                    DataContext.SaveToRoom = true;
                    RefreshAllItems();
                }
            };

            _elevationItem = new CheckBoxItem<SaveTemplateInfo>(this)
            {
                Title = GetString(Resource.String.elevation),
                Getter = s => DataContext.SaveToElevation,
                Setter = (s, v) =>
                {
                    if(!Setting.IsPad())
                    {
                        return;
                    }
                    if(DataContext.SaveToElevation)
                    {
                        return;
                    }
                    DataContext.SaveToShower = false;
                    DataContext.SaveToElevation = true;
                    DataContext.SaveToRoom = false;
                    RefreshAllItems();
                }
            };

            // Shower is always listed. Only on a pad does a second box appear: Room for a room
            // shape and Elevation for anything else.
            section.AddItem(_showerItem);

            if(Setting.IsPad())
            {
                // Reading DataContext.Shape here requires DataContext to be set before the
                // sections are built.
                if(DataContext.Shape is IRoom)
                {
                    section.AddItem(_roomItem);
                }
                else
                {
                    section.AddItem(_elevationItem);
                }
            }

            return result;
        }
    }

}
