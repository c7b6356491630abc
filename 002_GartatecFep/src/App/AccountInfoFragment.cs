/*
 * Builds the account page, switching between a signed-out state that shows only a sign-in button
 * and a signed-in state that shows account name, expiration, license type and the account options.
 * The fragment gets an AccountViewModel scoped to its host activity and observes its
 * logout-success, logout-failure and license-updated LiveData. It redraws through RefreshData
 * whenever one of these fires or the fragment resumes. Click handlers wired in InitView, apart
 * from the version text, log a named click event and then call into the view model, open another
 * activity or show a dialog. Logout shows a progress HUD, and whichever logout observer fires
 * dismisses it.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.Lifecycle;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Lifecycle;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Gartatec.Fep.App
{
    public class AccountInfoFragment : Fragment
    {
        /// <summary>
        /// InitView fills in these view references, and ShowViews reads them without null checks,
        /// so it must not run before OnViewCreated.
        /// </summary>
        private TextView _tvAccountName;
        private TextView _tvExpireOn;
        private TextView _tvLicenseName;
        private Button _btSignIn;
        private AccountOptionView _aovLicenseManager;
        private AccountOptionView _aovSubscription;
        private AccountOptionView _aovLogout;
        private AccountOptionView _aovM2Cloud;
        private AccountViewModel _viewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.fragment_account_info, container, false);
        }


        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var activity = RequireActivity();
            // Passing the activity as store owner returns the same instance for that activity on
            // every call, so the view model's state outlives this fragment's view.
            _viewModel = AccountViewModel.Create(activity, activity.Application);
            // Success and failure both dismiss the HUD shown in Logout. Success redraws so the
            // screen reflects the logged-out account state, while failure only reports the error
            // and leaves the screen as it is.
            _viewModel.LdLogoutSeccessed.Observe(this, new CustomObserver(_ =>
            {
                AndHUD.Shared.Dismiss();
                RefreshData();
            }));
            _viewModel.LdLogoutFailed.Observe(this, new CustomDataObserver<System.Exception>(e =>
            {
                AndHUD.Shared.Dismiss();
                ShowError(e);
            }));

            // Expiration and license name are read again whenever the view model relays
            // AppContext's LicensedUpdated event.
            _viewModel.LdLicensedUpdated.Observe(this, new CustomObserver(_ =>
            {
                RefreshData();
            }));

            InitView(view);
        }


        private void ShowError(System.Exception e)
        {
            // The view model's Logout throws IllegalStateException when there is no network, so
            // that type gets the no-connection dialog; any other exception only shows a generic
            // toast.
            if (e is Java.Lang.IllegalStateException)
            {
                var dialog = MessageDialogFragment.Create(this, GetString(Resource.String.tip), GetString(Resource.String.msg_err_no_connection), (d) => 
                {
                    d.Dismiss();
                }, false);
                dialog.Show(ChildFragmentManager, string.Empty);
            }
            else
            {
                Gartatec.Droid.App.NotificationHelper.ShowToast(GetString(Resource.String.unknown_error));
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Refreshing on every resume picks up state that changed while another activity
            // started from here, such as login or license management, was in front.
            RefreshData();
        }

        private void ShowViews()
        {
            // Every account row and option is shown only when logged in and the sign-in button is
            // the inverse, so exactly one of the two groups is visible.
            var isLogined = _viewModel.IsLogined();
            _tvAccountName.Visibility = isLogined ? ViewStates.Visible : ViewStates.Gone;
            _tvExpireOn.Visibility = isLogined ? ViewStates.Visible : ViewStates.Gone;
            _tvLicenseName.Visibility = isLogined ? ViewStates.Visible : ViewStates.Gone;
            _aovLicenseManager.Visibility = isLogined ? ViewStates.Visible : ViewStates.Gone;
            _aovLogout.Visibility = isLogined ? ViewStates.Visible : ViewStates.Gone;
            _aovM2Cloud.Visibility = isLogined ? ViewStates.Visible : ViewStates.Gone;
            _aovSubscription.Visibility = isLogined ? ViewStates.Visible : ViewStates.Gone;
            _btSignIn.Visibility = !isLogined ? ViewStates.Visible : ViewStates.Gone;
        }

        private void ShowInfo()
        {
            // Unlike ShowViews, these writes are null-checked. Each value is read again from the
            // view model on every call, and expiration appears as the localized label, a colon and
            // the date.
            if (_tvAccountName != null)
                _tvAccountName.Text = _viewModel.GetUserName();
            if (_tvExpireOn != null)
                _tvExpireOn.Text = _viewModel.GetExpirationDateString();
            if (_tvLicenseName != null)
                _tvLicenseName.Text = _viewModel.GetLicenseNameString();
        }

        private void InitView(View view)
        {
            _btSignIn = view.FindViewById<Button>(Resource.Id.bt_sign_in);
            _btSignIn.Click += delegate 
            {
                this.LogClickEvent("sign_in_button");
                StartLogin();
            };

            _tvExpireOn = view.FindViewById<TextView>(Resource.Id.tv_expire_on);
            _tvAccountName = view.FindViewById<TextView>(Resource.Id.tv_account_name);
            _tvLicenseName = view.FindViewById<TextView>(Resource.Id.tv_license_name);
            var tvVersion = view.FindViewById<TextView>(Resource.Id.tv_version);
            tvVersion.Text = _viewModel.GetCopyRightInfo();
            // Taps on the version text feed the view model's hidden tap counter, and this handler
            // logs no click event.
            tvVersion.Click += _viewModel.VersionLayoutClicked;

            _aovSubscription = view.FindViewById<AccountOptionView>(Resource.Id.aov_subscription);
            _aovSubscription.Click += (s, e) => 
            {
                this.LogClickEvent("subscription_button");
                _viewModel.GoToBuyLicense();
            };

            _aovLicenseManager = view.FindViewById<AccountOptionView>(Resource.Id.aov_license_manager);
            _aovLicenseManager.Click += (s, e) => 
            {
                this.LogClickEvent("license_management_button");
                ManageLicense();
            };

            _aovM2Cloud = view.FindViewById<AccountOptionView>(Resource.Id.aov_m2_cloud);
            _aovM2Cloud.Click += (s, e) =>
            {
                this.LogClickEvent("m2_cloud_button");
                Gartatec.Fep.AppContext.Default.GoToM2Cloud();
            };

            _aovLogout = view.FindViewById<AccountOptionView>(Resource.Id.aov_logout);
            _aovLogout.Click += (s, e) => 
            {
                this.LogClickEvent("logout_button");
                ConfirmToLogout();
            };

            var llToS = view.FindViewById(Resource.Id.ll_terms_of_service);
            llToS.Click += (s, e) =>
            {
                this.LogClickEvent("terms_of_service_button");
                ShowTermOfService();
            };

            var llPrivacy = view.FindViewById(Resource.Id.ll_privacy);
            llPrivacy.Click += (s, e) =>
            {
                this.LogClickEvent("privacy_policy_button");
                ShowPrivacy(); 
            };
            var llQuickStart = view.FindViewById(Resource.Id.ll_quick_start);
            llQuickStart.Click += (s, e) =>
            {
                this.LogClickEvent("quick_start_button");
                ShowQuickStart();
            };

            var llSystemSetting = view.FindViewById(Resource.Id.ll_system_setting);
            llSystemSetting.Click += (s, e) =>
            {
                this.LogClickEvent("system_settings_button");
                StartSystemSetting();
            };
        }

        /// <summary>
        /// The callback given to the dialog dismisses it first and only then starts Logout.
        /// </summary>
        protected void ConfirmToLogout()
        {
            var dialog = MessageDialogFragment.Create(this, GetString(Resource.String.warning), GetString(Resource.String.m2_confirm_logout), d =>
            {
                d.Dismiss();
                Logout();
            }, true);
            dialog.Show(ChildFragmentManager, string.Empty);
        }

        private void Logout()
        {
            // The HUD stays up until a logout observer in OnViewCreated dismisses it, since the
            // view model reports its outcome through LiveData rather than a return value.
            AndHUD.Shared.Show(Context, GetString(Resource.String.loging_out));
            _viewModel.Logout();
        }

        private void ManageLicense()
        {
            var intent = LicenseManagementActivity.CreateIntent(RequireActivity());
            StartActivity(intent);
        }

        void StartSystemSetting()
        {
            var dialog = SystemSettingsDialogFragment.Create(this, d => d.Dismiss());
            dialog.Show(ChildFragmentManager, string.Empty);
        }

        void ShowPrivacy()
        {
            var intent = _viewModel.ShowPrivacy(Context);
            StartActivity(intent);
        }

        void ShowTermOfService()
        {
            var intent = _viewModel.ShowTermOfService(Context);
            StartActivity(intent);
        }

        void ShowQuickStart()
        {
            var intent = _viewModel.ShowQuickStart(Context);
            StartActivity(intent);
        }

        /// <summary>
        /// Visibility is set before text, and hidden fields still receive current values for when
        /// they next appear.
        /// </summary>
        void RefreshData()
        {
            ShowViews();
            ShowInfo();
        }

        void StartLogin()
        {
            var intent = LoginActivity.CreateIntent(RequireActivity());
            StartActivity(intent);
        }
    }
}
