/*
 * Makes a PopupMenu show item icons by reading its private mPopup field through Java reflection
 * and calling setForceShowIcon(true) on that object.
 */
using AndroidX.AppCompat.Widget;
using System;

namespace Gartatec.Utilities
{
    public static class PopMenuHelper
    {
        public static void SetForceShowIcon(this PopupMenu menu)
        {
            var classPopuMenu = menu.Class;
            //获取PopupMenu的字段mPopup
            var field = classPopuMenu.GetDeclaredField("mPopup");
            field.Accessible = true;
            //pass 获取的字段
            var obj = field.Get(menu);
            //执行setForceShowIcon 方法
            obj
                .Class
                .GetDeclaredMethod("setForceShowIcon", Java.Lang.Boolean.Type)
                .Invoke(obj, true);
        }
    }
}
