/*
 * Holds process-wide drawing state: a registry mapping shape interface types to drawers, plus the
 * current ViewOption and DrawScheme, each with a stack for temporary overrides. The static
 * constructor sets the default scheme and options and registers one drawer per shape interface.
 * Drawers read DrawScheme and ViewOption through this class while drawing. Callers look up drawers
 * with GetDrawer and bracket temporary styling with matching Push and Pop calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.GeometryLib;
using Com.Pelvizo.Utilcode.Util;

namespace Gartatec.Fep.Drawing
{
    public static class DrawerManager
    {
        private static Dictionary<Type, ShapeDrawer> _drawers;

        private static Stack<ViewOption> _viewOptionStack;
        public static ViewOption ViewOption { get; set; }

        private static Stack<DrawScheme> _drawSchemeStack;
        public static DrawScheme DrawScheme { get; set; }


        [Obsolete("Use DrawScheme.DeactivateAlpha instead")]
        public static int DeactivateAlpha
        {
            get { return DrawScheme.DeactivateAlpha; }
        }

        public static void PushViewOption(ViewOption viewOption)
        {
            // The current option is saved before it is replaced, so PopViewOption can restore it.
            // Popping an empty stack leaves the current option unchanged.
            _viewOptionStack.Push(ViewOption);
            ViewOption = viewOption;
        }

        public static void PopViewOption()
        {
            if (_viewOptionStack.Count > 0)
            {
                ViewOption = _viewOptionStack.Pop();
            }
        }

        public static void PushDrawScheme(DrawScheme drawScheme)
        {
            _drawSchemeStack.Push(DrawScheme);
            DrawScheme = drawScheme;
        }

        public static void PopDrawScheme()
        {
            // Unlike PopViewOption, this has no empty check, so each call needs an earlier
            // matching PushDrawScheme. Stack.Pop throws on an empty stack.
            DrawScheme = _drawSchemeStack.Pop();
        }
        static DrawerManager()
        {
            _drawers = new Dictionary<Type, ShapeDrawer>();
            _viewOptionStack = new Stack<ViewOption>();
            _drawSchemeStack = new Stack<DrawScheme>();
            DrawScheme = DrawScheme.Normal;
            ViewOption = ViewOption.Default;

            RegisterDrawer(typeof(IRoom), new RoomDrawer());
            RegisterDrawer(typeof(IPlanRegion), new PlanRegionDrawer());
            RegisterDrawer(typeof(IElevation), new ElevationDrawer());
            RegisterDrawer(typeof(IFloorLine), new FloorLineDrawer());
            RegisterDrawer(typeof(IDrawImage), new ImageDrawer());

            RegisterDrawer(typeof(IDoor), new DoorDrawer());
            RegisterDrawer(typeof(IWindow), new WindowDrawer());
            RegisterDrawer(typeof(ISeam), new SeamDrawer());
            RegisterDrawer(typeof(INote), new NoteDrawer());
            RegisterDrawer(typeof(IDimensioning), new DimensionDrawer());
            RegisterDrawer(typeof(IPlanCount), new PlanCountDrawer());
            RegisterDrawer(typeof(IStairway), new StairwayDrawer());
            RegisterDrawer(typeof(IStairUnit), new StairUnitDrawer());

            RegisterDrawer(typeof(IHandwriting), new HandWritingDrawer());
            RegisterDrawer(typeof(IWall), new WallDrawer());
            RegisterDrawer(typeof(ICut), new CutDrawer());
            RegisterDrawer(typeof(IWallSection), new WallSectionDrawer());
            // The markup drawer's SVG scale is the screen density. ClearSvgCache reaches this same
            // instance through its IMarkup entry.
            RegisterDrawer(typeof(IMarkup), new MarkupDrawer() { SvgScale = ScreenUtils.ScreenDensity});

            RegisterDrawer(typeof(IHighlighter), new HighlighterDrawer());
        }

        public static void RegisterDrawer(Type type, ShapeDrawer drawer)
        {
            if (null == type) throw new ArgumentNullException();
            // Registering a type again replaces its drawer.
            _drawers[type] = drawer;
        }

        public static ShapeDrawer GetDrawer(Type type)
        {
            // Tries an exact type match first. Otherwise it takes the first registered interface
            // the type implements, compared by name through Type.GetInterface, so a class
            // implementing IDoor gets the DoorDrawer. If several registered interfaces match, the
            // winner follows the dictionary's enumeration order. With no match, the result is
            // null.
            _drawers.TryGetValue(type, out var result);
            if (null == result)
            {
                var key = _drawers.Keys.FirstOrDefault(t => type.GetInterface(t.Name) != null);
                if (null != key)
                {
                    result = _drawers[key];
                }
            }

            return result;
        }

        public static Typeface GetLabelTypeface()
        {
            return DrawScheme.LabelTypeface;
        }

        public static Typeface GetBoldTypeface()
        {
            return DrawScheme.BoldTypeFace;
        }

        public static float GetDimensionTextSize()
        {
            return DrawScheme.DimensionTextSize;
        }

        public static void ClearCache()
        {
            ClearSvgCache();
        }

        private static void ClearSvgCache()
        {
            (GetDrawer(typeof(IMarkup)) as MarkupDrawer).Clear();
        }
    }
}
