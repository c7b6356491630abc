/*
 * Returns room label choices: the predefined "RoomLabel" text list from settings, or the
 * default_room_label resource array when that list is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gartatec.ValvoLio.Setting;
using Gartatec.Utilities;
using Android.Content;
using Gartatec.Fep.FepModel;
using Resource = Gartatec.ValvoLio.Resource;

namespace Gartatec.Utilities
{
    public static class RoomUtils
    {
        public static List<string> GetDefaultLabels(Context context)
        {
            List<string> result = FepShapeSettings.GeneralSetting.GetPredefineTextList("RoomLabel", true);
            if (result == null || result.Count == 0)
            {
                result = context.Resources.GetStringArray(Resource.Array.default_room_label).ToList();
            }
            return result;
        }
    }
}
