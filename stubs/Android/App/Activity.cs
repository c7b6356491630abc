// Stand-in for the Android host: Activity and Application with the lifecycle the host drives
// (ActivityThread): OnCreate, OnStart, OnResume when shown; OnPause, OnStop, OnDestroy when left. An
// activity owns a window with its content views, an options menu, its result and its permission requests.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application() { }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) { }

        /// <summary>The app's Application, as a context.</summary>
        public static Context Context => (Context)ActivityThread.Application ?? new Application();

        public override Context ApplicationContext => this;

        public virtual void OnCreate() { }

        internal readonly List<IActivityLifecycleCallbacks> ActivityCallbacks = new List<IActivityLifecycleCallbacks>();

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivityDestroyed(Activity activity);
        }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public partial class Activity : ContextThemeWrapper
    {
        private Window window;
        private string title;
        private bool windowShown;

        public Activity() { }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) { }

        internal void Attach(Application application, Intent intent)
        {
            Intent = intent;
            Attach(application);
        }

        public Intent Intent { get; set; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; internal set; }

        /// <summary>Set between OnResume and OnPause.</summary>
        public bool IsResumed { get; private set; }

        public Application Application => ActivityThread.Application;

        public override Context ApplicationContext => ActivityThread.Application;

        public Window Window => window ??= new Window(this, false);

        public IWindowManager WindowManager => Android.Views.WindowManager.Instance;

        public View CurrentFocus => Window.CurrentFocus;

        public virtual MenuInflater MenuInflater => new MenuInflater(this);

        public Result ResultCode { get; private set; } = Result.Canceled;

        public Intent ResultData { get; private set; }

        public string Title
        {
            get => title ?? Label();
            set { title = value; OnTitleChanged(new Java.Lang.String(value), new Android.Graphics.Color(0)); }
        }

        private string Label()
        {
            var attr = (ActivityAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ActivityAttribute));
            string label = attr?.Label;
            // Without a Label on ActivityAttribute, this stub falls back to the class name for the
            // title. On Android, an activity with no label takes the application's label.
            return label == null ? GetType().Name : label.StartsWith("@") ? Resources.Resolve(label) : label;
        }

        public void SetTitle(int titleId) => Title = GetString(titleId);

        protected virtual void OnTitleChanged(Java.Lang.ICharSequence title, Android.Graphics.Color color) { }

        // Lifecycle.
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnNewIntent(Intent intent) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }
        public virtual void OnContentChanged() { }

        internal virtual void PerformCreate(Bundle state)
        {
            OnCreate(state);
            // Here and in the steps below, this stub runs the lifecycle callbacks after the whole
            // override returns. Android dispatches them from inside the base call, such as
            // base.OnCreate.
            foreach (var c in Application?.ActivityCallbacks.ToArray() ?? new Application.IActivityLifecycleCallbacks[0]) c.OnActivityCreated(this, state);
        }

        internal virtual void PerformStart()
        {
            OnStart();
            foreach (var c in Application?.ActivityCallbacks.ToArray() ?? new Application.IActivityLifecycleCallbacks[0]) c.OnActivityStarted(this);
        }

        internal void PerformRestart() => OnRestart();

        internal void PerformPostCreate(Bundle state) => OnPostCreate(state);

        internal virtual void PerformResume()
        {
            IsResumed = true;
            OnResume();
            OnPostResume();
            foreach (var c in Application?.ActivityCallbacks.ToArray() ?? new Application.IActivityLifecycleCallbacks[0]) c.OnActivityResumed(this);
            if (!windowShown)
            {
                windowShown = true;
                Window.SetShown(true);
                OnAttachedToWindow();
                CreateOptionsMenu();
            }
            OnWindowFocusChanged(true);
        }

        internal virtual void PerformPause()
        {
            IsResumed = false;
            OnPause();
            foreach (var c in Application?.ActivityCallbacks.ToArray() ?? new Application.IActivityLifecycleCallbacks[0]) c.OnActivityPaused(this);
        }

        internal virtual void PerformStop()
        {
            OnStop();
            foreach (var c in Application?.ActivityCallbacks.ToArray() ?? new Application.IActivityLifecycleCallbacks[0]) c.OnActivityStopped(this);
        }

        internal virtual void PerformDestroy()
        {
            OnDestroy();
            foreach (var c in Application?.ActivityCallbacks.ToArray() ?? new Application.IActivityLifecycleCallbacks[0]) c.OnActivityDestroyed(this);
        }

        internal void PerformDestroyWindow()
        {
            if (!windowShown) return;
            windowShown = false;
            Window.SetShown(false);
            OnDetachedFromWindow();
        }

        internal virtual void PerformSaveInstanceState(Bundle state) => OnSaveInstanceState(state);

        internal void PerformRestoreInstanceState(Bundle state) => OnRestoreInstanceState(state);

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        // Content.

        public virtual void SetContentView(int layoutResID) { Window.SetContentView(layoutResID); OnContentChanged(); }

        public virtual void SetContentView(View view) { Window.SetContentView(view); OnContentChanged(); }

        public View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public bool RequestWindowFeature(WindowFeatures featureId) => Window.RequestFeature(featureId);

        // Menus.

        /// <summary>The options menu (made after the first OnResume, remade after InvalidateOptionsMenu).</summary>
        public Android.Views.Menu OptionsMenu { get; private set; }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void InvalidateOptionsMenu() => ActivityThread.Post(() => { if (!IsDestroyed) CreateOptionsMenu(); });

        internal void CreateOptionsMenu()
        {
            var menu = new Android.Views.Menu(this);
            menu.OnSelected = PerformOptionsItemSelected;
            OnCreateOptionsMenuAll(menu);
            OptionsMenu = menu;
            PrepareOptionsMenu();
        }

        /// <summary>OnPrepareOptionsMenu as when the menu is opened.</summary>
        public void PrepareOptionsMenu()
        {
            if (OptionsMenu != null) OnPrepareOptionsMenuAll(OptionsMenu);
        }

        internal virtual void OnCreateOptionsMenuAll(IMenu menu) => OnCreateOptionsMenu(menu);

        internal virtual void OnPrepareOptionsMenuAll(IMenu menu) => OnPrepareOptionsMenu(menu);

        internal virtual bool PerformOptionsItemSelected(IMenuItem item) => OnOptionsItemSelected(item);

        /// <summary>The up (home) button of the action bar, as a menu item.</summary>
        public bool PerformHome()
        {
            var menu = new Android.Views.Menu(this);
            var item = menu.Add(0, Android.Resource.Id.Home, 0, "home");
            return PerformOptionsItemSelected(item) || OnNavigateUp();
        }

        /// <summary>
        /// This stub always returns false. Android's default goes up to the declared parent
        /// activity when there is one, and then returns true.
        /// </summary>
        public virtual bool OnNavigateUp() => false;

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // This stub handles Back on key down. Android's default only starts tracking the key
            // here and calls OnBackPressed on key up.
            if (keyCode == Keycode.Back) { OnBackPressed(); return true; }
            return false;
        }

        public virtual void OnBackPressed() => Finish();

        internal virtual void PerformBackPressed()
        {
            if (!OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back))) OnBackPressed();
        }

        // Other screens.

        public override void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, null);

        public override void StartActivity(Intent intent, Bundle options) => ActivityThread.StartActivity(this, intent, options);

        public virtual void StartActivityForResult(Intent intent, int requestCode) => StartActivityForResult(intent, requestCode, null);

        public virtual void StartActivityForResult(Intent intent, int requestCode, Bundle options)
        {
            if (requestCode < 0) { StartActivity(intent); return; }
            // This stub drops the options bundle and passes only the intent and the callback.
            // Android passes the options on with the launch.
            ActivityThread.StartActivityForResult(this, intent, (code, data) => OnActivityResult(requestCode, code, data));
        }

        /// <summary>Starts an activity whose result goes to a callback (fragments, result launchers).</summary>
        internal void StartForResult(Intent intent, Action<Result, Intent> onResult) => ActivityThread.StartActivityForResult(this, intent, onResult);

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public void SetResult(Result resultCode) { ResultCode = resultCode; ResultData = null; }

        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }

        public virtual void Finish() => ActivityThread.Finish(this);

        public virtual void Recreate() => ActivityThread.Recreate(this);

        public void RunOnUiThread(Action action)
        {
            if (ActivityThread.IsUiThread) action();
            else ActivityThread.Post(action);
        }

        // Permissions: the stand-in phone grants them all.

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            // This stub shows no prompt. It posts the results to the UI loop as default Permission
            // values, one per requested permission. Android asks the user first.
            ActivityThread.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }

        /// <summary>
        /// This stub always returns false. Android returns true after the user has denied the
        /// permission but has not asked not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
    }
}
