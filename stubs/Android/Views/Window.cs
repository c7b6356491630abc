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

        public WindowManagerFlags Flags => Attributes.Flags;

        public SoftInput SoftInputMode { get; private set; }

        public int StatusBarColor { get; set; }

        public int NavigationBarColor { get; set; }

        public Drawable BackgroundDrawable { get; private set; }

        public View CurrentFocus => DecorView.FindFocus();

        public IWindowManager WindowManager => Android.Views.WindowManager.Instance;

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

        public void AddContentView(View view, ViewGroup.LayoutParams @params) => ContentParent.AddView(view, @params);

        public View FindViewById(int id) => DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;

        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = Context.Resources.GetDrawable(resId);

        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; DecorView.RequestLayout(); }

        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;

        public void SetDimAmount(float amount) => Attributes.DimAmount = amount;

        public void SetWindowAnimations(int resId) { }

        public bool RequestFeature(WindowFeatures featureId) => true;

        public void SetStatusBarColor(Android.Graphics.Color color) => StatusBarColor = color.ToArgb();

        public void SetNavigationBarColor(Android.Graphics.Color color) => NavigationBarColor = color.ToArgb();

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
        public float DimAmount { get; set; } = 0.6f;
        public float Alpha { get; set; } = 1f;
        public int X { get; set; }
        public int Y { get; set; }
        public int WindowAnimations { get; set; }
        public SoftInput SoftInputMode { get; set; }
        public float ScreenBrightness { get; set; } = -1f;
    }

    public interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
    }

    public sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        internal static readonly WindowManager Instance = new WindowManager();

        public Display DefaultDisplay { get; } = new Display();

        public void AddView(View view, ViewGroup.LayoutParams @params) { }

        public void RemoveView(View view) { }

        public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params) { }
    }

    public class Display : Java.Lang.Object
    {
        public int DisplayId => 0;

        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;

        public int Width => Android.Content.Res.Resources.System.DisplayMetrics.WidthPixels;

        public int Height => Android.Content.Res.Resources.System.DisplayMetrics.HeightPixels;

        public float RefreshRate => 60f;

        public string Name => "Built-in Screen";

        public void GetMetrics(DisplayMetrics outMetrics) => Copy(outMetrics);

        public void GetRealMetrics(DisplayMetrics outMetrics) => Copy(outMetrics);

        public void GetSize(Android.Graphics.Point outSize) { outSize.X = Width; outSize.Y = Height; }

        public void GetRealSize(Android.Graphics.Point outSize) => GetSize(outSize);

        private static void Copy(DisplayMetrics m)
        {
            var s = Android.Content.Res.Resources.System.DisplayMetrics;
            m.WidthPixels = s.WidthPixels; m.HeightPixels = s.HeightPixels; m.Density = s.Density; m.ScaledDensity = s.ScaledDensity;
            m.DensityDpi = s.DensityDpi; m.Xdpi = s.Xdpi; m.Ydpi = s.Ydpi;
        }
    }
}
