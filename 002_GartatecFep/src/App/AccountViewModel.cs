/*
 * Holds the account screen's state and actions, scoped to the host activity through Create. It
 * subscribes to AppContext.LicensedUpdated when constructed and unsubscribes in OnCleared, turning
 * each event into a post on a LiveData the fragment observes. Logout runs the cloud sign-out and
 * user-context reset on a worker thread and reports success or failure through separate LiveData.
 * The class also builds display strings for account, license and version info and creates intents
 * for the legal and guide pages. It counts rapid taps on the version text to flip the dev
 * environment flag and exit the process.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Lifecycle;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.Content;
using Gartatec.Droid.Firebase;
using Gartatec.Droid.Lifecycle;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Licenses;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Gartatec.ValvoLio.Setting;
using Gartatec.Utilities;

namespace Gartatec.Fep.App
{
    public class AccountViewModel : AndroidViewModel
    {
        /// <summary>
        /// Measured in DateTime ticks of 100 ns, so 5,000,000 ticks is half a second between taps.
        /// </summary>
        private const long MIN_CLICK_DELAY = 5000000;
        /// <summary>
        /// Ten taps in a row, each within half a second of the previous one, trigger
        /// SwitchEnvironment.
        /// </summary>
        private const int CLICK_COUNT_TO_ACTIVE = 10;
        public AccountViewModel(Application application) : base(application)
        {
            RegisterEvent();
        }

        private long _lastClickVersionLayoutTime = 0;
        private int _versionLayoutClickCount = 0;

        public LiveData LdLogoutSeccessed => _ldLogoutSeccessed;

        public LiveData LdLicensedUpdated => _ldLicensedUpdated;

        private Application App => (Application)Application;

        public static AccountViewModel Create(IViewModelStoreOwner owner, Application application)
        {
            var factory = new ViewModelProvider.AndroidViewModelFactory(application);
            // Get returns the existing instance for this owner when there is one, so the
            // constructor and RegisterEvent run once per owner.
            return new ViewModelProvider(owner, factory).Get(Java.Lang.Class.FromType(typeof(AccountViewModel))) as AccountViewModel;
        }

        public CustomDataMutableLiveData<Exception> LdLogoutFailed = new CustomDataMutableLiveData<Exception>();
        private readonly MutableLiveData _ldLogoutSeccessed = new MutableLiveData();
        private readonly MutableLiveData _ldLicensedUpdated = new MutableLiveData();


        protected override void OnCleared()
        {
            base.OnCleared();
            // Removing the handler here stops the application-wide AppContext from holding this
            // cleared view model and posting to it.
            UnregisterEvent();
        }

        void RegisterEvent()
        {
            AppContext.Default.LicensedUpdated += LicensedUpdated;
        }

        void UnregisterEvent()
        {
            AppContext.Default.LicensedUpdated -= LicensedUpdated;
        }

        private void LicensedUpdated(object s, EventArgs e)
        {
            // PostValue is safe from any thread. The value 1 carries no meaning, because observers
            // only react to the change.
            _ldLicensedUpdated?.PostValue(1);
        }

        public bool IsLogined()
        {
            return M2AccountHelper.IsLogined();
        }

        public async void Logout()
        {
            try
            {
                // AccountInfoFragment.ShowError maps this exception type to its no-connection
                // dialog.
                if (!NetworkUtils.IsConnected)
                    throw new Java.Lang.IllegalStateException("The internet connection is not available.");
                // The order matters on the worker thread: the license is deactivated only when
                // signed into the cloud, then the client logs out, and then the user context and
                // project list are rebuilt.
                await Task.Run(() =>
                {
                    if (M2Client.Instance.CloudIsLogined)
                        M2ClientHelper.DeactiveLicenceAsync();
                    M2Client.Instance.LogOutAndQuit();
                    AppContext.Default.InitializeUserContext();
                    AppContext.Default.ProjectManager.Load();
                });
                // This is reached only if every step above finished without throwing; any
                // exception goes to LdLogoutFailed instead, so none escapes this async void
                // method.
                _ldLogoutSeccessed.PostValue(1);
            }
            catch(Exception e)
            {
                LdLogoutFailed?.PostValue(e);
            }
        }

        public string GetExpirationDateString()
        {
            return App.GetString(Resource.String.expired_on) + ": " + M2AccountHelper.GetExpirationDate();
        }

        public string GetLicenseNameString()
        {
            return App.GetString(Resource.String.lic_type) + ": " + M2AccountHelper.GetLicenseName();
        }

        public string GetUserName()
        {
            return M2Client.Instance.M2Id;
        }

        public string GetCopyRightInfo()
        {
            return App.GetString(Resource.String.copyright_info, GetClientVersion(), GetCoreVersion(), DateTime.Now.Year);
        }

        string GetClientVersion()
        {
            var version = App.GetVersion();
            // A dev environment is marked by appending " Dev", so 1.2.3 becomes 1.2.3 Dev.
            if (Setting.IsDevEvnironment)
                version += " Dev";
            return version;
        }

        string GetCoreVersion()
        {
            // The core version is the assembly version of the library that defines IShape.
            return typeof(IShape).Assembly.GetName().Version.ToString();
        }

        public void VersionLayoutClicked(object sender, EventArgs @event)
        {
            // The first tap compares against 0, so its delay is the whole tick count and it always
            // starts a new count of 1.
            var currentTicks = DateTime.Now.Ticks;
            var delay = currentTicks - _lastClickVersionLayoutTime;
            _lastClickVersionLayoutTime = currentTicks;

            // A gap over half a second restarts the count at 1; otherwise it grows, so taps 0.3 s
            // apart reach 10 on the tenth tap.
            if (delay > MIN_CLICK_DELAY)
            {
                _versionLayoutClickCount = 1;
            }
            else
            {
                _versionLayoutClickCount++;
            }
            if (_versionLayoutClickCount >= CLICK_COUNT_TO_ACTIVE)
                SwitchEnvironment();
        }

        void SwitchEnvironment()
        {
            // The flag is toggled and the process exits at once, so the new environment takes
            // effect when the app starts again.
            Setting.IsDevEvnironment = !Setting.IsDevEvnironment;
            Java.Lang.JavaSystem.Exit(0);
        }

        public Intent ShowTermOfService(Context context)
        {
            var title = context.GetString(Resource.String.eula);
            // The agreement is shown from a PDF bundled in the app's assets, titled with the eula
            // string.
            return Fep.App.Phone.PdfViewActivity.CreateIntent(context, Views.PdfView.FileType.Assets, "valvolio-end-user-license-agreement.pdf", title);
        }

        public Intent ShowPrivacy(Context context)
        {
            return Droid.App.WebViewActivity.CreateIntent(context, "https://www.vendor.example/privacy-policy", App.GetString(Resource.String.privacy_policy));
        }

        public Intent ShowQuickStart(Context context)
        {
            return Droid.App.WebViewActivity.CreateIntent(context, "https://support.vendor.example/kb/articles/android-phone-quickstart-guide", App.GetString(Resource.String.quick_start));
        }

        public void GoToBuyLicense()
        {
            // The purchase page address is built on the server root returned by M2ClientUtil and
            // opened through WebHelper.
            var url = Fep.M2ClientUtil.GetServerRootUrl() + "purchase/product?id=Bun_Mobile(Android)&period=Month";
            WebHelper.OpenUrl(App, url);
        }
    }
}
