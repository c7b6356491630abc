// Stand-in for the Android host: menus. MenuInflater reads app/Resources/menu/*.xml into a Menu of
// MenuItems that keep their id, title, icon, checked, enabled and visible state; the host's `menu ID`
// command selects one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        void RemoveItem(int id);
        int Size();
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
    }

    public interface IMenuItem
    {
        View ActionView { get; }
        Drawable Icon { get; }
        int ItemId { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        ISubMenu SubMenu { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        IMenuItem SetActionView(View view);
        IMenuItem SetActionView(int resId);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetShowAsAction(ShowAsAction actionEnum);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetTitle(int title);
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    public static class IMenuItemExtensions
    {
        public static IMenuItem SetTitle(this IMenuItem item, string title) => item.SetTitle(new Java.Lang.String(title));
    }

    /// <summary>The stand-in's menu: a list of items in order.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItem> items = new List<MenuItem>();

        public Menu(Context context) { Context = context; }

        public Context Context { get; }

        public IReadOnlyList<MenuItem> Items => items;

        /// <summary>Called when an item is selected (the owner: an activity, a popup, an action mode).</summary>
        public Func<IMenuItem, bool> OnSelected { get; set; }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(this, groupId, itemId, order, title);
            // Appends at the end whatever the order argument says; Android's menu inserts each
            // item by its order, so an item with a lower orderInCategory that is added later comes
            // first there but last here.
            items.Add(item);
            return item;
        }

        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = (MenuItem)Add(groupId, itemId, order, title);
            item.Sub = new SubMenu(Context, item);
            return item.Sub;
        }

        public IMenuItem FindItem(int id)
        {
            foreach (var item in items)
            {
                if (item.ItemId == id) return item;
                var inner = item.Sub?.FindItem(id);
                if (inner != null) return inner;
            }
            return null;
        }

        public IMenuItem GetItem(int index) => items[index];

        public void RemoveItem(int id) => items.RemoveAll(i => i.ItemId == id);

        public int Size() => items.Count;

        /// <summary>Selects an item as a tap on it would: its own listener, its sub-menu, then the menu's owner.</summary>
        public bool Perform(IMenuItem item)
        {
            var mi = item as MenuItem;
            if (!item.IsEnabled || !item.IsVisible) throw new InvalidOperationException("menu item " + item.TitleFormatted + " is " + (item.IsVisible ? "disabled" : "hidden"));
            if (mi?.ClickListener != null && mi.ClickListener.OnMenuItemClick(item)) return true;
            // An item shown as its own action view is that view: a tap clicks it.
            if (mi?.ActionView != null && mi.ActionView.HasOnClickListeners) return mi.ActionView.PerformClick();
            if (mi?.Intent != null) { Context.StartActivity(mi.Intent); return true; }
            return (OnSelected ?? mi?.Owner?.OnSelected)?.Invoke(item) ?? false;
        }
    }

    public sealed class SubMenu : Menu, ISubMenu
    {
        internal SubMenu(Context context, MenuItem item) : base(context) { Item = item; }

        public IMenuItem Item { get; }
    }

    public sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(Menu owner, int groupId, int itemId, int order, string title)
        {
            Owner = owner; GroupId = groupId; ItemId = itemId; Order = order; Title = title;
        }

        internal Menu Owner { get; }
        internal SubMenu Sub { get; set; }
        internal IMenuItemOnMenuItemClickListener ClickListener { get; private set; }

        public string Title { get; private set; }
        public View ActionView { get; private set; }
        public Drawable Icon { get; private set; }
        public int GroupId { get; }
        public int ItemId { get; }
        public int Order { get; }
        public bool IsCheckable { get; private set; }
        public bool IsChecked { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public bool IsVisible { get; private set; } = true;
        public ShowAsAction ShowAsAction { get; private set; }
        public ISubMenu SubMenu => Sub;
        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);
        public Intent Intent { get; private set; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public IMenuItem SetActionView(int resId) { ActionView = LayoutInflater.From(Owner.Context).Inflate(resId, null); return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = iconRes == 0 ? null : Owner.Context.Resources.GetDrawable(iconRes); return this; }
        public IMenuItem SetShowAsAction(ShowAsAction actionEnum) { ShowAsAction = actionEnum; return this; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence title) { Title = title?.ToString(); return this; }
        public IMenuItem SetTitle(int title) { Title = Owner.Context.GetString(title); return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }

        public override string ToString() => Title;
    }

    /// <summary>Reads a menu resource (app/Resources/menu) into a menu.</summary>
    public class MenuInflater : Java.Lang.Object
    {
        private readonly Context context;

        public MenuInflater(Context context) { this.context = context; }

        public void Inflate(int menuRes, IMenu menu)
        {
            string file = ResourceTable.File(menuRes) ?? throw new Resources.NotFoundException("Resource ID #0x" + menuRes.ToString("x"));
            Fill(XDocument.Load(file).Root, menu, 0);
        }

        private void Fill(XElement parent, IMenu menu, int groupId)
        {
            var res = context.Resources;
            foreach (var e in parent.Elements())
            {
                string A(string name) => e.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
                if (e.Name.LocalName == "group")
                {
                    // Only the group's id reaches its items; Android's MenuInflater also applies
                    // the group's checkableBehavior, enabled and visible attributes to every item
                    // in the group, and none of those are read here.
                    Fill(e, menu, ResourceTable.IdOfReference(A("id")));
                    continue;
                }
                if (e.Name.LocalName != "item") continue;
                int id = ResourceTable.IdOfReference(A("id"));
                int order = int.TryParse(A("orderInCategory"), out var o) ? o : 0;
                string title = res.Resolve(A("title")) ?? "";
                var sub = e.Element("menu");
                IMenuItem item = sub != null ? menu.AddSubMenu(groupId, id, order, title).Item : menu.Add(groupId, id, order, title);
                if (sub != null) Fill(sub, item.SubMenu, 0);
                if (A("checkable") == "true") item.SetCheckable(true);
                if (A("checked") == "true") item.SetChecked(true);
                if (A("enabled") == "false") item.SetEnabled(false);
                if (A("visible") == "false") item.SetVisible(false);
                int icon = ResourceTable.IdOfReference(A("icon"));
                if (icon != 0) item.SetIcon(icon);
                string show = A("showAsAction");
                // Keeps just one of three values: flags such as withText or collapseActionView,
                // which Android ORs into the value, are dropped, and any other text gives Never.
                if (show != null) item.SetShowAsAction(show.Contains("always") ? ShowAsAction.Always : show.Contains("ifRoom") ? ShowAsAction.IfRoom : ShowAsAction.Never);
                string actionLayout = A("actionLayout");
                if (actionLayout != null) item.SetActionView(ResourceTable.IdOfReference(actionLayout));
                string actionViewClass = A("actionViewClass");
                if (actionViewClass != null) item.SetActionView(LayoutInflater.From(context).CreateView(actionViewClass, null));
            }
        }
    }
}
