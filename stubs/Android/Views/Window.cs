// Stand-in for the Android host: Window (an activity's or a dialog's), its DecorView that holds the content,
// the window manager and the stand-in phone's display. A window is laid out at the screen's size (an
// activity) or at most the screen's (a dialog) when one of its views asked for layout.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Views
{
    public class Window : Java.Lang.Object
    {
        private readonly bool dialog;

        public Window(Context context) : this(context, false) { }

        internal Window(Context context, bool dialog)
        {
            Context = context;
            this.dialog = dialog;
            DecorView = new DecorView(context) { OwnerWindow = this };
            ContentParent = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            ((ViewGroup)DecorView).AddView(ContentParent, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, dialog ? ViewGroup.LayoutParams.WrapContent : ViewGroup.LayoutParams.MatchParent));
        }

        public Context Context { get; }

        public View DecorView { get; }

        /// <summary>The frame the content view goes in (android.R.id.content).</summary>
        public ViewGroup ContentParent { get; }

        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public SoftInput SoftInputMode { get; private set; }

        public Drawable BackgroundDrawable { get; private set; }

        public View CurrentFocus => DecorView.FindFocus();

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, dialog ? ViewGroup.LayoutParams.WrapContent : ViewGroup.LayoutParams.MatchParent));

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            ContentParent.RemoveAllViews();
            ContentParent.AddView(view, @params);
        }

        public void SetContentView(int layoutResId)
        {
            ContentParent.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResId, ContentParent, true);
        }

        public View FindViewById(int id) => DecorView.FindViewById(id);

        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        /// <summary>
        /// Always true and records nothing, whereas Android returns whether the feature is
        /// supported and throws once content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;

        /// <summary>Attaches (shows) or detaches the window's views.</summary>
        internal void SetShown(bool shown)
        {
            DecorView.DispatchAttached(shown);
            if (shown) DecorView.RequestLayout();
        }

        /// <summary>Measures and lays out the views when one asked for it; then the global-layout listeners run.</summary>
        public void LayoutIfNeeded()
        {
            if (!DecorView.IsLayoutRequested || !DecorView.IsAttachedToWindow) return;
            var m = Context.Resources.DisplayMetrics;
            int w = m.WidthPixels, h = m.HeightPixels;
            if (dialog)
            {
                int width = Attributes.Width > 0 ? Attributes.Width : Attributes.Width == ViewGroup.LayoutParams.MatchParent ? w : w * 9 / 10;
                int hs = Attributes.Height > 0 ? View.MeasureSpec.MakeMeasureSpec(Attributes.Height, MeasureSpecMode.Exactly)
                    : View.MeasureSpec.MakeMeasureSpec(h, Attributes.Height == ViewGroup.LayoutParams.MatchParent ? MeasureSpecMode.Exactly : MeasureSpecMode.AtMost);
                DecorView.Measure(View.MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), hs);
                int top = Math.Max(0, (h - DecorView.MeasuredHeight) / 2);
                DecorView.Layout((w - width) / 2, top, (w - width) / 2 + width, top + DecorView.MeasuredHeight);
            }
            else
            {
                DecorView.Measure(View.MeasureSpec.MakeMeasureSpec(w, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(h, MeasureSpecMode.Exactly));
                DecorView.Layout(0, 0, w, h);
            }
            DecorView.ViewTreeObserver.DispatchOnGlobalLayout();
        }
    }

    /// <summary>The root of a window's views.</summary>
    public sealed class DecorView : Android.Widget.FrameLayout
    {
        public DecorView(Context context) : base(context) { }

        public Window OwnerWindow { get; internal set; }
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }

        public WindowManagerLayoutParams(int w, int h) : base(w, h) { }

        public GravityFlags Gravity { get; set; }
        public WindowManagerFlags Flags { get; set; }
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
    }

    public sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new WindowManager();

        public Display DefaultDisplay { get; } = new Display();

        /// <summary>
        /// This stub's window manager ignores added, removed and updated views, whereas Android's
        /// shows an added view in a window of its own.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) { }

        public void RemoveView(View view) { }

        public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params) { }
    }

    public class Display : Java.Lang.Object
    {

        /// <summary>
        /// Fixed at Rotation0, whereas Android reports the display's current rotation.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
    }
}
