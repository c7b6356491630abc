using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Licenses;
using Gartatec.ValvoLio.Setting;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Signs in through the cloud client, then switches the app to the account: its settings,
    /// catalogs, favourites and projects, and the background licence and profile sync; the survey
    /// follows when the cloud asks for it. A new account is made in RegisterActivity, whose e-mail
    /// and password come back here to sign in.
    /// </summary>
    [Activity(Label = "@string/sign_in", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class LoginActivity : BaseActivity
    {
        private const int REGISTER_REQUEST = 1;

        private EditText _emailEditText;
        private EditText _passwordEditText;
        private AlertDialog _dialog;

        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(LoginActivity));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_login);

            _emailEditText = FindViewById<EditText>(Resource.Id.login_email);
            _passwordEditText = FindViewById<EditText>(Resource.Id.login_password);
            _emailEditText.Text = Setting.LastLoginAccount;

            FindViewById<Button>(Resource.Id.login_button).Click += (s, e) => Login(_emailEditText.Text, _passwordEditText.Text);
            FindViewById<Button>(Resource.Id.register_button).Click += (s, e) =>
                StartActivityForResult(new Intent(this, typeof(RegisterActivity)), REGISTER_REQUEST);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == REGISTER_REQUEST && resultCode == Result.Ok)
            {
                _emailEditText.Text = RegisterActivity.GetEmailFromData(data);
                _passwordEditText.Text = RegisterActivity.GetPasswordFromData(data);
                Login(_emailEditText.Text, _passwordEditText.Text);
            }
        }

        private async void Login(string email, string password)
        {
            KeyboardHelper.HideSoftKeyboard(this);
            if (string.IsNullOrWhiteSpace(email))
            {
                _emailEditText.Error = GetString(Resource.String.pleaseInputEmail);
                return;
            }

            _dialog = NotificationHelper.CreateProgressDialog(this, Resource.String.contacting_server, null);
            _dialog.Show();
            Exception error = null;
            bool needSurvey = false;
            try
            {
                needSurvey = await M2ClientHelper.LoginAsync(email.Trim(), password);
                // The account's data replaces the guest's before anyone is told of the sign-in.
                await Task.Run(() =>
                {
                    AppContext.Default.InitializeUserContext();
                    AppContext.Default.ProjectManager.Load();
                });
            }
            catch (Exception e)
            {
                error = e;
            }
            RunOnUiThread(() => PostLogin(email.Trim(), needSurvey, error));
        }

        private void PostLogin(string email, bool needSurvey, Exception error)
        {
            _dialog?.Dismiss();
            _dialog = null;
            if (error != null)
            {
                MessageDialogFragment.Create(this, GetString(Resource.String.errorTitle), error.Message, d => d.Dismiss())
                    .Show(SupportFragmentManager, string.Empty);
                return;
            }

            Setting.LastLoginAccount = email;
            AppContext.Default.NotifyLogined();
            AppContext.Default.RunBackgroundTask();
            // The screens below hold the guest's projects, which the account does not: the app goes back
            // to the projects list, as the survey does when it is answered.
            if (needSurvey)
            {
                StartActivity(SurveyActivity.CreateIntent(this));
            }
            else
            {
                StartActivity(DiagramsActivity.CreateIntent(this, null).SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop));
            }
            SetResult(Result.Ok);
            Finish();
        }
    }
}
