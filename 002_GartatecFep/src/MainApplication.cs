using System;
using Android.App;
using Android.Runtime;
using Gartatec.Droid.Firebase;

namespace Gartatec.Fep
{
    /// <summary>
    /// The app's start: analytics, then the app-wide context (settings, shapes, catalogs), then the
    /// account (the guest account until the user signs in), then the signed-in user's licence
    /// check and sync in the background.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        public MainApplication()
        {
        }

        protected MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            FirebaseAnalyticsHelper.Init(this);
            AppContext.Default.Initialize(this);
            AppContext.Default.InitializeUserContext();
            AppContext.Default.RunBackgroundTask();
        }
    }
}
