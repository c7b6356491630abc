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
        bool HasVisibleItems { get; }
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(int groupId, int itemId, int order, int titleRes);
        IMenuItem Add(string title);
        IMenuItem Add(int titleRes);
        ISubMenu AddSubMenu(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(string title);
        void Clear();
        void Close();
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        void RemoveGroup(int groupId);
        void RemoveItem(int id);
        void SetGroupCheckable(int group, bool checkable, bool exclusive);
        void SetGroupEnabled(int group, bool enabled);
        void SetGroupVisible(int group, bool visible);
        int Size();
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
        ISubMenu SetHeaderTitle(string title);
    }

    public interface IMenuItem
    {
        View ActionView { get; }
        bool HasSubMenu { get; }
        Drawable Icon { get; }
        int GroupId { get; }
        int ItemId { get; }
        int Order { get; }
        bool IsCheckable { get; }
        bool IsChecked { get; }
        bool IsEnabled { get; }
        bool IsVisible { get; }
        ISubMenu SubMenu { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        Intent Intent { get; }
        bool CollapseActionView();
        bool ExpandActionView();
        IMenuItem SetActionView(View view);
        IMenuItem SetActionView(int resId);
        IMenuItem SetCheckable(bool checkable);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetIcon(Drawable icon);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIntent(Intent intent);
        IMenuItem SetShowAsAction(ShowAsAction actionEnum);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetTitle(int title);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
    }

    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    public static class IMenuItemExtensions
    {
        public static IMenuItem SetTitle(this IMenuItem item, string title) => item.SetTitle(new Java.Lang.String(title));

        public static IMenuItem SetTitleCondensed(this IMenuItem item, string title) => item;
    }

    public static class IMenuExtensions
    {
        public static ISubMenu AddSubMenu(this IMenu menu, int groupId, int itemId, int order, Java.Lang.ICharSequence title) => menu.AddSubMenu(groupId, itemId, order, title?.ToString());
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

        public bool HasVisibleItems => items.Any(i => i.IsVisible);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(this, groupId, itemId, order, title);
            items.Add(item);
            return item;
        }

        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) => Add(groupId, itemId, order, Context.GetString(titleRes));

        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public IMenuItem Add(int titleRes) => Add(0, 0, 0, titleRes);

        public IMenuItem Add(Java.Lang.ICharSequence title) => Add(0, 0, 0, title?.ToString());

        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => Add(groupId, itemId, order, title?.ToString());

        public ISubMenu AddSubMenu(int groupId, int itemId, int order, string title)
        {
            var item = (MenuItem)Add(groupId, itemId, order, title);
            item.Sub = new SubMenu(Context, item);
            return item.Sub;
        }

        public ISubMenu AddSubMenu(string title) => AddSubMenu(0, 0, 0, title);

        public void Clear() => items.Clear();

        public void Close() { }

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

        public void RemoveGroup(int groupId) => items.RemoveAll(i => i.GroupId == groupId);

        public void RemoveItem(int id) => items.RemoveAll(i => i.ItemId == id);

        public void SetGroupCheckable(int group, bool checkable, bool exclusive) { foreach (var i in items.Where(i => i.GroupId == group)) i.SetCheckable(checkable); }

        public void SetGroupEnabled(int group, bool enabled) { foreach (var i in items.Where(i => i.GroupId == group)) i.SetEnabled(enabled); }

        public void SetGroupVisible(int group, bool visible) { foreach (var i in items.Where(i => i.GroupId == group)) i.SetVisible(visible); }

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
            return (OnSelected ?? (mi?.Owner as Menu)?.OnSelected)?.Invoke(item) ?? false;
        }
    }

    public sealed class SubMenu : Menu, ISubMenu
    {
        internal SubMenu(Context context, MenuItem item) : base(context) { Item = item; }

        public IMenuItem Item { get; }

        public ISubMenu SetHeaderTitle(string title) => this;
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
        public bool HasSubMenu => Sub != null;
        public Drawable Icon { get; private set; }
        public int GroupId { get; }
        public int ItemId { get; }
        public int Order { get; }
        public bool IsCheckable { get; private set; }
        public bool IsChecked { get; private set; }
        public bool IsEnabled { get; private set; } = true;
        public bool IsVisible { get; private set; } = true;
        public bool IsActionViewExpanded { get; private set; }
        public ShowAsAction ShowAsAction { get; private set; }
        public ISubMenu SubMenu => Sub;
        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);
        public Intent Intent { get; private set; }

        public bool CollapseActionView() { IsActionViewExpanded = false; return true; }
        public bool ExpandActionView() { IsActionViewExpanded = true; return true; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public IMenuItem SetActionView(int resId) { ActionView = LayoutInflater.From(Owner.Context).Inflate(resId, null); return this; }
        public IMenuItem SetCheckable(bool checkable) { IsCheckable = checkable; return this; }
        public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        public IMenuItem SetIcon(int iconRes) { Icon = iconRes == 0 ? null : Owner.Context.Resources.GetDrawable(iconRes); return this; }
        public IMenuItem SetIntent(Intent intent) { Intent = intent; return this; }
        public IMenuItem SetShowAsAction(ShowAsAction actionEnum) { ShowAsAction = actionEnum; return this; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence title) { Title = title?.ToString(); return this; }
        public IMenuItem SetTitle(int title) { Title = Owner.Context.GetString(title); return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener l) { ClickListener = l; return this; }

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
                if (show != null) item.SetShowAsAction(show.Contains("always") ? ShowAsAction.Always : show.Contains("ifRoom") ? ShowAsAction.IfRoom : ShowAsAction.Never);
                string actionLayout = A("actionLayout");
                if (actionLayout != null) item.SetActionView(ResourceTable.IdOfReference(actionLayout));
                string actionViewClass = A("actionViewClass");
                if (actionViewClass != null) item.SetActionView(LayoutInflater.From(context).CreateView(actionViewClass, null));
            }
        }
    }
}
