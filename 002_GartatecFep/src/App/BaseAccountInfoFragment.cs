/*
 * Base fragment that, once its view exists, fetches an AccountViewModel for the hosting activity
 * and keeps it in a protected field for subclasses to read.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.Lifecycle;
using Gartatec.M2CloudClient;
using Debug = System.Diagnostics.Debug;

namespace Gartatec.Fep.App
{
    public class BaseAccountInfoFragment : Fragment
    {
        protected AccountViewModel ViewModel;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // ViewModel stays null until this runs, and subclasses can override InitViewModel to
            // obtain it differently.
            InitViewModel();
        }

        protected virtual void InitViewModel()
        {
            FragmentActivity activity = RequireActivity();
            ViewModel = AccountViewModel.Create(activity, activity.Application);
        }
    }
}
