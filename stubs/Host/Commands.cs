// The host's commands (README, "The host's commands"): each reads or works the shown screen the way a user
// would, through the Android stand-in: screen, tap, longtap, item, menu, back, type, check, touch, pick,
// open, meter, shot.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

namespace Host
{
    public static class Commands
    {
        private static long downTime;

        public static string Describe(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return e.GetType().Name + ": " + e.Message;
        }

        public static void Run(string line, TextWriter output)
        {
            var words = line.Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "screen":
                    Screen.Print(output);
                    break;
                case "tap":
                    Tap(Find(rest));
                    break;
                case "longtap":
                    LongTap(rest);
                    break;
                case "item":
                    Item(rest);
                    break;
                case "menu":
                    Menu(rest);
                    break;
                case "back":
                    ActivityThread.Back();
                    break;
                case "type":
                    Type(rest);
                    break;
                case "check":
                    Check(rest);
                    break;
                case "touch":
                    Touch(rest);
                    break;
                case "pick":
                    ActivityThread.Pick(rest.Length == 0 || rest == "cancel" ? null : rest);
                    break;
                case "open":
                    Open(rest);
                    break;
                case "meter":
                    Meter(rest, output);
                    break;
                case "shot":
                    Shot(rest, output);
                    break;
                case "wait":
                    Wait(rest);
                    break;
                default:
                    throw new InvalidOperationException("unknown command: " + words[0] + " (screen, tap, longtap, item, menu, back, type, check, touch, pick, open, meter, shot, wait, quit)");
            }
        }

        /// <summary>`meter VALUE`: a reading in metres; `meter room X,Y X,Y ...`: a room's corners in metres. A meter
        /// just connected is given a moment (the UI loop runs) to be asked to notify.</summary>
        private static void Meter(string rest, TextWriter output)
        {
            var room = rest.StartsWith("room ") ? rest.Substring(5).Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(c => c.Split(',')).Select(c => (double.Parse(c[0], CultureInfo.InvariantCulture), double.Parse(c[1], CultureInfo.InvariantCulture))).ToList() : null;
            double metres = room == null ? double.Parse(rest, CultureInfo.InvariantCulture) : 0;
            int sent = 0;
            for (int i = 0; i < 200 && (i == 0 || Android.Bluetooth.LaserMeter.Linked); i++)
            {
                if (i > 0) ActivityThread.RunUntilIdle(50, 100);
                if ((sent = room == null ? Android.Bluetooth.LaserMeter.Send(metres) : Android.Bluetooth.LaserMeter.SendRoom(room)) > 0) break;
            }
            output.WriteLine(sent == 0 ? "meter: no meter is connected" + (room == null ? "" : " that measures rooms")
                : "meter: sent " + (room == null ? metres.ToString(CultureInfo.InvariantCulture) + " m" : "a room of " + room.Count + " corners"));
        }

        private static string[] Args(string rest, int count, string usage)
        {
            var parts = rest.Split(' ', count, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < count) throw new ArgumentException("usage: " + usage);
            return parts;
        }

        // Finding views.

        /// <summary>The views' roots to search, topmost first: shown dialogs and popups, then the activity's window.</summary>
        public static IEnumerable<View> Roots()
        {
            for (int i = ActivityThread.Windows.Count - 1; i >= 0; i--)
            {
                var w = ActivityThread.Windows[i];
                if (w is Dialog d && d.IsShowing && (d.OwnerActivity == null || d.OwnerActivity == ActivityThread.Current)) yield return d.Window.DecorView;
                else if (w is PopupWindow p && p.IsShowing) yield return p.ContentView;
            }
            if (ActivityThread.Current != null) yield return ActivityThread.Current.Window.DecorView;
        }

        /// <summary>The id a name stands for: the app's id, a platform id (android:name or a bare one), or a number.</summary>
        public static int IdOf(string name)
        {
            if (int.TryParse(name, out int n)) return n;
            if (name.StartsWith("android:")) return ResourceTable.IdOf("android:id", name.Substring(8));
            int id = ResourceTable.IdOf("id", name);
            return id != 0 ? id : ResourceTable.IdOf("android:id", name);
        }

        /// <summary>A shown view by id name (topmost window first), else by its text or description, else by its class name.</summary>
        public static View Find(string name)
        {
            if (name.Length == 0) throw new ArgumentException("which view? (an id name)");
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int nth))
            {
                // ID#N: the N-th shown view with that id (or of that class), in the order `screen` prints them (a row's button).
                string first = name.Substring(0, hash);
                int rowId = IdOf(first);
                Func<View, bool> match = x => rowId != 0 ? x.Id == rowId : x.GetType().Name == first;
                var root = Roots().FirstOrDefault(r => FindShown(r, match) != null);
                return (root == null ? null : Screen.All(root).Where(x => match(x) && IsShown(x, root)).ElementAtOrDefault(nth))
                    ?? throw new InvalidOperationException("no view " + name + " on the screen");
            }
            // A name that is both the app's id and a platform one (button2) finds a view with either.
            int id = IdOf(name), platform = ResourceTable.IdOf("android:id", name);
            if (id != 0)
                foreach (var root in Roots())
                {
                    var v = FindShown(root, x => x.Id == id || platform != 0 && x.Id == platform);
                    if (v != null) return v;
                }
            foreach (var root in Roots())
            {
                var v = FindShown(root, x => x is TextView t && t.Text == name)
                    ?? FindShown(root, x => x.ContentDescription == name || (x is TextView t && string.Equals(t.Text, name, StringComparison.OrdinalIgnoreCase)))
                    ?? FindShown(root, x => x.GetType().Name == name);
                if (v != null) return v;
            }
            // A menu item's action view (a search view in the action bar) by the item's id.
            if (id != 0 && ActivityThread.Current != null && Menus().Select(m => m.Menu.FindItem(id)?.ActionView).FirstOrDefault(a => a != null) is View action)
                return action;
            if (id != 0)
                foreach (var root in Roots())
                {
                    var hidden = root.FindViewById(id);
                    if (hidden != null) throw new InvalidOperationException("view " + name + " is not shown");
                }
            throw new InvalidOperationException("no view " + name + " on the screen");
        }

        /// <summary>Whether v and each parent up to root are visible and shown by their parent (a pager's page).</summary>
        private static bool IsShown(View v, View root)
        {
            for (; v != null && v != root; v = v.Parent as View)
                if (v.Visibility != ViewStates.Visible || (v.Parent is ViewGroup g && !Screen.IsShownChild(g, v))) return false;
            return v == root && root.Visibility == ViewStates.Visible;
        }

        private static View FindShown(View v, Func<View, bool> match)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return null;
            if (match(v)) return v;
            if (v is ViewGroup g)
                for (int i = g.ChildCount - 1; i >= 0; i--)
                {
                    var child = g.GetChildAt(i);
                    if (!Screen.IsShownChild(g, child)) continue;
                    var found = FindShown(child, match);
                    if (found != null) return found;
                }
            return null;
        }

        // Working views.

        private static void Require(View v)
        {
            if (!v.Enabled) throw new InvalidOperationException("view " + Screen.Name(v) + " is disabled");
        }

        /// <summary>A tap: the view's click (or check toggle); a view without a click listener gets a touch down and up at its centre.</summary>
        public static void Tap(View v)
        {
            Require(v);
            if (v.HasOnClickListeners || v is CompoundButton || v is ICheckable || v is Google.Android.Material.Tabs.TabLayout.TabView)
            {
                v.PerformClick();
                return;
            }
            float x = v.Width / 2f, y = v.Height / 2f;
            long t = Android.OS.SystemClock.UptimeMillis();
            bool handled = v.DispatchTouchEvent(MotionEvent.Obtain(t, t, MotionEventActions.Down, x, y, MetaKeyStates.None));
            v.DispatchTouchEvent(MotionEvent.Obtain(t, t + 50, MotionEventActions.Up, x, y, MetaKeyStates.None));
            if (handled) return;
            // As on a phone, a tap that the view leaves goes to the nearest parent that takes clicks (a row).
            View target = v;
            while (!target.HasOnClickListeners && target.Parent is View parent) target = parent;
            (target.HasOnClickListeners ? target : v).PerformClick();
        }

        private static void LongTap(View v)
        {
            Require(v);
            if (!v.PerformLongClick()) throw new InvalidOperationException("view " + Screen.Name(v) + " has no long-click handler");
        }

        /// <summary>`longtap ID [X Y]`: the view's long click; without one, or given X Y, a finger held down at X, Y (its
        /// centre) while the UI loop runs for 1.5 s, then lifted (what the drawing views' long-press recognizers wait for).</summary>
        private static void LongTap(string rest)
        {
            var a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            bool at = a.Length >= 3 && float.TryParse(a[a.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out _)
                && float.TryParse(a[a.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
            var v = Find(at ? string.Join(" ", a.Take(a.Length - 2)) : rest);
            Require(v);
            if (!at && v.PerformLongClick()) return;
            float x = at ? float.Parse(a[a.Length - 2], CultureInfo.InvariantCulture) : v.Width / 2f;
            float y = at ? float.Parse(a[a.Length - 1], CultureInfo.InvariantCulture) : v.Height / 2f;
            long t = Android.OS.SystemClock.UptimeMillis();
            v.DispatchTouchEvent(MotionEvent.Obtain(t, t, MotionEventActions.Down, x, y, MetaKeyStates.None));
            ActivityThread.RunUntilIdle(1500, 1500);
            v.DispatchTouchEvent(MotionEvent.Obtain(t, Android.OS.SystemClock.UptimeMillis(), MotionEventActions.Up, x, y, MetaKeyStates.None));
        }

        private static void Item(string rest)
        {
            var a = Args(rest, 2, "item ID N [long]");
            var parts = a[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int n = int.Parse(parts[0], CultureInfo.InvariantCulture);
            bool longPress = parts.Length > 1 && parts[1] == "long";
            var v = Find(a[0]);
            Require(v);
            switch (v)
            {
                case Spinner spinner:
                    if (n < 0 || n >= spinner.Count) throw new ArgumentOutOfRangeException("item", "the spinner has " + spinner.Count + " items");
                    spinner.SetSelection(n);
                    return;
                case AdapterView list:
                    if (n < 0 || n >= list.Count) throw new ArgumentOutOfRangeException("item", "the list has " + list.Count + " rows");
                    var row = list.GetChildAt(n - list.FirstVisiblePosition);
                    if (longPress) list.PerformItemLongClick(row, n, list.GetItemIdAtPosition(n));
                    else list.PerformItemClick(row, n, list.GetItemIdAtPosition(n));
                    return;
                case AndroidX.RecyclerView.Widget.RecyclerView recycler:
                    var holder = recycler.FindViewHolderForAdapterPosition(n)
                        ?? throw new ArgumentOutOfRangeException("item", "the list has " + (recycler.GetAdapter()?.ItemCount ?? 0) + " items");
                    if (longPress) { if (!holder.ItemView.PerformLongClick()) LongTap(FirstWith(holder.ItemView, x => x.LongClickable)); }
                    else TapRow(recycler, holder.ItemView);
                    return;
                case AndroidX.ViewPager.Widget.ViewPager pager:
                    pager.SetCurrentItem(n, false);
                    return;
                case AndroidX.ViewPager2.Widget.ViewPager2 pager2:
                    pager2.SetCurrentItem(n, false);
                    return;
                case Google.Android.Material.Tabs.TabLayout tabs:
                    (tabs.GetTabAt(n) ?? throw new ArgumentOutOfRangeException("item", "there are " + tabs.TabCount + " tabs")).Select();
                    return;
                default:
                    throw new InvalidOperationException("view " + Screen.Name(v) + " is no list");
            }
        }

        /// <summary>A tap on a list row: its click, or a touch down and up at its centre through the list.</summary>
        private static void TapRow(AndroidX.RecyclerView.Widget.RecyclerView list, View row)
        {
            if (row.HasOnClickListeners) { row.PerformClick(); return; }
            float x = row.GetX() + row.Width / 2f, y = row.GetY() + row.Height / 2f;
            long t = Android.OS.SystemClock.UptimeMillis();
            list.DispatchTouchEvent(MotionEvent.Obtain(t, t, MotionEventActions.Down, x, y, MetaKeyStates.None));
            list.DispatchTouchEvent(MotionEvent.Obtain(t, t + 50, MotionEventActions.Up, x, y, MetaKeyStates.None));
        }

        private static View FirstWith(View v, Func<View, bool> match)
        {
            if (match(v)) return v;
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                {
                    var f = FirstWith(g.GetChildAt(i), match);
                    if (f != null) return f;
                }
            return v;
        }

        /// <summary>The menus that are open, topmost first: popup menus, the action mode's, the toolbar's, the options menu.</summary>
        public static IEnumerable<(string Where, Android.Views.Menu Menu)> Menus()
        {
            for (int i = ActivityThread.Windows.Count - 1; i >= 0; i--)
            {
                if (ActivityThread.Windows[i] is PopupMenu p && p.IsShowing) yield return ("popup", (Android.Views.Menu)p.Menu);
            }
            var activity = ActivityThread.Current;
            if (activity is AndroidX.AppCompat.App.AppCompatActivity compat && compat.CurrentActionMode != null)
                yield return ("action mode", (Android.Views.Menu)compat.CurrentActionMode.Menu);
            if (activity == null) yield break;
            foreach (var root in Roots())
                foreach (var bar in Screen.All(root).OfType<AndroidX.AppCompat.Widget.Toolbar>())
                    if (bar.Menu.Size() > 0) yield return ("toolbar", (Android.Views.Menu)bar.Menu);
            if (activity.OptionsMenu != null) yield return ("options", activity.OptionsMenu);
        }

        private static void Menu(string rest)
        {
            if (rest.Length == 0) throw new ArgumentException("usage: menu ID");
            var activity = ActivityThread.Current ?? throw new InvalidOperationException("no activity is shown");
            if (rest == "home" || rest == "android:home" || rest == "up")
            {
                if (!activity.PerformHome())
                {
                    var toolbar = Roots().SelectMany(Screen.All).OfType<AndroidX.AppCompat.Widget.Toolbar>().FirstOrDefault();
                    toolbar?.PerformNavigationClick();
                }
                return;
            }
            activity.PrepareOptionsMenu();
            int id = IdOf(rest);
            foreach (var (_, menu) in Menus())
            {
                var item = (id != 0 ? menu.FindItem(id) : null) ?? FindByTitle(menu, rest);
                if (item != null) { menu.Perform(item); return; }
            }
            throw new InvalidOperationException("no menu item " + rest + " (open menus: " + string.Join(", ", Menus().Select(m => m.Where)) + ")");
        }

        private static IMenuItem FindByTitle(Android.Views.Menu menu, string title)
        {
            foreach (var item in menu.Items)
            {
                if (string.Equals(item.Title, title, StringComparison.OrdinalIgnoreCase)) return item;
                if (item.SubMenu is Android.Views.Menu sub && FindByTitle(sub, title) is IMenuItem inner) return inner;
            }
            return null;
        }

        /// <summary>Types into a view: an edit text's text (a trailing \n presses the keyboard's action key), a search query,
        /// a seek bar's progress, a date picker's date (yyyy-mm-dd), a spinner's item by its text.</summary>
        private static void Type(string rest)
        {
            int space = rest.IndexOf(' ');
            string name = space < 0 ? rest : rest.Substring(0, space);
            string text = space < 0 ? "" : rest.Substring(space + 1);
            bool enter = text.EndsWith("\\n");
            if (enter) text = text.Substring(0, text.Length - 2);
            text = text.Replace("\\n", "\n");
            var v = Find(name);
            Require(v);
            switch (v)
            {
                case SearchView search:
                    search.SetQuery(text, enter);
                    return;
                case SeekBar seek:
                    seek.Drag(int.Parse(text, CultureInfo.InvariantCulture));
                    return;
                case DatePicker date:
                    var d = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    date.UpdateDate(d.Year, d.Month - 1, d.Day);
                    return;
                case Spinner spinner:
                    for (int i = 0; i < spinner.Count; i++)
                        if (spinner.GetItemAtPosition(i)?.ToString() == text) { spinner.SetSelection(i); return; }
                    throw new ArgumentException("the spinner has no item " + text);
                case TextView edit:
                    edit.RequestFocus();
                    edit.Text = text;
                    if (enter && !edit.OnEditorAction(edit.ImeOptions == 0 ? Android.Views.InputMethods.ImeAction.Done : edit.ImeOptions))
                        edit.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter));
                    return;
                default:
                    throw new InvalidOperationException("view " + Screen.Name(v) + " takes no text");
            }
        }

        private static void Check(string rest)
        {
            // The ID is all but the last word (a settings row's title).
            int space = rest.LastIndexOf(' ');
            if (space <= 0) throw new ArgumentException("usage: check ID on|off");
            var a = new[] { rest.Substring(0, space).TrimEnd(), rest.Substring(space + 1) };
            bool on = a[1] == "on" || a[1] == "true" || a[1] == "1";
            if (!on && a[1] != "off" && a[1] != "false" && a[1] != "0") throw new ArgumentException("usage: check ID on|off");
            var v = Find(a[0]);
            Require(v);
            // A row's title names the row's own check box or switch (a settings row).
            if (!(v is ICheckable) && v.Parent is ViewGroup row) v = Screen.All(row).FirstOrDefault(x => x is ICheckable) ?? v;
            if (!(v is ICheckable c)) throw new InvalidOperationException("view " + Screen.Name(v) + " can't be checked");
            if (v is RadioButton && !on) throw new InvalidOperationException("a radio button is unchecked by checking another");
            c.Checked = on;
        }

        /// <summary>Runs the UI loop until the view is shown (at most 10 s): for work the app does off the UI thread.</summary>
        private static void Wait(string name)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                try { Find(name); return; }
                catch (InvalidOperationException) when (clock.ElapsedMilliseconds < 10000) { ActivityThread.RunUntilIdle(20, 100); }
            }
        }

        private static void Touch(string rest)
        {
            var a = Args(rest, 4, "touch ID down|move|up X Y [X2 Y2]");
            var v = Find(a[0]);
            var xy = a[3].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length < 1) throw new ArgumentException("usage: touch ID down|move|up X Y");
            float x = float.Parse(a[2], CultureInfo.InvariantCulture), y = float.Parse(xy[0], CultureInfo.InvariantCulture);
            var action = a[1] switch
            {
                "down" => MotionEventActions.Down,
                "move" => MotionEventActions.Move,
                "up" => MotionEventActions.Up,
                "cancel" => MotionEventActions.Cancel,
                _ => throw new ArgumentException("usage: touch ID down|move|up X Y"),
            };
            long now = Android.OS.SystemClock.UptimeMillis();
            if (action == MotionEventActions.Down) downTime = now;
            // Made at the point on the screen, then moved into the view: its raw coordinates are the screen's.
            var at = new int[2];
            v.GetLocationOnScreen(at);
            if (xy.Length >= 3)
            {
                // A second finger at X2 Y2: it goes down after the first and lifts before it.
                float[] xs = { x + at[0], float.Parse(xy[1], CultureInfo.InvariantCulture) + at[0] };
                float[] ys = { y + at[1], float.Parse(xy[2], CultureInfo.InvariantCulture) + at[1] };
                var second = (MotionEventActions)(1 << 8);
                var steps = action switch
                {
                    MotionEventActions.Down => new[] { (MotionEventActions.Down, 1), (MotionEventActions.PointerDown | second, 2) },
                    MotionEventActions.Up => new[] { (MotionEventActions.PointerUp | second, 2), (MotionEventActions.Up, 1) },
                    _ => new[] { (action, 2) },
                };
                foreach (var (step, fingers) in steps)
                {
                    var motionEvent = MotionEvent.Obtain(downTime, now, step, xs.Take(fingers).ToArray(), ys.Take(fingers).ToArray(), MetaKeyStates.None);
                    motionEvent.OffsetLocation(-at[0], -at[1]);
                    v.DispatchTouchEvent(motionEvent);
                }
                return;
            }
            var e = MotionEvent.Obtain(downTime, now, action, x + at[0], y + at[1], MetaKeyStates.None);
            e.OffsetLocation(-at[0], -at[1]);
            v.DispatchTouchEvent(e);
        }

        /// <summary>Another app opens a file with this one: the launcher starts with ACTION_VIEW and the file's address as its data.</summary>
        private static void Open(string rest)
        {
            if (rest.Length == 0) throw new ArgumentException("usage: open FILE");
            string file = Path.GetFullPath(rest);
            if (!File.Exists(file)) throw new FileNotFoundException("no such file: " + file);
            var launcher = Program.Launcher(ActivityThread.AppAssembly);
            var intent = new Android.Content.Intent(ActivityThread.Application, launcher) { Action = Android.Content.Intent.ActionView };
            intent.SetData(Android.Net.Uri.FromFile(new Java.IO.File(file)));
            ActivityThread.Launch(intent);
        }

        /// <summary>Draws a view through its own Draw/OnDraw on a bitmap of its size and writes it as PNG.</summary>
        private static void Shot(string rest, TextWriter output)
        {
            var a = Args(rest, 2, "shot ID FILE.png");
            var v = Find(a[0]);
            string file = Path.GetFullPath(a[1]);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            Android.Graphics.ViewShot.Save(v, file);
            output.WriteLine("shot: " + v.Width + "x" + v.Height + " -> " + file);
        }
    }
}
