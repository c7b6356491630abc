// Stand-in for the Android host: LayoutInflater builds a view tree from a layout file of
// app/Resources/layout. A tag names a stand-in widget (TextView, androidx.recyclerview.widget.RecyclerView ...)
// or one of the app's own view classes by full name; each view is made through its (Context, IAttributeSet)
// constructor and takes its attributes and layout parameters from the element.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly string[] prefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        private static Dictionary<string, Type> types;
        private static readonly object gate = new object();

        protected LayoutInflater(Context context) { Context = context; }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);

        /// <summary>Makes a fragment for a &lt;fragment&gt; element and returns the view that stands for it (set by the fragment stand-in).</summary>
        public static Func<Context, XmlAttributeSet, ViewGroup, View> FragmentElement { get; set; }

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var framework = FrameworkLayout(resource);
            if (framework != null)
            {
                if (root == null) return framework;
                if (attachToRoot) { root.AddView(framework); return root; }
                framework.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                return framework;
            }
            // Layouts are read as XML text from the resource's file, where Android reads compiled
            // binary XML; an id with no file throws Resources.NotFoundException.
            string file = ResourceTable.File(resource) ?? throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x") + " (no layout file)");
            return Inflate(XDocument.Load(file).Root, root, attachToRoot);
        }

        public View Inflate(XElement element, ViewGroup root, bool attachToRoot)
        {
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(element, root);
                return root;
            }
            var attrs = Attributes(element);
            var view = CreateViewFromTag(element, attrs, root);
            ViewGroup.LayoutParams lp = null;
            if (root != null)
            {
                lp = root.GenerateLayoutParams(attrs);
                if (!attachToRoot) view.LayoutParameters = lp;
            }
            if (view is ViewGroup group) InflateChildren(element, group);
            view.FinishInflate();
            if (root != null && attachToRoot)
            {
                root.AddView(view, lp);
                return root;
            }
            return view;
        }

        /// <summary>The platform's own list-item layouts (android.R.layout), built in code.</summary>
        private View FrameworkLayout(int resource)
        {
            switch (resource)
            {
                case Android.Resource.Layout.SimpleListItem1:
                case Android.Resource.Layout.SimpleSpinnerItem:
                case Android.Resource.Layout.SimpleSpinnerDropDownItem:
                case Android.Resource.Layout.SimpleDropDownItem1Line:
                case Android.Resource.Layout.SelectDialogItem:
                    return new Android.Widget.TextView(Context) { Id = Android.Resource.Id.Text1 };
                case Android.Resource.Layout.SimpleListItemSingleChoice:
                case Android.Resource.Layout.SimpleListItemMultipleChoice:
                case Android.Resource.Layout.SimpleListItemChecked:
                    return new Android.Widget.CheckedTextView(Context) { Id = Android.Resource.Id.Text1 };
                case Android.Resource.Layout.SimpleListItem2:
                    var two = new Android.Widget.LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
                    two.AddView(new Android.Widget.TextView(Context) { Id = Android.Resource.Id.Text1 });
                    two.AddView(new Android.Widget.TextView(Context) { Id = Android.Resource.Id.Text2 });
                    return two;
                default:
                    return null;
            }
        }

        private void InflateChildren(XElement parent, ViewGroup group)
        {
            foreach (var e in parent.Elements())
            {
                string tag = e.Name.LocalName;
                if (tag == "requestFocus") { group.RequestFocus(); continue; }
                var attrs = Attributes(e);
                if (tag == "include")
                {
                    int layout = ResourceTable.IdOfReference(attrs["layout"]);
                    string file = ResourceTable.File(layout) ?? throw new InflateException("<include /> names no layout: " + attrs["layout"]);
                    var root = XDocument.Load(file).Root;
                    if (root.Name.LocalName == "merge") { InflateChildren(root, group); continue; }
                    var included = Inflate(root, group, false);
                    if (attrs["id"] != null) included.Id = ResourceTable.IdOfReference(attrs["id"]);
                    if (attrs["visibility"] != null) included.Visibility = attrs["visibility"] == "gone" ? ViewStates.Gone : attrs["visibility"] == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                    var lp = attrs["layout_width"] != null && attrs["layout_height"] != null ? group.GenerateLayoutParams(attrs) : included.LayoutParameters;
                    group.AddView(included, lp);
                    continue;
                }
                if (tag == "fragment" || (tag == "androidx.fragment.app.FragmentContainerView" && attrs["name"] != null))
                {
                    var holder = FragmentElement?.Invoke(Context, attrs, group) ?? new Android.Widget.FrameLayout(Context, attrs);
                    group.AddView(holder, group.GenerateLayoutParams(attrs));
                    continue;
                }
                var child = CreateViewFromTag(e, attrs, group);
                var childLp = group.GenerateLayoutParams(attrs);
                if (child is ViewGroup g) InflateChildren(e, g);
                child.FinishInflate();
                group.AddView(child, childLp);
            }
        }

        private static XmlAttributeSet Attributes(XElement e)
        {
            var attrs = new XmlAttributeSet(e.Name.LocalName);
            foreach (var a in e.Attributes())
                if (!a.IsNamespaceDeclaration && a.Name.NamespaceName != "http://schemas.android.com/tools") attrs.Add(a.Name.LocalName, a.Value);
            return attrs;
        }

        private View CreateViewFromTag(XElement e, XmlAttributeSet attrs, ViewGroup parent)
        {
            string name = e.Name.LocalName;
            if (name == "view") name = (string)e.Attribute("class") ?? throw new InflateException("<view> without class");
            return CreateView(name, attrs);
        }

        /// <summary>Makes the view a tag names, through its (Context, IAttributeSet) constructor (or its (Context) one).</summary>
        public View CreateView(string name, IAttributeSet attrs)
        {
            // Views are made by reflection only; no Factory or Factory2 set on the inflater is
            // consulted, unlike Android, where such a factory can supply the view for a tag.
            var type = FindViewType(name) ?? throw new InflateException("Binary XML file: Error inflating class " + name + " (no such view class)");
            var withAttrs = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            try
            {
                if (withAttrs != null) return (View)withAttrs.Invoke(new object[] { Context, attrs ?? new XmlAttributeSet(name) });
                // This falls back to a (Context) constructor, unlike Android, which needs the
                // (Context, AttributeSet) one and throws InflateException without it.
                var plain = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context) }, null)
                    ?? throw new InflateException("Binary XML file: Error inflating class " + name + " (no (Context, IAttributeSet) constructor)");
                return (View)plain.Invoke(new object[] { Context });
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw new InflateException("Binary XML file: Error inflating class " + name + ": " + ex.InnerException.Message, ex.InnerException);
            }
        }

        /// <summary>The view class a layout tag names: a widget's short name, or a full class name (Java spelling allowed).</summary>
        public static Type FindViewType(string name)
        {
            lock (gate)
            {
                if (types == null)
                {
                    types = new Dictionary<string, Type>();
                    var assemblies = new List<Assembly> { typeof(View).Assembly };
                    var app = Android.App.ActivityThread.AppAssembly ?? ResourceTable.ResourceClass?.Assembly
                        ?? AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Gartatec");
                    if (app != null) assemblies.Add(app);
                    foreach (var asm in assemblies)
                    {
                        Type[] all;
                        try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException ex) { all = ex.Types.Where(t => t != null).ToArray(); }
                        foreach (var t in all.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract))
                            types[t.FullName.Replace('+', '.').ToLowerInvariant()] = t;
                    }
                }
                // Names are matched without regard to case, so a Java spelling with lower-case
                // packages finds the C# type of the same dotted name; Android matches class names
                // exactly.
                if (!name.Contains('.'))
                {
                    foreach (var p in prefixes)
                        if (types.TryGetValue((p + name).ToLowerInvariant(), out var w)) return w;
                    return null;
                }
                string key = name.ToLowerInvariant();
                if (key.StartsWith("com.google.")) key = key.Substring(4);
                return types.TryGetValue(key, out var t2) ? t2 : null;
            }
        }

        /// <summary>Forgets the view classes found (after the app's assembly is set).</summary>
        public static void ResetTypes() { lock (gate) types = null; }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }

        public InflateException(string message, System.Exception inner) : base(message, inner as Java.Lang.Throwable ?? new Java.Lang.Throwable(inner.Message)) { }
    }
}
