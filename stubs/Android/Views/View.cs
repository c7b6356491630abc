// Stand-in for the Android host: View, the base of every widget and of the app's own views. It keeps its
// state (id, tag, visibility, enabled, selected, padding, bounds, listeners), measures and lays out simply,
// draws through OnDraw on the canvas it is handed, and routes touches to its listeners and OnTouchEvent.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private static int nextGeneratedId = 1;
        private ViewStates visibility = ViewStates.Visible;
        private bool enabled = true;
        private ViewTreeObserver observer;
        internal bool dirty = true;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { ApplyAttributes(attrs); }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Context Context { get; private set; }

        public Resources Resources => Context?.Resources ?? Resources.System;

        public virtual int Id { get; set; } = NoId;

        public Java.Lang.Object Tag { get; set; }

        public string ContentDescription { get; set; }

        public virtual ViewStates Visibility
        {
            get => visibility;
            // Every change requests layout and none redraws; Android requests layout only when the
            // view goes to or from Gone, and otherwise invalidates it.
            set
            {
                if (visibility == value) return;
                visibility = value;
                OnVisibilityChanged(this, value);
                RequestLayout();
            }
        }

        public virtual bool Enabled
        {
            get => enabled;
            set { enabled = value; RefreshDrawableState(); }
        }

        public virtual bool Selected { get; set; }

        public bool Clickable { get; set; }

        public bool LongClickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        /// <summary>
        /// Alpha, Background and the transform properties below are plain properties: setting one
        /// neither invalidates nor counts in InvalidateCount, unlike Android's setters.
        /// </summary>
        public float Alpha { get; set; } = 1f;

        public Drawable Background { get; set; }

        public int ScrollX { get; set; }

        public int ScrollY { get; set; }

        public void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); Invalidate(); }

        public void SetBackgroundResource(int resid) { Background = resid == 0 ? null : Resources.DrawableOf(resid); Invalidate(); }

        // Bounds, relative to the parent, set by Layout.
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;

        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom;
            RequestLayout();
        }

        public int MinimumWidth { get; private set; }
        public int MinimumHeight { get; private set; }
        public void SetMinimumHeight(int minHeight) { MinimumHeight = minHeight; RequestLayout(); }
        /// <summary>
        /// Uses only the minimum set on the view; Android also takes the background's minimum width
        /// and height into account.
        /// </summary>
        protected virtual int SuggestedMinimumWidth => MinimumWidth;
        protected virtual int SuggestedMinimumHeight => MinimumHeight;

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public IViewParent Parent { get; internal set; }

        public View RootView
        {
            get
            {
                View v = this;
                while (v.Parent is View p) v = p;
                return v;
            }
        }

        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float Rotation { get; set; }
        public float PivotX { get; set; }
        public float PivotY { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }

        public float GetX() => Left + TranslationX;
        public float GetY() => Top + TranslationY;
        public void SetX(float x) => TranslationX = x - Left;
        public void SetY(float y) => TranslationY = y - Top;

        // The animatable properties (View.Y ... for ObjectAnimator).
        public static Property Y { get; } = new ViewProperty("y");
        
        private sealed class ViewProperty : Property
        {
            public ViewProperty(string name) : base(null, name) { }
        }

        public void OffsetTopAndBottom(int offset) { Top += offset; Bottom += offset; }

        public ViewTreeObserver ViewTreeObserver
        {
            get
            {
                var root = RootView;
                // The observer lives on the current root, so one fetched before the view joins a
                // tree stays with the old root; Android hands out a floating observer and merges
                // it into the window's observer on attach.
                return root.observer ??= new ViewTreeObserver();
            }
        }

        /// <summary>Set while the view is in a shown window (an activity's or a dialog's).</summary>
        public bool IsAttachedToWindow { get; private set; }

        public IBinder WindowToken => IsAttachedToWindow ? Binder.WindowToken : null;

        // Focus.
        public bool IsFocused { get; private set; }

        /// <summary>
        /// Always takes focus and returns true; Android refuses and returns false when the view is
        /// not focusable, visible and enabled.
        /// </summary>
        public bool RequestFocus()
        {
            if (IsFocused) return true;
            var root = RootView;
            var old = root.FindFocus();
            if (old != null && old != this) old.SetFocused(false);
            SetFocused(true);
            return true;
        }

        public void ClearFocus() { if (IsFocused) SetFocused(false); }

        public View FindFocus()
        {
            if (IsFocused) return this;
            if (this is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                {
                    var f = g.GetChildAt(i).FindFocus();
                    if (f != null) return f;
                }
            return null;
        }

        private void SetFocused(bool focused)
        {
            IsFocused = focused;
            OnFocusChanged(focused, FocusSearchDirection.Down, null);
            FocusChange?.Invoke(this, new FocusChangeEventArgs(focused));
            focusListener?.OnFocusChange(this, focused);
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect) { }

        // Listeners and events.
        private IOnClickListener clickListener;
        private IOnLongClickListener longClickListener;
        private IOnTouchListener touchListener;
        private IOnFocusChangeListener focusListener;
        private readonly List<IOnLayoutChangeListener> layoutChangeListeners = new List<IOnLayoutChangeListener>();

        private EventHandler click;

        /// <summary>As on Android, handlers added here take the place of a listener set before, and SetOnClickListener takes theirs.</summary>
        public event EventHandler Click { add { if (click == null) clickListener = null; click += value; } remove => click -= value; }
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;
        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

        public bool HasOnClickListeners => clickListener != null || click != null;

        /// <summary>
        /// A null listener leaves Clickable unchanged here, whereas Android's setOnClickListener
        /// makes the view clickable even then.
        /// </summary>
        public void SetOnClickListener(IOnClickListener l) { clickListener = l; click = null; Clickable = Clickable || l != null; }

        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;

        public virtual bool PerformClick()
        {
            bool handled = false;
            if (clickListener != null) { clickListener.OnClick(this); handled = true; }
            if (click != null) { click(this, EventArgs.Empty); handled = true; }
            return handled;
        }

        public virtual bool PerformLongClick()
        {
            bool handled = false;
            if (longClickListener != null) handled = longClickListener.OnLongClick(this);
            if (LongClick != null)
            {
                var args = new LongClickEventArgs(true);
                LongClick(this, args);
                handled |= args.Handled;
            }
            return handled;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Enabled && touchListener != null && touchListener.OnTouch(this, e)) return true;
            if (Enabled && Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            bool clickable = Clickable || LongClickable || HasOnClickListeners;
            if (!Enabled) return clickable;
            // A lone Up clicks here with no Down before it, wherever it lands, and even when that
            // Up just took focus; Android clicks only after a pressed Down, skips the click when
            // focus was taken, and starts long clicks while held, which this stub never does.
            if (e.ActionMasked == MotionEventActions.Up && FocusableInTouchMode) RequestFocus();
            if (clickable && e.ActionMasked == MotionEventActions.Up) PerformClick();
            return clickable;
        }

        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (KeyPress != null)
            {
                var args = new KeyEventArgs(true, e.KeyCode, e);
                KeyPress(this, args);
                if (args.Handled) return true;
            }
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : OnKeyUp(e.KeyCode, e);
        }

        /// <summary>
        /// Always false here; Android's onKeyDown and onKeyUp press and then click an enabled
        /// clickable view on a confirm key such as Enter.
        /// </summary>
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;

        // Drawing.

        /// <summary>How often the view was invalidated (the host redraws on `shot`).</summary>
        public int InvalidateCount { get; private set; }

        public virtual void Invalidate() { InvalidateCount++; dirty = true; OnInvalidated(); }

        /// <summary>Called on every Invalidate (views that draw at once, like SKCanvasView, hook here).</summary>
        internal virtual void OnInvalidated() { }

        public virtual void Draw(Canvas canvas)
        {
            dirty = false;
            if (Background != null)
            {
                Background.SetBounds(0, 0, Width, Height);
                Background.Draw(canvas);
            }
            OnDraw(canvas);
            DispatchDraw(canvas);
            OnDrawForeground(canvas);
        }

        protected virtual void OnDraw(Canvas canvas) { }

        protected virtual void DispatchDraw(Canvas canvas) { }

        public virtual void OnDrawForeground(Canvas canvas) { }

        public virtual void RefreshDrawableState() => Invalidate();

        // Measure and layout.

        public bool IsLayoutRequested { get; private set; } = true;

        public virtual void RequestLayout()
        {
            IsLayoutRequested = true;
            // Always passes the request on to the parent, where Android stops at a parent that
            // already has a layout requested.
            if (Parent is View p && !p.IsLayoutRequested) p.RequestLayout();
            else Parent?.RequestLayout();
        }

        /// <summary>
        /// Calls OnMeasure every time with no cache and no check; Android throws
        /// IllegalStateException when onMeasure does not call setMeasuredDimension.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(GetDefaultSize(SuggestedMinimumWidth, widthMeasureSpec), GetDefaultSize(SuggestedMinimumHeight, heightMeasureSpec));

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public static int GetDefaultSize(int size, int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec);
            return mode == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);
        }

        public static int ResolveSize(int size, int measureSpec)
        {
            var mode = MeasureSpec.GetMode(measureSpec);
            int specSize = MeasureSpec.GetSize(measureSpec);
            return mode == MeasureSpecMode.Exactly ? specSize : mode == MeasureSpecMode.AtMost ? Math.Min(size, specSize) : size;
        }

        public void Layout(int l, int t, int r, int b)
        {
            int oldL = Left, oldT = Top, oldR = Right, oldB = Bottom;
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l; Top = t; Right = r; Bottom = b;
            if (r - l != oldR - oldL || b - t != oldB - oldT) OnSizeChanged(r - l, b - t, oldR - oldL, oldB - oldT);
            OnLayout(changed, l, t, r, b);
            IsLayoutRequested = false;
            if (changed)
            {
                foreach (var listener in layoutChangeListeners.ToArray()) listener.OnLayoutChange(this, l, t, r, b, oldL, oldT, oldR, oldB);
                LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, oldL, oldT, oldR, oldB));
            }
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }

        protected virtual void OnFinishInflate() { }

        internal void FinishInflate() => OnFinishInflate();

        protected virtual void OnAttachedToWindow() { }

        protected virtual void OnDetachedFromWindow() { }

        internal virtual void DispatchAttached(bool attached)
        {
            if (IsAttachedToWindow == attached) return;
            IsAttachedToWindow = attached;
            if (attached) { OnAttachedToWindow(); ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this)); }
            else { OnDetachedFromWindow(); ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this)); }
        }

        public void GetLocationOnScreen(int[] outLocation)
        {
            float x = 0, y = 0;
            // Sums positions and the parents' scroll only: scale, rotation and the window's own
            // offset on screen, which Android's getLocationOnScreen includes, are left out.
            for (View v = this; v != null; v = v.Parent as View) { x += v.GetX() - v.ScrollX * (v == this ? 0 : 1); y += v.GetY() - v.ScrollY * (v == this ? 0 : 1); }
            outLocation[0] = (int)x;
            outLocation[1] = (int)y;
        }

        public void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; Invalidate(); }

        public void BringToFront()
        {
            if (Parent is ViewGroup g) g.MoveToFront(this);
        }

        // The UI loop.

        public bool Post(Action action) { Android.App.ActivityThread.Post(action); return true; }

        public bool PostDelayed(Action action, long delayMillis) { Android.App.ActivityThread.PostDelayed(action, delayMillis, action); return true; }

        // Animation.

        public Android.Views.Animations.Animation Animation { get; set; }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.Run(this);
        }

        public void ClearAnimation()
        {
            Animation?.Cancel();
            Animation = null;
        }

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        // Finding views.

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        internal virtual View FindViewWithTagTraversal(Java.Lang.Object tag) => tag != null && tag.Equals(Tag) ? this : null;

        /// <summary>
        /// Counts without locking; once the counter passes 0x00ffffff the mask gives 0 and then 1
        /// again, whereas Android's generateViewId is atomic, never returns 0 and wraps to 1.
        /// </summary>
        public static int GenerateViewId() => 0x00ffffff & nextGeneratedId++;

        public override string ToString() => GetType().Name + (Id != NoId ? "#" + Id : "");

        /// <summary>Reads the attributes every view takes from a layout file.</summary>
        private void ApplyAttributes(IAttributeSet attrs)
        {
            if (!(attrs is XmlAttributeSet a)) return;
            var res = Resources;
            string v;
            if ((v = a["id"]) != null) Id = ResourceTable.IdOfReference(v) is int id && id != 0 ? id : NoId;
            if ((v = a["tag"]) != null) Tag = new Java.Lang.String(res.Resolve(v));
            if ((v = a["visibility"]) != null) visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if ((v = a["enabled"]) != null) enabled = v != "false";
            if ((v = a["clickable"]) != null) Clickable = v == "true";
            if ((v = a["focusable"]) != null) Focusable = v == "true";
            if ((v = a["alpha"]) != null) Alpha = float.Parse(res.Resolve(v), System.Globalization.CultureInfo.InvariantCulture);
            if ((v = a["contentDescription"]) != null) ContentDescription = res.Resolve(v);
            if ((v = a["minHeight"]) != null) MinimumHeight = (int)res.Dimension(v);
            if ((v = a["minWidth"]) != null) MinimumWidth = (int)res.Dimension(v);
            // Only a value that resolves to a colour starting with '#' becomes a background; a
            // drawable reference, which Android inflates, leaves Background unset.
            if ((v = a["background"]) != null && res.Resolve(v) is string bg && bg.StartsWith("#")) Background = new ColorDrawable(new Color(res.Color(bg)));
            int all = a["padding"] != null ? (int)res.Dimension(a["padding"]) : 0;
            int h = a["paddingHorizontal"] != null ? (int)res.Dimension(a["paddingHorizontal"]) : all;
            int vert = a["paddingVertical"] != null ? (int)res.Dimension(a["paddingVertical"]) : all;
            PaddingLeft = Pad(a, res, "paddingLeft", "paddingStart", h);
            PaddingRight = Pad(a, res, "paddingRight", "paddingEnd", h);
            PaddingTop = Pad(a, res, "paddingTop", null, vert);
            PaddingBottom = Pad(a, res, "paddingBottom", null, vert);
        }

        private static int Pad(XmlAttributeSet a, Resources res, string name, string alt, int fallback)
        {
            string v = a[name] ?? (alt == null ? null : a[alt]);
            return v == null ? fallback : (int)res.Dimension(v);
        }

        public interface IOnClickListener
        {
            void OnClick(View v);
        }

        public interface IOnLongClickListener
        {
            bool OnLongClick(View v);
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public interface IOnFocusChangeListener
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        public interface IOnLayoutChangeListener
        {
            void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
        }

        public static class MeasureSpec
        {
            private const int ModeShift = 30;
            private const int ModeMask = 0x3 << ModeShift;

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & ~ModeMask) | ((int)mode & ModeMask);

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & ModeMask);

            public static int GetSize(int measureSpec) => measureSpec & ~ModeMask;
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                Left = left; Top = top; Right = right; Bottom = bottom; OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom;
            }
            public int Left { get; }
            public int Top { get; }
            public int Right { get; }
            public int Bottom { get; }
            public int OldLeft { get; }
            public int OldTop { get; }
            public int OldRight { get; }
            public int OldBottom { get; }
        }

        public class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }
            public View AttachedView { get; }
        }

        public class ViewDetachedFromWindowEventArgs : EventArgs
        {
            public ViewDetachedFromWindowEventArgs(View detachedView) { DetachedView = detachedView; }
            public View DetachedView { get; }
        }
    }
}
