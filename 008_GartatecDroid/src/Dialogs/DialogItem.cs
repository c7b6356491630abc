/*
 * Describes one row of a list dialog: resource ids for its title and icon, arrow and new flags,
 * and the action to run when the row is tapped.
 */
using System;

namespace Gartatec.Droid.Dialogs
{
    public class DialogItem : Java.Lang.Object
    {
        public int Title { get; set; }

        public int Icon { get; set; }

        public bool IsShowArrow { get; set; }

        public bool IsNew { get; set; }

        public Action ItemClick { get; set; }

        public DialogItem(int titile, int icon, bool showArrow = false, bool isNew = false) : this(titile, icon)
        {
            IsShowArrow = showArrow;
            IsNew = isNew;
        }

        /// <summary>
        /// An icon id of 0, the default, makes the list row hide its icon view.
        /// </summary>
        public DialogItem(int titile, int icon = 0)
        {
            Title = titile;
            Icon = icon;
        }
    }
}
