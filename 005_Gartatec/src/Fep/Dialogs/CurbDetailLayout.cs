/*
 * Builds the curb dialog's edit form as two sections: two length fields for thickness and height,
 * then two switches for the missing-wall and enlarge flags. Each item reads and writes the bound
 * CurbsInfo.
 */
using System.Collections.Generic;

using Android.Content;

using Gartatec.Droid.DetailItems;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Model;

namespace Gartatec.Fep.Dialogs
{
    internal class CurbDetailLayout : DetailItemsLayout<CurbsInfo>
    {
        public CurbDetailLayout(Context context) : base(context)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var result = new List<DetailSection>();

            var section = new DetailSection(this);
            result.Add(section);

            // Thickness binds through explicit getter and setter lambdas, while the other three
            // items bind by property name.
            section.AddItem(new LengthItem<CurbsInfo>(this)
            {
                Title = GetString(Resource.String.thickness),
                Getter = e => e.Thickness,
                Setter = (e, d) => e.Thickness = d,
            });

            section.AddItem(new LengthItem<CurbsInfo>(this)
            {
                Title = GetString(Resource.String.height),
                Property = nameof(CurbsInfo.Height),
            });

            // Reassigning section starts the second group; the first group stays in result.
            section = new DetailSection(this);
            result.Add(section);

            section.AddItem(new SwitchItem<CurbsInfo>(this)
            {
                Title = GetString(Resource.String.missing_wall),
                Property = nameof(CurbsInfo.MissingWall)
            });
            // The enlarge switch carries a description string as well as a title.
            section.AddItem(new SwitchItem<CurbsInfo>(this)
            {
                Title = GetString(Resource.String.enlarge),
                Description = GetString(Resource.String.enlarge_room_area),
                Property = nameof(CurbsInfo.Inflate)
            });

            return result;
        }
    }
}
