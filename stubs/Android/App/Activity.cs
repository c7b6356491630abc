// Stand-in for the Android host: Activity and Application with the lifecycle the host drives
// (ActivityThread): OnCreate, OnStart, OnResume when shown; OnPause, OnStop, OnDestroy when left.
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application() { }

        public virtual void OnCreate() { }
    }

    public class Activity : Android.Views.ContextThemeWrapper
    {
        public Intent Intent { get; set; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; internal set; }

        public Application Application => ActivityThread.Application;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        public override void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, null);

        public virtual void Finish() => ActivityThread.Finish(this);

        public virtual void OnBackPressed() => Finish();

        internal void PerformCreate(Bundle state) => OnCreate(state);
        internal void PerformStart() => OnStart();
        internal void PerformResume() => OnResume();
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity { }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : AndroidX.Activity.ComponentActivity { }
}

namespace AndroidX.Activity
{
    public class ComponentActivity : AndroidX.Core.App.ComponentActivity { }
}

namespace AndroidX.Core.App
{
    public class ComponentActivity : Android.App.Activity { }
}
