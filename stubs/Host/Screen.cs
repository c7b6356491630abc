// The host's `screen` command: the current activity, its fragments, the shown dialogs and popups and
// their view trees (type, id name, text, state, list rows), the open menus and a waiting picker.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace Host
{
    public static class Screen
    {
        public static void Print(TextWriter o)
        {
            var activity = ActivityThread.Current;
            if (activity == null) { o.WriteLine("(no activity)"); return; }
            o.WriteLine("activity " + activity.GetType().FullName + " \"" + activity.Title + "\"");
            if (activity is AndroidX.Fragment.App.FragmentActivity fa)
                foreach (var line in Fragments(fa.SupportFragmentManager, "  ")) o.WriteLine(line);
            Tree(o, activity.Window.ContentParent, 1);
            foreach (var w in ActivityThread.Windows)
            {
                switch (w)
                {
                    case Dialog d when d.IsShowing:
                        o.WriteLine("dialog " + d.GetType().Name + (string.IsNullOrEmpty(d.Title) ? "" : " \"" + d.Title + "\""));
                        Tree(o, d.Window.ContentParent, 1);
                        break;
                    case PopupWindow p when p.IsShowing:
                        o.WriteLine("popup");
                        Tree(o, p.ContentView, 1);
                        break;
                }
            }
            foreach (var (where, menu) in Commands.Menus())
            {
                var items = menu.Items.Where(i => i.IsVisible).Select(Item).ToList();
                if (items.Count > 0) o.WriteLine("menu (" + where + "): " + string.Join(", ", items));
            }
            if (ActivityThread.PendingPicker is var (intent, _)) o.WriteLine("picker waiting: " + intent.Action + (intent.Type != null ? " " + intent.Type : "") + " (pick FILE)");
        }

        private static IEnumerable<string> Fragments(AndroidX.Fragment.App.FragmentManager fm, string indent)
        {
            foreach (var f in fm.Fragments)
            {
                yield return indent + "fragment " + f.GetType().Name + (f.Tag != null ? " tag=" + f.Tag : "") + (f.IsHidden ? " hidden" : "");
                foreach (var inner in Fragments(f.ChildFragmentManager, indent + "  ")) yield return inner;
            }
        }

        private static string Item(Android.Views.MenuItem i)
        {
            var n = ResourceTable.NameOf(i.ItemId);
            string s = (n?.Name ?? i.ItemId.ToString()) + "(" + i.Title + ")";
            if (!i.IsEnabled) s += " disabled";
            if (i.IsCheckable && i.IsChecked) s += " checked";
            return s;
        }

        public static string Name(View v)
        {
            if (v.Id == View.NoId) return v.GetType().Name;
            var n = ResourceTable.NameOf(v.Id);
            return n != null ? n.Value.Name : "#" + v.Id;
        }

        /// <summary>Whether a child of a group is on screen: not a closed drawer, not a page other than the current one.</summary>
        public static bool IsShownChild(ViewGroup parent, View child) => parent switch
        {
            AndroidX.ViewPager.Widget.ViewPager pager => pager.IsCurrentPage(child),
            AndroidX.DrawerLayout.Widget.DrawerLayout drawer => drawer.IsShownChild(child),
            AndroidX.RecyclerView.Widget.RecyclerView list when list.Parent is AndroidX.ViewPager2.Widget.ViewPager2 p2 => p2.CurrentPageView == child,
            _ => true,
        };

        public static IEnumerable<View> All(View v)
        {
            if (v == null) yield break;
            yield return v;
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    foreach (var c in All(g.GetChildAt(i))) yield return c;
        }

        private static void Tree(TextWriter o, View v, int depth)
        {
            if (v == null || v.Visibility == ViewStates.Gone) return;
            string indent = new string(' ', depth * 2);
            bool wrapper = v.Id == View.NoId && v is ViewGroup wg && v.GetType().Assembly == typeof(View).Assembly && Describe(v) == "";
            if (!wrapper) o.WriteLine(indent + Line(v));
            if (v is ViewGroup g)
            {
                int next = wrapper ? depth : depth + 1;
                for (int i = 0; i < g.ChildCount; i++)
                {
                    var child = g.GetChildAt(i);
                    if (!IsShownChild(g, child)) continue;
                    if (IsRow(g)) o.WriteLine(new string(' ', next * 2) + "[" + i + "]");
                    Tree(o, child, IsRow(g) ? next + 1 : next);
                }
            }
        }

        private static bool IsRow(ViewGroup g) => g is AdapterView && !(g is Spinner) || g is AndroidX.RecyclerView.Widget.RecyclerView;

        private static string Line(View v)
        {
            string type = v.GetType().Name;
            string id = v.Id == View.NoId ? "" : " " + Name(v);
            return type + id + Describe(v);
        }

        private static string Describe(View v)
        {
            var parts = new List<string>();
            switch (v)
            {
                case SearchView sv: parts.Add("query=\"" + sv.Query + "\""); break;
                case AndroidX.AppCompat.Widget.Toolbar bar: if (bar.Title != null) parts.Add("\"" + bar.Title + "\""); break;
                case TextView t:
                    if (t.Text.Length > 0) parts.Add("\"" + Short(t.Text) + "\"");
                    else if (t.Hint != null) parts.Add("hint=\"" + Short(t.Hint) + "\"");
                    if (t.Error != null) parts.Add("error=\"" + t.Error + "\"");
                    break;
                case ProgressBar p when !(p is AbsSeekBar): parts.Add("progress=" + p.Progress + "/" + p.Max); break;
                case AbsSeekBar s: parts.Add("value=" + s.Progress + "/" + s.Max); break;
                case Spinner sp: parts.Add("selected=" + sp.SelectedItemPosition + (sp.SelectedItem != null ? " \"" + sp.SelectedItem + "\"" : "")); break;
                case AdapterView list: parts.Add(list.Count + " rows"); break;
                case Android.Webkit.WebView web: if (web.Url != null) parts.Add("url=" + web.Url); break;
                case AndroidX.RecyclerView.Widget.RecyclerView rv: parts.Add((rv.GetAdapter()?.ItemCount ?? 0) + " items"); break;
                case AndroidX.ViewPager.Widget.ViewPager pager: parts.Add("page " + pager.CurrentItem + "/" + (pager.Adapter?.Count ?? 0)); break;
                case AndroidX.ViewPager2.Widget.ViewPager2 pager2: parts.Add("page " + pager2.CurrentItem + "/" + (pager2.Adapter?.ItemCount ?? 0)); break;
                case Google.Android.Material.Tabs.TabLayout tabs: parts.Add("tab " + tabs.SelectedTabPosition + "/" + tabs.TabCount); break;
                case Google.Android.Material.TextField.TextInputLayout til: if (til.ErrorEnabled && til.Error != null) parts.Add("error=\"" + til.Error + "\""); break;
                case ImageView iv when iv.ImageResourceId != 0: parts.Add("image=" + ResourceTable.NameOf(iv.ImageResourceId)?.Name); break;
                case Android.Opengl.GLSurfaceView gl when gl.LastFrame != null: parts.Add(Frame(gl.LastFrame)); break;
            }
            if (v is ICheckable c) parts.Add(c.Checked ? "checked" : "unchecked");
            if (v.Visibility == ViewStates.Invisible) parts.Add("invisible");
            if (!v.Enabled) parts.Add("disabled");
            if (v.Selected) parts.Add("selected");
            if (v.IsFocused) parts.Add("focused");
            return parts.Count == 0 ? "" : " " + string.Join(" ", parts);
        }

        /// <summary>A GL view's last frame, as recorded: its draw calls and the triangles they make.</summary>
        private static string Frame(IReadOnlyList<string> calls)
        {
            int draws = 0, triangles = 0;
            foreach (var c in calls.Where(c => c.StartsWith("DrawArrays(") || c.StartsWith("DrawElements(")))
            {
                // DrawArrays(mode, first, count), DrawElements(mode, count, type).
                var a = c.Split('(', ')')[1].Split(", ");
                int n = int.Parse(c.StartsWith("DrawArrays(") ? a[2] : a[1]);
                draws++;
                triangles += a[0] == "Triangles" ? n / 3 : a[0] == "TriangleStrip" || a[0] == "TriangleFan" ? Math.Max(0, n - 2) : 0;
            }
            return "last frame: " + draws + " draw calls, " + triangles + " triangles";
        }

        private static string Short(string s)
        {
            s = s.Replace("\n", "\\n");
            return s.Length > 80 ? s.Substring(0, 77) + "..." : s;
        }
    }
}
